// Stand-in for the Unity engine's player loop (not a Unity API): the scene roots, the life cycle
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Invoke, simulated time and the
// scenes that the host registers. The player drives it; the project never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Seconds of one simulated frame.</summary>
        public const float FrameTime = 0.05f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>What the callbacks threw (logged, the frame goes on, as Unity does).</summary>
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> Logs = new List<string>();

        class Timer { public MonoBehaviour owner; public string method; public Action action; public float due, repeat; }

        public static IEnumerable<Transform> Roots { get { return roots.ToArray(); } }

        /// <summary>Every object of the scene, depth-first.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (Transform r in roots.ToArray())
                foreach (GameObject go in Walk(r)) yield return go;
        }
        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform c in t.children.ToArray())
                foreach (GameObject go in Walk(c)) yield return go;
        }

        /// <summary>Depth-first search by name, active objects first.</summary>
        internal static Transform FindDeep(Transform t, string name)
        {
            Transform inactive = null;
            foreach (GameObject go in Walk(t))
                if (go.name == name)
                {
                    if (go.activeInHierarchy) return go.transform;
                    if (inactive == null) inactive = go.transform;
                }
            return inactive;
        }

        /// <summary>Clears the whole scene and the clock (a new run).</summary>
        public static void Reset()
        {
            foreach (Transform r in roots.ToArray()) Object.Destroy(r.gameObject);
            roots.Clear(); coroutines.Clear(); timers.Clear(); scenes.Clear(); Errors.Clear(); Logs.Clear();
            time = 0; frameCount = 0;
            Input.Clear();
            Physics.touched = null;
        }

        // ---- scenes ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void LoadScene(string name)
        {
            foreach (Transform r in roots.ToArray()) if (!r.gameObject.keepOnLoad) Object.Destroy(r.gameObject);
            scenes[name]();
        }

        // ---- life cycle ----
        internal static void Added(Component c)
        {
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (!(c is MonoBehaviour)) return;
            FillFields(c);
            Call(c, "Awake", false, null);
            if (((Behaviour)c).enabled && c && c.gameObject.activeInHierarchy) Call(c, "OnEnable", false, null);
        }

        internal static void Activated(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c) continue;
                if (!c.awoken) Wake(c);
                else if (c is MonoBehaviour && ((Behaviour)c).enabled) Call(c, "OnEnable", false, null);
            }
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Activated(t.gameObject);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || !c.awoken) continue;
                StopCoroutines((MonoBehaviour)c, r => true);
                if (((Behaviour)c).enabled) Call(c, "OnDisable", false, null);
            }
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Deactivated(t.gameObject);
        }

        internal static void Destroyed(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null) return;
            StopCoroutines(m, r => true);
            timers.RemoveAll(t => t.owner == m);
            if (m.awoken && !m.IsDestroyed) Call(m, "OnDestroy", false, null);
        }

        /// <summary>A serialized field of a GameObject or component type that is still null when its component
        /// wakes gets the object of the field's name below that component, else a blank child of that name.
        /// A field of one of the project's own script types takes the one the scene holds, if any.</summary>
        static void FillFields(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    bool objectType = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    // Unity never fills an unassigned reference field; it stays null. Here the
                    // field is filled when its component wakes, by looking up an object with the
                    // field's name or by creating a blank child with that name.
                    if (!serialized || !objectType || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null) continue;
                    Transform found = FindDeep(c.transform, f.Name);
                    bool projectScript = typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly != typeof(Engine).Assembly;
                    object value;
                    if (projectScript)
                        value = found != null ? found.gameObject.FindComponent(f.FieldType) : Object.FindObjectOfType(f.FieldType);
                    else
                    {
                        if (found == null) found = new GameObject(f.Name, c.transform).transform;
                        value = f.FieldType == typeof(GameObject) ? (object)found.gameObject : found.gameObject.GetComponent(f.FieldType);
                    }
                    if (value != null) f.SetValue(c, value);
                }
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            string key = type.FullName + "." + name + "/" + withArg;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (withArg ? m.GetParameters().Length == 1 : m.GetParameters().Length == 0 || m.GetParameters()[0].IsOptional))
                    { found = m; break; }
            if (found == null && withArg) found = FindMethod(type, name, false);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a method by name, public or not, logging what it throws; false where there is none.</summary>
        internal static bool Call(Component c, string name, bool withArg, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, withArg);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { withArg ? arg : Type.Missing };
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return true;
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
        }
        static string FirstFrame(Exception e)
        {
            string trace = e.StackTrace ?? "";
            foreach (string line in trace.Split('\n'))
                if (!line.Contains("UnityEngine.") && !line.Contains("System.")) return "(" + line.Trim() + ")";
            return "";
        }

        // ---- coroutines and timers ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine(owner, routine);
            // On an inactive object the coroutine is returned but never registered or stepped, and
            // nothing is logged. Unity logs an error in that case.
            if (!owner.gameObject.activeInHierarchy) return c;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(e); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.wait = y;
                if (y is WaitForSeconds) c.resumeAt = time + ((WaitForSeconds)y).seconds - 1e-4f;
                c.startFrame = frameCount;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            object y = c.wait;
            if (y is WaitForSeconds) return time >= c.resumeAt;
            if (y is Coroutine) return ((Coroutine)y).done;
            if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
            return y is WaitForEndOfFrame || c.startFrame < frameCount;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, due = time + delay, repeat = repeat });
        }
        internal static void After(float delay, Action action) { timers.Add(new Timer { action = action, due = time + delay, repeat = -1 }); }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return timers.Exists(t => t.owner == owner && t.method == method); }

        // ---- the frame ----
        /// <summary>Runs one frame: Start where due, Update, LateUpdate, Invoke timers, coroutines, the async loads.</summary>
        public static void Frame()
        {
            // Each frame advances the clock by exactly FrameTime, 0.05 s, so twenty frames make
            // one simulated second, whatever real time passes. Unity advances by the measured
            // frame interval.
            time += FrameTime;
            frameCount++;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && c.awoken) live.Add((MonoBehaviour)c);
            foreach (MonoBehaviour m in live)
                if (m && m.enabled && m.gameObject.activeInHierarchy && !m.started) { m.started = true; Call(m, "Start", false, null); }
            foreach (MonoBehaviour m in live)
                if (m && m.enabled && m.started && m.gameObject.activeInHierarchy) Call(m, "Update", false, null);
            foreach (MonoBehaviour m in live)
                if (m && m.enabled && m.started && m.gameObject.activeInHierarchy) Call(m, "LateUpdate", false, null);
            foreach (Timer t in timers.ToArray())
            {
                if (t.due > time + 1e-4f) continue;
                if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
                if (t.action != null) { try { t.action(); } catch (Exception e) { Fail(e); } }
                else if (t.owner) Call(t.owner, t.method, false, null);
            }
            // Coroutines resume here after LateUpdate and after the Invoke timers. Unity resumes
            // yield-null and WaitForSeconds coroutines after Update and before LateUpdate.
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                if (Ready(c)) Step(c);
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame && c.startFrame == frameCount && c.owner && c.owner.gameObject.activeInHierarchy) Step(c);
            AsyncOperation.Advance();
            Input.NextFrame();
        }

        /// <summary>Runs frames for that many simulated seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal float resumeAt;
        internal int startFrame;
        internal string methodName;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Holds(IEnumerator e) { return stack.Contains(e); }
    }

    public static class Time
    {
        public static float time { get { return Engine.time; } }
        /// <summary>
        /// This is always the fixed frame step. In Unity deltaTime is the measured frame time,
        /// scaled by Time.timeScale.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Logs.Add(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Warnings and errors go into the same Logs list as plain messages, with no level marked.
        /// Unity tags them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
    }
}
