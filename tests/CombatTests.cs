/*
 * Checks the game's combat by driving it through GameTest's text commands. Each test starts a
 * level with Play, which also switches the spawner off, so only the clones a test places with
 * Spawn are in play; "wait" commands advance game time, and results are read from components,
 * saved PlayerPrefs and the screen text that Do returns. Before each test, GameTest clears saved
 * values and seeds Random with the same value, so random scores, heals and timers draw the same
 * values on every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11 to 14: shots, enemies, hazards, hits and pickups.</summary>
public class CombatTests : GameTest
{
    /// <summary>
    /// Puts an enemy straight above the ship at the start and holds the beam for half a second,
    /// which the first test shows is enough to destroy it; the enemy is returned so a caller can
    /// check that it is gone.
    /// </summary>
    GameObject KillWithTheBeam()
    {
        var enemy = Spawn(Prefab("Inimigo"), 0, 1);
        Do("GameController PlayerFire true", "wait 0.5", "GameController PlayerFire false");
        return enemy;
    }

    [Fact]
    public void BeamDamagesFlashesAndKillsAnEnemyForItsScoreAndARecord()
    {
        Play();
        var enemy = Spawn(Prefab("Inimigo"), 0, 1);
        // The beam's first hit has landed by the time this command returns: vida has already
        // dropped to 9 and the sprite is red.
        Do("GameController PlayerFire true");
        Assert.Equal(9, enemy.GetComponent<Enemy_Health>().vida);
        Assert.Equal(Color.red, enemy.GetComponent<SpriteRenderer>().color);

        Do("wait 0.5");
        Assert.False(enemy);
        // With saved values cleared, this first kill sets the level score, the run total and the
        // level's best to the same random score of 1 to 5, and it also beats the empty best, so
        // the record clone appears.
        var score = PlayerPrefs.GetInt("score_Temp");
        Assert.InRange(score, 1, 5);
        Assert.Equal(score, PlayerPrefs.GetInt("score_Final"));
        Assert.Equal(score, PlayerPrefs.GetInt("ScoreLevel_1"));
        Assert.Contains("Score: " + score, screen);
        Assert.NotNull(Find("Novo_Recorde(Clone)"));
    }

    [Fact]
    public void RunTotalGrowsByEachKillOnce()
    {
        Play();
        // Set after Play, so the 10 is the run total that the kills add to.
        PlayerPrefs.SetInt("score_Final", 10);
        KillWithTheBeam();
        KillWithTheBeam();
        Assert.True(PlayerPrefs.GetInt("score_Temp") > 1);
        // Each kill is added to score_Final once: for example, kills worth 2 and 3 give score_Temp
        // 5 and score_Final 15.
        Assert.Equal(10 + PlayerPrefs.GetInt("score_Temp"), PlayerPrefs.GetInt("score_Final"));
    }

    [Fact]
    public void NoRecordBelowTheLevelsBest()
    {
        // Set before Play; one kill scores at most 5 in the first test, far below 29, so the best
        // stays and no record clone is made.
        PlayerPrefs.SetInt("ScoreLevel_1", 29);
        Play();
        KillWithTheBeam();
        Assert.Equal(29, PlayerPrefs.GetInt("ScoreLevel_1"));
        Assert.Null(Find("Novo_Recorde(Clone)"));
    }

    [Fact]
    public void PhasersAndSpecialShotsDamageEnemies()
    {
        Play();
        // x 0.35 is the right-hand phaser's offset from the ship, as LevelTests measures it, so
        // that phaser meets this enemy.
        var enemy = Spawn(Prefab("Inimigo"), 0.35f, 0);
        Do("GameController PlayerFirePhaser", "wait 0.3");
        var health = enemy.GetComponent<Enemy_Health>();
        Assert.Equal(5, health.vida);
        // The special shot prefab is taken from the Laser component and spawned below the enemy
        // without its pickup; it takes vida from 5 down to 2.
        Spawn(Find("Laser_Gun").GetComponent<Laser>().laserSpecial, 0.35f, -1);
        Do("wait 0.3");
        Assert.Equal(2, health.vida);
    }

    [Fact]
    public void SpawnersDropEnemiesThatFireAndRamThePlayer()
    {
        Play();
        var enemy = Spawn(Prefab("Inimigo"), 0, -1.7f);
        Do("wait 0.1");
        // From the full 10, ramming the ship costs 3 and leaves an explosion clone; the enemy is
        // gone 0.3 s after the spawn.
        Assert.Equal(7, Game.playerHealth);
        Assert.NotNull(Find("Explosao(Clone)"));
        Do("wait 0.2");
        Assert.False(enemy);

        // Play disabled the spawner, so it is found with inactive set to true, as GameObject.Find
        // would skip it.
        Find("Spawner", true).SetActive(true);
        Do("wait 8");
        Assert.Contains("Inimigo(Clone)", screen);
        Assert.Contains("Bullet(Clone)", screen);
        // Which pickup or asteroid drops is a random draw, so any Up_ prefab is accepted.
        Assert.Matches(@"(Asteroide|Up_\w+)\(Clone\)", screen);
    }

    [Fact]
    public void EnemyShotsAndAsteroidsHurtThePlayer()
    {
        Play();
        var bullet = Spawn(Bullet, 0, -1.8f);
        Do("wait 0.2");
        // An enemy bullet costs 1 and is destroyed on the hit.
        Assert.Equal(9, Game.playerHealth);
        Assert.False(bullet);

        // Two seconds outlast the invulnerability that the bullet hit started (about two seconds,
        // per the next test), so the asteroid's hit counts.
        Do("wait 2");
        var asteroid = Spawn(Prefab("Asteroide"), 0, -2);
        Do("wait 0.1");
        // The asteroid costs 2, survives the hit and is gone a second later.
        Assert.Equal(7, Game.playerHealth);
        Assert.True(asteroid);
        Do("wait 1");
        Assert.False(asteroid);
    }

    [Fact]
    public void HitShrinksTheHealthBarFlashesAndGivesAboutTwoSecondsOfInvulnerability()
    {
        Play();
        var ship = Player.GetComponent<Player>();
        Spawn(Bullet, 0, -2.2f);
        Do("wait 0.05");
        Assert.Equal(Color.red, Player.GetComponent<SpriteRenderer>().color);
        Assert.Contains("HealthBar 0.00 4.60 0.90", screen);
        // This second bullet arrives during the invulnerability, so health stays 9; the window
        // closes between 1.85 and 2.15 s after the first hit.
        Spawn(Bullet, 0, -2.2f);
        Do("wait 1.8");
        Assert.Equal(9, Game.playerHealth);
        Assert.True(ship.invulnerable);
        Do("wait 0.3");
        Assert.False(ship.invulnerable);

        // Two rams of 3 each are far more than the 2 left, so this life is lost: Max_Life falls
        // from 3 to 2, and after 2 s the level comes back with 10 health and its briefing.
        Game.playerHealth = 2;
        Spawn(Prefab("Inimigo"), 0, -2);
        Spawn(Prefab("Inimigo"), 0, -2);
        Do("wait 0.1");
        Assert.Contains("HealthBar 0.00 4.60 0.00", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("Max_Life"));
        Assert.Contains("Vidas: 2", Do("wait 2"));
        Assert.Equal(10, Game.playerHealth);
        Assert.Contains("Titulo_Missao", screen);
    }

    [Fact]
    public void StarHealsUpToTheMaximum()
    {
        Play();
        Game.playerHealth = 5;
        Spawn(Prefab("Up_Star"), 0, -2.5f);
        Do("wait 0.1");
        // The heal is random, so only a range is checked.
        Assert.InRange(Game.playerHealth, 5.5f, 10);
        // From 9.9 any heal is capped at the maximum of 10; the star is gone after 1.1 s.
        Game.playerHealth = 9.9f;
        var star = Spawn(Prefab("Up_Star"), 0, -2.5f);
        Do("wait 1.1");
        Assert.Equal(10, Game.playerHealth);
        Assert.False(star);
    }

    [Fact]
    public void ShotsPassThroughAStar()
    {
        Play();
        // A special shot below the star and an enemy bullet above it both cross its spot; after
        // 1.5 s the star is still there and no special shot clone is left.
        var star = Spawn(Prefab("Up_Star"), -1.5f, 3);
        Spawn(Find("Laser_Gun").GetComponent<Laser>().laserSpecial, -1.5f, 2.6f);
        Spawn(Bullet, -1.5f, 3.3f);
        Do("wait 1.5");
        Assert.True(star);
        Assert.Null(Find("Laser_Especial(Clone)"));
    }

    [Fact]
    public void SpecialPickupAddsSpecialShotsForItsTime()
    {
        Play();
        Spawn(Prefab("Up_Laser"), 0, -2.5f);
        Do("GameController PlayerFire true");
        var laser = Find("Laser_Gun").GetComponent<Laser>();
        Assert.True(laser.laserSpecialOn);
        // The special shot time is random, so it is checked as a range and then used as the wait
        // itself.
        Assert.InRange(laser.timeFireLaserSpecial, 3, 9);
        Do("wait 0.25");
        // Within a quarter second of holding fire, two special shot clones exist.
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Laser_Especial(Clone)"));
        Do("wait " + laser.timeFireLaserSpecial);
        Assert.False(laser.laserSpecialOn);
    }

    [Fact]
    public void ShieldPickupRaisesTheShieldThatDestroysWhatTouchesItThenDropsOnItsTimer()
    {
        Play();
        Spawn(Prefab("Up_Protect"), 0, -2.5f);
        Do("wait 0.1");
        Assert.NotNull(Find("Player_Protect"));
        // x 0.9 lies beside the ship, where the raised shield destroys the asteroid while health
        // stays at 10.
        var asteroid = Spawn(Prefab("Asteroide"), 0.9f, -2.5f);
        Do("wait 0.1");
        Assert.False(asteroid);
        Assert.Equal(10, Game.playerHealth);
        // Each element of the lazy sequence runs one 0.1 s wait, so the shield must drop within
        // 300 steps, 30 s of game time.
        Assert.Contains(Enumerable.Range(0, 300).Select(_ => Do("wait 0.1")), s => !s.Contains("Player_Protect"));
    }

    [Fact]
    public void MutedShotsAreSilent()
    {
        Play();
        Do("GameController PlayerFirePhaser");
        Assert.True(Find("Phaser(Clone)").GetComponent<AudioSource>().isPlaying);
        // SoundGame on the pause panel mutes sound; Last finds the newest phaser because each
        // GameObject is appended to Engine.objects when it is made.
        Do("PanelPause SoundGame", "GameController PlayerFirePhaser");
        Assert.False(Engine.objects.Last(o => o.name == "Phaser(Clone)").GetComponent<AudioSource>().isPlaying);
        // An enemy bullet placed well away from the ship is checked for being silent as well.
        var bullet = Spawn(Bullet, 0, 3);
        Do("wait 0.1");
        Assert.False(bullet.GetComponent<AudioSource>().isPlaying);
    }
}
