/*
 * Builds each scene's objects in code for Engine to run. Host registers Menu as build index 0,
 * Level(1) to Level(6) as 1 to 6 and Finish as 7, and Engine.Load calls the matching builder after
 * clearing the old scene. Objects are made through Obj and the helpers layered on it, then handed
 * to the scripts through their public fields. Anything passed to Engine.Prefab is taken out of the
 * scene with its children to serve as a prefab, so it must be fully built and parented before that
 * call; everything else stays live in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: the objects and prefabs that the scripts use and find by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host turns off collisions between PlayerLayer and PlayerShotLayer and between EnemyLayer and
    /// EnemyShotLayer, so each side's shots pass through its own ships; asteroids, pickups and
    /// walls use layer 0.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, PlayerShotLayer = 10, EnemyShotLayer = 11;

    /// <summary>Scene 0: the menu, its panels and level picker.</summary>
    public static void Menu()
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Obj("Background").AddComponent<MeshRenderer>();

        var menu = Obj("Menu");
        var main = menu.AddComponent<Main>();
        // Four materials, named Fundo_0 to Fundo_3.
        main.backMaterials = Enumerable.Range(0, 4).Select(i => new Material { name = "Fundo_" + i }).ToArray();
        main.maxLife = 3;
        main.textLevelAchieved = Label("Nivel_Alcancado");

        // The side panels start one camera width (1080) off screen, and the upper and lower ones
        // one camera height (1920), matching Camera's pixel size.
        var levels = Sprite("Panel_Levels", -1080, 0);
        var picker = levels.AddComponent<Panel_Levels>();
        // Six level buttons, Btn_Level_1 to Btn_Level_6, all created with interactable false.
        picker.btnsLevels = Enumerable.Range(1, 6).Select(i => Btn("Btn_Level_" + i, levels.transform, false)).ToArray();
        picker.textLevel = Label("Nivel_Selecionado", levels.transform);

        var options = Sprite("Panel_Opcoes", 1080, 0);
        main.textBtnSom = Label("Som", options.transform);
        main.textVolumeSomBack = Label("Volume", options.transform);

        // Each call adds a different PanelsController subclass to the same Menu object, each
        // driving a single panel at speed 2.
        Panel<PanelsLeft>(menu, levels);
        Panel<PanelsRight>(menu, options);
        Panel<PanelsUp>(menu, Sprite("Panel_Creditos", 0, 1920));
        Panel<PanelsDown>(menu, Sprite("Panel_Ajuda", 0, -1920));
        // Panel_Sair sits at the centre but starts inactive.
        Panel<PanelCenter>(menu, Sprite("Panel_Sair", 0, 0, null, false));
    }

    /// <summary>Scenes 1 to 6: level 3 shows the interstitial, 5 is the mothership, 6 the final mission.</summary>
    public static void Level(int index)
    {
        // The index is both the level number and its build index: 5 is the boss level, 6 the final
        // one.
        bool boss = index == 5, final = index == 6;

        var explosion = Effect("Explosao", 0.5f);
        var hit = Effect("Laser_Impacto", 0.1f);
        var light = Obj("Laser_Luz");
        light.AddComponent<Light>();
        // The light flash removes itself after 0.05 seconds; as a prefab it is only a template.
        light.AddComponent<Explosion>().timeDuration = 0.05f;
        Engine.Prefab(light);
        // Enemy bullets go on EnemyShotLayer at speed 5 with damage 1; the player's special shot
        // goes on PlayerShotLayer at speed 10 with damage 3.
        var bullet = Shot("Bullet", "Bullet", EnemyShotLayer, false, explosion);
        var special = Shot("Laser_Especial", "Missile", PlayerShotLayer, true, hit);

        var phaser = Body("Phaser", "Missile", PlayerShotLayer, 0.3f, 0.3f);
        var phasers = phaser.AddComponent<Phasers>();
        phasers.explosion = hit;
        phasers.dano = 5;
        phasers.speed = 8;
        phasers.timeDestroy = 2;
        phasers.audioClip = Clips("Phaser");
        Engine.Prefab(phaser);

        // 1 wide, so that the phasers' muzzles (x ± 0.35, 0.3 wide) stay inside it at a wall.
        var player = Body("Player", "Player", PlayerLayer, 1, 0.8f, false);
        player.AddComponent<Rigidbody2D>();
        var ship = player.AddComponent<Player>();
        ship.speed = 4;
        ship.deathExplosion = explosion;
        ship.audioClip = Clips("Motor");
        // The gun sits 0.5 above the player's centre, in the player's local space.
        var gun = Obj("Laser_Gun", 0, 0.5f, player.transform);
        gun.AddComponent<LineRenderer>();
        gun.AddComponent<Light>();
        gun.AddComponent<AudioSource>();
        var laser = gun.AddComponent<Laser>();
        laser.laserSpecial = special;
        laser.tamanhoDoLaser = 7;
        laser.dano = 1;
        // A layer mask, not a layer number: 1 << 9 is 512, selecting only EnemyLayer.
        laser.layerInimigo = 1 << EnemyLayer;
        laser.explosion = hit;
        laser.lightExplosion = light;
        laser.audioClip = Clips("Laser");
        var shield = Body("Player_Protect", "Untagged", PlayerLayer, 1.6f, 1.6f);
        // The shield has to be parented before Engine.Prefab(player), because Prefab removes only
        // the object and its current children; the gun is already a child through Obj.
        shield.transform.parent = player.transform;
        var protect = shield.AddComponent<PlayerProtect>();
        protect.explosion = explosion;
        protect.audioClip = Clips("Escudo");
        Engine.Prefab(player);

        var enemy = Body("Inimigo", "Enemy", EnemyLayer, 1, 1);
        enemy.AddComponent<Rigidbody2D>();
        var controller = enemy.AddComponent<EnemyController>();
        controller.explosion = explosion;
        controller.dano = 3;
        controller.timeDestroy = 12;
        controller.percentualX = 0.3f;
        // The second gun slot is left null, and Remap keeps null array entries null when cloning.
        controller.gun = new[] { bullet, null };
        controller.audioClip = Clips("Inimigo");
        var health = enemy.AddComponent<Enemy_Health>();
        health.vidaMaxima = 10;
        health.scoreMax = 6;
        Engine.Prefab(enemy);

        var asteroid = Body("Asteroide", "Untagged", 0, 0.7f, 0.7f);
        var rock = asteroid.AddComponent<Asteroids>();
        rock.explosion = explosion;
        rock.dano = 2;
        rock.timeDestroy = 10;
        rock.rotate = true;
        rock.audioClip = Clips("Asteroide");
        Engine.Prefab(asteroid);

        var star = Body("Up_Star", "Up", 0, 0.6f, 0.6f);
        var heal = star.AddComponent<Up_Star>();
        heal.explosion = explosion;
        heal.timeDestroy = 10;
        heal.audioClip = Clips("Up");
        var laserUp = Body("Up_Laser", "Up", 0, 0.6f, 0.6f);
        var power = laserUp.AddComponent<LaserSpecial>();
        power.explosion = explosion;
        power.timeDestroy = 10;
        power.audioClip = Clips("Up");
        var protectUp = Body("Up_Protect", "Up", 0, 0.6f, 0.6f);
        var cover = protectUp.AddComponent<PlayerProtectUp>();
        cover.explosion = explosion;
        cover.timeDestroy = 10;
        cover.audioClip = Clips("Up");
        var debris = Sprite("Detrito", 0, 0);
        debris.AddComponent<ItemsBackground>().timeDestroy = 8;

        var screen = Obj("MainScreen");
        screen.AddComponent<AudioSource>();
        var game = screen.AddComponent<GameController>();
        game.player = player;
        game.phaser = phaser;
        // The health bar is not a prefab; it stays in the scene at y 4.6.
        game.healthBar = Sprite("HealthBar", 0, 4.6f).transform;
        game.maxHealth = 10;
        game.timeOver = Banner("Time_Over");
        game.newRecord = Banner("Novo_Recorde");
        game.maxScoreOk = Banner("Max_Score");
        game.timerCount = Label("Timer");
        game.timeGameSec = 60;
        // Neither the mothership level nor the final level has a time limit.
        game.semTimeOver = boss || final;
        game.textScore = Label("Score");
        // Level 1 gives 50, level 3 gives 70 and level 6 gives 100; the boss level is fixed at
        // 100.
        game.maxScore = boss ? 100 : 40 + 10 * index;
        game.audioClip = Clips("Fim");
        game.textNivel = Label("Nivel");
        game.textLife = Label("Vidas");
        // The stopwatch panel and its video button start inactive.
        game.panelCronometro = Obj("Panel_Cronometro", 0, 0, null, false);
        game.textCronometro = Label("Cronometro", game.panelCronometro.transform);
        Btn("Btn_Video", game.panelCronometro.transform);
        // Only level 3 has nextLevelAds set.
        game.nextLevelAds = index == 3;

        var mission = screen.AddComponent<Panel_Mission>();
        mission.panelMission = Obj("Panel_Mission");
        mission.titulo = Label("Titulo_Missao", mission.panelMission.transform);
        mission.conteudoMissao = Label("Missao", mission.panelMission.transform);
        Btn("Btn_Iniciar", mission.panelMission.transform);
        mission.boss = boss;
        mission.level_Finish = final;

        var pause = screen.AddComponent<PanelPause>();
        pause.backSoundClip = Clips("Musica");
        pause.panelPauseObject = Obj("Panel_Pause", 0, 0, null, false);
        pause.titulo = Label("Titulo_Pause", pause.panelPauseObject.transform);

        var spawner = Obj("Spawner", 0, 6).AddComponent<Spawner>();
        // The enemy fills three of the seven ordinary entries; the boss list has no ordinary
        // enemy, only rocks and the three pickups.
        spawner.objects = boss ? new[] { asteroid, star, laserUp, protectUp } : new[] { enemy, enemy, enemy, asteroid, star, laserUp, protectUp };
        spawner.spawnerPercentual = 0.9f;
        spawner.timeSpawn = 0.7f;
        var background = Obj("Spawner_Fundo", 0, 6).AddComponent<SpawnerBackground>();
        // Engine.Prefab returns its argument, so the debris is taken out of the scene and stored
        // in the same step.
        background.objects = new[] { Engine.Prefab(debris) };
        background.spawnerPercentual = 1;
        background.timeSpawn = 0.5f;
        // Solid side walls stop the ship.
        foreach (var x in new[] { -3.2f, 3.2f })
        {
            // These are non-trigger colliders, 20 tall, at x -3.2 and 3.2; Body builds at the
            // origin, so the position is set afterwards.
            Body("Limite", "Limite", 0, 1, 20, false).transform.localPosition = new Vector3(x, 0, 0);
        }
        // These three are prefabbed only here, after the spawner has already received references
        // to them.
        Engine.Prefab(star);
        Engine.Prefab(laserUp);
        Engine.Prefab(protectUp);

        if (boss)
        {
            // The mothership is never passed to Engine.Prefab, so it is live from the scene's
            // start, along with its bar and cannons.
            var mothership = Body("Nave_Mae", "Enemy", EnemyLayer, 3, 2);
            mothership.AddComponent<Rigidbody2D>();
            var enemyBoss = mothership.AddComponent<Enemy_Boss>();
            enemyBoss.explosion = new[] { explosion };
            enemyBoss.audioClip = Clips("Nave_Mae");
            var bossHealth = mothership.AddComponent<Enemy_Health>();
            bossHealth.boss = true;
            bossHealth.vidaMaxima = 300;
            // On the boss level this equals 100, the level's score target.
            bossHealth.scoreMax = game.maxScore;
            bossHealth.barraDeVida = Sprite("Nave_Mae_Vida", 0, 1.2f, mothership.transform).transform;
            foreach (var x in new[] { -1f, 1f })
            {
                // Two cannons, one at each side, one unit below the mothership's centre.
                var cannon = Obj("Canhao", x, -1, mothership.transform).AddComponent<Enemy_Boss_Gun>();
                cannon.gun = new[] { bullet };
                // The chained assignment sets both minimums to 1; the next line sets both maximums
                // to 3.
                cannon.timeFireMin = cannon.timeIdleMin = 1;
                cannon.timeFireMax = cannon.timeIdleMax = 3;
            }
        }
    }

    /// <summary>Scene 7: the end screen, pilot name then summary.</summary>
    public static void Finish()
    {
        var end = Obj("Level_Finish");
        end.AddComponent<AudioSource>();
        var finish = end.AddComponent<Level_Finish>();
        var name = Obj("Panel_Nome");
        finish.nomeSoldado = Label("Nome", name.transform);
        var summary = Obj("Panel_Final");
        finish.tituloFinal = Label("Titulo_Final", summary.transform);
        finish.textFinal = Label("Texto_Final", summary.transform);
        // The Continue button is created at the root, not inside either panel.
        finish.PanelSteps = new[] { name, summary, Btn("Btn_Continuar", null) };
    }

    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // The parent is set before the position so that x and y are relative to it.
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        // Deactivated last, after the object has its parent and position.
        obj.SetActive(active);
        return obj;
    }

    static GameObject Sprite(string name, float x, float y, Transform parent = null, bool active = true)
    {
        var obj = Obj(name, x, y, parent, active);
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    static Text Label(string name, Transform parent = null)
    {
        // A label sits at its parent's origin, or at the world origin when there is no parent.
        return Obj(name, 0, 0, parent).AddComponent<Text>();
    }

    static GameObject Btn(string name, Transform parent, bool interactable = true)
    {
        var obj = Obj(name, 0, 0, parent);
        obj.AddComponent<Button>().interactable = interactable;
        return obj;
    }

    static AudioClip[] Clips(string name)
    {
        // A one-element array holding a clip with the given name.
        return new[] { new AudioClip { name = name } };
    }

    static void Panel<T>(GameObject menu, GameObject panel) where T : PanelsController
    {
        var panels = menu.AddComponent<T>();
        panels.panelMenu = new[] { panel };
        panels.speed = 2;
    }

    /// <summary>A sprite with a box and a sound, tagged and on a layer.</summary>
    static GameObject Body(string name, string tag, int layer, float width, float height, bool trigger = true)
    {
        var obj = Sprite(name, 0, 0);
        obj.tag = tag;
        obj.layer = layer;
        var box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Triggers are the default; only the player, the walls and callers that pass false get
        // solid boxes.
        box.isTrigger = trigger;
        obj.AddComponent<AudioSource>();
        return obj;
    }

    static GameObject Shot(string name, string tag, int layer, bool playerShot, GameObject explosion)
    {
        var shot = Body(name, tag, layer, 0.3f, 0.3f);
        var laser = shot.AddComponent<Laser_2>();
        laser.playerShot = playerShot;
        laser.speed = playerShot ? 10 : 5;
        laser.dano = playerShot ? 3 : 1;
        laser.timeDestroy = 3;
        laser.explosion = explosion;
        laser.audioClip = Clips(name);
        // Returns the prefab, already out of the scene.
        return Engine.Prefab(shot);
    }

    /// <summary>An explosion: removes itself after its time, with its sound.</summary>
    static GameObject Effect(string name, float seconds)
    {
        var effect = Sprite(name, 0, 0);
        effect.AddComponent<AudioSource>();
        effect.AddComponent<Explosion>().timeDuration = seconds;
        // The sound clip takes the effect's own name.
        effect.AddComponent<VFX_Sound>().audioClip = Clips(name);
        return Engine.Prefab(effect);
    }

    /// <summary>An effect whose animation calls VFX_Controller.DestroyObject at its end.</summary>
    static GameObject Banner(string name)
    {
        var banner = Sprite(name, 0, 0);
        banner.AddComponent<AudioSource>();
        banner.AddComponent<VFX_Controller>();
        banner.AddComponent<VFX_Sound>().audioClip = Clips(name);
        var animation = banner.AddComponent<Animation>();
        animation.length = 2;
        // Animation's Start schedules End after two seconds, and End sends DestroyObject through
        // Engine.Send to each script on the banner.
        animation.eventFunction = "DestroyObject";
        return Engine.Prefab(banner);
    }
}
