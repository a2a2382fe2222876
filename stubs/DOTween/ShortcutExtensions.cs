// Plain stand-in for part of DOTween (DG.Tweening), written for this project: shortcuts on engine types.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DO* shortcuts on Transform, Camera, Material and AudioSource, and DOKill/DOComplete/DOPause... on any
    /// Component or Material. Each shortcut's target is the object it is called on; its start value is read
    /// when the tween starts (after its delay).
    /// </summary>
    public static class ShortcutExtensions
    {
        // ---- Transform: position ----

        /// <summary>Moves the world position.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.position, x => target.position = x, endValue, duration, Vector3Ops.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        /// <summary>Moves the world position's X.</summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, false, AxisConstraint.X, endValue, duration, snapping);
        }

        /// <summary>Moves the world position's Y.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, false, AxisConstraint.Y, endValue, duration, snapping);
        }

        /// <summary>Moves the world position's Z.</summary>
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, false, AxisConstraint.Z, endValue, duration, snapping);
        }

        /// <summary>Moves the local position.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.localPosition, x => target.localPosition = x, endValue, duration,
                Vector3Ops.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        /// <summary>Moves the local position's X.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, AxisConstraint.X, endValue, duration, snapping);
        }

        /// <summary>Moves the local position's Y.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, AxisConstraint.Y, endValue, duration, snapping);
        }

        /// <summary>Moves the local position's Z.</summary>
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, AxisConstraint.Z, endValue, duration, snapping);
        }

        private static Tweener Axis(Transform target, bool local, AxisConstraint axis, float endValue, float duration, bool snapping)
        {
            DOGetter<float> getter;
            DOSetter<float> setter;
            if (local)
            {
                getter = () => DOTween.Axis(target.localPosition, axis);
                setter = x => target.localPosition = DOTween.WithAxis(target.localPosition, axis, x);
            }
            else
            {
                getter = () => DOTween.Axis(target.position, axis);
                setter = x => target.position = DOTween.WithAxis(target.position, axis, x);
            }
            Tweener t = DOTween.Make(getter, setter, endValue, duration, FloatOps.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        /// <summary>Moves the position by a relative amount (here a relative DOMove).</summary>
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return DOMove(target, byValue, duration, snapping).SetRelative(true);
        }

        /// <summary>Moves the local position by a relative amount (here a relative DOLocalMove).</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return DOLocalMove(target, byValue, duration, snapping).SetRelative(true);
        }

        /// <summary>Jumps to a position (here: a move plus a vertical arc of jumpPower, numJumps times).</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration,
            bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            bool started = false;
            float progress = 0f;
            int jumps = numJumps < 1 ? 1 : numJumps;
            Tweener t = DOTween.Make(() => 0f, p =>
            {
                if (!started)
                {
                    started = true;
                    start = target.position;
                }
                progress = p;
                Vector3 flat = start + (endValue - start) * p;
                float phase = p * jumps;
                float local = phase - Mathf.Floor(phase);
                if (p >= 1f)
                {
                    local = 0f;
                }
                flat.y += jumpPower * 4f * local * (1f - local);
                target.position = flat;
            }, 1f, duration, FloatOps.Instance, target);
            return t.SetEase(Ease.Linear);
        }

        // ---- Transform: rotation ----

        /// <summary>Rotates the world rotation to euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.MakeTweener(new RotationTweener(() => target.rotation, x => target.rotation = x, endValue, duration, mode),
                target);
        }

        /// <summary>Rotates the world rotation to a quaternion.</summary>
        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.MakeTweener(new RotationTweener(() => target.rotation, x => target.rotation = x, endValue, duration), target);
        }

        /// <summary>Rotates the local rotation to euler angles.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.MakeTweener(
                new RotationTweener(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode), target);
        }

        /// <summary>Rotates the local rotation to a quaternion.</summary>
        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.MakeTweener(
                new RotationTweener(() => target.localRotation, x => target.localRotation = x, endValue, duration), target);
        }

        /// <summary>Turns to look at a world position (read when the tween starts).</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration,
            AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Vector3 upAxis = up ?? Vector3.up;
            return DOTween.MakeTweener(new RotationTweener(() => target.rotation, x => target.rotation = x, startRotation =>
            {
                Vector3 dir = towards - target.position;
                Vector3 startEuler = startRotation.eulerAngles;
                if (dir.sqrMagnitude < 1e-12f)
                {
                    return startEuler;
                }
                Vector3 e = Quaternion.LookRotation(dir, upAxis).eulerAngles;
                switch (axisConstraint)
                {
                    case AxisConstraint.X:
                        e.y = startEuler.y;
                        e.z = startEuler.z;
                        break;
                    case AxisConstraint.Y:
                        e.x = startEuler.x;
                        e.z = startEuler.z;
                        break;
                    case AxisConstraint.Z:
                        e.x = startEuler.x;
                        e.y = startEuler.y;
                        break;
                }
                return e;
            }, duration), target);
        }

        // ---- Transform: scale ----

        /// <summary>Scales the local scale.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localScale, x => target.localScale = x, endValue, duration, Vector3Ops.Instance, target);
        }

        /// <summary>Scales the local scale uniformly.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Scales the local scale's X.</summary>
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(() => target.localScale.x, x => target.localScale = DOTween.WithAxis(target.localScale, AxisConstraint.X, x),
                endValue, duration, FloatOps.Instance, target);
        }

        /// <summary>Scales the local scale's Y.</summary>
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(() => target.localScale.y, x => target.localScale = DOTween.WithAxis(target.localScale, AxisConstraint.Y, x),
                endValue, duration, FloatOps.Instance, target);
        }

        /// <summary>Scales the local scale's Z.</summary>
        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(() => target.localScale.z, x => target.localScale = DOTween.WithAxis(target.localScale, AxisConstraint.Z, x),
                endValue, duration, FloatOps.Instance, target);
        }

        // ---- Transform: shakes and punches ----

        /// <summary>Shakes the local scale; it ends at the scale it started from.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeScale(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        /// <summary>Shakes the local scale with a strength per axis.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOTween.MakeTweener(new ShakeTweener(() => target.localScale, x => target.localScale = x, duration, strength,
                vibrato, randomness, fadeOut), target);
        }

        /// <summary>Shakes the local position; it ends where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        /// <summary>Shakes the local position with a strength per axis.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            ShakeTweener s = new ShakeTweener(() => target.localPosition, x => target.localPosition = x, duration, strength,
                vibrato, randomness, fadeOut);
            s.snapping = snapping;
            return DOTween.MakeTweener(s, target);
        }

        /// <summary>Shakes the local rotation (euler angles); it ends at the rotation it started from.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeRotation(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        /// <summary>Shakes the local rotation with a strength per axis.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            Quaternion original = Quaternion.identity;
            bool started = false;
            return DOTween.MakeTweener(new ShakeTweener(() =>
            {
                started = true;
                original = target.localRotation;
                return Vector3.zero;
            }, x =>
            {
                if (started)
                {
                    target.localRotation = original * Quaternion.Euler(x);
                }
            }, duration, strength, vibrato, randomness, fadeOut), target);
        }

        /// <summary>Punches the local scale towards punch and back (elastic oscillation ending at the start).</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Punch(() => target.localScale, x => target.localScale = x, punch, duration, vibrato, elasticity, target);
        }

        /// <summary>Punches the local position towards punch and back.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f, bool snapping = false)
        {
            return Punch(() => target.localPosition, x => target.localPosition = x, punch, duration, vibrato, elasticity, target);
        }

        /// <summary>Punches the local rotation (euler angles) towards punch and back.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1f)
        {
            return Punch(() => target.localEulerAngles, x => target.localEulerAngles = x, punch, duration, vibrato, elasticity, target);
        }

        private static Tweener Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato,
            float elasticity, object target)
        {
            Vector3 start = Vector3.zero;
            bool started = false;
            int swings = vibrato < 1 ? 1 : vibrato;
            float elastic = Mathf.Clamp01(elasticity);
            Tweener t = DOTween.Make(() =>
            {
                if (!started)
                {
                    started = true;
                    start = getter();
                }
                return 0f;
            }, p =>
            {
                float decay = 1f - p;
                float wave = Mathf.Sin(p * swings * Mathf.PI);
                float amount = p >= 1f ? 0f : wave * decay * (p * swings < 1f ? 1f : elastic);
                setter(start + punch * amount);
            }, 1f, duration, FloatOps.Instance, target);
            return t.SetEase(Ease.Linear);
        }

        // ---- Transform: paths ----

        /// <summary>Moves along world waypoints (the path starts at the current position).</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOTween.MakeTweener(new PathTweener(target, path, duration, pathType, pathMode, resolution, false), target);
        }

        /// <summary>Moves along local waypoints (the path starts at the current local position).</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOTween.MakeTweener(new PathTweener(target, path, duration, pathType, pathMode, resolution, true), target);
        }

        // ---- Camera ----

        /// <summary>Tweens the orthographic size.</summary>
        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return DOTween.Make(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration,
                FloatOps.Instance, target);
        }

        /// <summary>Tweens the field of view.</summary>
        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return DOTween.Make(() => target.fieldOfView, x => target.fieldOfView = x, endValue, duration, FloatOps.Instance, target);
        }

        // ---- Material ----

        /// <summary>Tweens a float property of the material.</summary>
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.Make(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration,
                FloatOps.Instance, target);
        }

        /// <summary>Tweens a float property of the material by id.</summary>
        public static Tweener DOFloat(this Material target, float endValue, int propertyID, float duration)
        {
            return DOTween.Make(() => target.GetFloat(propertyID), x => target.SetFloat(propertyID, x), endValue, duration,
                FloatOps.Instance, target);
        }

        /// <summary>Tweens the material's color.</summary>
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, x => target.color = x, endValue, duration, ColorOps.Instance, target);
        }

        /// <summary>Tweens the alpha of the material's color.</summary>
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, x =>
            {
                Color c = target.color;
                c.a = x;
                target.color = c;
            }, endValue, duration, FloatOps.Instance, target);
        }

        /// <summary>Tweens the main texture offset.</summary>
        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
        {
            return DOTween.Make(() => target.mainTextureOffset, x => target.mainTextureOffset = x, endValue, duration,
                Vector2Ops.Instance, target);
        }

        // ---- Audio ----

        /// <summary>Tweens the volume.</summary>
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Make(() => target.volume, x => target.volume = x, endValue, duration, FloatOps.Instance, target);
        }

        /// <summary>Tweens the pitch.</summary>
        public static Tweener DOPitch(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Make(() => target.pitch, x => target.pitch = x, endValue, duration, FloatOps.Instance, target);
        }

        // ---- Control by target ----

        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>Kills the tweens whose target is this material; returns how many.</summary>
        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>Completes the tweens whose target is this component.</summary>
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            return DOTween.Complete(target, withCallbacks);
        }

        /// <summary>Completes the tweens whose target is this material.</summary>
        public static int DOComplete(this Material target, bool withCallbacks = false)
        {
            return DOTween.Complete(target, withCallbacks);
        }

        /// <summary>Pauses the tweens whose target is this component.</summary>
        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }

        /// <summary>Pauses the tweens whose target is this material.</summary>
        public static int DOPause(this Material target)
        {
            return DOTween.Pause(target);
        }

        /// <summary>Plays the tweens whose target is this component.</summary>
        public static int DOPlay(this Component target)
        {
            return DOTween.Play(target);
        }

        /// <summary>Plays the tweens whose target is this material.</summary>
        public static int DOPlay(this Material target)
        {
            return DOTween.Play(target);
        }

        /// <summary>Restarts the tweens whose target is this component.</summary>
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            return DOTween.Restart(target, includeDelay);
        }

        /// <summary>Restarts the tweens whose target is this material.</summary>
        public static int DORestart(this Material target, bool includeDelay = true)
        {
            return DOTween.Restart(target, includeDelay);
        }

        /// <summary>Rewinds the tweens whose target is this component.</summary>
        public static int DORewind(this Component target, bool includeDelay = true)
        {
            return DOTween.Rewind(target, includeDelay);
        }

        /// <summary>Rewinds the tweens whose target is this material.</summary>
        public static int DORewind(this Material target, bool includeDelay = true)
        {
            return DOTween.Rewind(target, includeDelay);
        }

        /// <summary>Toggles pause of the tweens whose target is this component.</summary>
        public static int DOTogglePause(this Component target)
        {
            return DOTween.TogglePause(target);
        }

        /// <summary>Toggles pause of the tweens whose target is this material.</summary>
        public static int DOTogglePause(this Material target)
        {
            return DOTween.TogglePause(target);
        }

        /// <summary>Sends the tweens whose target is this component to a position.</summary>
        public static int DOGoto(this Component target, float to, bool andPlay = false)
        {
            return DOTween.Goto(target, to, andPlay);
        }
    }
}
