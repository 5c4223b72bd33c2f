// Stand-in for the Unity engine: the frame loop (PlayerLoop, stand-in only), lifecycle calls,
// coroutines, Invoke, Time and Input. Deterministic: a frame is 1/60 s, no wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Runs frames for the host and the tests (stand-in only).</summary>
    public static class PlayerLoop
    {
        /// <summary>Raised at the end of Reset; never cleared, so stand-ins subscribe once.</summary>
        public static event Action Resetting;

        /// <summary>
        /// One frame: time advances; then the queued actions, Start of new scripts, Update,
        /// rigidbody motion, coroutines, Invoke, the deferred destroys and a pending scene swap.
        /// </summary>
        public static void Frame()
        {
            Engine.frame++;
            Time.unscaledDeltaTime = 1f / 60;
            Time.deltaTime = Time.timeScale / 60;
            Engine.time += Time.timeScale / 60.0;
            Engine.unscaledTime += 1 / 60.0;
            Input.NextFrame();

            List<Action> actions = Engine.nextFrame;
            Engine.nextFrame = new List<Action>();
            foreach (Action a in actions)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }

            List<Component> comps = Engine.comps;
            for (int i = 0; i < comps.Count; i++)
            {
                if (comps[i] is MonoBehaviour b && b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Engine.Hook(b, Engine.Start) is IEnumerator routine && b.live) b.StartCoroutine(routine);
                }
            }
            for (int i = 0; i < comps.Count; i++)
            {
                if (comps[i] is MonoBehaviour b && b.live && b.started && !b.destroyed) Engine.Hook(b, Engine.Update);
            }
            for (int i = 0; i < comps.Count; i++)
            {
                // Each frame this only moves the position by velocity times deltaTime. There is no
                // gravity, no collision, and no fixed physics step, whereas Unity's Rigidbody
                // falls under gravity by default and is moved by the physics engine on its own
                // fixed timestep.
                if (comps[i] is Rigidbody r && !r.destroyed && r.gameObject.activeInHierarchy) r.transform.position += r.velocity * Time.deltaTime;
            }
            foreach (AsyncOperation op in Engine.loads.ToArray()) op.Advance();

            Engine.RunCoroutines();
            Engine.RunInvokes();

            while (Engine.doomed.Count > 0)
            {
                Object[] doomed = Engine.doomed.ToArray();
                Engine.doomed.Clear();
                foreach (Object o in doomed) Engine.Kill(o);
            }
            if (Engine.pendingScene != null) SceneManager.Swap();
            Engine.objs.RemoveAll(g => g.destroyed);
            Engine.comps.RemoveAll(c => c.destroyed);
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 60 - 1e-4); n > 0; n--) Frame();
        }

        /// <summary>Destroys every object and drops scenes, registrations, queued work, held keys and time.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Engine.objs.ToArray())
            {
                if (g.transform.parent == null) Engine.Kill(g);
            }
            foreach (GameObject g in Engine.objs) g.destroyed = true;
            foreach (Component c in Engine.comps) c.destroyed = true;
            Engine.objs.Clear();
            Engine.comps.Clear();
            Engine.routines.Clear();
            Engine.invokes.Clear();
            Engine.doomed.Clear();
            Engine.nextFrame.Clear();
            Engine.loads.Clear();
            Engine.pendingScene = null;
            Engine.pendingLoad = null;
            Engine.building = Engine.prefabBuilds = Engine.frame = 0;
            Engine.time = Engine.unscaledTime = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            SceneManager.builders.Clear();
            SceneManager.active = "";
            foreach (Object a in Resources.assets.Values) a.destroyed = true;
            Resources.assets.Clear();
            Resources.prefabs.Clear();
            Input.NextFrame();
            Input.NextFrame();
            Random.Seed();
            Application.quitRequested = false;
            AudioListener.pause = false;
            SystemInfo.deviceModel = "Generic Android";
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Resetting?.Invoke();
        }

        /// <summary>Queues an action for the start of the next frame.</summary>
        public static void NextFrame(Action action) => Engine.nextFrame.Add(action);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        /// <summary>
        /// Keys come only from HoldKey and never from a device, unlike Unity, which reads the
        /// hardware. `next` collects the keys queued for the coming frame, and NextFrame moves them
        /// into `held`, so each key reads as down for exactly one frame.
        /// </summary>
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        /// <summary>A key the host holds is pressed down in that one frame.</summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key);

        /// <summary>GetKeyDown(key) is true during the next frame only (stand-in only).</summary>
        public static void HoldKey(KeyCode key) => next.Add(key);

        internal static void NextFrame()
        {
            held = next;
            next = new HashSet<KeyCode>();
        }
    }

    /// <summary>
    /// This stub defines only these two keys, while Unity's KeyCode has a value for every key and
    /// button. Escape has the same number here as in Unity.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    /// <summary>Waits scaled time; a cached instance waits its full time at each yield.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    internal static partial class Engine
    {
        internal static readonly List<GameObject> objs = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static List<Action> nextFrame = new List<Action>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        internal static int building, prefabBuilds, frame;
        internal static double time, unscaledTime;

        internal const int Awake = 0, OnEnable = 1, OnDisable = 2, Start = 3, Update = 4, OnDestroy = 5;
        static readonly string[] hookNames = { "Awake", "OnEnable", "OnDisable", "Start", "Update", "OnDestroy" };
        static readonly Dictionary<Type, MethodInfo[]> hooks = new Dictionary<Type, MethodInfo[]>();

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal MethodInfo method;
            internal double at;
            internal float rate;
            internal int frame;
            internal bool dead;
        }

        /// <summary>A method of that name and parameter count, of any access, searching base classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a script's method; an exception is logged, as Unity does, and the caller goes on.</summary>
        internal static object Call(object target, MethodInfo m, object[] args = null)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        internal static object Hook(MonoBehaviour b, int hook)
        {
            if (!hooks.TryGetValue(b.GetType(), out MethodInfo[] found))
                hooks[b.GetType()] = found = hookNames.Select(n => FindMethod(b.GetType(), n, 0)).ToArray();
            return found[hook] == null ? null : Call(b, found[hook]);
        }

        /// <summary>Brings a script's lifecycle up to its object's state: Awake once, OnEnable/OnDisable on changes.</summary>
        internal static void Sync(MonoBehaviour b)
        {
            if (building > 0 || b.destroyed || b.gameObject.asset) return;
            bool active = b.gameObject.activeInHierarchy;
            if (!active) StopCoroutines(b);
            if (active && !b.awoken) { b.awoken = true; Hook(b, Awake); }
            bool on = b.on && !b.destroyed && b.gameObject.activeInHierarchy;
            if (on != b.live) { b.live = on; Hook(b, on ? OnEnable : OnDisable); }
        }

        internal static void Sync(GameObject g)
        {
            if (building == 0 && !g.asset) foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>(true)) Sync(b);
        }

        /// <summary>Ends a scene build or clone; when the outermost ends, its scripts wake.</summary>
        internal static void EndBuild()
        {
            if (--building > 0) return;
            for (int i = 0; i < comps.Count; i++)
            {
                if (comps[i] is MonoBehaviour b) Sync(b);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines) if (co.owner == (object)owner) co.done = true;
        }

        /// <summary>Runs the coroutine to its next yield; a nested IEnumerator runs inside it at once.</summary>
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.wait = y;
                co.frame = frame;
                co.until = y is WaitForSeconds w ? time + w.seconds : y is WaitForSecondsRealtime r ? unscaledTime + r.seconds : 0;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (frame <= co.frame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return time >= co.until - 1e-9;
                case WaitForSecondsRealtime _: return unscaledTime >= co.until - 1e-9;
                case AsyncOperation a: return a.isDone;
                // A yielded WWW is finished on the spot, and the coroutine resumes on the first
                // frame after the yield. Unity instead keeps the coroutine waiting until the
                // download is done.
                case WWW w: w.Finish(); return true;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        internal static void RunCoroutines()
        {
            for (int i = 0; i < routines.Count; i++)
            {
                Coroutine co = routines[i];
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co)) Step(co);
            }
            routines.RemoveAll(co => co.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
            else invokes.Add(new Invocation { owner = owner, name = name, method = m, at = time + delay, rate = rate, frame = frame });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (Invocation v in invokes) if (v.owner == (object)owner && (name == null || v.name == name)) v.dead = true;
        }

        /// <summary>Due invocations in scaled time, at most once a frame each; they stop with their object.</summary>
        internal static void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                Invocation v = invokes[i];
                if (v.dead || frame <= v.frame || time < v.at - 1e-9) continue;
                if (v.owner.destroyed) { v.dead = true; continue; }
                if (v.rate > 0) v.at += v.rate;
                else v.dead = true;
                Call(v.owner, v.method);
            }
            invokes.RemoveAll(v => v.dead);
        }
    }
}
