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
        /// <summary>Version string of this stand-in.</summary>
        public static readonly string Version = "1.2.stand-in";

        /// <summary>Global speed multiplier of every tween.</summary>
        public static float timeScale = 1f;

        /// <summary>Safe mode is always on here (destroyed targets kill their tweens, callback errors are logged).</summary>
        public static bool useSafeMode = true;

        /// <summary>Log level (kept, not used).</summary>
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        /// <summary>Ease of new tweeners.</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        /// <summary>Overshoot (Back) or amplitude (Elastic) of new tweens.</summary>
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;

        /// <summary>Period of Elastic eases of new tweens (0 = the curve's usual one).</summary>
        public static float defaultEasePeriod;

        /// <summary>Whether new tweens are killed when complete.</summary>
        public static bool defaultAutoKill = true;

        /// <summary>Whether new tweens play at once.</summary>
        public static bool defaultAutoPlayAll = true;

        /// <summary>Loop type of new tweens.</summary>
        public static LoopType defaultLoopType = LoopType.Restart;

        /// <summary>Whether new tweens ignore Time.timeScale.</summary>
        public static bool defaultTimeScaleIndependent;

        /// <summary>Update type of new tweens.</summary>
        public static UpdateType defaultUpdateType = UpdateType.Normal;

        /// <summary>Recycling flag (kept, no pooling here).</summary>
        public static bool defaultRecyclable;

        private static readonly DOTween instance = new DOTween();

        private DOTween()
        {
        }

        IDOTweenInit IDOTweenInit.SetCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            return this;
        }

        /// <summary>Initializes DOTween (nothing to do here besides hooking the frame loop).</summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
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

        /// <summary>Does nothing (no pooling here).</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
        }

        /// <summary>Kills every tween and resets the global settings.</summary>
        public static void Clear(bool destroy = false)
        {
            KillAll(false);
            timeScale = 1f;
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

        /// <summary>Tweens a float through a getter and a setter.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, FloatOps.Instance, null);
        }

        /// <summary>Tweens an int through a getter and a setter (values are rounded).</summary>
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, IntOps.Instance, null);
        }

        /// <summary>Tweens a Vector2 through a getter and a setter.</summary>
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector2Ops.Instance, null);
        }

        /// <summary>Tweens a Vector3 through a getter and a setter.</summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector3Ops.Instance, null);
        }

        /// <summary>Tweens a Vector4 through a getter and a setter.</summary>
        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Vector4Ops.Instance, null);
        }

        /// <summary>Tweens a Color through a getter and a setter.</summary>
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, ColorOps.Instance, null);
        }

        /// <summary>Tweens a Quaternion (as euler angles, shortest way) through a getter and a setter.</summary>
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return MakeTweener(new RotationTweener(getter, setter, endValue, duration, RotateMode.Fast), null);
        }

        /// <summary>Tweens a float from a start value to an end value, passing each value to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x =>
            {
                v = x;
                setter(x);
            }, endValue, duration);
        }

        /// <summary>Tweens only the alpha of a Color.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration);
        }

        /// <summary>Tweens one axis of a Vector3 (axisConstraint X, Y or Z).</summary>
        public static Tweener ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration,
            AxisConstraint axisConstraint = AxisConstraint.X)
        {
            return To(() => Axis(getter(), axisConstraint), x => setter(WithAxis(getter(), axisConstraint, x)), endValue, duration);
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

        /// <summary>Shakes a Vector3 through a getter and a setter; it ends at the value it started from.</summary>
        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength = 3f,
            int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Shake(getter, setter, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        /// <summary>Shakes a Vector3 with a strength per axis.</summary>
        public static Tweener Shake(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return MakeTweener(new ShakeTweener(getter, setter, duration, strength, vibrato, randomness, fadeOut), null);
        }

        /// <summary>Creates an empty sequence; it plays on the next update.</summary>
        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        /// <summary>Kills every tween; returns how many.</summary>
        public static int KillAll(bool complete = false)
        {
            return TweenManager.Apply(null, true, t => t.Kill(complete));
        }

        /// <summary>Kills every tween with that target or id; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Kill(complete));
        }

        /// <summary>Completes every tween with that target or id.</summary>
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            return TweenManager.Apply(targetOrId, false, t => t.DoComplete(withCallbacks));
        }

        /// <summary>Completes every tween.</summary>
        public static int CompleteAll(bool withCallbacks = false)
        {
            return TweenManager.Apply(null, true, t => t.DoComplete(withCallbacks));
        }

        /// <summary>Pauses every tween with that target or id.</summary>
        public static int Pause(object targetOrId)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Pause());
        }

        /// <summary>Pauses every tween.</summary>
        public static int PauseAll()
        {
            return TweenManager.Apply(null, true, t => t.Pause());
        }

        /// <summary>Plays every tween with that target or id.</summary>
        public static int Play(object targetOrId)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Play());
        }

        /// <summary>Plays every tween.</summary>
        public static int PlayAll()
        {
            return TweenManager.Apply(null, true, t => t.Play());
        }

        /// <summary>Restarts every tween with that target or id.</summary>
        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Restart(includeDelay, changeDelayTo));
        }

        /// <summary>Restarts every tween.</summary>
        public static int RestartAll(bool includeDelay = true)
        {
            return TweenManager.Apply(null, true, t => t.Restart(includeDelay));
        }

        /// <summary>Rewinds every tween with that target or id.</summary>
        public static int Rewind(object targetOrId, bool includeDelay = true)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Rewind(includeDelay));
        }

        /// <summary>Rewinds every tween.</summary>
        public static int RewindAll(bool includeDelay = true)
        {
            return TweenManager.Apply(null, true, t => t.Rewind(includeDelay));
        }

        /// <summary>Toggles pause of every tween with that target or id.</summary>
        public static int TogglePause(object targetOrId)
        {
            return TweenManager.Apply(targetOrId, false, t => t.TogglePause());
        }

        /// <summary>Sends every tween with that target or id to a position.</summary>
        public static int Goto(object targetOrId, float to, bool andPlay = false)
        {
            return TweenManager.Apply(targetOrId, false, t => t.Goto(to, andPlay));
        }

        /// <summary>True if a live tween has that target or id (and is playing, if asked).</summary>
        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween t in TweenManager.Find(targetOrId, false))
            {
                if (!alsoCheckIfIsPlaying || t.isPlaying)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Number of live tweens.</summary>
        public static int TotalActiveTweens()
        {
            return TweenManager.Count(false);
        }

        /// <summary>Number of playing tweens.</summary>
        public static int TotalPlayingTweens()
        {
            return TweenManager.Count(true);
        }

        /// <summary>The live tweens with that target or id (null if none).</summary>
        public static System.Collections.Generic.List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            System.Collections.Generic.List<Tween> list = TweenManager.Find(target, false);
            if (playingOnly)
            {
                list.RemoveAll(t => !t.isPlaying);
            }
            return list.Count > 0 ? list : null;
        }

        /// <summary>Advances tweens set to UpdateType.Manual.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            TweenManager.ManualTick(deltaTime, unscaledDeltaTime);
        }
    }

    /// <summary>Tweens that animate nothing: delayed calls and virtual values.</summary>
    public static class DOVirtual
    {
        /// <summary>Calls callback after delay seconds (unscaled time by default, like DOTween).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.DoAppendInterval(delay);
            s.DoAppendCallback(callback);
            s.isIndependentUpdate = ignoreTimeScale;
            return s;
        }

        /// <summary>Tweens a virtual float, passing each value to onVirtualUpdate.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float v = from;
            return DOTween.To(() => v, x => v = x, to, duration).OnUpdate(() =>
            {
                if (onVirtualUpdate != null)
                {
                    onVirtualUpdate(v);
                }
            });
        }

        /// <summary>Tweens a virtual int, passing each value to onVirtualUpdate.</summary>
        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate)
        {
            int v = from;
            return DOTween.To(() => v, x => v = x, to, duration).OnUpdate(() =>
            {
                if (onVirtualUpdate != null)
                {
                    onVirtualUpdate(v);
                }
            });
        }

        /// <summary>The eased value between from and to at a fraction 0..1.</summary>
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
        {
            Ease ease = easeType == Ease.Unset ? DOTween.defaultEaseType : easeType;
            float e = EaseCurves.Evaluate(ease, lifetimePercentage, DOTween.defaultEaseOvershootOrAmplitude, DOTween.defaultEasePeriod);
            return from + (to - from) * e;
        }

        /// <summary>The eased value with a custom overshoot.</summary>
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType, float overshoot)
        {
            Ease ease = easeType == Ease.Unset ? DOTween.defaultEaseType : easeType;
            float e = EaseCurves.Evaluate(ease, lifetimePercentage, overshoot, DOTween.defaultEasePeriod);
            return from + (to - from) * e;
        }
    }
}
