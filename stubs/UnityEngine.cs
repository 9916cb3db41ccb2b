// UnityEngine and UnityEngine.UI: a plain stand-in for the Unity engine, not a rebuild. It holds
// only the members that the scripts in src/ call, and the host side (Engine) with which the
// example builds and loads scenes, runs frames and hands messages to the scripts. There is no
// rendering, physics or sound: what the world and the device give is fed by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.Copy(source, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AwakeTree(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components.First(c => c.GetType() == original.GetType());
        }

        /// <summary>
        /// Destruction happens at once here: the object, its children and its components compare
        /// equal to null and drop out of Find straight away. Unity holds the real destruction until
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.parent = null;
                Engine.objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is sent on activation here, whereas Unity also sends OnEnable, and OnDisable
        /// on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Awake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// Any tag that no active object has gives null in this stub, whereas Unity throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        /// <summary>
        /// Adds the angles to eulerAngles and leaves rotation untouched, whereas Unity turns the
        /// rotation itself, by default about the object's local axes.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;
    }

    // Every object carries a RectTransform here, so 3D and UI objects share one kind.
    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }

    public static class Time
    {
        /// <summary>
        /// Each frame sets this to the fixed frameTime times timeScale, 0.02 s at scale 1, whereas
        /// Unity measures how long the last frame took.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.level;
        public static string loadedLevelName => Engine.scenes[Engine.level].name;
        public static void LoadLevel(int index) => Engine.Load(index);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.LoadLater(index);
        public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(Engine.scenes.First(s => s.Value.name == name).Key);
    }

    /// <summary>Ints and floats kept in a plain file in the working folder; a key never set reads 0.</summary>
    public static class PlayerPrefs
    {
        internal const string file = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')))
                        values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }

        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity keeps changes in memory and
        /// writes them on quit or on PlayerPrefs.Save.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}",
                p.Key, p.Value is int ? "int" : "float", p.Value)));
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Collider : Component { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>
        /// Plays nothing, as there is no sound output, whereas Unity plays the assigned clip.
        /// </summary>
        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        public static Vector3 acceleration;
        // No keyboard or joystick on the device: a named axis stays at rest.
        public static float GetAxis(string axisName) => 0;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public override string ToString() => string.Join(" ", colors.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// The host's side of the stand-in: scenes by build index and name, the objects of the loaded
    /// scene, the frame loop with its messages and coroutines, and the loads in progress.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static int level;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float wait)> routines =
            new List<(MonoBehaviour, IEnumerator, int, float)>();
        static (AsyncOperation operation, int index, int frame)? loading;
        static bool building;
        static int frame;

        public static void Register(int index, string name, Action build) => scenes[index] = (name, build);

        /// <summary>Ends the world: every object, coroutine and load, and the registered scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) g.kept = false;
            Unload();
            scenes.Clear();
            loading = null;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        /// <summary>Makes an object and its children a prefab: out of the scene, never woken.</summary>
        public static void Prefab(GameObject prefab)
        {
            prefab.prefab = true;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
        }

        public static void Load(int index)
        {
            Unload();
            level = index;
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject g in objects.ToList()) Awake(g);
        }

        internal static AsyncOperation LoadLater(int index)
        {
            loading = (new AsyncOperation(), index, frame);
            return loading.Value.operation;
        }

        static void Unload()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
            routines.RemoveAll(r => r.owner == null);
        }

        /// <summary>One frame: Start where due, Update, then the coroutines, then a load that is ready.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            List<MonoBehaviour> scripts = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in scripts)
                if (!m.started && Live(m)) { m.started = true; Send(m, "Start"); }
            foreach (MonoBehaviour m in scripts)
                if (Live(m)) Send(m, "Update");
            for (int i = 0; i < routines.Count; i++)
            {
                var r = routines[i];
                if (r.frame == frame) continue;
                r.wait -= Time.deltaTime;
                routines[i] = r;
                if (r.wait <= 0) Step(i);
            }
            routines.RemoveAll(r => r.owner == null || r.routine == null);
            if (loading != null && frame > loading.Value.frame)
            {
                var (operation, index, _) = loading.Value;
                loading = null;
                Load(index);
                operation.isDone = true;
            }
        }

        static bool Live(MonoBehaviour m) => m != null && m.enabled && m.gameObject.activeInHierarchy;

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            routines.Add((owner, routine, frame, 0));
            Step(routines.Count - 1);
        }

        // Runs a coroutine to its next yield; one that ends or throws is marked for removal.
        static void Step(int i)
        {
            var r = routines[i];
            if (r.owner == null) return;
            try
            {
                if (r.routine.MoveNext()) r.wait = (r.routine.Current as WaitForSeconds)?.seconds ?? 0;
                else r.routine = null;
            }
            catch (Exception e)
            {
                Report(r.owner, e);
                r.routine = null;
            }
            routines[i] = r;
        }

        internal static void AwakeTree(GameObject g)
        {
            Awake(g);
            foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void Awake(GameObject g)
        {
            if (building || g.prefab || !g.activeInHierarchy) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Clone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Hands a message to every script of the object, as physics does with hits.</summary>
        public static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList()) Send(m, message, argument);
        }

        /// <summary>Calls the script's method of that name, if it has one; an exception is logged.</summary>
        public static void Send(Component script, string message, params object[] arguments)
        {
            MethodInfo method = script.GetType().GetMethod(message, Any, null, arguments.Select(a => a.GetType()).ToArray(), null)
                ?? script.GetType().GetMethods(Any).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
            if (method == null) return;
            try
            {
                method.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(script, e.InnerException);
            }
        }

        static void Report(Component script, Exception e) =>
            Debug.Log(e.GetType().Name + " in " + script.GetType().Name + ": " + e.Message);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour { }
}
