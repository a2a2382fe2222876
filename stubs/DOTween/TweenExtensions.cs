// Plain stand-in for part of DOTween (DG.Tweening), written for this project: controlling and querying tweens.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Control (Kill, Complete, Pause, Play, Restart...) and queries (IsPlaying, Elapsed...) of a tween.</summary>
    public static class TweenExtensions
    {
        private static bool Usable(Tween t) => t != null && t.active;

        public static void Kill(this Tween t, bool complete = false)
        {
            // A tween nested in a sequence is skipped here without a message, while DOTween logs a
            // warning that nested tweens can't be controlled directly.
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

        public static T Pause<T>(this T t) where T : Tween
        {
            if (Usable(t) && !t.isSequenced && t.isPlaying)
            {
                t.isPlaying = false;
                Tween.Fire(t.onPause);
            }
            return t;
        }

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

        public static bool IsPlaying(this Tween t) => Usable(t) && t.isPlaying;

        private sealed class TweenWait : CustomYieldInstruction
        {
            private readonly System.Func<bool> waiting;

            public override bool keepWaiting => waiting();
        }
    }
}
