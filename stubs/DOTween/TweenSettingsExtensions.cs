// Plain stand-in for part of DOTween (DG.Tweening), written for this project: chained settings and callbacks.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Chainable settings of tweens and the Sequence building methods.</summary>
    public static class TweenSettingsExtensions
    {
        private static bool Usable(Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>Kills the tween when it completes (the default).</summary>
        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return SetAutoKill(t, true);
        }

        /// <summary>Whether the tween is killed when it completes.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (Usable(t) && !t.isSequenced)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        /// <summary>Sets an id for the DOTween static filters.</summary>
        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (Usable(t))
            {
                t.id = objectId;
            }
            return t;
        }

        /// <summary>Sets a string id.</summary>
        public static T SetId<T>(this T t, string stringId) where T : Tween
        {
            if (Usable(t))
            {
                t.stringId = stringId;
                t.id = stringId;
            }
            return t;
        }

        /// <summary>Sets an int id.</summary>
        public static T SetId<T>(this T t, int intId) where T : Tween
        {
            if (Usable(t))
            {
                t.intId = intId;
                t.id = intId;
            }
            return t;
        }

        /// <summary>Sets the target (used by DOKill/DOTween.Kill and safe mode).</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (Usable(t))
            {
                t.target = target;
            }
            return t;
        }

        /// <summary>Sets the number of loops (-1 = infinite) with the default loop type.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, DOTween.defaultLoopType);
        }

        /// <summary>Sets the number of loops (-1 = infinite) and how they repeat.</summary>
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

        /// <summary>Sets the ease.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (Usable(t))
            {
                t.easeType = ease;
            }
            return t;
        }

        /// <summary>Sets the ease with an overshoot (Back) or amplitude (Elastic).</summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (Usable(t))
            {
                t.easeType = ease;
                t.easeOvershootOrAmplitude = overshoot;
            }
            return t;
        }

        /// <summary>Sets the ease with an amplitude and a period (Elastic).</summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (Usable(t))
            {
                t.easeType = ease;
                t.easeOvershootOrAmplitude = amplitude;
                t.easePeriod = period;
            }
            return t;
        }

        /// <summary>Kept for API compatibility (no pooling).</summary>
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween
        {
            return t;
        }

        /// <summary>TRUE to use unscaled time (ignore Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (Usable(t))
            {
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        /// <summary>Sets the update type.</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            if (Usable(t))
            {
                t.updateType = updateType;
            }
            return t;
        }

        /// <summary>Sets the update type and whether unscaled time is used.</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            if (Usable(t))
            {
                t.updateType = updateType;
                t.isIndependentUpdate = isIndependentUpdate;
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

        /// <summary>Makes the end value relative to the start value.</summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            return SetRelative(t, true);
        }

        /// <summary>Whether the end value is relative to the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (Usable(t) && !t.startupDone)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        /// <summary>Treats the duration as a speed (units per second).</summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            return SetSpeedBased(t, true);
        }

        /// <summary>Whether the duration is a speed (units per second).</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            if (Usable(t) && !t.startupDone && !(t is Sequence))
            {
                t.isSpeedBased = isSpeedBased;
            }
            return t;
        }

        /// <summary>Turns the tween into a FROM tween: it jumps to the given value now and tweens back.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            return From(t, false);
        }

        /// <summary>FROM tween; isRelative makes the given value relative to the current one.</summary>
        public static T From<T>(this T t, bool isRelative) where T : Tweener
        {
            if (Usable(t) && !t.creationLocked)
            {
                t.MakeFrom(isRelative);
            }
            return t;
        }

        /// <summary>FROM tween (setImmediately is always true here).</summary>
        public static T From<T>(this T t, bool setImmediately, bool isRelative) where T : Tweener
        {
            return From(t, isRelative);
        }

        /// <summary>Called when the tween starts (after its delay), once.</summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onStart = action;
            }
            return t;
        }

        /// <summary>Called when the tween starts playing and each time it resumes.</summary>
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onPlay = action;
            }
            return t;
        }

        /// <summary>Called when the tween is paused.</summary>
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onPause = action;
            }
            return t;
        }

        /// <summary>Called when the tween is rewound.</summary>
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onRewind = action;
            }
            return t;
        }

        /// <summary>Called each update.</summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onUpdate = action;
            }
            return t;
        }

        /// <summary>Called after each loop.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onStepComplete = action;
            }
            return t;
        }

        /// <summary>Called once when the tween completes (null is allowed).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onComplete = action;
            }
            return t;
        }

        /// <summary>Called when the tween is killed.</summary>
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (Usable(t))
            {
                t.onKill = action;
            }
            return t;
        }

        /// <summary>Called by path tweens with the index of the waypoint just reached (0 = start).</summary>
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (Usable(t))
            {
                t.onWaypointChange = action;
            }
            return t;
        }

        /// <summary>Copies settings (ease, loops, delay, callbacks...) from another tween.</summary>
        public static T SetAs<T>(this T t, Tween asTween) where T : Tween
        {
            if (!Usable(t) || asTween == null)
            {
                return t;
            }
            t.timeScale = asTween.timeScale;
            t.id = asTween.id;
            t.target = asTween.target;
            t.onStart = asTween.onStart;
            t.onPlay = asTween.onPlay;
            t.onPause = asTween.onPause;
            t.onRewind = asTween.onRewind;
            t.onUpdate = asTween.onUpdate;
            t.onStepComplete = asTween.onStepComplete;
            t.onComplete = asTween.onComplete;
            t.onKill = asTween.onKill;
            t.onWaypointChange = asTween.onWaypointChange;
            t.isRelative = asTween.isRelative;
            t.isIndependentUpdate = asTween.isIndependentUpdate;
            t.updateType = asTween.updateType;
            t.easeType = asTween.easeType;
            t.easeOvershootOrAmplitude = asTween.easeOvershootOrAmplitude;
            t.easePeriod = asTween.easePeriod;
            SetLoops(t, asTween.loops, asTween.loopType);
            SetDelay(t, asTween.delay);
            return t;
        }

        // ---- Sequences ----

        /// <summary>Adds a tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.DoAppend(t);
            }
            return s;
        }

        /// <summary>Adds a tween at the start, pushing everything else later.</summary>
        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.DoPrepend(t);
            }
            return s;
        }

        /// <summary>Adds a tween at the same time as the last one added.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.DoJoin(t);
            }
            return s;
        }

        /// <summary>Adds a tween at a given time.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null)
            {
                s.DoInsert(atPosition, t);
            }
            return s;
        }

        /// <summary>Adds an empty interval at the end.</summary>
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.DoAppendInterval(interval);
            }
            return s;
        }

        /// <summary>Adds an empty interval at the start.</summary>
        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.DoPrependInterval(interval);
            }
            return s;
        }

        /// <summary>Adds a callback at the end.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.DoAppendCallback(callback);
            }
            return s;
        }

        /// <summary>Adds a callback at the start.</summary>
        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.DoPrependCallback(callback);
            }
            return s;
        }

        /// <summary>Adds a callback at a given time.</summary>
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null)
            {
                s.DoInsertCallback(atPosition, callback);
            }
            return s;
        }

        // ---- Options of specific tweens ----

        /// <summary>Rounds the animated values to whole numbers (vector, float and shake tweens).</summary>
        public static Tweener SetOptions(this Tweener t, bool snapping)
        {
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

        /// <summary>Path options: closed path and locked position/rotation axes.</summary>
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

        /// <summary>Path tweens: look at the path ahead by lookAhead (a fraction 0..1 of the path).</summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            PathTweener p = t as PathTweener;
            if (p != null)
            {
                p.SetLookAhead(lookAhead, forwardDirection, up);
            }
            return t;
        }

        /// <summary>Path tweens: keep looking at a position.</summary>
        public static Tweener SetLookAt(this Tweener t, Vector3 lookAtPosition, Vector3? forwardDirection = null, Vector3? up = null)
        {
            PathTweener p = t as PathTweener;
            if (p != null)
            {
                p.SetLookPosition(lookAtPosition, forwardDirection, up);
            }
            return t;
        }

        /// <summary>Path tweens: keep looking at a transform.</summary>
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
