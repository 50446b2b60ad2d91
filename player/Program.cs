// The player: the host's part. It loads a scene of the build, then reads one command a line and
// prints what changed on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: click B, down B, up B, wait S, collide A B V, enter A B, exit A B, particle A B, move A X Y Z, show, where A, quit";

    public static void Main(string[] args)
    {
        // With no argument the first scene of the build is loaded; an argument may be a scene's
        // number or its name, since Engine.Find tries a number first.
        Start(args.Length > 0 ? args[0] : "0");
        // Start sets the scene to -1 before loading, so it is still negative here only when no
        // scene by that number or name exists, and the player then ends.
        if (Engine.scene < 0) return;
        Console.WriteLine(Help);
        string line;
        // Reading stops on Application.Quit, which sets Engine.quit, at the end of input, or on a
        // line that is just "quit".
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line);
    }

    public static void Start(string scene)
    {
        // Register adds the scenes only on its first call, so calling Start again does not list
        // them twice.
        Scenes.Register();
        Engine.quit = false;
        Engine.scene = -1;
        Engine.Load(Engine.Find(scene));
        if (Engine.scene < 0) return;
        // One frame runs before the first listing, so every active script's Start has run and what
        // it set is shown.
        Engine.Frame();
        Engine.Flush();
        Show();
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The screen and the load count are taken before the command so that afterwards only the
        // lines that changed are printed.
        var before = Screen();
        int loads = Engine.loads;
        try
        {
            switch (w[0])
            {
                case "click": case "down": case "up": Press(w[0], w[1]); break;
                // One frame is 0.02 seconds, so "wait 1" runs 50 frames and "wait 0.5" runs 25;
                // any time under 0.01 seconds runs none, and the loop stops early if a script
                // quits.
                case "wait": for (int i = (int)Math.Round(Number(w[1]) / 0.02); i > 0 && !Engine.quit; i--) Engine.Frame(); break;
                case "collide": Touch(w, (a, b) => Engine.Collide(a, b, Number(w[3]))); break;
                case "enter": Touch(w, Engine.Enter); break;
                case "exit": Touch(w, Engine.Exit); break;
                case "particle": Touch(w, Engine.Particle); break;
                case "move":
                    var g = Find(w[1]);
                    var to = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                    // The move is the frame's input, so the new position is set after Start and
                    // before that frame's Update.
                    if (g) Engine.Frame(() => g.transform.position = to);
                    break;
                case "show": Show(); return;
                case "where":
                    var t = Find(w[1])?.transform;
                    if (t) Console.WriteLine($"{t.name} at {t.position}, rotation {t.eulerAngles}");
                    return;
                default: Console.WriteLine(Help); return;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine(Help);
            return;
        }
        // A load asked for by a script happens at the end of Engine.Frame and raises Engine.loads,
        // so a changed count means a new scene whose listing is printed whole.
        if (Engine.loads != loads)
        {
            // A newly loaded scene, or the same one loaded again, is seen after its first frame.
            Engine.Frame();
            Engine.Flush();
            Show();
            return;
        }
        Engine.Flush();
        var after = Screen();
        // The keys are a path followed by an object's name, the first word of its text:
        // "Menu/ModePanel" for ModePanel under Menu.
        var shown = after.Select(l => l.path + l.text.Split(' ')[0]).ToHashSet();
        // What went with its parent is not listed again.
        foreach (var l in before.Except(after).Where(l => l.path == "" || shown.Contains(l.path.TrimEnd('/'))))
            Console.WriteLine("- " + l.path + l.text);
        // A line whose text changed, such as a slider's value, shows as a "-" of its old text and
        // a "+" of its new one.
        foreach (var l in after.Except(before)) Console.WriteLine("+ " + l.path + l.text);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string name)
    {
        // Only active objects are found, and among those with the same name the one made first
        // wins.
        var g = Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        if (!g) Console.WriteLine($"nothing named {name} is on the screen");
        return g;
    }

    static void Press(string how, string name)
    {
        var g = Find(name);
        if (!g) return;
        var b = g.GetComponent<Button>();
        // With no Button, b is null and so is the action, which is why the checks that follow test
        // b first.
        var action = how == "click" ? b?.onClick : how == "down" ? b?.onDown : b?.onUp;
        if (!b) Console.WriteLine($"{name} is no button");
        else if (!b.interactable || !b.enabled) Console.WriteLine($"{name} is locked");
        else if (action == null) Console.WriteLine($"{name} takes click, not {how}");
        else Engine.Frame(action);
    }

    static void Touch(string[] w, Func<GameObject, GameObject, bool> physics)
    {
        GameObject a = Find(w[1]), b = Find(w[2]);
        if (!a || !b) return;
        bool done = false;
        // The physics call is the frame's input, so its messages reach scripts after Start and
        // before Update.
        Engine.Frame(() => done = physics(a, b));
        if (!done) Console.WriteLine($"{w[0]}: no contact between {a.name} and {b.name} (a collider is off, or they are not touching)");
    }

    static string Steering => RCC_Settings.Instance.useSteeringWheelForSteering ? "wheel" : RCC_Settings.Instance.useAccelerometerForSteering ? "tilt" : "side buttons";

    // The active objects, each with its depth, its parents' path and what it shows.
    static List<(int depth, string path, string text)> Screen()
    {
        var lines = new List<(int, string, string)> { (0, "", $"time scale {Time.timeScale}, volume {AudioListener.volume}, steering {Steering}") };
        void Add(GameObject g, string path, int depth)
        {
            if (!g.activeInHierarchy) return;
            lines.Add((depth, path, g.name + Describe(g)));
            // Each child's path is its parents' names, each followed by "/", and its depth is one
            // more than its parent's.
            for (int i = 0; i < g.transform.childCount; i++) Add(g.transform.GetChild(i).gameObject, path + g.name + "/", depth + 1);
        }
        foreach (var g in Engine.objects.Where(o => o.transform.parent == null).ToArray()) Add(g, "", 0);
        return lines;
    }

    /// <summary>
    /// The first matching case wins, so Text comes before Graphic, of which it is a kind, and a
    /// disabled Button, Text or playing AudioSource is never reported as "off".
    /// </summary>
    static string Describe(GameObject g) => string.Concat(g.GetComponents<Component>().Select(c => c switch
    {
        Text t => $" \"{t.text}\"" + (t.color != Color.white ? " " + t.color : ""),
        Graphic i => i.color != Color.white ? " " + i.color : "",
        Slider s => $" slider {s.value}",
        Button b => b.interactable ? " [button]" : " [button, locked]",
        Renderer r => (r.material.color != Color.white ? " colour " + r.material.color : "") + (r.material.mainTexture ? " texture " + r.material.mainTexture.name : ""),
        Rigidbody r => (r.isKinematic ? " kinematic" : "") + (r.constraints == RigidbodyConstraints.FreezeAll ? " frozen" : ""),
        AudioSource a when a.isPlaying => " playing " + a.clip.name,
        Behaviour x when !x.enabled => $" ({x.GetType().Name} off)",
        _ => ""
    }));

    public static void Show()
    {
        Console.WriteLine($"scene {Engine.scene} {Engine.scenes[Engine.scene].name}");
        // Each level of depth indents the line by two spaces.
        foreach (var (depth, _, text) in Screen())
            Console.WriteLine(new string(' ', 2 * depth) + text);
    }
}
