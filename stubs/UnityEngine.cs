// Stand-in for the Unity engine (UnityEngine), written from what the scripts in src/ call: those members
// only, with Unity's meaning. It draws nothing: a sprite or a clip is a name, and a sound prints its
// clip's name. Engine, at the end, is the player loop that the host example drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>
        /// Only a GameObject can be copied here: passing a component throws InvalidCastException,
        /// while Unity copies the component's whole object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Copy((GameObject)(Object)original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Copy((GameObject)(Object)original, position, rotation);
        /// <summary>
        /// Only GameObjects are destroyed here; a component passed in throws InvalidCastException,
        /// while Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
        public static void DestroyObject(Object obj, float t = 0) => Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: unlike Unity, no OnEnable or OnDisable reaches the object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T AddComponent<T>() where T : Component, new() => (T)Engine.Attach(this, new T());

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(b, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the whole name only; Unity reads a name holding a slash as a path through
        /// parents.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.fixedTime + time));
    }

    public class Transform : Component
    {
        internal Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// The world position is the parent's plus the local offset, ignoring the parent's rotation
        /// and scale, which Unity applies; rotation here is not combined with the parent's either.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }
        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        /// <summary>
        /// Moves along world axes, while Unity's Translate with three floats moves along the
        /// object's own axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>Holds the Euler angles it was given; nothing here turns a sprite.</summary>
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
        public Vector3 eulerAngles { get; set; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    /// <summary>The speaker's stand-in: playing prints the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() => Console.WriteLine("[sound] " + (clip ? clip.name : "none"));
    }

    public class BoxCollider : Behaviour { }

    public class Collider2D : Behaviour { }

    public class ParticleSystem : Component
    {
        public void Emit(int count) => Console.WriteLine("[particles] " + name + " x" + count);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a file, as a device keeps them, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "unity-stand-in", "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out var value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.sceneToLoad = name;
        public static void Quit() => Engine.quit = true;
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }

    /// <summary>Reaches the stand-in of the named Java class (a C# class of that full name in stubs/).</summary>
    public class AndroidJavaObject
    {
        readonly object javaObject;
        public AndroidJavaObject(string className) { javaObject = Activator.CreateInstance(Type.GetType(className, true)); }
        public void SetStatic<T>(string fieldName, T val) => javaObject.GetType().GetField(fieldName).SetValue(null, val);
        public void Call(string methodName, params object[] args) => javaObject.GetType().GetMethod(methodName).Invoke(javaObject, args);
    }

    /// <summary>
    /// The player loop that Unity runs and the host example drives: scenes registered by name and loaded,
    /// frames stepped, taps passed on. Exceptions in a script are printed and the game goes on, as in Unity.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<MonoBehaviour> awaiting;
        internal static string sceneToLoad;
        internal static bool quit;

        /// <summary>Every object of the scene and those kept across loads, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        public static bool Quit => quit;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes an object made by a scene's code out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var g in Tree(root))
            {
                objects.Remove(g);
                awaiting?.RemoveAll(b => b.gameObject == g);
            }
            return root;
        }

        /// <summary>Ends every object, kept ones too, without OnDestroy: a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList())
                Remove(g, false);
            invokes.Clear();
            destroys.Clear();
            sceneToLoad = null;
            quit = false;
            Time.fixedTime = 0;
        }

        public static void Load(string name)
        {
            foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null).ToList())
                Remove(g, true);
            awaiting = new List<MonoBehaviour>();
            scenes[name]();
            var made = awaiting;
            awaiting = null;
            foreach (var b in made)
                Call(b, "Awake");
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            Time.fixedTime += seconds;
            var live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.started && Runs(b)))
                Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.fixedTime).ToList())
            {
                invokes.Remove(i);
                if (i.behaviour)
                    Call(i.behaviour, i.method);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.fixedTime).ToList())
            {
                destroys.Remove(d);
                if (d.target)
                    Remove(d.target, true);
            }
            if (sceneToLoad != null)
            {
                var next = sceneToLoad;
                sceneToLoad = null;
                Load(next);
            }
        }

        /// <summary>A tap reaches an active object only through an enabled collider.</summary>
        public static bool Tap(string name)
        {
            var target = GameObject.Find(name);
            var box = target ? target.GetComponent<BoxCollider>() : null;
            if (!box || !box.enabled)
                return false;
            foreach (var message in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" })
                foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                    Call(b, message);
            return true;
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static Component Attach(GameObject g, Component c)
        {
            c.gameObject = g;
            g.components.Add(c);
            if (c is MonoBehaviour b)
            {
                if (awaiting != null)
                    awaiting.Add(b);
                else
                    Call(b, "Awake");
            }
            return c;
        }

        internal static bool Call(MonoBehaviour b, string method, object value = null)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return false;
            var parameters = m.GetParameters();
            try
            {
                m.Invoke(b, parameters.Length == 0 ? null
                    : new[] { value == null ? null : Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            catch (Exception e)
            {
                e = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("Exception in " + b.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
            }
            return true;
        }

        /// <summary>Copies the object with its children and components; fields that point inside the
        /// original point to the copy's own part.</summary>
        internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var own))
                            f.SetValue(c, own);
            foreach (var b in map.Values.OfType<MonoBehaviour>())
                Call(b, "Awake");
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.local = original.transform.local;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (var c in original.components.Skip(1))
            {
                var own = (Component)c.Clone();
                own.gameObject = copy;
                copy.components.Add(own);
                map[c] = own;
            }
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void Destroy(GameObject target, float delay) => destroys.Add((target, Time.fixedTime + delay));

        internal static void Remove(GameObject root, bool notify)
        {
            root.transform.parent?.children.Remove(root.transform);
            foreach (var g in Tree(root).ToList())
            {
                if (notify)
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                        Call(b, "OnDestroy");
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
