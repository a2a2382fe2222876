// Plain stand-in for part of DOTween (DG.Tweening), written for this project: shortcuts on engine types.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>DO* shortcuts on Transform, Camera, Material and AudioSource, and DOKill/DOComplete/DOPause...</summary>
    public static class ShortcutExtensions
    {
        // ---- Transform: position ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.position, x => target.position = x, endValue, duration, Vector3Ops.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, false, AxisConstraint.Y, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener t = DOTween.Make(() => target.localPosition, x => target.localPosition = x, endValue, duration,
                Vector3Ops.Instance, target);
            return snapping ? t.SetOptions(true) : t;
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, AxisConstraint.Y, endValue, duration, snapping);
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

        // ---- Transform: rotation ----

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.MakeTweener(new RotationTweener(() => target.rotation, x => target.rotation = x, endValue, duration, mode),
                target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.MakeTweener(
                new RotationTweener(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode), target);
        }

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

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localScale, x => target.localScale = x, endValue, duration, Vector3Ops.Instance, target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // ---- Transform: shakes and punches ----

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeScale(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOTween.MakeTweener(new ShakeTweener(() => target.localScale, x => target.localScale = x, duration, strength,
                vibrato, randomness, fadeOut), target);
        }

        // ---- Transform: paths ----

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // gizmoColor is ignored in this stub; in DOTween it only sets the colour of the path
            // drawn in the editor's Scene view, so play-time movement is the same.
            return DOTween.MakeTweener(new PathTweener(target, path, duration, pathType, pathMode, resolution, false), target);
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // gizmoColor is ignored here for the same reason as in DOPath.
            return DOTween.MakeTweener(new PathTweener(target, path, duration, pathType, pathMode, resolution, true), target);
        }

        // ---- Camera ----

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return DOTween.Make(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration,
                FloatOps.Instance, target);
        }

        // ---- Material ----

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.Make(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration,
                FloatOps.Instance, target);
        }

        // ---- Control by target ----

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
