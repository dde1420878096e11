// Stand-in for Unity's player loop: tracks live objects, sends Awake/OnEnable/Start/FixedUpdate/Update/OnGUI/OnDestroy,
// runs coroutines and Destroy on a simulated clock (Time), and hands scene loads to the host's builder.
// The host and the tests drive it frame by frame with Engine.Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> deferred;
        static string pendingScene;

        /// <summary>Per-frame work of plug-ins (LeanTween), run after Update and before coroutines.</summary>
        public static readonly List<Action> PerFrame = new List<Action>();
        /// <summary>Called at the end of the frame in which a scene was loaded, with the scene's name; builds it.</summary>
        public static Action<string> SceneBuilder;
        public static readonly List<string> Errors = new List<string>();
        public static string CurrentScene { get; private set; }
        public static event Action OnReset;
        internal static bool BuildingTemplate;

        internal static void Track(GameObject go) => objects.Add(go);
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Builds objects with messages held back, then wakes them as a loaded scene or a new clone is woken.</summary>
        public static void Build(Action build)
        {
            var outer = deferred;
            deferred = new List<MonoBehaviour>();
            var mine = deferred;
            try { build(); }
            finally { deferred = outer; }
            foreach (var b in mine)
                if (!b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
        }

        /// <summary>Builds a prefab: an object outside the scene whose messages never run.</summary>
        public static T Template<T>(Func<T> build)
        {
            var outer = BuildingTemplate;
            BuildingTemplate = true;
            try { return build(); }
            finally { BuildingTemplate = outer; }
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b) || c.gameObject.template) return;
            if (deferred != null) deferred.Add(b);
            else if (c.gameObject.activeInHierarchy) Awaken(b);
        }

        internal static void Wake(GameObject go)
        {
            if (go.template || deferred != null || !go.activeInHierarchy) return;
            foreach (var b in Walk(go).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Awaken(b, true);
        }

        static void Awaken(MonoBehaviour b, bool reenable = false)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.isEnabled && !b.destroyed) Send(b, "OnEnable");
            }
            else if (reenable && b.isEnabled) Send(b, "OnEnable");
        }

        internal static void Enabled(Behaviour b)
        {
            if (b is MonoBehaviour m && m.awoken && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
        }

        static IEnumerable<GameObject> Walk(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Walk(t.gameObject)));

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[(type, name)] = m;
        }

        static void Send(MonoBehaviour b, string name)
        {
            var m = Message(b.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, null);
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
        }

        static void Report(Exception ex)
        {
            Errors.Add(ex.ToString());
            Debug.LogException(ex);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.child = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { co.done = true; return; }
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; break;
                case Coroutine c: co.child = c; co.resumeAt = Time.time; break;
                case IEnumerator e: co.child = StartCoroutine(co.owner, e); co.resumeAt = Time.time; break;
                default: co.resumeAt = Time.time; break;
            }
        }

        /// <summary>Destroy now or after t seconds; the object goes at the end of that frame.</summary>
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                    // Only OnDestroy is sent here; Unity sends OnDisable to enabled, active
                    // behaviours before OnDestroy.
                    foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                        if (b.awoken && !b.destroyed) Send(b, "OnDestroy");
                    foreach (var c in go.components) c.destroyed = true;
                    go.destroyed = true;
                    go.transform.parentTransform?.children.Remove(go.transform);
                    break;
                // Destroying a Transform is silently ignored here; Unity also refuses it, but logs
                // an error.
                case Transform _:
                    return;
                case Component c:
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            var behaviours = objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
                if (!b.started && b.awoken && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, just before Update; Unity runs it zero
            // or more times per frame to keep its fixed timestep.
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var b in behaviours)
                    if (b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, name);
            foreach (var a in PerFrame.ToList()) a();
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Time.time + 1e-4f >= co.resumeAt && (co.child == null || co.child.done)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            // OnGUI is sent once per frame here; Unity can send it several times a frame, once per
            // GUI event.
            foreach (var b in behaviours)
                if (b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnGUI");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            var due = doomed.Where(d => d.at <= Time.time + 1e-4f).ToList();
            doomed.RemoveAll(d => due.Contains(d));
            foreach (var d in due) DestroyNow(d.obj);
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                foreach (var go in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(go);
                objects.RemoveAll(g => g.destroyed);
                coroutines.Clear();
                doomed.Clear();
                CurrentScene = scene;
                Build(() => SceneBuilder?.Invoke(scene));
            }
        }

        /// <summary>Runs frames for the given simulated seconds.</summary>
        public static void Run(float seconds)
        {
            for (var t = 0f; t < seconds - 1e-4f; t += FrameTime) Step();
        }

        internal static void LoadScene(string name) => pendingScene = name;

        /// <summary>Loads a scene at once (the start of the program).</summary>
        public static void Open(string scene)
        {
            pendingScene = scene;
            EndOfFrame();
        }

        /// <summary>Destroys every object and forgets coroutines and plug-in state (between tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); doomed.Clear();
            pendingScene = null; CurrentScene = null; deferred = null;
            Errors.Clear();
            Time.time = 0; Time.frameCount = 0;
            OnReset?.Invoke();
        }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// deltaTime here only ever holds the fixed 1/60 s; Unity reports the measured length of
        /// each frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = StandIn.Engine.FrameTime;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Fixed at 1/60 s and read-only here; Unity's defaults to 0.02 s and can be set.
        /// </summary>
        public static float fixedDeltaTime => StandIn.Engine.FrameTime;
    }
}
