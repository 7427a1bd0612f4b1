// Stand-in for Unity's player loop and its static services (Time, SceneManager, PlayerPrefs, Input,
// Application, Screen, Debug): not Unity's code. Engine is the stand-in's own part: the host fills
// Engine.Scenes (the build's scene list) and plays frames with Engine.Play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here is this fixed step, whereas Unity's frames take real and varying time.
        /// </summary>
        public const float FrameTime = 0.02f;

        // The build's scene list: a builder for each scene name, filled by the host.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool loading;
        internal static double time;
        internal static string pendingScene;
        static long frameCount;
        static readonly List<Task> tasks = new List<Task>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<long> touching = new HashSet<long>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Task
        {
            public MonoBehaviour owner;
            public string method;
            public float repeat = -1;
            public IEnumerator routine;
            public Object victim;
            public double due;
            public long frame;
            public bool done;
        }

        // Plays that many seconds of frames.
        public static void Play(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        // Holds the key down for one frame.
        public static void Press(KeyCode key)
        {
            keys.Add(key);
            Frame();
            keys.Remove(key);
        }

        // Keeps a GameObject, with its children, out of the scene: a prefab for Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            scene.Remove(go);
            foreach (var child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        static void Frame()
        {
            if (pendingScene != null) Load();
            frameCount++;
            time += FrameTime * Time.timeScale;
            ForEachBehaviour(m => !m.started, m => { m.started = true; Send(m, "Start"); });
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame here, and not at all while timeScale is 0; Unity
                // may run it zero or several times a frame.
                ForEachBehaviour(m => m.started, m => Send(m, "FixedUpdate"));
                Collide();
            }
            ForEachBehaviour(m => m.started, m => Send(m, "Update"));
            foreach (var task in tasks.ToArray()) Run(task);
            tasks.RemoveAll(task => task.done);
            foreach (var obj in doomed) Kill(obj);
            doomed.Clear();
            scene.RemoveAll(go => go.destroyed);
        }

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in scene)
            {
                go.destroyed = true;
                foreach (var component in go.components) component.destroyed = true;
            }
            scene.Clear();
            tasks.Clear();
            doomed.Clear();
            touching.Clear();
            loading = true;
            Scenes[name]();
            loading = false;
            foreach (var go in scene.ToArray())
                if (go.alive && go.activeInHierarchy) Awaken(go, false);
        }

        static void ForEachBehaviour(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> call)
        {
            foreach (var go in scene.ToArray())
                foreach (var component in go.components.ToArray())
                    if (component is MonoBehaviour m && m.awoken && m.enabled && m.alive && go.activeInHierarchy && when(m))
                        call(m);
        }

        internal static void Awaken(GameObject go, bool children)
        {
            foreach (var component in go.components.ToArray())
                if (component is MonoBehaviour m && !m.awoken && go.activeInHierarchy)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
            if (children)
                foreach (var child in go.transform.children.ToArray())
                    if (child.gameObject.activeInHierarchy) Awaken(child.gameObject, true);
        }

        // Finds the method by name on the script's class or its base classes, private ones included.
        internal static bool Send(MonoBehaviour behaviour, string methodName, object value = null)
        {
            var key = (behaviour.GetType(), methodName);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                messages[key] = method;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var go = Clone(original, position - original.transform.position);
            go.name = original.name + "(Clone)";
            go.transform.rotation = rotation;
            if (!loading && go.activeInHierarchy) Awaken(go, true);
            return go;
        }

        static GameObject Clone(GameObject original, Vector3 offset)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            go.transform.position = original.transform.position + offset;
            go.transform.rotation = original.transform.rotation;
            foreach (var component in original.components)
                if (!(component is Transform)) go.components.Add(component.Clone(go));
            foreach (var child in original.transform.children)
                Clone(child.gameObject, offset).transform.parent = go.transform;
            return go;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!obj) return;
            if (delay > 0) tasks.Add(new Task { victim = obj, due = time + delay, frame = frameCount });
            else doomed.Add(obj);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            foreach (var each in go.components) each.destroyed = true;
            foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
            go.transform.parent = null;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
        {
            tasks.Add(new Task { owner = owner, method = method, due = time + delay, repeat = repeat, frame = frameCount });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (var task in tasks)
                if (ReferenceEquals(task.owner, owner) && task.method != null && (method == null || task.method == method)) task.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var task = new Task { owner = owner, routine = routine };
            Step(task);
            if (!task.done) tasks.Add(task);
            return new Coroutine();
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits scaled time, anything else a frame.
        static void Step(Task task)
        {
            try
            {
                task.done = !task.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                task.done = true;
            }
            var wait = task.routine.Current as WaitForSeconds;
            task.due = time + (wait == null ? 0 : wait.seconds);
            task.frame = frameCount;
        }

        // A task runs when its time has come, at most once a frame.
        static void Run(Task task)
        {
            if (task.done || task.due > time + 1e-6 || task.frame >= frameCount) return;
            if (!(task.victim is null))
            {
                task.done = true;
                Destroy(task.victim, 0);
                return;
            }
            if (!task.owner)
            {
                task.done = true;
                return;
            }
            if (task.routine != null)
            {
                Step(task);
                return;
            }
            task.done = task.repeat < 0;
            task.due += task.repeat;
            task.frame = frameCount;
            Send(task.owner, task.method);
        }

        // Two colliders that begin to overlap each get OnCollisionEnter naming the other.
        static void Collide()
        {
            // Unlike Unity, no Rigidbody is needed and only BoxColliders are tested. Only the
            // start of contact is reported, with no OnCollisionStay or OnCollisionExit.
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            var now = new HashSet<long>();
            var met = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    long key = ((long)Math.Min(boxes[i].id, boxes[j].id) << 32) | (long)Math.Max(boxes[i].id, boxes[j].id);
                    now.Add(key);
                    if (!touching.Contains(key)) met.Add((boxes[i], boxes[j]));
                }
            touching = now;
            foreach (var (a, b) in met)
            {
                a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = Engine.FrameTime;
        /// <summary>
        /// Always 0.02 times timeScale here; Unity's deltaTime follows the real length of each
        /// frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        /// <summary>
        /// Just deltaTime here, not smoothed over frames as in Unity.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class PlayerPrefs
    {
        // Stand-in: kept in memory; the host's prefs command lists it.
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return saved.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value) { saved[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return saved.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value) { saved[key] = value; }

        public static void DeleteAll() { saved.Clear(); }
    }

    /// <summary>
    /// Only None and Escape exist here; Unity's KeyCode has many more keys.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        /// <summary>
        /// True only for a key held by Engine.Press; there is no real keyboard here.
        /// </summary>
        public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class Application
    {
        /// <summary>
        /// Only logs the URL here, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A plain field here; setting it changes nothing on a device, unlike Unity.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>
        /// Empty here, where Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            if (Engine.Scenes.ContainsKey(sceneName)) Engine.pendingScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
