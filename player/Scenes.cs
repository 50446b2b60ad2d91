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
        if (Engine.scenes.Count > 0) return;
        Engine.scenes.Add(("Splash", Splash));
        Engine.scenes.Add(("Menu", Menu));
        Engine.scenes.Add(("Level", null));
        Engine.scenes.Add(("Garage", null));
        Engine.scenes.Add(("GamePlay", null));
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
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

    static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static AudioSource Sound(GameObject g, AudioClip clip = null, bool enabled = true)
    {
        var a = g.AddComponent<AudioSource>();
        a.clip = clip;
        a.enabled = enabled;
        return a;
    }

    // Scene 0: the splash with its loading bar.
    static void Splash()
    {
        var splash = Obj("Splash");
        splash.AddComponent<pani>().rend = splash.AddComponent<Renderer>();
        var loading = splash.AddComponent<mainloading>();
        loading.sl = Obj("LoadingBar", splash).AddComponent<Slider>();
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
        GameObject Panel(string name) => Obj(name, canvas, active: false);
        c.menus = new[] { Obj("MainPanel", canvas), Panel("ModePanel"), Panel("LevelSelect"), Panel("LoadingPanel"), Panel("RatePrompt") };
        c.AskToRate = c.menus[4];
        c.askToQuit = Panel("QuitPrompt");
        Button Press(int panel, string name, string arg = null) => Btn(panel < 5 ? c.menus[panel] : c.askToQuit, name, () => c.onButtonPress(arg ?? name));
        foreach (var name in new[] { "Play", "quit", "Rate", "More" }) Press(0, name);
        Press(0, "RemoveAds", "Remove Ads");
        Press(0, "RateDialogue", "Rate Dialogue");
        c.soundButton = Press(0, "Sound").gameObject;
        c.muteButton = Press(0, "Mute").gameObject;
        foreach (var name in new[] { "freeMode", "challengesMode", "Back" }) Press(1, name);
        Press(2, "Level0", "0");
        c.buttons = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            c.buttons[i] = Press(2, "Level" + (i + 1), "" + (i + 1));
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
        showcase.transform.position = new Vector3(5, 0, 0);
        var turn = showcase.AddComponent<rotatearound>();
        turn.sphereObject = car;
        turn.speed = 30;
    }
}
