// Stand-in for Unity's player loop and scene manager: the driver (example, tests) runs frames with Engine and registers scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed record Pending(MonoBehaviour owner, string name, float due);

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static bool inFrame;
        static int wwwInFlight;
        static readonly object sync = new object();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const float Step = 1f / 30;

        public static readonly List<Exception> Errors = new List<Exception>();
        // Called after each frame, for the driver to look at the scene as a player would.
        public static Action AfterFrame;
        public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed).ToArray();

        public static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                Time.Advance(dt);
                Input.Advance();
                foreach (var mb in Live()) if (!mb.started && Runs(mb)) { mb.started = true; StartMethod(mb); }
                // Update is the only per-frame message this stub sends. LateUpdate and
                // FixedUpdate, which Unity sends to enabled behaviours every frame and every fixed
                // step, are never called.
                foreach (var mb in Live()) if (mb.started && Runs(mb)) Call(mb, "Update");
                foreach (var a in all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).ToArray())
                    if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
                foreach (var i in invokes.OrderBy(i => i.due).ToArray())
                    if (i.due <= Time.time && invokes.Remove(i) && !i.owner.destroyed && !Call(i.owner, i.name))
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
                foreach (var c in coroutines.ToArray())
                {
                    if (c.done || c.frame == Time.frameCount) continue;
                    if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                    else if (Ready(c)) Resume(c);
                }
                coroutines.RemoveAll(c => c.done);
                while (destroyQueue.Count > 0) { var o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
                all.RemoveAll(g => g.destroyed);
                SceneManager.LoadPending();
            }
            finally { inFrame = false; }
            AfterFrame?.Invoke();
        }

        public static void RunUntilIdle(float maxSeconds = 120)
        {
            float t = 0;
            do { Tick(); t += Step; } while (t < maxSeconds && Busy());
        }

        public static void Wait(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0; n--) Tick();
        }

        public static void Reset()
        {
            foreach (var go in all) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            all.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); Errors.Clear();
            SceneManager.Clear(); Time.Reset(); Input.Reset(); Application.Reset();
            Purchasing.UnityPurchasing.SetPaid(false);
        }

        static void Tick()
        {
            lock (sync) if (wwwInFlight > 0) Monitor.Wait(sync, 33);
            Frame(Step);
        }

        internal static void WwwStart() { lock (sync) wwwInFlight++; }
        internal static void WwwDone() { lock (sync) { wwwInFlight--; Monitor.PulseAll(sync); } }

        static bool Busy()
        {
            if (wwwInFlight > 0 || invokes.Count > 0 || destroyQueue.Count > 0 || SceneManager.pending.Count > 0 || coroutines.Any(c => !c.done)) return true;
            foreach (var go in all)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabled || c is Animator a && a.Pending) return true;
            return false;
        }

        static List<MonoBehaviour> Live() =>
            all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        static void StartMethod(MonoBehaviour mb)
        {
            var m = Find(mb.GetType(), "Start");
            if (m == null) return;
            if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) Run(() => Start(mb, (IEnumerator)m.Invoke(mb, null), null));
            else Run(() => m.Invoke(mb, null));
        }

        // activation: Awake once, OnEnable/OnDisable when the behaviour goes live or stops
        internal static void Transition(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now && !was) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && go.activeInHierarchy) Wake(mb);
            foreach (var ch in go.transform.children.ToArray())
                if (ch.gameObject.active && go.activeInHierarchy) Activate(ch.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            Refresh(mb);
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            bool on = mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
            if (on == mb.live) return;
            mb.live = on;
            Call(mb, on ? "OnEnable" : "OnDisable");
        }

        static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) { Refresh(mb); Halt(mb); }
            foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.active) Deactivate(ch.gameObject);
        }

        static void Halt(MonoBehaviour mb)
        {
            Stop(c => ReferenceEquals(c.owner, mb));
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (var c in go.components.ToArray()) Kill(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Cause: " + o.name);
            else if (o is Component c) { Kill(c); c.gameObject?.components.Remove(c); }
            else o.destroyed = true;
        }

        /// <summary>
        /// A destroyed behaviour gets OnDisable here if it was live, but never OnDestroy. Unity
        /// sends OnDestroy to a destroyed MonoBehaviour whose object had been active.
        /// </summary>
        static void Kill(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                Halt(mb);
            }
            c.destroyed = true;
        }

        // coroutines
        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines) if (match(c)) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case WWW w: return w.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine sub: return sub.done;
                default: return true;
            }
        }

        static void Resume(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                if (e.Current is IEnumerator sub) { c.stack.Push(sub); continue; }
                c.wait = e.Current;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
            c.done = true;
        }

        // messages by name, as Unity calls them
        internal static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(t, name)] = m;
        }

        internal static bool Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            Run(() => m.Invoke(mb, null));
            return true;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            bool any = false;
            if (go.activeInHierarchy)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    MethodInfo m = null;
                    for (var x = mb.GetType(); m == null && x != typeof(MonoBehaviour); x = x.BaseType)
                        m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            .Where(mi => mi.Name == name && Fits(mi.GetParameters(), value, hasValue))
                            .OrderByDescending(mi => mi.GetParameters().Length).FirstOrDefault();
                    if (m == null) continue;
                    any = true;
                    Run(() => m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null));
                }
            // A message with no receiver is only logged as information here. Unity's SendMessage
            // defaults to requiring a receiver and logs an error in that case.
            if (!any) Debug.Log("SendMessage " + name + " has no receiver");
        }

        static bool Fits(ParameterInfo[] p, object value, bool hasValue) =>
            p.Length == 0 || hasValue && p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value));

        static void Run(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal const string Kept = "DontDestroyOnLoad";
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> loaded = new List<string>();
        internal static readonly List<(string name, AsyncOperation op, bool single)> pending = new List<(string, AsyncOperation, bool)>();
        internal static string building;

        public static string ActiveScene { get; private set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame) pending.Add((sceneName, new AsyncOperation(), true));
            else Load(sceneName, true);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            // The scene is queued with single set to false, so it loads additively and the objects
            // already in the scene survive. Unity's LoadSceneAsync(string) defaults to single mode
            // and unloads the current scenes. The operation also completes in the same
            // Engine.Frame's LoadPending step rather than over later frames.
            pending.Add((sceneName, op, false));
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            bool had = loaded.Remove(sceneName);
            foreach (var go in Engine.all.ToArray())
                if (!go.destroyed && go.transform.parent is null && go.sceneName == sceneName) { had = true; Object.Destroy(go); }
            if (ActiveScene == sceneName) ActiveScene = loaded.LastOrDefault();
            return had;
        }

        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                var p = pending[0];
                pending.RemoveAt(0);
                Load(p.name, p.single);
                p.op.isDone = true;
            }
        }

        static void Load(string name, bool single)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            if (single)
            {
                foreach (var go in Engine.all.ToArray())
                    if (!go.destroyed && go.transform.parent is null && go.sceneName != Kept) Engine.DestroyNow(go);
                Engine.all.RemoveAll(g => g.destroyed);
                loaded.Clear();
            }
            ActiveScene = name;
            if (!loaded.Contains(name)) loaded.Add(name);
            building = name;
            try { build(); }
            finally { building = null; }
        }

        internal static void Clear()
        {
            scenes.Clear(); loaded.Clear(); pending.Clear();
            building = null; ActiveScene = null;
        }
    }
}
