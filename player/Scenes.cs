// The build's scenes, made in code in place of the engine's scene files: only the objects that the
// scripts look up by tag or are wired to, named so a person can type them, with blank placeholders
// for art and sound.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Program.Start calls this on every start, so the scenes are only added while the list is
        // empty.
        if (Engine.scenes.Count > 0) return;
        Engine.scenes.Add(("Splash", Splash));
        Engine.scenes.Add(("Menu", Menu));
        Engine.scenes.Add(("Level", Level));
        Engine.scenes.Add(("Garage", Garage));
        Engine.scenes.Add(("GamePlay", GamePlay));
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        // While a scene is being built Engine.loading is set, so this activates nothing;
        // Engine.Load activates the active roots once the build is done.
        g.SetActive(active);
        return g;
    }

    // A panel that starts hidden, with its buttons.
    static GameObject Panel(GameObject parent, string name, params (string name, Action click)[] buttons)
    {
        // The panel is made inactive before its buttons are added, so none of them is active until
        // a script shows the panel.
        var panel = Obj(name, parent, active: false);
        foreach (var (button, click) in buttons) Btn(panel, button, click);
        return panel;
    }

    static Button Btn(GameObject parent, string name, Action click)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        b.onClick = click;
        return b;
    }

    static Text Txt(GameObject parent, string name, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Clips are mono at 44100 samples a second, so Clip("click", 0.2f) holds 8820 samples and its
    /// length comes back as 0.2 seconds.
    /// </summary>
    static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static AudioSource Sound(GameObject g, AudioClip clip = null, bool enabled = true)
    {
        var a = g.AddComponent<AudioSource>();
        a.clip = clip;
        // A source made with enabled false does not play its clip when its object comes on, since
        // play on awake only runs for an enabled source.
        a.enabled = enabled;
        return a;
    }

    // Scene 0: the splash with its loading bar.
    static void Splash()
    {
        var splash = Obj("Splash");
        // The pani script is given the Renderer on the same Splash object.
        splash.AddComponent<pani>().rend = splash.AddComponent<Renderer>();
        var loading = splash.AddComponent<mainloading>();
        loading.sl = Obj("LoadingBar", splash).AddComponent<Slider>();
        // The slider's value is clamped to its range, so with 100 as maximum it can show a
        // percentage from 0 to 100.
        loading.sl.maxValue = 100;
        loading.mytex = Txt(splash, "Percent");
    }

    // Scene 1: the car-robot game's menu.
    static void Menu()
    {
        var canvas = Obj("Menu");
        var c = canvas.AddComponent<Controller>();
        Sound(canvas);
        c.clickButton = Clip("click", 0.2f);
        // Only MainPanel (index 0) starts shown; ModePanel, LevelSelect, LoadingPanel and
        // RatePrompt (indexes 1 to 4) are hidden panels, and AskToRate is the same object as index
        // 4.
        c.menus = new[] { Obj("MainPanel", canvas), Panel(canvas, "ModePanel"), Panel(canvas, "LevelSelect"), Panel(canvas, "LoadingPanel"), Panel(canvas, "RatePrompt") };
        c.AskToRate = c.menus[4];
        c.askToQuit = Panel(canvas, "QuitPrompt");
        // A panel number under 5 picks from c.menus and 5 picks the quit prompt; the click sends
        // the arg, or the button's own name when there is none, so RemoveAds sends "Remove Ads".
        Button Press(int panel, string name, string arg = null) => Btn(panel < 5 ? c.menus[panel] : c.askToQuit, name, () => c.onButtonPress(arg ?? name));
        foreach (var name in new[] { "Play", "quit", "Rate", "More" }) Press(0, name);
        Press(0, "RemoveAds", "Remove Ads");
        Press(0, "RateDialogue", "Rate Dialogue");
        c.soundButton = Press(0, "Sound").gameObject;
        c.muteButton = Press(0, "Mute").gameObject;
        foreach (var name in new[] { "freeMode", "challengesMode", "Back" }) Press(1, name);
        // Level0 sends "0" and is never locked, while the loop below makes Level1 to Level10,
        // sending "1" to "10", with c.buttons[i] holding Level i+1.
        Press(2, "Level0", "0");
        c.buttons = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            c.buttons[i] = Press(2, "Level" + (i + 1), "" + (i + 1));
            // Every numbered level starts locked, so the player reports "locked" for it until a
            // script makes it interactable again.
            c.buttons[i].interactable = false;
        }
        Press(2, "Back");
        Press(4, "now");
        Press(4, "later");
        Press(5, "yes");
        Press(5, "no");
        var music = Obj("Music");
        music.AddComponent<SoundController>();
        Sound(music, Clip("menuMusic", 60));
        var car = Obj("ShowcaseCar");
        var showcase = Obj("Showcase");
        // The showcase stands 5 units along x from the car at the origin, with speed 30 handed to
        // its rotatearound script.
        showcase.transform.position = new Vector3(5, 0, 0);
        var turn = showcase.AddComponent<rotatearound>();
        turn.sphereObject = car;
        turn.speed = 30;
    }

    static GameObject At(GameObject g, float x, float y, float z)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject Solid(string name, string tag = "Untagged", GameObject parent = null)
    {
        var g = Obj(name, parent, tag);
        g.AddComponent<Collider>();
        return g;
    }

    // Scene 2: a level of the car-robot game.
    static void Level()
    {
        var spawner = Obj("Spawner").AddComponent<Spawner>();
        var ui = Obj("LevelUI");
        var lc = ui.AddComponent<LevelController>();
        Sound(ui);
        lc.clickButton = Clip("click", 0.2f);
        // Each button's click passes its own name to lc.ButtonClick, since the foreach variable is
        // a new one on every pass and each lambda keeps its own.
        void Buttons(GameObject panel, params string[] names) { foreach (var n in names) Btn(panel, n, () => lc.ButtonClick(n)); }
        var gc = Obj("GameController").AddComponent<GameController>();
        gc.lvlCompleteText = Txt(ui, "LevelCleared", "Level cleared!").gameObject;
        // The cleared text is made under LevelUI but hidden at once, and the same object is later
        // handed to every car's checkpoint script.
        gc.lvlCompleteText.SetActive(false);
        Buttons(gc.lvlComplete = Panel(ui, "LevelComplete"), "next", "reply", "menu");
        // The chained assignment gives GameController and LevelController the same RateUs panel.
        Buttons(gc.rateUsDailog = lc.rateUsDailog = Panel(ui, "RateUs"), "yes", "no");
        gc.clearSound = Panel(ui, "ClearSound");
        Sound(gc.clearSound, Clip("levelClear", 2));
        Buttons(lc.pauseMenu = Panel(ui, "PauseMenu"), "resume", "reply", "menu");
        lc.loadingObj = Panel(ui, "Loading");
        Buttons(lc.popUp = Panel(ui, "Popup"), "cancel");
        var wrecked = Txt(lc.popUp, "Wrecked");
        var remaining = Txt(lc.popUp, "Remaining");
        Buttons(lc.objective = Panel(ui, "Objective"), "cancelObjective");
        // Index 0, the car controls, starts shown; index 1 is the hidden robot panel, also held by
        // the LevelController as robotCanvas.
        gc.UIControlls = new[] { Obj("CarControls", ui), lc.robotCanvas = Panel(ui, "RobotControls") };
        Buttons(gc.UIControlls[0], "pause", "controls", "tilt", "LftRightBtns");
        Buttons(lc.robotCanvas, "pause");
        // Each of the two control sets gets its own "switch" button, and both call
        // gc.ButtonClicked("switch").
        foreach (var controls in gc.UIControlls) Btn(controls, "switch", () => gc.ButtonClicked("switch"));
        var effect = gc.particlePrefeb = Obj("SwitchEffect", active: false);
        // The effect and both ring objects are inactive roots, so they are not listed until a
        // script turns them on.
        var rings = new[] { Obj("Rings", active: false), Obj("Rings2", active: false) };

        lc.Cam_Object = Obj("CarCamera");
        lc.Cam_Object.AddComponent<RCC_Camera>();
        lc.Cam_Object.AddComponent<Rigidbody>();
        gc.TS_Spawner = Obj("ChaseCamera", active: false);
        var follow = gc.TS_Spawner.AddComponent<TS_Spawner_Follow>();
        follow.rotationDamping = 3;
        follow.heightDamping = 2;
        // The car camera starts active and the chase camera inactive, and cameras keeps them in
        // that order.
        gc.cameras = new[] { lc.Cam_Object, gc.TS_Spawner };

        var robot = Solid("Robot", "Robot");
        robot.AddComponent<Rigidbody>();
        // The impact source does not play when the robot comes on, as playOnAwake is off; it plays
        // only when a script asks.
        Sound(robot, Clip("robotImpact")).playOnAwake = false;
        var hit = robot.AddComponent<RobotHitControl>();
        hit.kick = Solid("Kick", parent: robot);
        // With its collider off, Kick cannot be touched: collide or enter with Kick reports no
        // contact until a script enables that collider.
        hit.kick.GetComponent<Collider>().enabled = false;
        hit.bodyMesh = Obj("RobotBody", robot);
        hit.bodyMesh.AddComponent<Renderer>();
        hit.robotTextures = new Texture[4];
        for (int i = 0; i < 4; i++) hit.robotTextures[i] = new Texture { name = "robotSkin" + i };
        hit.clickButton = Clip("landing");
        var moves = robot.AddComponent<RobotAnimController>();
        moves.anim = robot.AddComponent<Animator>();
        foreach (var move in new[] { "punch", "kick", "jumpattack" }) Btn(lc.robotCanvas, move, () => moves.buttonClicked(move));
        // The Jump button gets no click action; only the down and up presses reach its
        // ButtonHandler.
        var jump = Btn(lc.robotCanvas, "Jump", null).gameObject.AddComponent<UnityStandardAssets.CrossPlatformInput.ButtonHandler>();
        jump.GetComponent<Button>().onDown = jump.SetDownState;
        jump.GetComponent<Button>().onUp = jump.SetUpState;
        jump.Name = "Jump";
        jump.timer = 0.5f;
        jump.ringParticles = rings[0];
        jump.ringParticles1 = rings[1];
        Obj("RingPoint", robot, "ringParticle");
        // FindWithTag returns the first active object with a tag in the order made, so while the
        // robot is active its SwitchPoint is found before any car's.
        Obj("SwitchPoint", robot, "particlePos");
        gc.robots = new[] { robot };

        // GameController and Spawner share the one array of four cars, so a change to one is seen
        // by the other.
        gc.cars = spawner.vehicle = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var car = spawner.vehicle[i] = Solid("car" + i, "Player");
            car.AddComponent<Rigidbody>();
            car.AddComponent<Renderer>();
            var checkpoints = car.AddComponent<Cylender>();
            checkpoints.lvlCompleteText = gc.lvlCompleteText;
            checkpoints.lvlComplete = gc.lvlComplete;
            Obj("SwitchPoint", car, "particlePos");
        }
        spawner.level = new GameObject[11];
        lc.objectives = new GameObject[11];
        // Cars to wreck by level index: levels 0 to 2 need 1, 3 to 5 need 2, 6 to 8 need 3, and 9
        // and 10 need 4.
        int[] toWreck = { 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4 };
        for (int l = 0; l < 11; l++)
        {
            var level = spawner.level[l] = Obj("level" + l);
            var cube = level.AddComponent<CubeScript>();
            // All eleven CubeScripts share this one array and the one popup with its two texts.
            cube.CarToDestroy = toWreck;
            cube.popUp = lc.popUp;
            cube.destroyedCar = wrecked;
            cube.remainingCar = remaining;
            // Even levels get two checkpoints and odd ones three: level 2 has 2 and level 3 has 3.
            cube.cylinders = new GameObject[2 + l % 2];
            // Level l's start is at x = 100 * l and checkpoint k at z = 50 * (k + 1), so level 2's
            // checkpoints stand at (200, 0, 50) and (200, 0, 100).
            At(Obj("Start", level, "startPosition"), 100 * l, 0, 0);
            for (int k = 0; k < cube.cylinders.Length; k++)
            {
                cube.cylinders[k] = At(Solid("checkpoint" + (k + 1), "cylender", level), 100 * l, 0, 50 * (k + 1));
                cube.cylinders[k].AddComponent<rotatearound>().isCylender = true;
            }
            // Level 3's objective reads "Level 3: pass 3 checkpoints and wreck 2 cars".
            lc.objectives[l] = Txt(lc.objective, "Objective" + l, $"Level {l}: pass {cube.cylinders.Length} checkpoints and wreck {toWreck[l]} cars").gameObject;
        }
        // The three free-mode starts stand 300 units apart along x, each 50 units behind the
        // origin on z.
        spawner.freeModePoz = new[] { At(Obj("FreeStart0"), 0, 0, -50), At(Obj("FreeStart1"), 300, 0, -50), At(Obj("FreeStart2"), 600, 0, -50) };

        // The three taxis share the one wreck texture.
        var wreck = new Texture { name = "wreckedTaxi" };
        for (int i = 0; i < 3; i++)
        {
            // The taxis stand at x = 0, 20 and 40, 30 units ahead on z.
            var taxi = At(Solid("taxi" + i), 20 * i, 0, 30);
            taxi.AddComponent<Rigidbody>();
            taxi.AddComponent<TSSimpleCar>();
            taxi.AddComponent<TSAntiRollBar>();
            taxi.AddComponent<AI_CarHitController>().taxiTexture = wreck;
            // The renderer sits three levels down, as TaxiModel/TaxiFrame/TaxiBody under the taxi.
            Obj("TaxiBody", Obj("TaxiFrame", Obj("TaxiModel", taxi))).AddComponent<Renderer>();
            Obj("Fire", taxi, active: false);
        }
        // DestroyPos sits 100 units below the origin.
        At(Obj("DestroyPos", tag: "destroyPos"), 0, -100, 0);
        Solid("HitZone", "hitCollider");
        Solid("Ground", "ground");
        Solid("Wall", "ColliderTag");
        Obj("Arrow").AddComponent<ArrowPointing>();
        var music = Obj("Music");
        music.AddComponent<SoundController>();
        Sound(music, Clip("levelMusic", 60));
        Obj("Blast").AddComponent<ParticlesCollision>();
        Solid("Trailer").AddComponent<rotatearound>().isTrailer = true;
        Solid("Finish", "Finish");
    }

    // Scene 3: the parking game's garage, where the camera moves between views.
    static void Garage()
    {
        var views = new[] { Obj("MainView").transform, At(Obj("LevelView"), 0, 2, 20).transform };
        // LevelView stands at (0, 2, 20), turned 90 degrees about the vertical axis; MainView
        // stays at the origin with no turn.
        views[1].rotation = Quaternion.Euler(0, 90, 0);
        var menu = Obj("MenuCamera").AddComponent<MainMenuButtonHandler>();
        menu.currentPos = views[0];
        menu.LevelPostion = views[1];
        var levels = Obj("LevelMenu").AddComponent<MeneLevelHandler>();
        levels.loading = Obj("Loading", active: false);
        var main = Obj("MainButtons");
        // Levels and Back both go through MenuButtonHandler, one with the level view and the other
        // with the main view.
        Btn(main, "Levels", () => menu.MenuButtonHandler(views[1]));
        Btn(main, "Quit", menu.QuitBtn);
        var select = Obj("LevelButtons");
        Btn(select, "Back", () => menu.MenuButtonHandler(views[0]));
        menu.images = new GameObject[17];
        for (int i = 0; i < 17; i++)
        {
            // The for loop's i is a single variable shared by every pass, so each lambda gets its
            // own copy; without it every button would pass the value i has after the loop.
            int level = i + 1;
            var button = Btn(select, "Level" + level, () => levels.Levels(level)).gameObject;
            // Each Lock image is a child of its level's button, with menu.images[i] belonging to
            // level i + 1.
            menu.images[i] = Obj("Lock" + level, button);
            menu.images[i].AddComponent<Image>();
        }
    }

    // Scene 4: a timed level of the parking game.
    static void GamePlay()
    {
        var ui = Obj("HUD");
        var lh = Obj("LevelHandler").AddComponent<LevelHandler>();
        // The LevelHandler's source is disabled, so it does not play on coming on.
        Sound(lh.gameObject, enabled: false);
        lh.GamePlaySpeek = new[] { Clip("hurryUp", 2), Clip("timeUp", 2) };
        lh.timerText = Txt(ui, "Timer");
        lh.stayTimer = Obj("StayTimer", ui);
        var stay = Txt(lh.stayTimer, "StayText");
        // The stay text starts hidden inside the StayTimer object, which itself starts shown.
        stay.gameObject.SetActive(false);
        lh.DestinationPoint = Obj("Marker").transform;
        var gh = Obj("GameHandler").AddComponent<GameHandler>();
        Btn(ui, "pause", gh.PauseBtn);
        gh.PauseMenuPanel = Panel(ui, "PauseMenu", ("resume", gh.OnResumeBtn), ("retry", gh.OnRetry), ("home", gh.OnHome), ("quit", gh.OnQuit));
        lh.levelfailedPanel = Panel(ui, "LevelFailed", ("retry", gh.OnRetry), ("home", gh.OnHome));
        lh.LevelComplete = Panel(ui, "LevelComplete", ("next", gh.NextLevel), ("retry", gh.OnRetry), ("home", gh.OnHome));
        gh.LoadingPenel = Obj("Loading", ui, active: false);
        gh.steering = Btn(ui, "Wheel", gh.Onsteeting).gameObject;
        gh.tlte = Btn(ui, "Tilt", gh.Ontlte).gameObject;
        gh.acceration = Btn(ui, "SideButtons", gh.Onacceration).gameObject;
        // Only the Wheel button starts shown; Tilt and SideButtons are hidden.
        gh.tlte.SetActive(false);
        gh.acceration.SetActive(false);
        gh.instruction = Obj("Instruction", ui, active: false);
        // Instruction starts hidden; its source is enabled with play on awake, so the 3.3-second
        // clip plays each time the object is shown.
        Sound(gh.instruction, Clip("instruction", 3.3f));
        var hits = new[] { Obj("Hit1", ui).AddComponent<Image>(), Obj("Hit2", ui).AddComponent<Image>() };
        var crashCamera = Obj("CrashCamera", active: false);
        var traffic = Obj("TrafficManager").transform;
        lh.LevelArray = new GameObject[17];
        for (int i = 0; i < 17; i++)
            At(Obj("Destination", lh.LevelArray[i] = Obj("level" + (i + 1), active: false), "DestinationTag"), 50 * i, 0, 40);
        Solid("Finish", "LevelCompletedTag");
        Solid("Wall", "ColliderTag");
        Solid("Person", "PersonHit");
        lh.Cars = new GameObject[6];
        lh.CarMaterialcolor = new Material[6];
        for (int i = 0; i < 6; i++)
        {
            var car = lh.Cars[i] = Solid("Car" + (i + 1), "Player");
            // All six cars start inactive and with disabled sources.
            car.SetActive(false);
            car.AddComponent<Rigidbody>();
            // The car's material is the same object as CarMaterialcolor[i], so a colour set
            // through either one is seen by both.
            car.AddComponent<Renderer>().material = lh.CarMaterialcolor[i] = new Material { name = "car" + (i + 1) };
            Sound(car, enabled: false);
            var c = car.AddComponent<CarCollider>();
            c.ITManager = traffic;
            c.Arrow = Obj("Arrow", car).transform;
            // Each car gets its own set of four clips, in the order parked, hit, crash, person
            // hit.
            c.soundclips = new[] { Clip("parked", 2), Clip("hit"), Clip("crash", 2), Clip("personHit", 2) };
            c.timertext = lh.timerText.gameObject;
            c.staytime = lh.stayTimer;
            c.StayText = stay;
            c.LevelCompleted = lh.LevelComplete;
            c.LevelFailed = lh.levelfailedPanel;
            c.CrashCamera = crashCamera;
            c.HitImages = hits;
        }
    }
}
