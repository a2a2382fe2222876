// Plain stand-in for part of Unity's engine, written for this project: coroutines, yield instructions, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the objects a coroutine can yield to wait.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Waits that many seconds of game time (scaled by Time.timeScale).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Waits until the end of the frame (after LateUpdate).</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Waits until the next FixedUpdate round.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yield it to wait until it finishes.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double waitUntil;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Add(routine);
        }

        internal void Stop() => finished = true;
    }

    /// <summary>A yield instruction that waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        /// <summary>Always null.</summary>
        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    /// <summary>Waits until the predicate is true.</summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        /// <summary>
        /// This stub has no constructor that takes the predicate, so predicate stays null, unlike
        /// Unity's WaitUntil(Func&lt;bool&gt;).
        /// </summary>
        private readonly Func<bool> predicate;

        public override bool keepWaiting => !predicate();
    }

    /// <summary>Waits while the predicate is true.</summary>
    public sealed class WaitWhile : CustomYieldInstruction
    {
        /// <summary>
        /// As with WaitUntil, no constructor sets predicate here, unlike Unity's
        /// WaitWhile(Func&lt;bool&gt;).
        /// </summary>
        private readonly Func<bool> predicate;

        public override bool keepWaiting => predicate();
    }

    /// <summary>Waits that many seconds of unscaled time.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double until = -1;

        /// <summary>
        /// This stub has no WaitForSecondsRealtime(float) constructor, which Unity has, so the wait
        /// can only be set through waitTime. The deadline is fixed on the first read of
        /// keepWaiting.
        /// </summary>
        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0)
                {
                    until = Time.UnscaledNow + waitTime;
                }
                if (Time.UnscaledNow >= until - 1e-5)
                {
                    until = -1;
                    return false;
                }
                return true;
            }
        }
    }

    /// <summary>The coroutine and Invoke scheduler behind MonoBehaviour.</summary>
    internal static class Coroutines
    {
        internal enum Phase
        {
            Update,
            FixedUpdate,
            EndOfFrame
        }

        private sealed class PendingInvoke
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null");
                return null;
            }
            if (owner.dead || !Engine.IsLive(owner.go) || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            running.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until it waits or ends; a yielded IEnumerator runs as a nested routine at once.
        private static void Advance(Coroutine co)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack[co.stack.Count - 1];
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    co.finished = true;
                    return;
                }
                if (co.finished)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.RemoveAt(co.stack.Count - 1);
                    if (co.stack.Count == 0)
                    {
                        co.finished = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    co.stack.Add(nested);
                    continue;
                }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                WaitForSeconds ws = y as WaitForSeconds;
                co.waitUntil = ws != null ? Time.Now + ws.seconds : 0;
                return;
            }
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            object y = co.wait;
            if (y is WaitForEndOfFrame)
            {
                return phase == Phase.EndOfFrame;
            }
            if (y is WaitForFixedUpdate)
            {
                return phase == Phase.FixedUpdate;
            }
            if (phase != Phase.Update)
            {
                return false;
            }
            Coroutine other = y as Coroutine;
            if (other != null)
            {
                return other.finished;
            }
            AsyncOperation op = y as AsyncOperation;
            if (op != null)
            {
                return op.isDone;
            }
            if (Time.frameCount <= co.waitFrame)
            {
                return false;
            }
            return !(y is WaitForSeconds) || Time.Now >= co.waitUntil - 1e-5;
        }

        /// <summary>Resumes the coroutines whose wait is over in this phase of the frame.</summary>
        internal static void Resume(Phase phase)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!co.finished && Ready(co, phase))
                {
                    Advance(co);
                }
            }
            running.RemoveAll(c => c.finished);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running)
            {
                if (ReferenceEquals(co.owner, owner))
                {
                    co.finished = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new PendingInvoke { Owner = owner, Method = method, Due = Time.Now + Math.Max(0f, delay), Rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (PendingInvoke p in invokes)
            {
                if (ReferenceEquals(p.Owner, owner) && (method == null || p.Method == method))
                {
                    p.Cancelled = true;
                }
            }
        }

        /// <summary>Calls the Invokes that are due (after the coroutines of the frame).</summary>
        internal static void RunInvokes()
        {
            foreach (PendingInvoke p in invokes.ToArray())
            {
                if (p.Cancelled || Time.Now < p.Due - 1e-5)
                {
                    continue;
                }
                if (p.Owner.dead)
                {
                    p.Cancelled = true;
                    continue;
                }
                if (p.Rate > 0f)
                {
                    p.Due += p.Rate;
                }
                else
                {
                    p.Cancelled = true;
                }
                if (Engine.FindMethod(p.Owner.GetType(), p.Method, 0) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + p.Owner.GetType().Name + "." + p.Method + " couldn't be called.");
                    continue;
                }
                Engine.SendMessage(p.Owner, p.Method, null, false);
            }
            invokes.RemoveAll(p => p.Cancelled);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running)
            {
                co.finished = true;
            }
            running.Clear();
            invokes.Clear();
        }
    }
}
