// Stand-in for the Unity engine: the player loop (FrameHost), Time, coroutines and yield instructions.
// Everything runs on the caller's thread: the host calls FrameHost.Step() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine. Step() runs one frame: Start for new behaviours, FixedUpdate, Update,
    /// coroutines, LateUpdate, end-of-frame coroutines, then deferred Destroy calls.
    /// </summary>
    public static class FrameHost
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static Phase s_Phase;

        /// <summary>Set by Application.Quit(); the host stops running frames when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>True while WWW requests are running on background tasks (the host may wait on real time then).</summary>
        public static bool NetworkPending { get { return WWW.PendingCount > 0; } }

        /// <summary>Runs one frame of Time.deltaTime (1/30 s).</summary>
        public static void Step()
        {
            Time.BeginFrame();
            RunStarts();
            s_Phase = Phase.Fixed;
            // FixedUpdate runs exactly once per Step whatever fixedDeltaTime holds, while Unity
            // runs it zero or more times in a frame so that it keeps pace with fixedDeltaTime.
            foreach (var mb in s_Behaviours.ToArray()) CallIfRunning(mb, MessageTable.Get(mb).FixedUpdate);
            ResumeRoutines(Phase.Fixed);
            RunStarts();
            s_Phase = Phase.Update;
            foreach (var mb in s_Behaviours.ToArray()) CallIfRunning(mb, MessageTable.Get(mb).Update);
            ResumeRoutines(Phase.Update);
            RunStarts();
            s_Phase = Phase.Late;
            foreach (var mb in s_Behaviours.ToArray()) CallIfRunning(mb, MessageTable.Get(mb).LateUpdate);
            s_Phase = Phase.EndOfFrame;
            ResumeRoutines(Phase.EndOfFrame);
            s_Phase = Phase.None;
            FlushDestroys();
            Input.EndFrame();
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Routines.RemoveAll(co => co.m_Done);
        }

        /// <summary>
        /// Runs frames for the given span of game time. Before each frame it waits (real time, at most
        /// networkTimeoutSeconds) while WWW requests are in flight, so a reply arrives within a frame of game time.
        /// </summary>
        public static void Run(float seconds, float networkTimeoutSeconds = 30f)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.deltaTime));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                var waited = Stopwatch.StartNew();
                while (NetworkPending && waited.Elapsed.TotalSeconds < networkTimeoutSeconds) System.Threading.Thread.Sleep(1);
                Step();
            }
            // 不在请求进行中停下：遮蔽视图（OPSAT）开着时玩家点不到别的按钮
            var last = Stopwatch.StartNew();
            while (NetworkPending && !QuitRequested && last.Elapsed.TotalSeconds < networkTimeoutSeconds)
            {
                System.Threading.Thread.Sleep(1);
                if (!NetworkPending) Step();
            }
        }

        /// <summary>Sends OnApplicationQuit to every behaviour (the host calls it once when it stops).</summary>
        public static void ApplicationQuit()
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed) MessageTable.Call(mb, MessageTable.Get(mb).OnApplicationQuit);
            }
        }

        /// <summary>Destroys every scene object and clears the loop, time, input and the quit flag (used between tests).</summary>
        public static void Reset()
        {
            foreach (var root in GameObject.s_Roots.ToArray()) Object.DestroyImmediate(root);
            GameObject.s_Roots.Clear();
            s_Behaviours.Clear();
            s_Routines.Clear();
            s_DestroyQueue.Clear();
            s_DelayedDestroy.Clear();
            Time.Reset();
            Input.Reset();
            QuitRequested = false;
        }

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        static void CallIfRunning(MonoBehaviour mb, System.Reflection.MethodInfo m)
        {
            if (m != null && mb.m_Live && mb.m_Started && !mb.m_Destroyed) MessageTable.Call(mb, m);
        }

        static void RunStarts()
        {
            for (int i = 0; i < s_Behaviours.Count; i++)
            {
                var mb = s_Behaviours[i];
                if (!mb.m_Started && mb.m_Live && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    MessageTable.Call(mb, MessageTable.Get(mb).Start);
                }
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        static void FlushDestroys()
        {
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_DelayedDestroy[i].Value <= Time.time)
                {
                    s_DestroyQueue.Add(s_DelayedDestroy[i].Key);
                    s_DelayedDestroy.RemoveAt(i);
                }
            }
            while (s_DestroyQueue.Count > 0)
            {
                var batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (var obj in batch) Object.DestroyImmediate(obj);
            }
        }

        // ---- coroutines ----

        internal static void StartRoutine(Coroutine co)
        {
            s_Routines.Add(co);
            Advance(co);
        }

        static void ResumeRoutines(Phase phase)
        {
            foreach (var co in s_Routines.ToArray())
            {
                if (co.m_Done || co.m_ResumePhase != phase || Time.frameCount < co.m_ReadyFrame) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.Stop();
                    continue;
                }
                if (IsReady(co)) Advance(co);
            }
        }

        static bool IsReady(Coroutine co)
        {
            object wait = co.m_Wait;
            if (wait is WaitForSeconds) return Time.time >= co.m_ResumeTime;
            if (wait is Coroutine other) return other.m_Done;
            if (wait is AsyncOperation op) return op.isDone;
            return true;
        }

        /// <summary>Runs the routine until it yields something to wait for; nested IEnumerators run inline.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Stop();
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.Finish();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = current;
                int frame = Time.frameCount;
                if (current is WaitForEndOfFrame)
                {
                    co.m_ResumePhase = Phase.EndOfFrame;
                    co.m_ReadyFrame = s_Phase == Phase.EndOfFrame ? frame + 1 : frame;
                }
                else if (current is WaitForFixedUpdate)
                {
                    co.m_ResumePhase = Phase.Fixed;
                    co.m_ReadyFrame = frame + 1;
                }
                else
                {
                    if (current is WaitForSeconds ws) co.m_ResumeTime = Time.time + ws.m_Seconds;
                    co.m_ResumePhase = Phase.Update;
                    co.m_ReadyFrame = frame + 1;
                }
                return;
            }
        }
    }

    internal enum Phase { None, Fixed, Update, Late, EndOfFrame }

    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();

        /// <summary>
        /// deltaTime is always 1/30 s however much real time passes; in Unity it is the measured
        /// length of the last frame, scaled by timeScale.
        /// </summary>
        public static float deltaTime { get { return 1f / 30f; } }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 1f / 30f;
        /// <summary>
        /// Nothing here reads timeScale, so setting it to 0 neither stops Time.time nor pauses
        /// WaitForSeconds; in Unity a timeScale of 0 freezes both.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get { return time; } }
        /// <summary>
        /// timeSinceLevelLoad only goes back to 0 through Time.Reset, unlike Unity, where it
        /// restarts at 0 on each scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedTime { get { return time; } }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void BeginFrame()
        {
            frameCount++;
            time += deltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            time = 0f;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A custom yield: the coroutine waits while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal float m_ResumeTime;
        internal int m_ReadyFrame;
        internal Phase m_ResumePhase;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            Finish();
        }

        internal void Finish()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Owner.m_Coroutines?.Remove(this);
        }
    }

    /// <summary>Asynchronous operation: the stand-in loads synchronously, so it is done when created.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}
