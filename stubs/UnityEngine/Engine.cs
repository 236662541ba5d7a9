// Stand-in for the Unity player itself: the frame loop (Awake, Start, FixedUpdate, physics, Update,
// coroutines, Invoke, OnGUI, destroys, scene loads), scenes built in code by the host, and the time,
// input, camera, preferences, application, log and GUI services the scripts call. Engine is the
// host's handle on it: it registers scenes, builds objects and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1, pendingScene = -1;
        static int building;
        static readonly List<Component> awakeQueue = new List<Component>();

        /// <summary>Forgets every object, scene, pending call, clock and record of the stand-ins; a fresh player.</summary>
        public static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear();
            awakeQueue.Clear();
            building = 0; activeScene = -1; pendingScene = -1;
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Application.Reset(); GUI.labels.Clear();
            Social.Active = null;
            Advertisements.Advertisement.shown.Clear();
            AndroidJavaObject.log.Clear();
            Purchasing.UnityPurchasing.payForTests = false;
            Purchasing.UnityPurchasing.purchasesAsked.Clear();
        }

        /// <summary>Adds a scene to the build, in build order; loading it runs build.</summary>
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Runs build as a scene loads: components wake only once it is done, with their fields set.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            var queue = awakeQueue.ToList();
            awakeQueue.Clear();
            foreach (var c in queue) Awaken(c);
        }

        /// <summary>Runs frames of dt seconds until seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        /// <summary>
        /// This stub calls FixedUpdate exactly once per frame, before physics, and skips both when
        /// timeScale is 0; Unity runs FixedUpdate on its own fixed timestep, zero or several times
        /// a frame. LateUpdate is never called here.
        /// </summary>
        public static void Frame(float dt = 0.02f)
        {
            Time.Advance(dt);
            foreach (var b in Behaviours()) if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var co in coroutines.ToList()) if (!(co.waiting is WaitForEndOfFrame)) co.ResumeIfDue();
            foreach (var inv in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            GUI.labels.Clear();
            foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "OnGUI");
            foreach (var co in coroutines.ToList()) if (co.waiting is WaitForEndOfFrame) co.ResumeIfDue();
            FlushDestroys();
            Input.pressed.Clear();
            if (pendingScene >= 0) LoadPending();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();

        internal static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed);

        static void FlushDestroys()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject g) DestroyGameObject(g);
                else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        static void DestroyGameObject(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) DestroyGameObject(child.gameObject);
            g.transform.Detach();
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        static void LoadPending()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var g in objects.ToList()) DestroyGameObject(g);
            coroutines.Clear();
            invokes.Clear();
            activeScene = index;
            Build(scenes[index].build);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b) || b.awoken) return;
            if (building > 0) { awakeQueue.Add(c); return; }
            if (!b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void AwakeHierarchy(GameObject g)
        {
            foreach (var c in g.components.ToList()) Awaken(c);
            foreach (Transform child in g.transform) if (child.gameObject.activeSelf) AwakeHierarchy(child.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Finds a message by name, private too, as Unity does; an exception is logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour target, string name, object arg = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Clones a GameObject's hierarchy, or a component's whole object, with field values;
        /// references into the cloned hierarchy point at the clones.</summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (building == 0 && root.activeInHierarchy) AwakeHierarchy(root);
            else foreach (var c in map.Values.OfType<MonoBehaviour>()) awakeQueue.Add(c);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            if (source.transform is RectTransform rt) copy.AddComponent<RectTransform>().sizeDelta = rt.sizeDelta;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.SetParent(parent, false);
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "awoken" && f.Name != "started" && (t.Assembly == typeof(Engine).Assembly || Serialized(f)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>The script fields that Unity copies: public or marked SerializeField.</summary>
        static bool Serialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute));

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out var clone): return clone;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                    return copy;
                case Material m: return new Material(m);
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) listCopy.Add(Remap(item, map));
                    return listCopy;
                default: return value;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal object waiting;
        float resumeAt;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { Engine.coroutines.Remove(this); return; }
            waiting = routine.Current;
            frame = Time.frameCount;
            if (waiting is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        /// <summary>Coroutines stop with their object's destruction or deactivation, as in Unity.</summary>
        internal void ResumeIfDue()
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Engine.coroutines.Remove(this); return; }
            // In this stub a yielded Coroutine, like any value other than the two wait types,
            // resumes on the next frame; Unity waits until the inner coroutine finishes.
            bool due = waiting is WaitForSeconds ? Time.time >= resumeAt - 1e-5f
                : waiting is WaitForEndOfFrame || Time.frameCount > frame;
            if (due) Step();
        }
    }

    public static class Time
    {
        static float m_TimeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale
        {
            get => m_TimeScale;
            set => m_TimeScale = value;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            // This advances by each frame's unscaled dt, not by wall-clock time as in Unity.
            realtimeSinceStartup += dt;
            deltaTime = dt * m_TimeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0; time = 0; frameCount = 0; realtimeSinceStartup = 0; m_TimeScale = 1f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>The host sets the pointer, the buttons and the keys; the scripts read them.</summary>
    public static class Input
    {
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>Keys that went down since the last frame ended.</summary>
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
        public static void SetKey(KeyCode key, bool down) { if (!down) keys.Remove(key); else if (keys.Add(key)) pressed.Add(key); }

        internal static void Reset() { buttons.Clear(); keys.Clear(); pressed.Clear(); mousePosition = Vector3.zero; }
    }

    /// <summary>One main camera whose screen units are world units.</summary>
    public sealed class Camera
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// This returns the point unchanged in this stub; Unity maps it through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here and are lost when the run ends; Unity's PlayerPrefs
        /// keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>The addresses opened, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// This is always LinuxPlayer in this stub, whatever the machine; Unity reports the
        /// platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            // This only records the request; Unity's Quit closes the player, though it is ignored
            // in the Editor.
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        internal static void Reset() { openedURLs.Clear(); quitRequested = false; }
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        /// <summary>
        /// These draw nothing here; Unity draws such lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public sealed class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    /// <summary>Records the labels drawn in the last OnGUI pass.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// Label only records the text for the host and draws nothing, unlike Unity's GUI.Label.
        /// </summary>
        public static void Label(Rect position, string text) => labels.Add(text);
    }
}
