/*
 * Drives the menu scene through scripted commands and checks the on-screen text, the saved
 * PlayerPrefs values and the audio sources. Each test begins from the state its GameTest base
 * provides. Host.Start() runs the menu start again, so a test can check what survives a restart.
 * Do runs its commands in order and returns a screen text that the tests match against.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 8: the menu scene.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartSavesDefaultsOnceAndChangesTheBackgroundEveryFiveSeconds()
    {
        // A fresh start shows the defaults and also writes them, so the checks cover both the
        // label and the saved values.
        Assert.Contains("Som: Desativar  Som", screen);
        Assert.Contains("Volume: 0.3", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("Max_Life"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("VolumeSomBackground"));

        var background = Find("Background").GetComponent<MeshRenderer>();
        Assert.NotEqual("Fundo_0", background.material.name);
        // Clearing the material lets the test see the next swap as a change from null, whatever
        // material it picks.
        background.material = null;
        Do("wait 4.8");
        Assert.Null(background.material);
        // Null at 4.8 seconds and set at 5.1 seconds puts the swap inside that window.
        Do("wait 0.3");
        Assert.NotNull(background.material);

        // A value saved before a second start must survive it, so defaults are written only when
        // nothing is stored yet.
        PlayerPrefs.SetInt("Max_Life", 1);
        Host.Start();
        Assert.Equal(1, PlayerPrefs.GetInt("Max_Life"));
    }

    [Fact]
    public void SoundButtonsFlipTheLabelTheSavedMuteAndEveryAudioSource()
    {
        Do("Main SoundGame");
        Assert.Contains("Som: Ativar  Som", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute_Sound"));
        Assert.True(Find("Main Camera").GetComponent<AudioSource>().mute);

        // Muting in the menu must carry into a level, including sources that start there.
        Play();
        Assert.True(Player.GetComponent<AudioSource>().mute);
        Assert.True(Find("Laser_Gun").GetComponent<AudioSource>().mute);
        Assert.True(Find("MainScreen").GetComponent<AudioSource>().mute);
        // The pause panel's sound button turns sound back on: the saved flag returns to 0 and each
        // source is unmuted.
        Do("PanelPause SoundGame");
        Assert.Equal(0, PlayerPrefs.GetInt("Mute_Sound"));
        Assert.False(Player.GetComponent<AudioSource>().mute);
        Assert.False(Find("MainScreen").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void VolumeStepsAndIsSaved()
    {
        // Two steps of 0.1 from the default 0.3 give 0.5; float sums are compared to 3 decimal
        // places.
        Do("Main VolumeSomBack 0.1", "Main VolumeSomBack 0.1");
        Assert.Contains("Volume: 0.5", screen);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("VolumeSomBackground"), 3);
        Assert.Equal(0.5f, Find("Main Camera").GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void VolumeShowsMaxAndMinPastItsEnds()
    {
        // Nine steps up from 0.3 would reach 1.2, so the value is held at 1 and the label reads
        // Máx.
        Do(Enumerable.Repeat("Main VolumeSomBack 0.1", 9).ToArray());
        Assert.Contains("Volume: Máx.", screen);
        Assert.Equal(1f, PlayerPrefs.GetFloat("VolumeSomBackground"));

        // Eleven steps down from 1 go below zero; the label reads Mín. and 0.01 is stored instead.
        Do(Enumerable.Repeat("Main VolumeSomBack -0.1", 11).ToArray());
        Assert.Contains("Volume: Mín.", screen);
        Assert.Equal(0.01f, PlayerPrefs.GetFloat("VolumeSomBackground"));
    }

    [Fact]
    public void VolumeStepsDownToMinFromTheStartAndKeepsItAtTheNextStart()
    {
        // Steps go from 0.3 to 0.2 and 0.1; the third step would reach zero, so it shows Mín.
        Assert.Contains("Volume: 0.2", Do("Main VolumeSomBack -0.1"));
        Assert.Contains("Volume: 0.1", Do("Main VolumeSomBack -0.1"));
        Assert.Contains("Volume: Mín.", Do("Main VolumeSomBack -0.1"));
        Assert.Equal(0.01f, PlayerPrefs.GetFloat("VolumeSomBackground"));
        // The minimum is restored from the saved 0.01 when the menu starts again.
        Assert.Contains("Volume: Mín.", Host.Start());
    }

    [Fact]
    public void PlayLoadsLevelOneOnANewGameElseTheHighestLevelReached()
    {
        Assert.StartsWith("[Level_1]", Do("Main PlayGame"));

        // With level 3 reached, Play loads Level_3 instead of Level_1.
        PlayerPrefs.SetInt("Level_Achieved", 3);
        Host.Start();
        Assert.StartsWith("[Level_3]", Do("Main PlayGame"));
    }

    [Fact]
    public void LevelSelectOpensTheLevelsReachedAndPlaysTheChosenOne()
    {
        PlayerPrefs.SetInt("Level_Achieved", 2);
        // Buttons are enabled up to the reached level and disabled past it.
        Do("Panel_Levels LevelSelect 2");
        Assert.Contains("Btn_Level_2 on", screen);
        Assert.Contains("Btn_Level_3 off", screen);
        Assert.Contains("Nivel_Selecionado: Nivel Selecionado: 2", screen);

        Assert.StartsWith("[Level_2]", Do("Panel_Levels PlayLevel"));
    }

    [Theory]
    [InlineData("PanelsLeft", "Panel_Levels -1080.00 0.00")]
    [InlineData("PanelsRight", "Panel_Opcoes 1080.00 0.00")]
    [InlineData("PanelsUp", "Panel_Creditos 0.00 1920.00")]
    [InlineData("PanelsDown", "Panel_Ajuda 0.00 -1920.00")]
    public void PanelsSlideInAndOut(string panels, string hidden)
    {
        // The first word of the expected text is the panel name.
        var name = hidden.Split(' ')[0];
        // The first toggle slides the panel to the centre within a second; the second sends it
        // back to its offset.
        Do(panels + " MenuStatus 0", "wait 1");
        Assert.Contains(name + " 0.00 0.00", screen);
        Do(panels + " MenuStatus 0", "wait 1");
        Assert.Contains(hidden, screen);
    }

    [Fact]
    public void CenterPanelShowsAndHides()
    {
        Assert.Contains("Panel_Sair", Do("PanelCenter MenuStatus 0"));
        Assert.DoesNotContain("Panel_Sair", Do("PanelCenter MenuStatus 0"));
    }

    [Fact]
    public void ClearSettingsStartsTheMenuAgainWithTheDefaults()
    {
        PlayerPrefs.SetInt("Level_Achieved", 4);
        // Sound is muted and the volume changed first, so the defaults have to be restored, not
        // merely left in place.
        Do("Main SoundGame", "Main VolumeSomBack 0.5", "Main ClearSettings");
        Assert.Contains("Som: Desativar  Som", screen);
        Assert.Contains("Volume: 0.3", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Level_Achieved"));
        Assert.Equal(3, PlayerPrefs.GetInt("Max_Life"));
    }

    [Fact]
    public void EscapeQuitsFromTheMenuAndFromALevel()
    {
        Do("key Escape");
        Assert.True(Engine.quit);

        // A level is loaded from a fresh start so that quitting there is tested apart from the
        // menu case.
        Host.Start();
        Play();
        Assert.False(Engine.quit);
        Do("key Escape");
        Assert.True(Engine.quit);
    }
}
