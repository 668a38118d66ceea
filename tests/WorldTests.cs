/*
 * Plays levels and checks the world: how the mothership moves, fires and dies, falling debris,
 * effects that remove themselves, and the end screen that asks for a name. Timing checks sit just
 * before and just after the moment an event should happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 19 to 21: the mothership, the background and effects, the end screen.</summary>
public class WorldTests : GameTest
{
    [Fact]
    public void MothershipEntersDriftsFiresAndExplodesAtNoHealthEndingTheLevel()
    {
        Play(5);
        var boss = Find("Nave_Mae");
        // The boss starts at height 8 and comes down to 5 within four seconds.
        Assert.Equal(8, boss.transform.position.y, 1);
        Do("wait 4");
        Assert.Equal(5, boss.transform.position.y, 1);
        // Forty samples half a second apart cover twenty seconds; the conditional makes each wait
        // run before x is read.
        var xs = Enumerable.Range(0, 40).Select(_ => Do("wait 0.5") != null ? boss.transform.position.x : 0).ToArray();
        Assert.True(xs.Max() - xs.Min() > 0.5f, "drifted sideways");
        Assert.Contains("Bullet(Clone)", screen);

        // With health set to 1, a single player shot kills it.
        boss.GetComponent<Enemy_Health>().vida = 1;
        Do("GameController PlayerFire true", "wait 1");
        Assert.True(boss.GetComponent<Enemy_Boss>().death);
        // The death flag is set while the object still exists and its explosion plays.
        Assert.True(boss);
        Assert.Contains("Explosao(Clone)", screen);
        Assert.Equal(100, PlayerPrefs.GetInt("score_Temp"));
        // Still on level 5 after 8.5 more seconds, then on Level_6 one second later.
        Assert.StartsWith("[Level_5]", Do("wait 8.5"));
        Assert.StartsWith("[Level_6]", Do("wait 1"));
    }

    [Fact]
    public void MothershipPastAnEdgeHeadsBackInside()
    {
        Play(5);
        var boss = Find("Nave_Mae");
        Do("wait 4");
        // The boss is placed past the right edge after its entry; thirty seconds later it must be
        // back between -1.6 and 1.6.
        boss.transform.position = new Vector3(2, 5, 0);
        Do("wait 30");
        Assert.True(boss);
        Assert.InRange(boss.transform.position.x, -1.6f, 1.6f);
    }

    [Fact]
    public void DebrisFallsAndEffectsRemoveThemselvesWithTheirSoundUnlessMuted()
    {
        Play();
        Do("wait 3");
        var debris = Engine.objects.Where(o => o.name == "Detrito(Clone)").ToArray();
        Assert.NotEmpty(debris);
        // Every debris piece is scaled between 0.1 and 1.
        Assert.All(debris, d => Assert.InRange(d.transform.localScale.x, 0.1f, 1));
        var y = debris[0].transform.position.y;
        Do("wait 0.1");
        Assert.True(debris[0].transform.position.y < y);

        var explosion = Spawn(Prefab("Inimigo").GetComponent<EnemyController>().explosion, 0, 0);
        var banner = Spawn(Game.timeOver, 0, 0);
        Do("wait 0.1");
        Assert.True(explosion.GetComponent<AudioSource>().isPlaying);
        Do("wait 0.5");
        // An explosion is gone after 0.6 seconds, while the time-over banner is still there and is
        // gone by 2.1.
        Assert.False(explosion);
        Assert.True(banner);
        Do("wait 1.5");
        Assert.False(banner);

        // The pause panel's sound button mutes here, so a new explosion must stay silent.
        Do("PanelPause SoundGame");
        explosion = Spawn(explosion = Prefab("Inimigo").GetComponent<EnemyController>().explosion, 0, 0);
        Do("wait 0.1");
        Assert.False(explosion.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EndScreenAsksThePilotsNameThenShowsTheRunsTotalThenGoesToTheMenu()
    {
        PlayerPrefs.SetInt("Level_Achieved", 6);
        // From level 6, NextLevel leads to Level_7, the end screen.
        Do("Main PlayGame", "GameController NextLevel");
        // The final score is set after loading, so the total is read when the step is taken.
        PlayerPrefs.SetInt("score_Final", 42);
        Assert.StartsWith("[Level_7]", screen);
        Assert.DoesNotContain("Btn_Continuar", screen);

        // The continue button shows only once a name has been typed.
        Assert.Contains("Btn_Continuar on", Do("type Nome Ana"));
        Do("Level_Finish NextStep");
        Assert.Contains("Titulo_Final: Bom trabalho piloto Ana até a próxima missão.", screen);
        Assert.Contains("Texto_Final: Ana Pontuação: 42 pontos.", screen);
        Assert.DoesNotContain("Nome:", screen);

        // The second step returns to the menu and resets the final score to 0.
        Assert.StartsWith("[Main]", Do("Level_Finish NextStep"));
        Assert.Equal(0, PlayerPrefs.GetInt("score_Final"));
    }
}
