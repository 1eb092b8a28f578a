// Stand-in for the engine's player loop, scenes and services (Time, Application, Input,
// PlayerPrefs, Debug, SceneManager). Engine is the part the start (host/) drives: it registers the
// scenes that the engine's editor would hold, runs frames and passes on the player's input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int PrefabScene = -1, KeptScene = -2;
        /// <summary>Simulated length of one frame, which is also the fixed physics step.</summary>
        public const float FrameTime = 0.02f;
        public static string PrefsFile = "PlayerPrefs.txt";
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int activeScene;
        internal static bool building;
        internal static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        /// <summary>What the outside (an ad network, a device) answers on the next frame.</summary>
        internal static List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        /// <summary>Quits: every object is destroyed and the engine's state starts anew; the clock goes on.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = 0;
            Time.timeScale = 1;
            Application.isEditor = false;
            PlayerPrefs.values = null;
            Input.Reset();
            GUI.Reset();
            Facebook.Unity.FB.IsInitialized = false;
            Umeng.Analytics.logEnabled = true;
            MoPubAndroid.Reset();
            HedgehogTeam.EasyTouch.EasyTouch.Reset();
        }

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        /// <summary>Takes an object out of every scene: it gets no messages until Instantiate copies it.</summary>
        public static void MakePrefab(GameObject go) => go.SetScene(PrefabScene);

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);
        public static void Click(float x, float y) => GUI.Click(new Vector2(x, y));
        public static void Type(string text) => GUI.Type(text);
        public static void TouchDown(int finger, float x, float y) => Input.Touch(finger, new Vector2(x, y));
        public static void TouchUp(int finger) => Input.Touch(finger, null);

        public static void RunSeconds(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            Input.BeginFrame();
            List<Action> answers = nextFrame.ToList();
            nextFrame.Clear();
            answers.ForEach(a => a());
            StartPending();
            // One FixedUpdate and one physics step run each frame over the scaled frame time. At
            // timeScale 0.5 that is a 0.01 s step every frame, whereas Unity keeps a 0.02 s fixed
            // step and runs it every other frame, or several times in a slow frame.
            if (Time.deltaTime > 0) {
                foreach (MonoBehaviour b in Ready()) Send(b, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            StartPending();
            foreach (MonoBehaviour b in Ready()) Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours()) {
                foreach (Coroutine c in b.coroutines.ToList()) {
                    if (c.wakeTime <= Time.time && b.gameObject.activeInHierarchy && b.coroutines.Contains(c)) c.Step(b);
                }
            }
            GUI.BeginFrame();
            // OnGUI is called once per frame here; Unity calls it several times per frame, once
            // for each GUI event such as layout, repaint and input.
            foreach (MonoBehaviour b in Ready()) {
                GUILayout.Begin();
                Send(b, "OnGUI");
            }
            DestroyDue();
            if (pendingScene != null) {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        internal static List<GameObject> Live() => objects.Where(g => g.live).ToList();
        public static IEnumerable<T> Active<T>() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<T>();
        static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>().ToList();
        static IEnumerable<MonoBehaviour> Ready() =>
            Behaviours().Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed);

        static void StartPending()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => b.awake && b.enabled && !b.started).ToList()).Count > 0) {
                foreach (MonoBehaviour b in pending) {
                    b.started = true;
                    if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "Start");
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null; t = t.BaseType) {
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return methods[(type, name)] = m;
        }

        /// <summary>Sends a message; as in the engine, an exception in it is logged and the frame goes on.</summary>
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = b is MonoBehaviour ? Method(b.GetType(), message) : null;
            if (m != null) Run(b, () => { m.Invoke(b, args); return true; });
        }

        internal static bool Run(Object owner, Func<bool> call)
        {
            try {
                return call();
            } catch (Exception e) {
                Debug.LogError((e is TargetInvocationException ? e.InnerException : e) + " (in " + owner.name + ")");
                return false;
            }
        }

        /// <summary>Awake once, then OnEnable, for a component whose object is active in a scene.</summary>
        internal static void Wake(Component c)
        {
            if (c is not Behaviour b) return;
            if (!b.awake) {
                b.awake = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>Sends what an object and its active children get when they become active or inactive.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            if (!go.live) return;
            foreach (Component c in go.components.ToList()) {
                if (go.activeInHierarchy != on) return;
                if (on) {
                    Wake(c);
                } else if (c is MonoBehaviour b && b.awake) {
                    if (b.enabled) Send(b, "OnDisable");
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform) {
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
            }
        }

        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                        object value = f.GetValue(c);
                        // Only fields that hold a single Object or an Object array are pointed at
                        // the copies. A List of Objects still refers to the originals after
                        // cloning, whereas Unity's Instantiate remaps serialized lists too.
                        if (value is Object o && map.TryGetValue(o, out Object copy)) {
                            f.SetValue(c, copy);
                        } else if (value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e))) {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++) {
                                if (array[i] is not null && map.TryGetValue(array[i], out Object e)) remapped[i] = e;
                            }
                            f.SetValue(c, remapped);
                        }
                    }
                }
            }
            place?.Invoke(root.transform);
            if (root.live && root.activeInHierarchy) Activate(root, true);
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag, active = source.active };
            map[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components) {
                Component cc = c.Copy();
                map[c] = cc;
                copy.Attach(cc);
                if (cc is Transform t) copy.transform = t;
            }
            foreach (Transform child in source.transform) {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void DestroyDue()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time).ToList();
            destroyQueue.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.obj);
        }

        static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is Component c) {
                if (c is MonoBehaviour b && b.awake && c.gameObject.live && c.gameObject.activeInHierarchy) {
                    if (b.enabled) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            bool wasActive = go.activeInHierarchy;
            go.active = false;
            if (wasActive) Activate(go, false);
            foreach (MonoBehaviour b in Tree(go).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
                if (b.awake && go.live) Send(b, "OnDestroy");
            }
            foreach (GameObject g in Tree(go)) {
                g.destroyed = true;
                g.active = false;
                g.components.ForEach(x => x.destroyed = true);
            }
            go.transform.parent?.children.Remove(go.transform);
            objects.RemoveAll(g => g.destroyed);
        }

        static List<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject))).ToList();

        internal static void RequestLoad(string name)
        {
            if (scenes.ContainsKey(name)) {
                pendingScene = name;
            } else {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            }
        }

        static void LoadNow(string name)
        {
            foreach (GameObject g in Live().Where(g => g.scene == activeScene && g.transform.parent is null)) DestroyNow(g);
            (int index, Action build) = scenes[name];
            activeScene = index;
            building = true;
            try {
                build();
            } finally {
                building = false;
            }
            foreach (GameObject g in Live().Where(g => g.scene == index && g.transform.parent is null && g.activeSelf)) {
                Activate(g, true);
            }
            DestroyDue();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled)) Send(b, "OnLevelWasLoaded", index);
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        /// <summary>
        /// Settable here so the host can choose editor mode; Unity's Application.isEditor is
        /// read-only.
        /// </summary>
        public static bool isEditor { get; set; }
    }

    /// <summary>A finger on the device's screen, in pixels.</summary>
    internal class Touch
    {
        internal int finger;
        internal Vector2 position;
        internal bool began, ended;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static List<Touch> touches = new List<Touch>();
        static List<(int finger, Vector2? position)> pendingTouches = new List<(int, Vector2?)>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>A finger goes down or moves to a position, or lifts (no position), in the next frame.</summary>
        internal static void Touch(int finger, Vector2? position) => pendingTouches.Add((finger, position));

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
            touches.RemoveAll(t => t.ended);
            touches.ForEach(t => t.began = false);
            foreach (var (finger, position) in pendingTouches) {
                Touch t = touches.Find(x => x.finger == finger);
                if (t == null && position.HasValue) {
                    touches.Add(new Touch { finger = finger, position = position.Value, began = true });
                } else if (t != null) {
                    t.ended = !position.HasValue;
                    t.position = position ?? t.position;
                }
            }
            pendingTouches.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            touches.Clear();
            pendingTouches.Clear();
        }
    }

    /// <summary>Saved values, kept in Engine.PrefsFile and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(Engine.PrefsFile)
            ? File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Values live only in memory until Save writes the file, and unsaved values are gone at
        /// the next start. Unity also writes PlayerPrefs when the application quits. Only ints are
        /// kept; Unity also stores floats and strings.
        /// </summary>
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(Engine.PrefsFile, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>Draws nothing: there is no renderer.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
