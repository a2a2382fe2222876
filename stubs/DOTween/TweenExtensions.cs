// Plain stand-in for part of DOTween (DG.Tweening), written for this project: controlling and querying tweens.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Control (Kill, Complete, Pause, Play, Restart...) and queries (IsPlaying, Elapsed...) of a tween.</summary>
    public static class TweenExtensions
    {
        private static bool Usable(Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>Kills the tween; with complete it first jumps to the end (OnComplete fires).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!Usable(t) || t.isSequenced)
            {
                return;
            }
            if (complete)
            {
                t.DoComplete(false);
                if (!t.active)
                {
                    return;
                }
            }
            t.DoKill(true);
        }

        /// <summary>Jumps to the end (OnComplete fires); no effect on infinite loops.</summary>
        public static void Complete(this Tween t)
        {
            Complete(t, false);
        }

        /// <summary>Jumps to the end; withCallbacks also fires a sequence's inner callbacks.</summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (Usable(t))
            {
                t.DoComplete(withCallbacks);
            }
        }

        /// <summary>Sends the tween to a position (delay excluded) and plays or pauses it.</summary>
        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (!Usable(t) || t.isSequenced)
            {
                return;
            }
            t.delayComplete = true;
            t.elapsedDelay = t.delay;
            double target = to < 0 ? 0 : to;
            if (t.loops >= 0 && target > t.TotalDuration)
            {
                target = t.TotalDuration;
            }
            t.GoTo(target, true, false, false);
            if (!t.active)
            {
                return;
            }
            t.isPlaying = andPlay && !t.isComplete;
            t.AfterGoto();
        }

        /// <summary>Pauses the tween.</summary>
        public static T Pause<T>(this T t) where T : Tween
        {
            if (Usable(t) && !t.isSequenced && t.isPlaying)
            {
                t.isPlaying = false;
                Tween.Fire(t.onPause);
            }
            return t;
        }

        /// <summary>Plays (resumes) the tween.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (Usable(t) && !t.isSequenced && !t.isPlaying && !t.isComplete)
            {
                t.isPlaying = true;
                if (t.playedOnce && t.delayComplete)
                {
                    Tween.Fire(t.onPlay);
                }
            }
            return t;
        }

        /// <summary>Plays forward (the only direction here).</summary>
        public static void PlayForward(this Tween t)
        {
            Play(t);
        }

        /// <summary>Toggles between paused and playing.</summary>
        public static void TogglePause(this Tween t)
        {
            if (!Usable(t))
            {
                return;
            }
            if (t.isPlaying)
            {
                Pause(t);
            }
            else
            {
                Play(t);
            }
        }

        /// <summary>Goes back to the start and plays again; changeDelayTo &gt;= 0 sets a new delay.</summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (!Usable(t) || t.isSequenced)
            {
                return;
            }
            bool wasPaused = !t.isPlaying;
            if (changeDelayTo >= 0f)
            {
                t.delay = changeDelayTo;
            }
            t.DoRewind(includeDelay);
            if (!t.active)
            {
                return;
            }
            t.isPlaying = true;
            if (wasPaused && t.playedOnce && t.delayComplete)
            {
                Tween.Fire(t.onPlay);
            }
        }

        /// <summary>Goes back to the start and pauses.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (Usable(t) && !t.isSequenced)
            {
                t.DoRewind(includeDelay);
            }
        }

        /// <summary>Starts the tween now (reads its start values) if it has not started yet.</summary>
        public static void ForceInit(this Tween t)
        {
            if (Usable(t) && !t.startupDone)
            {
                t.startupDone = true;
                t.Startup();
            }
        }

        /// <summary>True if the tween is alive (not killed).</summary>
        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>True if the tween is alive and playing (also while in its delay).</summary>
        public static bool IsPlaying(this Tween t)
        {
            return Usable(t) && t.isPlaying;
        }

        /// <summary>True if the tween reached its end.</summary>
        public static bool IsComplete(this Tween t)
        {
            return Usable(t) && t.isComplete;
        }

        /// <summary>True once the tween has started (read its start values).</summary>
        public static bool IsInitialized(this Tween t)
        {
            return Usable(t) && t.startupDone;
        }

        /// <summary>Always false (no backwards playing here).</summary>
        public static bool IsBackwards(this Tween t)
        {
            return false;
        }

        /// <summary>Loops completed so far.</summary>
        public static int CompletedLoops(this Tween t)
        {
            return Usable(t) ? t.completedLoops : 0;
        }

        /// <summary>Delay of the tween.</summary>
        public static float Delay(this Tween t)
        {
            return Usable(t) ? t.delay : 0f;
        }

        /// <summary>Number of loops (-1 = infinite).</summary>
        public static int Loops(this Tween t)
        {
            return Usable(t) ? t.loops : 0;
        }

        /// <summary>Duration of one loop, or of all loops (infinite loops: Mathf.Infinity).</summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (!Usable(t))
            {
                return 0f;
            }
            if (!includeLoops)
            {
                return t.duration;
            }
            return t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
        }

        /// <summary>Time elapsed (delay excluded), across loops or within the current loop.</summary>
        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (!Usable(t))
            {
                return 0f;
            }
            if (includeLoops)
            {
                return (float)t.position;
            }
            if (t.isComplete)
            {
                return t.duration;
            }
            return t.duration > 0f ? (float)(t.position - (double)t.completedLoops * t.duration) : 0f;
        }

        /// <summary>Elapsed fraction 0..1, across loops or within the current loop.</summary>
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            float d = Duration(t, includeLoops);
            if (!Usable(t) || d <= 0f || float.IsInfinity(d))
            {
                return t != null && t.active && t.isComplete ? 1f : 0f;
            }
            return Elapsed(t, includeLoops) / d;
        }

        /// <summary>Elapsed fraction 0..1 across all loops.</summary>
        public static float ElapsedDirectionalPercentage(this Tween t)
        {
            return ElapsedPercentage(t, false);
        }

        /// <summary>A yield instruction that waits until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(() => t != null && t.active && !t.isComplete);
        }

        /// <summary>A yield instruction that waits until the tween is killed.</summary>
        public static CustomYieldInstruction WaitForKill(this Tween t)
        {
            return new TweenWait(() => t != null && t.active);
        }

        /// <summary>A yield instruction that waits until the tween has started.</summary>
        public static CustomYieldInstruction WaitForStart(this Tween t)
        {
            return new TweenWait(() => t != null && t.active && !t.playedOnce);
        }

        /// <summary>A yield instruction that waits until the tween is rewound or killed.</summary>
        public static CustomYieldInstruction WaitForRewind(this Tween t)
        {
            return new TweenWait(() => t != null && t.active && (t.position > 0 || t.completedLoops > 0));
        }

        /// <summary>A yield instruction that waits until a number of loops completed.</summary>
        public static CustomYieldInstruction WaitForElapsedLoops(this Tween t, int elapsedLoops)
        {
            return new TweenWait(() => t != null && t.active && t.completedLoops < elapsedLoops);
        }

        /// <summary>A yield instruction that waits until a position is reached.</summary>
        public static CustomYieldInstruction WaitForPosition(this Tween t, float position)
        {
            return new TweenWait(() => t != null && t.active && t.position < position);
        }

        private sealed class TweenWait : CustomYieldInstruction
        {
            private readonly System.Func<bool> waiting;

            public TweenWait(System.Func<bool> waiting)
            {
                this.waiting = waiting;
            }

            public override bool keepWaiting
            {
                get { return waiting(); }
            }
        }
    }
}
