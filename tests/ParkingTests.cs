/*
 * Runs xUnit tests that drive the Garage and GamePlay scenes through Play's text commands and
 * check shown objects, time scale, saved PlayerPrefs and the loaded scene index. Play.Start resets
 * PlayerPrefs and time scale, but static fields such as MainMenuButtonHandler.LevelSelectionPanel
 * carry across scene starts, which the menu tests rely on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkingTests
{
    // Starts parking level n after its spoken instruction, with levelUnlocked as given.
    static void Start(int level, int unlocked = 0)
    {
        Play.Start("GamePlay", ("SelectedLevel", level), ("levelUnlocked", unlocked));
        // The instruction runs at time scale 0.2 for five seconds, so later waits run at normal
        // speed, and those five seconds take one off the 60-second clock.
        Play.Do("wait 5");
    }

    static string Timer => Play.Get<Text>("Timer").text;

    [Fact]
    public void GarageCameraEasesToTheNamedViewAndOpensAtLevelsAfterNextLevel()
    {
        // False opens the Garage at its main view with the camera at z 0, and true opens it at the
        // level view.
        MainMenuButtonHandler.LevelSelectionPanel = false;
        Play.Start("Garage", ("levelUnlocked", 3));
        // With levelUnlocked 3, levels up to 3 show no lock and level 4 still does.
        Assert.False(Play.Shown("Lock3"));
        Assert.True(Play.Shown("Lock4"));
        Play.Do("click Levels", "wait 1");
        var camera = Play.Obj("MenuCamera").transform;
        // Precision 0 compares values rounded to whole numbers.
        Assert.Equal(20, camera.position.z, 0);
        Assert.Equal(90, camera.eulerAngles.y, 0);
        Play.Do("click Back", "wait 1");
        Assert.Equal(0, camera.position.z, 0);
        MainMenuButtonHandler.LevelSelectionPanel = true;
        Play.Start("Garage");
        Play.Do("wait 1");
        Assert.Equal(20, Play.Obj("MenuCamera").transform.position.z, 0);
        Play.Do("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ChoosingALevelSavesItAndLoadsGamePlay()
    {
        Play.Start("Garage");
        Play.Do("click Level7");
        Assert.Equal(7, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(4, Engine.scene);
        Assert.True(Play.Shown("level7") && Play.Shown("Car5"));
    }

    [Fact]
    public void LevelSetUpShowsItsLevelAndColouredCarAndPlaysTheInstructionSlowly()
    {
        Play.Start("GamePlay", ("SelectedLevel", 10));
        Assert.True(Play.Shown("level10") && Play.Shown("Car5"));
        Assert.False(Play.Shown("level1") || Play.Shown("Car1"));
        Assert.Equal(Color.yellow, Play.Get<Renderer>("Car5").material.color);
        Assert.Equal(new Vector3(450, 4, 40), Play.Obj("Marker").transform.position);
        // Set-up slows time at once, and the instruction ends between 4.9 and 5.0 seconds.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(Play.Shown("Instruction"));
        Assert.Equal("60", Timer);
        Play.Do("wait 4.9");
        Assert.Equal(0.2f, Time.timeScale);
        Play.Do("wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("Instruction"));
    }

    [Fact]
    public void CountdownTurnsRedBelowElevenAndFailsAtOne()
    {
        Start(1);
        // 60 − 1 − 47.9 leaves 11.1, shown as 11, and 0.2 seconds later 10.9 shows two decimals in
        // red.
        Play.Do("wait 47.9");
        Assert.Equal("11", Timer);
        var output = Play.Do("wait 0.2");
        Assert.Matches(@"^10\.\d\d$", Timer);
        Assert.Equal(Color.red, Play.Get<Text>("Timer").color);
        Assert.Contains("sound hurryUp", output);
        // The hurry-up sound plays only on crossing below eleven, and ten more seconds leave 0.9,
        // which ends the level.
        Assert.DoesNotContain("sound hurryUp", Play.Do("wait 10"));
        Assert.Equal("Timer's Up", Timer);
        Assert.True(Play.Shown("LevelFailed"));
        Assert.False(Play.Shown("StayTimer"));
        Assert.Null(Play.Obj("LevelComplete"));
        // Failing sets 0.0001, unlike pause's 0.00001.
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void StayingInTheFinishForFourSecondsClearsAndLeavingResets()
    {
        Start(2, unlocked: 5);
        Play.Do("enter Car2 Finish", "wait 2");
        Assert.Equal("3", Play.Get<Text>("StayText").text);
        // Leaving hides the count, and re-entering needs the full four seconds again.
        Play.Do("exit Car2 Finish");
        Assert.False(Play.Shown("StayText"));
        Play.Do("enter Car2 Finish", "wait 3.9");
        Assert.False(Play.Shown("LevelComplete"));
        Play.Do("wait 0.1");
        Assert.True(Play.Shown("LevelComplete"));
        Assert.False(Play.Shown("Timer") || Play.Shown("Finish"));
        Assert.Equal(100000, LevelHandler.Timer, 0);
        // Clearing level 2 with 5 saved keeps 5, and clearing level 6 raises it to 6.
        Assert.Equal(5, PlayerPrefs.GetInt("levelUnlocked"));
        Start(6, unlocked: 5);
        Play.Do("enter Car6 Finish", "wait 4");
        Assert.Equal(6, PlayerPrefs.GetInt("levelUnlocked"));
    }

    [Fact]
    public void TwoObstacleHitsMarkTheImagesTheThirdFailsAndAPersonFailsAtOnce()
    {
        Start(1);
        // Each wall hit reddens the next Hit image and shows the crash camera at scale 0.2 for at
        // most 3.75 seconds, and the third hit fails.
        Play.Do("collide Car1 Wall 5");
        Assert.Equal(Color.red, Play.Get<Image>("Hit1").color);
        Assert.True(Play.Shown("CrashCamera"));
        Assert.Equal(0.2f, Time.timeScale);
        Play.Do("wait 3.75");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("CrashCamera"));
        Play.Do("collide Car1 Wall 5");
        Assert.Equal(Color.red, Play.Get<Image>("Hit2").color);
        Assert.False(Play.Shown("LevelFailed"));
        Assert.Contains("sound crash", Play.Do("wait 4.1", "collide Car1 Wall 5"));
        Assert.True(Play.Shown("LevelFailed"));
        Assert.True(Play.Get<CarCollider>("Car1").crash);
        Start(1);
        Play.Do("collide Car1 Person 5");
        Assert.True(Play.Shown("LevelFailed"));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void PauseResumeRetryHomeNextQuitAndSteering()
    {
        Start(1);
        Play.Do("click pause");
        Assert.True(Play.Shown("PauseMenu"));
        Assert.Equal(0.00001f, Time.timeScale);
        Play.Do("click resume");
        Assert.Equal(1, Time.timeScale);
        var rcc = RCC_Settings.instance;
        // Clicking the current mode's button cycles through Tilt (accelerometer), SideButtons
        // (neither) and Wheel (steering wheel).
        Play.Do("click Wheel");
        Assert.True(Play.Shown("Tilt") && rcc.useAccelerometerForSteering && !rcc.useSteeringWheelForSteering);
        Play.Do("click Tilt");
        Assert.True(Play.Shown("SideButtons") && !rcc.useAccelerometerForSteering && !rcc.useSteeringWheelForSteering);
        Play.Do("click SideButtons");
        Assert.True(Play.Shown("Wheel") && rcc.useSteeringWheelForSteering);
        Play.Do("click pause", "click retry", "wait 1");
        Assert.Equal(4, Engine.scene);
        // Waiting five seconds lets the reloaded level's instruction finish, and home loads scene
        // 3 with the level panel off.
        Play.Do("wait 5", "click pause", "click home", "wait 1");
        Assert.Equal(3, Engine.scene);
        Assert.False(MainMenuButtonHandler.LevelSelectionPanel);
        Start(1);
        // After a person crash the quit click does not quit, and the pause menu's quit does.
        Play.Do("collide Car1 Person 5", "click quit");
        Assert.False(Engine.quit);
        Play.Do("click pause", "click quit");
        Assert.True(Engine.quit);
        Start(1);
        Play.Do("enter Car1 Finish", "wait 4", "click next", "wait 0.5");
        Assert.Equal(3, Engine.scene);
        Assert.True(MainMenuButtonHandler.LevelSelectionPanel);
    }

    [Fact]
    public void TrafficManagerFollowsTheCarAndTheArrowPointsAtTheDestination()
    {
        Start(2);
        // Level 2's destination is at (50, 0, 40).
        Play.Do("move Car2 50 0 0");
        // From (50,0,0) the destination lies straight along +z, so the yaw is 0, and from (0,0,40)
        // it lies along +x, so the yaw is 90.
        Assert.Equal(new Vector3(50, 0, 0), Play.Obj("TrafficManager").transform.position);
        Assert.Equal(0, Play.Obj("Arrow").transform.eulerAngles.y, 1);
        Play.Do("move Car2 0 0 40");
        Assert.Equal(90, Play.Obj("Arrow").transform.eulerAngles.y, 1);
    }
}
