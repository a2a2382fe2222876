// Plain stand-in for part of DOTween (DG.Tweening), written for this project: the DOTween and DOVirtual entry points.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Returned by DOTween.Init, to set capacities.</summary>
    public interface IDOTweenInit
    {
        /// <summary>Does nothing here (no pooling); returns this.</summary>
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    /// <summary>Static entry point: generic tweens, sequences, filters over live tweens, defaults.</summary>
    public class DOTween : IDOTweenInit
    {
        public static float timeScale = 1f;

        /// <summary>Log level (kept, not used).</summary>
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        public static Ease defaultEaseType = Ease.OutQuad;

        public static float defaultEaseOvershootOrAmplitude = 1.70158f;

        public static float defaultEasePeriod;

        public static bool defaultAutoKill = true;

        public static bool defaultAutoPlayAll = true;

        public static LoopType defaultLoopType = LoopType.Restart;

        public static bool defaultTimeScaleIndependent;

        public static UpdateType defaultUpdateType = UpdateType.Normal;

        /// <summary>Recycling flag (kept, no pooling here).</summary>
        public static bool defaultRecyclable;

        private static readonly DOTween instance = new DOTween();

        private DOTween()
        {
        }

        IDOTweenInit IDOTweenInit.SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;

        /// <summary>Initializes DOTween (nothing to do here besides hooking the frame loop).</summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            // useSafeMode is ignored in this stub, whereas DOTween's Init applies it.
            if (recycleAllByDefault.HasValue)
            {
                defaultRecyclable = recycleAllByDefault.Value;
            }
            if (logBehaviour.HasValue)
            {
                DOTween.logBehaviour = logBehaviour.Value;
            }
            TweenManager.EnsureHooked();
            return instance;
        }

        private static T Register<T>(T t) where T : Tween
        {
            TweenManager.Add(t);
            if (!defaultAutoPlayAll)
            {
                t.isPlaying = false;
            }
            return t;
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValueOps<T> ops,
            object target)
        {
            ValueTweener<T> t = new ValueTweener<T>(getter, setter, endValue, duration, ops);
            t.target = target;
            return Register(t);
        }

        internal static Tweener MakeTweener(Tweener t, object target)
        {
            t.target = target;
            return Register(t);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, FloatOps.Instance, null);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, IntOps.Instance, null);
        }

        internal static float Axis(Vector3 v, AxisConstraint axis)
        {
            return axis == AxisConstraint.Y ? v.y : axis == AxisConstraint.Z ? v.z : v.x;
        }

        internal static Vector3 WithAxis(Vector3 v, AxisConstraint axis, float value)
        {
            if (axis == AxisConstraint.Y)
            {
                v.y = value;
            }
            else if (axis == AxisConstraint.Z)
            {
                v.z = value;
            }
            else
            {
                v.x = value;
            }
            return v;
        }

        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength = 3f,
            int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            // The float strength goes to all three axes here; DOTween's float overload also takes
            // ignoreZAxis, true by default, which keeps the z axis still.
            return Shake(getter, setter, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return MakeTweener(new ShakeTweener(getter, setter, duration, strength, vibrato, randomness, fadeOut), null);
        }

        public static Sequence Sequence() => Register(new Sequence());

        /// <summary>
        /// Only tweens registered through this stub's TweenManager are found; the count returned is
        /// what its Apply reports.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Kill(complete));
        }

        public static int Play(object targetOrId) => TweenManager.Apply(targetOrId, false, t => t.Play());
    }

    /// <summary>Tweens that animate nothing: delayed calls and virtual values.</summary>
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.DoAppendInterval(delay);
            s.DoAppendCallback(callback);
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }
    }
}
