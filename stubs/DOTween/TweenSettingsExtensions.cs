// Plain stand-in for part of DOTween (DG.Tweening), written for this project: chained settings and callbacks.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Chainable settings of tweens and the Sequence building methods.</summary>
    public static class TweenSettingsExtensions
    {
        private static bool Usable(Tween t) => t != null && t.active;

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (Usable(t) && !t.isSequenced)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T SetId<T>(this T t, string stringId) where T : Tween
        {
            if (Usable(t))
            {
                t.stringId = stringId;
                t.id = stringId;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, DOTween.defaultLoopType);

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (!Usable(t) || t.creationLocked)
            {
                return t;
            }
            if (loops < -1)
            {
                loops = -1;
            }
            else if (loops == 0)
            {
                loops = 1;
            }
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (Usable(t))
            {
                t.easeType = ease;
            }
            return t;
        }

        /// <summary>Waits delay seconds before starting (no effect once the tween has started).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!Usable(t) || t.creationLocked || t.isSequenced)
            {
                return t;
            }
            t.delay = delay > 0f ? delay : 0f;
            t.elapsedDelay = 0;
            t.delayComplete = t.delay <= 0f;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (Usable(t) && !t.startupDone)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            if (Usable(t) && !t.startupDone && !(t is Sequence))
            {
                t.isSpeedBased = isSpeedBased;
            }
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onUpdate = action;
            }
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onStepComplete = action;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (Usable(t))
            {
                t.onWaypointChange = action;
            }
            return t;
        }

        // ---- Sequences ----

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.DoAppend(t);
            }
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.DoAppendCallback(callback);
            }
            return s;
        }

        // ---- Options of specific tweens ----

        public static Tweener SetOptions(this Tweener t, bool snapping)
        {
            // Here only float, Vector2, Vector3 and shake tweens take the flag, and any other
            // tween, such as an int or a color one, comes back unchanged. DOTween's own
            // SetOptions(bool) on a color tween reads this flag as alpha-only.
            if (t is ValueTweener<float> f)
            {
                f.snapping = snapping;
            }
            else if (t is ValueTweener<Vector2> v2)
            {
                v2.snapping = snapping;
            }
            else if (t is ValueTweener<Vector3> v3)
            {
                v3.snapping = snapping;
            }
            else if (t is ShakeTweener sh)
            {
                sh.snapping = snapping;
            }
            return t;
        }

        public static Tweener SetOptions(this Tweener t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None,
            AxisConstraint lockRotation = AxisConstraint.None)
        {
            PathTweener p = t as PathTweener;
            if (p != null && !p.startupDone)
            {
                p.closePath = closePath;
                p.lockPosition = lockPosition;
                p.lockRotation = lockRotation;
            }
            return t;
        }

        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            PathTweener p = t as PathTweener;
            if (p != null)
            {
                p.SetLookAhead(lookAhead, forwardDirection, up);
            }
            return t;
        }

        public static Tweener SetLookAt(this Tweener t, Vector3 lookAtPosition, Vector3? forwardDirection = null, Vector3? up = null)
        {
            PathTweener p = t as PathTweener;
            if (p != null)
            {
                p.SetLookPosition(lookAtPosition, forwardDirection, up);
            }
            return t;
        }

        public static Tweener SetLookAt(this Tweener t, Transform lookAtTransform, Vector3? forwardDirection = null, Vector3? up = null)
        {
            PathTweener p = t as PathTweener;
            if (p != null)
            {
                p.SetLookTransform(lookAtTransform, forwardDirection, up);
            }
            return t;
        }
    }
}
