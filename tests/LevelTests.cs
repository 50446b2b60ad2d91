/*
 * Drives the Level scene through scripted input under xUnit and checks the scene state that
 * results: objectives and time scale, pause and ads, steering settings, scene loads, switching
 * between car and robot, checkpoints, wrecks, clear and rate prompts, robot moves and scenery.
 * Most tests begin through Start, which writes the static AppController and LevelController fields
 * the scene reads, then loads the scene with optional PlayerPrefs, so static state must be set
 * before Play.Start. Play.Do takes command strings such as click, wait, move, enter, exit and
 * collide, and tests search the text it returns for sounds, ads and opened pages. The chosen car's
 * object name comes from Car, so it follows whatever carCount the load picked.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Name of the car object picked for this load, e.g. carCount 2 gives "car2"; read it only
    /// after Play.Start so it matches the car the scene chose.
    /// </summary>
    static string Car => "car" + AppController.carCount;

    // Starts level n (or free mode) with its objective dismissed, as a person does first.
    static void Start(int level = 0, bool free = false, params (string, int)[] prefs)
    {
        AppController.GoToLevel = level;
        AppController.IsFreeMode = free;
        // controlCount is static, so it is zeroed here; otherwise a value left by an earlier test
        // would carry into this load.
        LevelController.controlCount = 0;
        Play.Start("Level", prefs);
        // Free mode shows no objective, as the free-mode test asserts, so there is nothing to
        // dismiss there.
        if (!free) Play.Do("click cancelObjective");
    }

    /// <summary>
    /// The wait of 2.5 s outlasts the whole switch sequence, which the switch test times at about
    /// 2.46 s, so callers see the finished state.
    /// </summary>
    static void Switch() => Play.Do("click switch", "wait 2.5");

    [Fact]
    public void ALevelStartsWithOnlyItsLevelAChosenCarAtTheStartAndItsObjectiveInFrozenTime()
    {
        // Cleared first so that the later assertion proves the level load itself turns wheel
        // steering on.
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        AppController.GoToLevel = 3;
        AppController.IsFreeMode = false;
        Play.Start("Level");
        Assert.InRange(AppController.carCount, 0, 3);
        Assert.True(Play.Shown("level3"));
        Assert.False(Play.Shown("level0"));
        Assert.Equal(new Vector3(300, 0, 0), Play.Obj(Car).transform.position);
        Assert.True(Play.Shown("Objective3"));
        // The objective freezes time with a tiny scale rather than exactly zero; dismissing it
        // restores a scale of 1.
        Assert.Equal(0.000001f, Time.timeScale);
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(Play.Shown("Robot"));
        Play.Do("click cancelObjective");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("Objective"));
    }

    [Fact]
    public void FreeModeLeavesTheLevelsAloneAndStartsAtAFreePoint()
    {
        Start(free: true);
        Assert.True(Play.Shown("level0") && Play.Shown("level10"));
        Assert.False(Play.Shown("Objective"));
        Assert.Equal(-50, Play.Obj(Car).transform.position.z);
    }

    [Fact]
    public void PauseFreezesCameraAndTimeAndRunsTheAdChainOncePerLoad()
    {
        Start();
        Switch();
        // The first pause of a load emits the StartApp call; the last pause in this test checks
        // that it is not repeated within the same load.
        var output = Play.Do("click pause");
        Assert.Contains("StartApp show", output);
        Assert.True(Play.Shown("PauseMenu"));
        Assert.False(Play.Shown("RobotControls"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Play.Get<Rigidbody>("CarCamera").constraints);
        Assert.False(Play.Get<RCC_Camera>("CarCamera").enabled);
        Assert.Equal(0.000001f, Time.timeScale);
        // The banner call arrives only after a short delay, so it appears in the output of the
        // wait rather than of the click.
        Assert.Contains("Admob banner LetfBanner", Play.Do("wait 0.2"));
        Play.Do("click resume");
        Assert.False(Play.Shown("PauseMenu"));
        Assert.True(Play.Shown("RobotControls"));
        Assert.True(Play.Get<RCC_Camera>("CarCamera").enabled);
        Assert.Equal(RigidbodyConstraints.None, Play.Get<Rigidbody>("CarCamera").constraints);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("StartApp", Play.Do("click pause"));
    }

    [Fact]
    public void SteeringButtonsSetTheCarSettings()
    {
        Start();
        var rcc = RCC_Settings.Instance;
        // Controls cycles accelerometer, then neither, then steering wheel; tilt and LftRightBtns
        // each set one mode directly.
        Play.Do("click controls");
        Assert.True(rcc.useAccelerometerForSteering && !rcc.useSteeringWheelForSteering);
        Play.Do("click controls");
        Assert.False(rcc.useAccelerometerForSteering || rcc.useSteeringWheelForSteering);
        Play.Do("click controls");
        Assert.True(!rcc.useAccelerometerForSteering && rcc.useSteeringWheelForSteering);
        Play.Do("click tilt");
        Assert.True(rcc.useAccelerometerForSteering && !rcc.useSteeringWheelForSteering);
        Play.Do("click LftRightBtns");
        Assert.False(rcc.useAccelerometerForSteering || rcc.useSteeringWheelForSteering);
    }

    [Fact]
    public void ReplyMenuAndNextLoadTheirScenes()
    {
        Start(free: true);
        // Scene indices as asserted here: 2 reloads the level, 0 is the menu, 1 is the scene that
        // shows LevelSelect.
        Play.Do("click pause", "click reply");
        Assert.Equal(2, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Play.Do("click pause", "click menu");
        Assert.Equal(0, Engine.scene);
        // Reloads the level so the end-of-level panels can be forced on and their buttons pressed.
        Start();
        Play.Obj("RateUs").SetActive(true);
        Play.Do("click no");
        Assert.False(Play.Shown("RateUs"));
        Play.Obj("LevelComplete").SetActive(true);
        Play.Do("click next", "wait 0.5");
        Assert.Equal(1, Engine.scene);
        Assert.True(Play.Shown("LevelSelect"));
    }

    [Fact]
    public void SwitchTurnsTheCarIntoTheRobotWhereItStoodAndBack()
    {
        Start();
        // The car is moved to (5,0,7) first so the robot's spawn point can be checked against it.
        Play.Do($"move {Car} 5 0 7", "click switch");
        Assert.True(Play.Get<Rigidbody>(Car).isKinematic && Play.Get<Rigidbody>("Robot").isKinematic);
        Assert.True(Play.Shown("SwitchEffect"));
        // The robot appears between 1.48 s and 1.50 s after the click; both bodies stay kinematic
        // until about 2.46 s, when the effect also ends.
        Play.Do("wait 1.48");
        Assert.False(Play.Shown("Robot"));
        Play.Do("wait 0.02");
        Assert.True(Play.Shown("Robot") && Play.Shown("ChaseCamera") && Play.Shown("RobotControls"));
        Assert.False(Play.Shown(Car) || Play.Shown("CarCamera") || Play.Shown("CarControls"));
        Assert.Equal(new Vector3(5, 0, 7), Play.Obj("Robot").transform.position);
        Assert.Equal("Robot", Play.Get<TS_Spawner_Follow>("ChaseCamera").target.name);
        Play.Do("wait 0.96");
        Assert.False(Play.Get<Rigidbody>(Car).isKinematic || Play.Get<Rigidbody>("Robot").isKinematic);
        Assert.False(Play.Shown("SwitchEffect"));
        // Moving the robot before switching back shows that the car returns where the robot stood,
        // not where the car was left.
        Play.Do("move Robot 1 0 2");
        Switch();
        Assert.True(Play.Shown(Car) && Play.Shown("CarControls") && Play.Shown("CarCamera"));
        Assert.False(Play.Shown("Robot"));
        Assert.Equal(new Vector3(1, 0, 2), Play.Obj(Car).transform.position);
        Assert.Equal(Car, Play.Get<TS_Spawner_Follow>("ChaseCamera").target.name);
    }

    [Fact]
    public void CarCheckpointsCountAndTheLastJudgesTheWrecksOnEachEntry()
    {
        Start(1);
        Play.Do($"enter {Car} checkpoint1", "wait 0.1");
        Assert.False(Play.Shown("checkpoint1"));
        Assert.True(Play.Shown("checkpoint2"));
        // The arrow, at the origin, turns to checkpoint2 at (100, 0, 100).
        Assert.Equal(45, Play.Obj("Arrow").transform.eulerAngles.y, 1);
        Play.Do($"enter {Car} checkpoint2", "wait 0.1", $"enter {Car} checkpoint3", "wait 0.1");
        Assert.True(Play.Shown("Popup"));
        // Entering the last checkpoint with no wrecks opens a popup showing 0 wrecked and 1 still
        // needed.
        Assert.Equal("0", Play.Get<UnityEngine.UI.Text>("Wrecked").text);
        Assert.Equal("1", Play.Get<UnityEngine.UI.Text>("Remaining").text);
        Play.Do("click cancel");
        Assert.False(Play.Shown("Popup"));
        // The speed-20 hit wrecks taxi0, yet a second enter while the car is still inside
        // checkpoint3 does not clear the level.
        Play.Do($"collide {Car} taxi0 20", "wait 1.2", $"enter {Car} checkpoint3", "wait 0.1");
        Assert.False(Play.Shown("LevelCleared"));
        // Only an exit followed by a new entry re-judges the wrecks, and with one wreck the level
        // clears.
        Play.Do($"exit {Car} checkpoint3", "wait 0.1", $"enter {Car} checkpoint3", "wait 0.1");
        Assert.True(Play.Shown("LevelCleared"));
    }

    [Fact]
    public void RobotCheckpointsCountToo()
    {
        Start(0);
        Switch();
        // The robot wrecks taxi0 first with a speed-14 hit; counter then records the first
        // checkpoint.
        Play.Do("collide Robot taxi0 14", "wait 1.2", "enter Robot checkpoint1", "wait 0.1");
        Assert.Equal(1, AppController.counter);
        Assert.False(Play.Shown("checkpoint1"));
        Play.Do("enter Robot checkpoint2", "wait 0.1");
        Assert.True(Play.Shown("LevelCleared"));
    }

    [Fact]
    public void HardHitsWreckTrafficAndSlowOnesDoNothing()
    {
        Start();
        // Speed 19 does not wreck the taxi, 20 does; a second hit on the wrecked taxi still leaves
        // destroyCarCount at 1.
        Play.Do($"collide {Car} taxi0 19", "wait 1.2");
        Assert.False(Play.Shown("Fire"));
        Play.Do($"collide {Car} taxi0 20", $"collide {Car} taxi0 20");
        Assert.True(Play.Shown("Fire"));
        Play.Do("wait 1.1");
        Assert.False(Play.Shown("Fire"));
        Assert.Equal("wreckedTaxi", Play.Obj("taxi0").transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().material.mainTexture.name);
        Assert.False(Play.Get<TSSimpleCar>("taxi0").enabled || Play.Get<TSAntiRollBar>("taxi0").enabled);
        Assert.Equal(1, AppController.destroyCarCount);
        Play.Do("wait 1.9");
        // About 3 s after the wreck the taxi has been moved to (0,-100,0).
        Assert.Equal(new Vector3(0, -100, 0), Play.Obj("taxi0").transform.position);
        Switch();
        // Robot hits use a lower threshold: 13 leaves taxi1 intact, 14 wrecks it.
        Play.Do("collide Robot taxi1 13", "wait 1.2");
        Assert.Equal(1, AppController.destroyCarCount);
        Play.Do("collide Robot taxi1 14", "wait 1.2");
        Assert.Equal(2, AppController.destroyCarCount);
    }

    [Fact]
    public void ClearingSavesTheLevelAndAsksToRateEverySecondClearUntilRated()
    {
        // lvlClearCount starts at 1, so this clear is the second one and brings up the rate
        // prompt, after which the count resets to 0.
        Start(4, prefs: ("lvlClearCount", 1));
        // Both taxis are wrecked first so that the final checkpoint accepts the clear.
        Play.Do($"collide {Car} taxi0 20", $"collide {Car} taxi1 20", "wait 1.2", $"enter {Car} checkpoint1", "wait 0.1");
        var output = Play.Do($"enter {Car} checkpoint2", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("level4"));
        Assert.True(Play.Shown("LevelCleared"));
        Assert.Contains("sound levelClear", output);
        Assert.False(Play.Shown("LevelComplete"));
        Assert.True(Play.Shown("RateUs"));
        Assert.Equal(0, PlayerPrefs.GetInt("lvlClearCount"));
        // LevelComplete follows LevelCleared after about 1.92 s.
        Play.Do("wait 1.92");
        Assert.True(Play.Shown("LevelComplete"));
        // Rating opens the store page, records IsRateUs as 1 and hides the prompt.
        Assert.Contains("open https://play.google.com", Play.Do("click yes"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsRateUs"));
        Assert.False(Play.Shown("RateUs"));
    }

    [Fact]
    public void RobotMovesRingsKickAndSounds()
    {
        Start();
        Switch();
        // The robot's skin texture follows the chosen car index, as the car name does.
        Assert.Equal("robotSkin" + AppController.carCount, Play.Get<Renderer>("RobotBody").material.mainTexture.name);
        Assert.Contains("punch", Play.Do("click punch"));
        Assert.Contains("Robot animates kicking door", Play.Do("click kick"));
        Play.Do("click jumpattack");
        Assert.True(Play.Get<Animator>("Robot").applyRootMotion);
        // Holding Jump at (3,0,4) sets the landing-sound flag and puts Rings at the robot's
        // position.
        Play.Do("move Robot 3 0 4", "down Jump");
        Assert.True(CrossPlatformInputManager.GetButton("Jump") && AppController.robotLandSound);
        Assert.Equal(new Vector3(3, 0, 4), Play.Obj("Rings").transform.position);
        // Rings hide on release and reappear 0.46 s to 0.50 s later together with Rings2.
        Play.Do("up Jump", "wait 0.46");
        Assert.False(CrossPlatformInputManager.GetButton("Jump") || Play.Shown("Rings"));
        Play.Do("wait 0.04");
        Assert.True(Play.Shown("Rings") && Play.Shown("Rings2"));
        // A ground hit plays the landing sound only while robotLandSound is set, and the flag
        // clears within a second; wall impacts need a speed above 10 to sound.
        Assert.Contains("sound landing", Play.Do("collide Robot Ground 6"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("Rings") || AppController.robotLandSound);
        Assert.DoesNotContain("sound landing", Play.Do("collide Robot Ground 6"));
        Assert.DoesNotContain("sound", Play.Do("collide Robot Wall 10"));
        Assert.Contains("sound robotImpact", Play.Do("collide Robot Wall 11"));
        Play.Do("enter Robot HitZone");
        Assert.True(Play.Get<Collider>("Kick").enabled);
        Play.Do("exit Robot HitZone");
        Assert.False(Play.Get<Collider>("Kick").enabled);
    }

    [Fact]
    public void ChaseCameraStaysBehindAndAboveItsTarget()
    {
        Start();
        Switch();
        // Worked example: with the robot at (10,2,10) the camera settles 5 above and 10 behind on
        // z, at (10,7,0), facing yaw 0.
        Play.Do("move Robot 10 2 10", "wait 5");
        var camera = Play.Obj("ChaseCamera").transform;
        Assert.Equal(7, camera.position.y, 1);
        Assert.Equal(10, camera.position.x, 1);
        Assert.Equal(0, camera.position.z, 1);
        Assert.Equal(0, camera.eulerAngles.y, 1);
    }

    [Fact]
    public void SceneryCheckpointsSpinTrailerHooksParticlesPushAndMusicPlays()
    {
        Start();
        Play.Do("wait 0.1");
        float before = Play.Obj("checkpoint1").transform.eulerAngles.y;
        Play.Do("wait 0.02");
        // A turn of 4 degrees in 0.02 s is 200 degrees per second; Mathf.Repeat wraps the
        // difference into 0 to 360, so a turn past 360 still measures 4.
        Assert.Equal(4, Mathf.Repeat(Play.Obj("checkpoint1").transform.eulerAngles.y - before, 360), 2);
        // Contact with Finish makes the trailer's rotatearound target the current car.
        Play.Do("collide Trailer Finish 1");
        Assert.Equal(Car, Play.Get<rotatearound>("Trailer").sphereObject.name);
        // With the car at (0,0,10), the Blast particles leave it with velocity (0,0,2).
        Play.Do($"move {Car} 0 0 10", $"particle Blast {Car}");
        Assert.Equal(new Vector3(0, 0, 2), Play.Get<Rigidbody>(Car).velocity);
        Assert.True(Play.Get<AudioSource>("Music").isPlaying);
    }
}
