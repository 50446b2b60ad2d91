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
        Engine.scenes.Add(("Menu", null));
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
}
