// Drives the scenes through the player's own commands, as a person would, and checks what they see.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Starts a scene afresh: saved values are reset to those given, and the time scale to 1. Returns the printed output.
    public static string Start(string scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Time.timeScale = 1;
        return Capture(() => Program.Start(scene));
    }

    public static string Do(params string[] lines) => Capture(() => { foreach (var l in lines) Program.Run(l); });

    static string Capture(Action run)
    {
        var old = Console.Out;
        var o = new StringWriter();
        Console.SetOut(o);
        try { run(); } finally { Console.SetOut(old); }
        return o.ToString();
    }

    // The active object of that name, else an inactive one.
    public static GameObject Obj(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy) ?? Engine.objects.Find(g => g.name == name);
    public static bool Shown(string name) => Obj(name) is GameObject g && g.activeInHierarchy;
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
}
