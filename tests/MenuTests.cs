/*
 * Drives the Menu scene under xUnit with scripted clicks and waits, checking panel changes, level
 * unlocking and delayed loading, sound and music, rating and quitting, and the circling showcase.
 * Start writes the static AppController flags that the menu reads on load, so they must be set
 * before Play.Start. Some tests call Play.Start again to reload with saved PlayerPrefs, or to see
 * whether a flag survives a second load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static void Start(bool nextLevel = false)
    {
        AppController.IsNextLevel = nextLevel;
        AppController.IsSound = true;
        Play.Start("Menu");
    }

    [Fact]
    public void PlayBackAndChallengesMoveBetweenPanels()
    {
        Start();
        Play.Do("click Play");
        Assert.True(Play.Shown("ModePanel"));
        Assert.False(Play.Shown("MainPanel"));
        Play.Do("click Back");
        Assert.True(Play.Shown("MainPanel"));
        Play.Do("click Play", "click challengesMode");
        Assert.True(Play.Shown("LevelSelect"));
        Assert.False(AppController.IsFreeMode);
    }

    [Fact]
    public void ComingBackFromALevelOpensLevelSelectOnce()
    {
        Start(nextLevel: true);
        Assert.True(Play.Shown("LevelSelect"));
        Assert.False(Play.Shown("MainPanel"));
        // Reloading without setting IsNextLevel again shows MainPanel, so only the first load
        // opens LevelSelect.
        Play.Start("Menu");
        Assert.True(Play.Shown("MainPanel"));
    }

    [Fact]
    public void OnlyOpenLevelsCanBePressedAndOneLoadsTheLevelAfterTwoPointNineSeconds()
    {
        Start();
        // Reloads with level2 saved as 1, which makes Level3 pressable while Level1 stays locked.
        Play.Start("Menu", ("level2", 1));
        Play.Do("click Play", "click challengesMode");
        Assert.Contains("Level1 is locked", Play.Do("click Level1"));
        Assert.True(Play.Get<Button>("Level3").interactable);
        Play.Do("click Level3");
        Assert.Equal(3, AppController.GoToLevel);
        Assert.True(Play.Shown("LoadingPanel"));
        // At 2.8 s scene 1 is still loaded; scene 2 loads by 2.9 s.
        Play.Do("wait 2.8");
        Assert.Equal(1, Engine.scene);
        Assert.Contains("scene 2", Play.Do("wait 0.1"));
    }

    [Fact]
    public void FreeModeLoadsTheLevelInFreeMode()
    {
        Start();
        Play.Do("click Play", "click freeMode");
        Assert.True(AppController.IsFreeMode);
        Assert.True(Play.Shown("LoadingPanel"));
        Assert.Contains("scene 2", Play.Do("wait 2.9"));
    }

    [Fact]
    public void SoundSwitchesTheVolumeOffAndMuteBackOn()
    {
        Start();
        Assert.False(Play.Shown("Mute"));
        Play.Do("click Sound");
        // soundoff is saved as 1 and the listener muted; Mute swaps the buttons back and restores
        // a volume of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("soundoff"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Play.Shown("Mute"));
        Assert.False(Play.Shown("Sound"));
        Play.Do("click Mute");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Play.Shown("Sound"));
    }

    [Fact]
    public void QuitAsksToRateUntilRatedThenAsksToQuit()
    {
        Start();
        Play.Do("click quit");
        Assert.True(Play.Shown("RatePrompt"));
        Play.Do("click later");
        Assert.True(Play.Shown("QuitPrompt"));
        Play.Do("click no");
        Assert.False(Play.Shown("QuitPrompt"));
        Play.Do("click RateDialogue");
        Assert.Contains("open https://play.google.com/store/apps/details", Play.Do("click now"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsRateUs"));
        Assert.False(Play.Shown("RatePrompt"));
        Assert.Contains("developer?id=", Play.Do("click More"));
        Assert.Contains("open https://play.google.com/store/apps/details", Play.Do("click Rate"));
        // Once IsRateUs is 1, quit goes straight to QuitPrompt without the rate prompt.
        Play.Do("click quit");
        Assert.True(Play.Shown("QuitPrompt"));
        Assert.False(Play.Shown("RatePrompt"));
        Play.Do("click yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MusicPlaysWhileSoundIsOn()
    {
        Start();
        Assert.True(Play.Get<AudioSource>("Music").isPlaying);
        AppController.IsSound = false;
        // Music follows IsSound within 0.1 s without any click.
        Play.Do("wait 0.1");
        Assert.False(Play.Get<AudioSource>("Music").isPlaying);
        AppController.IsSound = true;
        Play.Do("wait 0.1");
        Assert.True(Play.Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void ShowcaseCirclesTheCarAtItsSpeed()
    {
        Start();
        var showcase = Play.Obj("Showcase").transform;
        var from = showcase.position;
        Play.Do("wait 1");
        var to = showcase.position;
        Assert.Equal(5, to.magnitude, 3);
        // Signed angle between the two positions in the xz plane, as atan2 of cross over dot: from
        // (5,0,0) to (4.33,0,2.5) gives cross 12.5 and dot 21.65, so 30 degrees in one second at
        // radius 5.
        float turned = Mathf.Atan2(from.x * to.z - from.z * to.x, from.x * to.x + from.z * to.z) * Mathf.Rad2Deg;
        Assert.Equal(30, System.Math.Abs(turned), 1);
    }
}
