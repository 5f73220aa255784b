// Stand-in for the engine's player loop (engine): magic methods, Start/Update/FixedUpdate/LateUpdate, coroutines, destroys at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal bool done;
        internal int frame;

        // true when the current wait is over
        internal bool Ready()
        {
            if (wait is WaitForSeconds) return Time.time >= until - 1e-4f;
            if (wait is Coroutine c) return c.done;
            if (wait is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Run()
        {
            frame = Time.frameCount;
            while (stack.Count > 0 && !done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); break; }
                if (!more) { stack.Pop(); continue; }
                wait = e.Current;
                if (wait is IEnumerator inner) { stack.Push(inner); continue; }
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }

    internal static class FrameLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int cloning;

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length == (withArg ? 1 : 0)) { m = c; break; }
            return methods[key] = m;
        }

        // calls a magic or named method (public or private); an IEnumerator result of a magic method runs as a coroutine
        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo m = arg != null ? Find(c.GetType(), name, true) ?? Find(c.GetType(), name, false) : Find(c.GetType(), name, false) ?? Find(c.GetType(), name, true);
            if (m == null) return null;
            object r;
            try { r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Debug.LogException(e.InnerException ?? e); return null; }
            // Awake and OnEnable that return an IEnumerator also run as coroutines here; in Unity
            // only Start can be one.
            if (r is IEnumerator e2 && (name == "Start" || name == "Awake" || name == "OnEnable")) StartRoutine((MonoBehaviour)c, e2);
            return r;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            var co = new Coroutine { owner = owner };
            // An inactive owner gets a finished coroutine with no message here, where Unity logs
            // an error and starts nothing.
            if (e == null || !owner.gameObject.activeInHierarchy) { co.done = true; return co; }
            co.stack.Push(e);
            routines.Add(co);
            co.Run();
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines) if (co.owner == owner) co.done = true;
        }

        internal static void Destroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.live) { b.live = false; Call(c, "OnDisable"); }
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopRoutines(mb); }
            }
            else obj.destroyed = true;
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.live; }

        // one frame of the player loop
        internal static void Frame()
        {
            Time.Advance();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all) if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
            // Update comes before the physics steps here; Unity runs FixedUpdate ahead of Update
            // in each frame.
            foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "Update");
            // physics steps: FixedUpdate, then the triggers; one a frame, or one per EngineHost.PhysicsStep of game time
            for (int n = PhysicsSteps(); n > 0; n--)
            {
                foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "FixedUpdate");
                Physics.Triggers();
            }
            RunRoutines();
            foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "LateUpdate");
            foreach (var d in doomed.ToArray())
                if (Time.time >= d.Value - 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }
        }

        static float physicsTime;

        static int PhysicsSteps()
        {
            if (EngineHost.PhysicsStep <= 0) { physicsTime = Time.time; return 1; }
            int n = 0;
            for (; physicsTime + EngineHost.PhysicsStep <= Time.time + 1e-4f; n++) physicsTime += EngineHost.PhysicsStep;
            return n;
        }

        static void RunRoutines()
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (!co.done && co.frame < Time.frameCount && co.Ready()) co.Run();
            }
            routines.RemoveAll(co => co.done);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear();
            cloning = 0;
            physicsTime = 0;
        }
    }
}
