/*
 * Checks a level's flow from start to finish by driving the game through GameTest's text commands:
 * the briefing, the controls, the two ways a level ends, the interstitial and rewarded ads, lives
 * and the pause panel. Scene changes are seen through the screen text that Do returns, which
 * starts with the loaded scene in brackets, and timings are bracketed by two waits, one just
 * before the change and one just after.
 */
using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9, 10, 15 to 18: a level's start, controls, end, lives and pause.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartSavesProgressResetsScoreSpawnsThePlayerAndPausesOnTheBriefing()
    {
        // A stale level score of 9 is saved first to show that starting a level zeroes it.
        PlayerPrefs.SetInt("score_Temp", 9);
        Do("Main PlayGame");
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Achieved"));
        Assert.Equal(0, PlayerPrefs.GetInt("score_Temp"));
        Assert.NotNull(Player);
        Assert.Contains("Vidas: 3", screen);
        Assert.Contains("Nivel: Nível 1", screen);
        Assert.Contains("Titulo_Missao: Missão - 1", screen);
        Assert.Contains("pontuação máxima de 50 pontos, ou sobreviver aos ataques alienigenas por 1 minutos e 0 segundos.", screen);
        // The briefing freezes time, so the timer still reads 01:00 after a further second of
        // waits.
        Assert.Equal(0, Time.timeScale);
        Do("wait 1");
        Assert.Contains("Timer: 01:00", screen);

        // After resuming, 1.5 s leaves 58.5 s, shown as 00:58, so the timer drops the fraction.
        Do("Panel_Mission PauseGame", "wait 1.5");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Missao", screen);
        Assert.Contains("Timer: 00:58", screen);
    }

    [Fact]
    public void BriefingTellsOfTheMothershipAndTheFinalMission()
    {
        // Level 5's briefing tells of the mothership; NextLevel from there brings up the final
        // mission's title.
        PlayerPrefs.SetInt("Level_Achieved", 5);
        Assert.Contains("Destruir a 1° Nave Mãe alienigena, atingindo assim a pontuação máxima de 100 pontos.", Do("Main PlayGame"));
        Assert.Contains("Titulo_Missao: Missão Final", Do("GameController NextLevel"));
    }

    [Fact]
    public void ControlsMoveAndStopTheShipHoldTheBeamAndFirePhasersFromAlternateSides()
    {
        Play();
        Do("GameController PlayerMove 1", "wait 0.5");
        var x = Player.transform.position.x;
        Assert.True(x > 1.5f, "moved right: " + x);
        Do("GameController PlayerMove 0", "wait 0.5");
        // With the move set to 0, the ship stays at the same x to two decimals.
        Assert.Equal(x, Player.transform.position.x, 2);

        var beam = Find("Laser_Gun").GetComponent<LineRenderer>();
        Do("GameController PlayerFire true");
        Assert.True(beam.enabled);
        Do("GameController PlayerFire false");
        Assert.False(beam.enabled);

        // Sorting by offset makes the check pass whichever side fires first; rounded, the two
        // phasers sit 0.35 to either side of the ship.
        Do("GameController PlayerFirePhaser", "GameController PlayerFirePhaser");
        var phasers = Engine.objects.Where(o => o.name == "Phaser(Clone)").Select(o => o.transform.position.x - x).OrderBy(d => d).ToArray();
        Assert.Equal(new[] { -0.35f, 0.35f }, phasers.Select(d => (float)Math.Round(d, 2)));
    }

    [Fact]
    public void TheSideWallsStopTheShipThatStillFiresBothPhasersThere()
    {
        Play();
        // Three seconds of moving left would carry the ship past the wall, so the range shows the
        // wall stops it.
        Do("GameController PlayerMove -1", "wait 3");
        Assert.InRange(Player.transform.position.x, -3.2f, -1.5f);
        Do("GameController PlayerFirePhaser", "GameController PlayerFirePhaser", "wait 0.5");
        // Both phasers are above y 1 half a second later, so the wall stops neither shot.
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Phaser(Clone)" && o.transform.position.y > 1));
        Do("GameController PlayerMove 1", "wait 4");
        Assert.InRange(Player.transform.position.x, 1.5f, 3.2f);
    }

    [Fact]
    public void TimeOverShowsItsEffectThenTheNextLevel()
    {
        Play();
        // After 58.5 s, 1.5 s are left and the timer shows 00:01; a second later it reads 00:00
        // and the time over clone appears.
        Do("wait 58.5");
        Assert.Contains("Timer: 00:01", screen);
        Assert.Null(Find("Time_Over(Clone)"));
        Do("wait 1");
        Assert.Contains("Timer: 00:00", screen);
        Assert.NotNull(Find("Time_Over(Clone)"));
        // Level 2 is loaded within 4 s of the time over effect.
        Assert.StartsWith("[Level_2]", Do("wait 4"));
    }

    [Fact]
    public void MaxScoreShowsItsEffectThenTheNextLevel()
    {
        Play();
        // 50 is level 1's target score, as its briefing states.
        PlayerPrefs.SetInt("score_Temp", 50);
        Do("wait 0.1");
        Assert.NotNull(Find("Max_Score(Clone)"));
        // The scene changes between 3.9 and 4.1 s after the target is reached.
        Do("wait 3.8");
        Assert.StartsWith("[Level_1]", screen);
        Assert.StartsWith("[Level_2]", Do("wait 0.2"));
    }

    [Fact]
    public void OnAnAdsLevelTheInterstitialShowsFirstAndClosingItMovesOn()
    {
        // Level 3 sets nextLevelAds; the saved Mute_Sound of 1 must still be 1 after the ad.
        Play(3);
        Assert.True(Game.nextLevelAds);
        PlayerPrefs.SetInt("Mute_Sound", 1);
        PlayerPrefs.SetInt("score_Temp", 70);
        // Level 3 still shows after 1.9 s and level 4 is loaded by 2.1 s.
        Do("wait 1.9");
        Assert.StartsWith("[Level_3]", screen);
        Assert.StartsWith("[Level_4]", Do("wait 0.2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mute_Sound"));
    }

    [Fact]
    public void WithNoInterstitialLoadedTheAdsLevelStillMovesOn()
    {
        Play(3);
        // With the interstitial dropped, the level still moves on by 2.1 s.
        Do("GameController DestroyAds");
        PlayerPrefs.SetInt("score_Temp", 70);
        Assert.StartsWith("[Level_4]", Do("wait 2.1"));
    }

    [Fact]
    public void OutOfLivesTheCountdownShowsThenTheRewardedVideoRefillsThem()
    {
        // One life and 1 health, so the single bullet ends the last life.
        PlayerPrefs.SetInt("Max_Life", 1);
        Play();
        Game.playerHealth = 1;
        Spawn(Bullet, 0, -1.5f);
        Do("wait 2.5");
        Assert.Equal(0, PlayerPrefs.GetInt("Max_Life"));
        Assert.Null(Player);
        // The prefix matches 19:50 through 19:59, leaving room for a few seconds of countdown.
        Assert.Contains("Cronometro: 19:5", screen);
        Assert.Contains("Vidas: 0", screen);

        // Watching the rewarded video refills lives to 3, brings the ship back and hides the
        // countdown.
        Do("GameController AssistirVideo");
        Assert.Equal(3, PlayerPrefs.GetInt("Max_Life"));
        Assert.NotNull(Player);
        Assert.DoesNotContain("Cronometro", screen);
        // Reads the delegate behind the ad's private OnAdRewarded field and checks that it holds
        // exactly one handler, on the GameController, so a handler added twice would fail.
        var rewarded = (Delegate)typeof(RewardBasedVideoAd).GetField("OnAdRewarded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(RewardBasedVideoAd.Instance);
        Assert.Equal(new object[] { Game }, rewarded.GetInvocationList().Select(d => d.Target));
    }

    [Fact]
    public void LivesComeBackWhenTheCountdownHasRunOutOnTheLevelsFirstScreen()
    {
        PlayerPrefs.SetInt("Max_Life", 0);
        // The countdown's end is saved as now in ticks, so by the time the level starts it has run
        // out and lives refill to 3.
        PlayerPrefs.SetString("Tempo_Final", DateTime.Now.Ticks.ToString());
        Do("Main PlayGame");
        Assert.Equal(3, PlayerPrefs.GetInt("Max_Life"));
        Assert.NotNull(Player);
        Assert.Contains("Vidas: 3", screen);
        Assert.Contains("Titulo_Missao: Missão - 1", screen);
    }

    [Fact]
    public void PausePanelPausesResumesRestartsAndGoesToTheMenu()
    {
        Play();
        Do("GameController PlayerMove 1", "wait 0.25", "PanelPause PauseGame");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Titulo_Pause: Nível - 1", screen);
        var x = Player.transform.position.x;
        // Time is frozen, so a second of waits leaves the ship where it was.
        Do("wait 1");
        Assert.Equal(x, Player.transform.position.x);

        Do("PanelPause PauseGame", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Titulo_Pause", screen);
        // The move command is still in force after the resume, so the ship goes on moving right.
        Assert.True(Player.transform.position.x > x);

        // Restarting reloads level 1 with the ship back at its starting place, and MainLevel goes
        // back to the menu.
        Do("PanelPause ResetLevel");
        Assert.StartsWith("[Level_1]", screen);
        Assert.Contains("Player 0.00 -2.50", screen);
        Assert.StartsWith("[Main]", Do("PanelPause MainLevel"));
    }
}
