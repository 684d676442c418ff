// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts,
// its start (example/) and the ads stand-in call, with the object lifecycle, frames, messages, scene
// loading and PlayerPrefs file that shared/design.md describes. Nothing is drawn or played.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Destroys at once, including removal from the object list, whereas Unity defers
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) Engine.Destroy(g);
            else Engine.Destroy((Component)o);
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal GameObject parent;
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (parent is null || parent.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                if (value) Engine.Activate(this);
                else Engine.Deactivate(this);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                {
                    var method = Engine.Method(c, methodName);
                    if (method == null) continue;
                    received = true;
                    Engine.Call(c, method, value);
                }
            if (!received) System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledSent, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => System.Console.Error.WriteLine(message);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Timed { owner = this, method = methodName, due = Engine.Clock + time, rate = repeatRate });

        /// <summary>
        /// Returns nothing here; Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Timed { owner = this, routine = routine });
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Transform parent
        {
            get => gameObject.parent?.transform;
            set => gameObject.parent = value?.gameObject;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Animator : Behaviour { }
    public class AudioClip : Object { }
    public class Sprite : Object { }

    public static class AudioSource
    {
        /// <summary>
        /// Only prints the clip's name, whereas Unity plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => System.Console.WriteLine("[sound] " + clip.name);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 p, Vector2 q) => (float)System.Math.Sqrt((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y));
    }

    public struct Vector3 { }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, where it is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        /// <summary>
        /// Follows the frame count rather than real time, unlike Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.Clock;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Int preferences kept in a plain text file in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Writes the file on every change, whereas Unity writes to disk on PlayerPrefs.Save or
        /// when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// Only sets a flag that the host loop checks, whereas Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.HasQuit = true;
        /// <summary>
        /// Prints the url instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => System.Console.WriteLine("[open] " + url);
        /// <summary>
        /// Loads at once, inside the call, whereas Unity completes the scene load on the next
        /// frame.
        /// </summary>
        public static void LoadLevel(int index) => Engine.Load(index);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : System.Attribute
    {
        /// <summary>
        /// The header text is dropped, whereas in Unity it labels the field in the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    /// <summary>
    /// The player loop that the host drives: scene registration and loading, frames, messages and a
    /// full reset. Not a Unity class; the host (example/) and the tests call it.
    /// </summary>
    public static class Engine
    {
        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due, rate;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<Timed> routines = new List<Timed>();
        static readonly List<Component> loaded = new List<Component>();
        static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        static bool loading;
        static int frame;

        public static double Clock => frame / 60.0;
        public static bool HasQuit { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;
        public static IEnumerable<GameObject> Children(GameObject parent) => objects.Where(o => ReferenceEquals(o.parent, parent)).ToList();

        public static void RegisterScene(int index, System.Action build) => scenes[index] = build;

        /// <summary>Destroys every object, kept ones too, and sets the clock to 0.</summary>
        public static void Reset()
        {
            foreach (var g in Children(null)) Destroy(g);
            frame = 0;
            HasQuit = false;
        }

        internal static void Load(int index)
        {
            foreach (var g in Children(null)) if (!g.kept) Destroy(g);
            loading = true;
            scenes[index]();
            loading = false;
            Application.loadedLevel = index;
            var built = loaded.ToList();
            loaded.Clear();
            foreach (var c in built) Wake(c);
        }

        /// <summary>One frame: pending Start, Update, then due InvokeRepeating calls and coroutine steps.</summary>
        public static void Frame()
        {
            frame++;
            foreach (var c in Running())
                if (!c.started && c.enabledSent)
                {
                    c.started = true;
                    if (Call(c, "Start") is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
                }
            foreach (var c in Running())
                if (c.started && c.enabledSent) Call(c, "Update");
            foreach (var i in invokes.ToList())
                while (i.due <= Clock + 1e-9 && invokes.Contains(i))
                {
                    i.due += i.rate;
                    Call(i.owner, i.method);
                }
            foreach (var r in routines.ToList())
                if (r.frame < frame && r.due <= Clock + 1e-9 && routines.Contains(r)) Step(r);
        }

        static List<Component> Running() =>
            objects.SelectMany(o => o.components).Where(c => c.enabledSent && (c as Behaviour)?.enabled != false).ToList();

        internal static void Step(Timed r)
        {
            routines.Remove(r);
            if (!r.routine.MoveNext() || !r.owner.enabledSent) return;
            r.due = Clock + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
            routines.Add(r);
        }

        internal static void Added(Component c)
        {
            if (loading) loaded.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c.destroyed || c.enabledSent || !c.gameObject.activeInHierarchy) return;
            c.enabledSent = true;
            Call(c, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToList()) Wake(c);
            foreach (var child in Children(g)) Activate(child);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToList()) Disable(c);
            foreach (var child in Children(g)) Deactivate(child);
        }

        static void Disable(Component c)
        {
            invokes.RemoveAll(t => ReferenceEquals(t.owner, c));
            routines.RemoveAll(t => ReferenceEquals(t.owner, c));
            if (!c.enabledSent) return;
            c.enabledSent = false;
            Call(c, "OnDisable");
        }

        internal static void Destroy(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var child in Children(g)) Destroy(child);
            foreach (var c in g.components.ToList()) Destroy(c);
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static void Destroy(Component c)
        {
            if (c.destroyed) return;
            Disable(c);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static MethodInfo Method(Component c, string name) =>
            c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static object Call(Component c, string name)
        {
            var method = Method(c, name);
            return method == null ? null : Call(c, method, null);
        }

        /// <summary>Calls the method, passing the value where it takes one, converted as a message's argument is.</summary>
        internal static object Call(Component c, MethodInfo method, object value)
        {
            var parameters = method.GetParameters();
            var type = parameters.Length == 1 ? parameters[0].ParameterType : null;
            if (type != null && value != null && !type.IsInstanceOfType(value))
                value = type.IsEnum ? System.Enum.Parse(type, value.ToString()) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            try
            {
                return method.Invoke(c, type == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1);
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
