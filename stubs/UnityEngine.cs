// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): the members that the
// game's scripts and the example host call, on plain objects, with no rendering, layout or physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static bool Dead(Object o)
        {
            return (object)o == null || o.destroyed;
        }
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return (Dead(a) && Dead(b)) || (object)a == (object)b;
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = original.Copy(parent);
            clone.name = original.name + "(Clone)";
            Player.Wake(clone.transform);
            return clone;
        }
        /// <summary>
        /// Destruction happens at once in this stub and sends no OnDestroy; Unity delays the actual
        /// destruction until after the current Update loop, so there the object still counts as a
        /// child until then.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                go.Kill();
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
        /// <summary>
        /// Keeps the object's root across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            t.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        // Every live object, in the order it was made.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string name;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            all.Add(this);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity also runs Awake and OnEnable on behaviours that become
        /// active, while in this stub a behaviour first activated after its scene was woken never
        /// gets Awake, though the next frame still gives it Start.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }
        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        /// <summary>
        /// Active objects only, searched in the order they were made; "a/b" starts at a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', 2);
            foreach (GameObject go in all)
            {
                if (go.name != parts[0] || !go.activeInHierarchy)
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return go;
                }
                Transform t = go.transform.parent == null ? go.transform.Find(parts[1]) : null;
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.transform.parent = parent;
            RectTransform from = (RectTransform)transform, to = (RectTransform)copy.transform;
            to.anchoredPosition = from.anchoredPosition;
            to.offsetMin = from.offsetMin;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    copy.Attach(c.Clone());
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
        internal void Kill()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Kill();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
        /// <summary>
        /// Active objects only: this object first, then its children in sibling order.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (c is T x)
                {
                    found.Add(x);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, found);
            }
        }
        internal virtual Component Clone()
        {
            // MemberwiseClone leaves every reference field pointing at the original's targets;
            // Unity's Instantiate re-points references to objects inside the copied hierarchy at
            // their copies.
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public void Invoke(string methodName, float time)
        {
            Player.Schedule(this, methodName, time, -1);
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.Schedule(this, methodName, time, repeatRate);
        }
        /// <summary>
        /// Calls a message such as Awake, Start or Update, private ones too, when the script has it.
        /// </summary>
        internal void Send(string message)
        {
            if (!methods.TryGetValue((GetType(), message), out MethodInfo m))
            {
                m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                methods[(GetType(), message)] = m;
            }
            try
            {
                m?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            return children[index];
        }
        /// <summary>
        /// A child by name, or by an "a/b" path; inactive children are found too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }
        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }
        public void SetAsLastSibling()
        {
            parent.children.Remove(this);
            parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 offsetMin;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
    }

    public class Texture : Object
    {
    }

    public enum FontStyle
    {
        Normal, Bold
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }
        /// <summary>
        /// The upper bound is left out; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
        /// <summary>
        /// Both bounds can come out.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(16777217) / 16777216f;
        }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Both folders lie under GAME_DATA_DIR when it is set.
        /// </summary>
        public static string persistentDataPath => Folder("persistent");
        public static string dataPath => Folder("data");

        static string Folder(string name)
        {
            string root = Environment.GetEnvironmentVariable("GAME_DATA_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "writer-game");
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }
        /// <summary>
        /// Only the quitting event is raised, which stops the host's read loop; Unity's Quit shuts
        /// the player down.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The host's side of the player loop: frames of a fixed length on a clock that only they move.
    /// </summary>
    public static class Player
    {
        public const double FrameLength = 1.0 / 60;
        static double time;
        static readonly List<(MonoBehaviour target, string method, double due, double repeat)> invokes = new List<(MonoBehaviour, string, double, double)>();

        internal static void Schedule(MonoBehaviour target, string method, double delay, double repeat)
        {
            invokes.Add((target, method, time + delay, repeat));
        }
        /// <summary>
        /// Awake on every active behaviour under t that has not had it.
        /// </summary>
        internal static void Wake(Transform t)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in t.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
            }
            foreach (Transform child in t.children.ToArray())
            {
                Wake(child);
            }
        }
        static void Each(Action<MonoBehaviour> action)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.destroyed && go.activeInHierarchy)
                    {
                        action(b);
                    }
                }
            }
        }
        internal static void StartNew()
        {
            Each(b =>
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            });
        }
        /// <summary>
        /// Runs frames for that much game time: Start for new behaviours, Update, then the due Invokes.
        /// </summary>
        public static void Run(double seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / FrameLength); frame++)
            {
                time += FrameLength;
                StartNew();
                Each(b => b.Send("Update"));
                foreach (var call in invokes.ToArray())
                {
                    if (call.due > time + 1e-9)
                    {
                        continue;
                    }
                    invokes.Remove(call);
                    if (call.target.destroyed)
                    {
                        continue;
                    }
                    if (call.repeat > 0)
                    {
                        invokes.Add((call.target, call.method, call.due + call.repeat, call.repeat));
                    }
                    call.target.Send(call.method);
                }
            }
        }
        /// <summary>
        /// Ends everything that runs, kept objects too, as a fresh start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Object.Destroy(go);
                }
            }
            invokes.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>
        /// The host registers the code that builds the scene of that build index.
        /// </summary>
        public static void Register(int sceneBuildIndex, Action build)
        {
            scenes[sceneBuildIndex] = build;
        }
        /// <summary>
        /// The old roots are destroyed and the new scene is built, woken and started before this
        /// returns; Unity's LoadScene finishes loading on the next frame and runs Start just before
        /// each script's first Update.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Object.Destroy(go);
                }
            }
            int first = GameObject.all.Count;
            scenes[sceneBuildIndex]();
            foreach (GameObject go in GameObject.all.GetRange(first, GameObject.all.Count - first))
            {
                if (go.transform.parent == null)
                {
                    Player.Wake(go.transform);
                }
            }
            Player.StartNew();
        }
        /// <summary>
        /// Loads at once and returns nothing, where Unity's LoadSceneAsync returns an
        /// AsyncOperation and loads in the background.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
        }
    }
}
