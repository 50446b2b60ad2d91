// Stand-in for the Unity engine (UnityEngine), which hosts the game's scripts and is not rebuilt here:
// objects, components, messages, frames, time, Invoke and coroutines, scene loads, PlayerPrefs, sound
// and the math types, with only the members that the scripts and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object o) => Engine.doomed.Add(o);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool self = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
        }

        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy && !Engine.loading)
                Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (activeInHierarchy && !Engine.loading)
                c.Activated();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// A tag used by no object gives null here and any string is accepted; Unity throws for a
        /// tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string t) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == t);
        public static GameObject FindGameObjectWithTag(string t) => FindWithTag(t);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // Called when the object becomes active in the hierarchy, and when the component is enabled.
        internal virtual void Activated() { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { bool was = on; on = value; if (value && !was && gameObject.activeInHierarchy) Activated(); }
        }
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Only Awake is sent, once; this stub never sends OnEnable or OnDisable, which Unity sends
        /// each time a script comes on or goes off.
        /// </summary>
        internal override void Activated()
        {
            if (awoken) return;
            awoken = true;
            Engine.Send(this, "Awake");
        }

        public void Invoke(string method, float time) => Engine.routines.Add(new Engine.Routine { owner = this, method = method, due = Engine.time + time });
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, co = routine });
        public static void print(object message) => Engine.Log(message?.ToString());
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => up;
            // The local position is kept, so the object's world position moves with its new
            // parent; Unity's parent setter keeps the world position.
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }
        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude > 0)
                rotation = Quaternion.Euler(-Mathf.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    /// <summary>Runs the frames: what the host does around the scripts.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public string method; public IEnumerator co; public double due; public int frame = -1; }

        // The build's scenes by index: a name and the code that builds its objects.
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene = -1, frame, loads;
        public static bool quit;
        public static double time, realTime;
        internal static bool loading;
        internal static int? next;
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly Dictionary<string, int> repeats = new Dictionary<string, int>();

        // Each line shows once a command, with its repeats counted at the end, as the editor's console collapses them.
        public static void Log(string line)
        {
            if (repeats.TryGetValue(line, out int n)) repeats[line] = n + 1;
            else { repeats[line] = 0; Console.WriteLine(line); }
        }
        public static void Flush()
        {
            foreach (var r in repeats.Where(r => r.Value > 0)) Console.WriteLine($"  ({r.Key}: {r.Value} more times)");
            repeats.Clear();
        }

        public static int Find(string name) => int.TryParse(name, out int i) ? i : scenes.FindIndex(s => s.name == name);

        public static void Load(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Log($"no such scene in this build; its scenes: " + string.Join(", ", scenes.Select((s, i) => $"{i} {s.name}")));
                return;
            }
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            doomed.Clear();
            scene = index;
            loads++;
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray())
                if (g.activeInHierarchy) Activate(g);
            Log($"scene {index} {scenes[index].name} loaded");
        }

        internal static void Activate(GameObject g)
        {
            if (!g.activeSelf) return;
            foreach (var c in g.components.ToArray()) c.Activated();
            foreach (var t in g.transform.children.ToArray()) Activate(t.gameObject);
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.isActiveAndEnabled);

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Log($"{b.GetType().Name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}"); }
        }

        // A message to every enabled script of an active object.
        internal static void Send(GameObject g, string message, object arg)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.GetComponents<MonoBehaviour>())
                if (b.enabled) Send(b, message, arg);
        }

        internal static void Step(Routine r)
        {
            try { if (!r.co.MoveNext()) return; }
            catch (Exception e) { Log($"{r.owner.GetType().Name} coroutine: {e.GetType().Name}: {e.Message}"); return; }
            if (r.co.Current is WaitForSeconds w) r.due = time + w.seconds;
            else if (r.co.Current is WaitForSecondsRealtime real) r.due = realTime + real.seconds;
            else { r.due = time; r.frame = frame; }
            routines.Add(r);
        }

        /// <summary>One frame of 0.02 real seconds; input is what the person does at its start.</summary>
        public static void Frame(Action input = null)
        {
            frame++;
            time += 0.02 * Time.timeScale;
            realTime += 0.02;
            for (var b = Live().FirstOrDefault(x => !x.started); b != null; b = Live().FirstOrDefault(x => !x.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            try { input?.Invoke(); }
            catch (Exception e) { Log($"{e.GetType().Name}: {e.Message}"); }
            contacts.RemoveAll(c => !Touchable(c.a) || !Touchable(c.b));
            foreach (var c in contacts.ToArray()) Touch(c.a, c.b, "OnTriggerStay");
            // No FixedUpdate is ever sent; Unity calls it on each fixed physics step.
            foreach (var b in Live()) if (b.started) Send(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || r.due > (r.co?.Current is WaitForSecondsRealtime ? realTime : time) + 1e-5 || r.frame == frame || !routines.Remove(r)) continue;
                if (r.method != null) Send(r.owner, r.method);
                else Step(r);
            }
            foreach (var b in Live()) if (b.started) Send(b, "LateUpdate");
            foreach (var o in doomed.ToArray()) Destroy(o);
            doomed.Clear();
            routines.RemoveAll(r => !r.owner);
            if (next is int n) { next = null; Load(n); }
        }

        static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (var c in g.components) c.destroyed = true;
                foreach (var t in g.transform.children.ToArray()) Destroy(t.gameObject);
                g.transform.parent = null;
                objects.Remove(g);
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        // Physics, from the player's commands: no message reaches a disabled collider or an inactive object.
        static bool Touchable(GameObject g) => g && g.activeInHierarchy && g.GetComponent<Collider>() is Collider c && c.enabled;

        static void Touch(GameObject a, GameObject b, string message)
        {
            Send(a, message, b.GetComponent<Collider>());
            Send(b, message, a.GetComponent<Collider>());
        }

        public static bool Collide(GameObject a, GameObject b, float speed)
        {
            if (!Touchable(a) || !Touchable(b)) return false;
            Vector3 d = b.transform.position - a.transform.position;
            Vector3 v = (d.magnitude > 0 ? d.normalized : Vector3.forward) * speed;
            // No Rigidbody is checked here; Unity sends collision messages only when one of the
            // two has a non-kinematic rigidbody.
            Send(a, "OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = v, impulse = v });
            Send(b, "OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = -v, impulse = -v });
            return true;
        }

        public static bool Enter(GameObject a, GameObject b)
        {
            // Any two enabled colliders can get trigger messages here; Unity sends them only when
            // one of the colliders is a trigger.
            if (!Touchable(a) || !Touchable(b) || contacts.Contains((a, b)) || contacts.Contains((b, a))) return false;
            contacts.Add((a, b));
            Touch(a, b, "OnTriggerEnter");
            return true;
        }

        public static bool Exit(GameObject a, GameObject b)
        {
            if (contacts.RemoveAll(c => c == (a, b) || c == (b, a)) == 0) return false;
            Touch(a, b, "OnTriggerExit");
            return true;
        }

        public static bool Particle(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !Touchable(b)) return false;
            Send(a, "OnParticleCollision", b);
            Send(b, "OnParticleCollision", a);
            return true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        public readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Every frame is a fixed 0.02 seconds times the time scale; Unity's deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory, so they are gone when the player ends, and Save
        /// does nothing; Unity writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Engine.scene;
        public static void LoadLevel(int index) => Engine.next = index;
        public static void LoadLevelAsync(int index) => Engine.next = index;
        /// <summary>
        /// Quit only sets the flag that ends the player's loops and logs it; Unity closes the
        /// application.
        /// </summary>
        public static void Quit() { Engine.quit = true; Engine.Log("Application.Quit"); }
        /// <summary>
        /// The address is only logged; Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("open " + url);
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        AudioClip sound;
        public bool playOnAwake = true;
        double end = -1;

        // Setting the clip stops what was playing, as in Unity.
        public AudioClip clip { get => sound; set { sound = value; end = -1; } }

        public bool isPlaying => isActiveAndEnabled && end > Engine.realTime;
        public void Play()
        {
            if (clip == null) return;
            if (!isPlaying) Engine.Log("sound " + clip.name);
            end = Engine.realTime + clip.length;
        }
        public void Stop() => end = -1;
        public void PlayOneShot(AudioClip c) { if (c != null) Engine.Log("sound " + c.name); }
        // A play-on-awake source that has a clip plays it when it comes on.
        internal override void Activated() { if (enabled && playOnAwake) Play(); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        /// <summary>
        /// CrossFade only logs the state; no animation is kept or played, unlike Unity's Animator.
        /// </summary>
        public void CrossFade(string state, float duration) => Engine.Log($"{name} animates {state}");
    }

    public class Animation : Behaviour { }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// The velocity is only stored; no frame moves the body by it, while Unity's physics does.
        /// </summary>
        public Vector3 velocity;
        // A force over one physics step, on a body of mass 1.
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider : Behaviour { }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity, impulse;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
            Vector3 n = axis.normalized;
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }

        // Unity's order: around z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles => new Vector3(
            Mathf.Repeat(Mathf.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f)) * Mathf.Rad2Deg, 360),
            Mathf.Repeat(Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg, 360),
            Mathf.Repeat(Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg, 360));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            float wa = 1 - t, wb = t;
            if (dot < 0.9995f)
            {
                double th = Math.Acos(dot), s = Math.Sin(th);
                wa = (float)(Math.Sin((1 - t) * th) / s);
                wb = (float)(Math.Sin(t * th) / s);
            }
            var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
            float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
        public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        public static float LerpAngle(float a, float b, float t)
        {
            float d = Repeat(b - a, 360);
            return Lerp(a, a + (d > 180 ? d - 360 : d), t);
        }
        public static float Asin(float f) => (float)Math.Asin(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color cyan => new Color(0, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();

        public override string ToString()
        {
            var self = this;
            var named = new[] { (red, "red"), (green, "green"), (blue, "blue"), (white, "white"), (black, "black"), (yellow, "yellow"), (cyan, "cyan"), (grey, "grey") };
            // Known colours are printed by name here; Unity always prints the RGBA form.
            return named.FirstOrDefault(n => n.Item1 == self).Item2 ?? $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.next = Engine.Find(name);
    }
}

// Namespaces that scripts name in a using line but take nothing from.
namespace UnityEngine.Analytics { internal class Unused { } }
namespace UnityEngine.EventSystems { internal class Unused { } }
