// Stand-in for the Unity engine's player loop: frames on a simulated clock, Start/FixedUpdate/Update/LateUpdate, coroutines, Invoke, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The one entry of the stand-in: the host and the tests run frames through it.</summary>
    public static class PlayerLoop
    {
        /// <summary>Simulated seconds a frame.</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Runs at the start of each frame (Loom's main-thread queue).</summary>
        public static event Action BeforeUpdate;

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private class Invocation { public MonoBehaviour target; public string method; public float at; public float repeat; }

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>An object as a loaded scene holds it: every component is attached before any of them wakes.</summary>
        public static GameObject PlaceInScene(string name, params Type[] components)
        {
            bool was = SceneGraph.buildingAsset;
            SceneGraph.buildingAsset = true;
            GameObject held;
            try
            {
                held = new GameObject(name, false, true);
                foreach (Type t in components) held.AddComponent(t);
            }
            finally { SceneGraph.buildingAsset = was; }
            GameObject placed = (GameObject)Object.Instantiate(held);
            placed.name = name;
            return placed;
        }

        /// <summary>Runs frames until the condition holds or the limit is reached; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        private static float fixedTime;

        public static void Frame()
        {
            Time.Advance(FrameStep);
            Action before = BeforeUpdate;
            if (before != null) before();
            SceneManagement.SceneManager.ProcessPending();
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] live = behaviours.ToArray();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            // FixedUpdate as many times as fixed steps fit in the time passed.
            for (fixedTime += FrameStep; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                foreach (MonoBehaviour mb in live)
                    if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvocations();
            StepCoroutines(false);
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            StepCoroutines(true);
            RunDestroys();
            // PlayerPrefs are written at the end of every frame here, whereas Unity writes them
            // only on PlayerPrefs.Save or when the application quits.
            PlayerPrefs.Flush();
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (co.Ready(endOfFrame)) co.Step();
        }

        private static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.target.destroyed) { invocations.Remove(inv); continue; }
                if (Time.time < inv.at || !inv.target.gameObject.activeInHierarchy) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invocations.Remove(inv);
                Call(inv.target, inv.method);
            }
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                pendingDestroy.Remove(p);
                SceneGraph.DestroyNow(p.Key);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { target = mb, method = method, at = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invocations.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invocations.Any(i => i.target == (object)mb && (method == null || i.method == method));
        }

        /// <summary>Calls a message method (Awake, Start, Update...) when the behaviour has one; an exception is logged, as Unity does.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        private static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> cache;
            if (!methods.TryGetValue(type, out cache)) methods[type] = cache = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (cache.TryGetValue(name, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsAbstract);
            cache[name] = m;
            return m;
        }

        /// <summary>Sends an application message (OnApplicationPause, OnApplicationQuit) to every live behaviour.</summary>
        public static void SendApplicationMessage(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, name, args);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;
        public WaitForSecondsRealtime(float seconds) { until = Time.unscaledTime + seconds; }
        public override bool keepWaiting { get { return Time.unscaledTime < until; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int readyFrame;
        internal Action onDone;
        private bool done;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public bool isDone { get { Check(); return done; } }
        /// <summary>
        /// While loading, progress is a fixed 0.5 here (0.9 once activation is held back), unlike
        /// Unity, where it climbs as the load goes on.
        /// </summary>
        public float progress { get { Check(); return done ? 1f : (allowSceneActivation ? 0.5f : 0.9f); } }
        internal void Check()
        {
            if (done || Time.frameCount < readyFrame || !allowSceneActivation) return;
            done = true;
            if (onDone != null) onDone();
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private readonly IEnumerator root;
        internal readonly string methodName;
        private object waiting;
        private float waitUntil;
        private int waitFrame;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            methodName = routine == null ? null : routine.GetType().Name.Split('>')[0].TrimStart('<');
            if (routine != null) stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { return root == routine; }

        internal void Stop() { finished = true; stack.Clear(); owner.coroutines.Remove(this); }

        internal bool Ready(bool endOfFrame)
        {
            if (finished) return false;
            if (waiting is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (Time.frameCount <= waitFrame) return false;
            if (waiting is WaitForSeconds) return Time.time >= waitUntil;
            Coroutine co = waiting as Coroutine;
            if (co != null) return co.finished;
            AsyncOperation op = waiting as AsyncOperation;
            if (op != null) return op.isDone;
            // Any other yield, WaitForFixedUpdate among them, resumes after Update in a later
            // frame here; Unity resumes a WaitForFixedUpdate right after the next FixedUpdate
            // instead.
            return true;
        }

        internal void Step()
        {
            while (!finished && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (finished) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                waitFrame = Time.frameCount;
                waiting = y;
                if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is IEnumerator && !(y is CustomYieldInstruction)) { stack.Push((IEnumerator)y); continue; }
                else if (y is CustomYieldInstruction) { stack.Push((IEnumerator)y); waiting = null; }
                return;
            }
            if (!finished) Stop();
        }
    }
}
