// Plain stand-in for part of DOTween (DG.Tweening), written for this project: the value, rotation and shake tweeners.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Arithmetic a generic value tween needs.</summary>
    internal abstract class ValueOps<T>
    {
        public abstract T Lerp(T a, T b, double t);

        public abstract T Add(T a, T b);

        public abstract float Distance(T a, T b);

        public virtual T Snap(T v) => v;
    }

    internal sealed class FloatOps : ValueOps<float>
    {
        public static readonly FloatOps Instance = new FloatOps();

        public override float Lerp(float a, float b, double t) => (float)(a + (b - a) * t);

        public override float Add(float a, float b) => a + b;

        public override float Distance(float a, float b) => Math.Abs(b - a);

        public override float Snap(float v) => (float)Math.Round(v);
    }

    internal sealed class IntOps : ValueOps<int>
    {
        public static readonly IntOps Instance = new IntOps();

        public override int Lerp(int a, int b, double t) => (int)Math.Round(a + ((double)b - a) * t);

        public override int Add(int a, int b) => a + b;

        public override float Distance(int a, int b) => Math.Abs((float)b - a);
    }

    internal sealed class Vector2Ops : ValueOps<Vector2>
    {
        public static readonly Vector2Ops Instance = new Vector2Ops();

        public override Vector2 Lerp(Vector2 a, Vector2 b, double t)
        {
            return new Vector2((float)(a.x + (b.x - a.x) * t), (float)(a.y + (b.y - a.y) * t));
        }

        public override Vector2 Add(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public override float Distance(Vector2 a, Vector2 b) => Vector2.Distance(a, b);

        public override Vector2 Snap(Vector2 v) => new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y));
    }

    internal sealed class Vector3Ops : ValueOps<Vector3>
    {
        public static readonly Vector3Ops Instance = new Vector3Ops();

        public override Vector3 Lerp(Vector3 a, Vector3 b, double t)
        {
            return new Vector3((float)(a.x + (b.x - a.x) * t), (float)(a.y + (b.y - a.y) * t), (float)(a.z + (b.z - a.z) * t));
        }

        public override Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override float Distance(Vector3 a, Vector3 b) => Vector3.Distance(a, b);

        public override Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }
    }

    internal sealed class Vector4Ops : ValueOps<Vector4>
    {
        public static readonly Vector4Ops Instance = new Vector4Ops();

        public override Vector4 Lerp(Vector4 a, Vector4 b, double t)
        {
            return new Vector4((float)(a.x + (b.x - a.x) * t), (float)(a.y + (b.y - a.y) * t),
                (float)(a.z + (b.z - a.z) * t), (float)(a.w + (b.w - a.w) * t));
        }

        public override Vector4 Add(Vector4 a, Vector4 b) => new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);

        public override float Distance(Vector4 a, Vector4 b)
        {
            float dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z, dw = b.w - a.w;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz + dw * dw);
        }
    }

    internal sealed class ColorOps : ValueOps<Color>
    {
        public static readonly ColorOps Instance = new ColorOps();

        public override Color Lerp(Color a, Color b, double t)
        {
            return new Color((float)(a.r + (b.r - a.r) * t), (float)(a.g + (b.g - a.g) * t),
                (float)(a.b + (b.b - a.b) * t), (float)(a.a + (b.a - a.a) * t));
        }

        public override Color Add(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);

        public override float Distance(Color a, Color b)
        {
            float dr = b.r - a.r, dg = b.g - a.g, db = b.b - a.b, da = b.a - a.a;
            return (float)Math.Sqrt(dr * dr + dg * dg + db * db + da * da);
        }
    }

    /// <summary>Tweens a value read and written through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly ValueOps<T> ops;
        private readonly T endInput;
        private T startValue;
        private T endValue;
        internal bool snapping;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValueOps<T> ops)
        {
            this.getter = getter;
            this.setter = setter;
            this.endInput = endValue;
            this.duration = duration;
            this.ops = ops;
        }

        internal override void Startup()
        {
            startValue = getter();
            endValue = isRelative ? ops.Add(startValue, endInput) : endInput;
            ApplySpeed();
        }

        private void ApplySpeed()
        {
            if (isSpeedBased)
            {
                float speed = duration;
                duration = speed > 0f ? ops.Distance(startValue, endValue) / speed : 0f;
                isSpeedBased = false;
            }
        }

        internal override void MakeFrom(bool relative)
        {
            if (startupDone)
            {
                return;
            }
            startupDone = true;
            endValue = getter();
            startValue = relative ? ops.Add(endValue, endInput) : endInput;
            ApplySpeed();
            setter(startValue);
        }

        internal override void Apply(double fraction, int increment, bool withCallbacks)
        {
            double e = increment + EaseAt(fraction);
            T v = ops.Lerp(startValue, endValue, e);
            if (snapping)
            {
                v = ops.Snap(v);
            }
            setter(v);
        }
    }

    /// <summary>Tweens a rotation (DORotate, DOLocalRotate, DORotateQuaternion, DOLookAt).</summary>
    internal sealed class RotationTweener : Tweener
    {
        private readonly DOGetter<Quaternion> getter;
        private readonly DOSetter<Quaternion> setter;
        private readonly RotateMode mode;
        private readonly bool quaternionMode;
        private readonly Func<Quaternion, Vector3> endEulerAtStart;
        private Vector3 endEuler;
        private Quaternion endQuaternion;
        private Quaternion startQuaternion;
        private Vector3 startEuler;
        private Vector3 change;

        public RotationTweener(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endEuler, float duration,
            RotateMode mode)
        {
            this.getter = getter;
            this.setter = setter;
            this.endEuler = endEuler;
            this.duration = duration;
            this.mode = mode;
        }

        public RotationTweener(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Func<Quaternion, Vector3> endAtStart,
            float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endEulerAtStart = endAtStart;
            this.duration = duration;
            this.mode = RotateMode.Fast;
        }

        private static float Wrap180(float d)
        {
            d %= 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        internal override void Startup()
        {
            startQuaternion = getter();
            if (quaternionMode)
            {
                if (isRelative)
                {
                    endQuaternion = startQuaternion * endQuaternion;
                }
                if (isSpeedBased)
                {
                    float speed = duration;
                    duration = speed > 0f ? Quaternion.Angle(startQuaternion, endQuaternion) / speed : 0f;
                    isSpeedBased = false;
                }
                return;
            }
            startEuler = startQuaternion.eulerAngles;
            bool relative = isRelative;
            if (endEulerAtStart != null)
            {
                endEuler = endEulerAtStart(startQuaternion);
                relative = false;
            }
            switch (mode)
            {
                case RotateMode.Fast:
                {
                    Vector3 to = relative ? startEuler + endEuler : endEuler;
                    change = new Vector3(Wrap180(to.x - startEuler.x), Wrap180(to.y - startEuler.y), Wrap180(to.z - startEuler.z));
                    break;
                }
                case RotateMode.FastBeyond360:
                    change = relative ? endEuler : endEuler - startEuler;
                    break;
                default:
                    change = endEuler;
                    break;
            }
            if (isSpeedBased)
            {
                float speed = duration;
                duration = speed > 0f ? change.magnitude / speed : 0f;
                isSpeedBased = false;
            }
        }

        internal override void Apply(double fraction, int increment, bool withCallbacks)
        {
            float e = (float)(increment + EaseAt(fraction));
            if (quaternionMode)
            {
                setter(Quaternion.SlerpUnclamped(startQuaternion, endQuaternion, e));
                return;
            }
            switch (mode)
            {
                case RotateMode.WorldAxisAdd:
                    setter(Quaternion.Euler(change * e) * startQuaternion);
                    break;
                case RotateMode.LocalAxisAdd:
                    setter(startQuaternion * Quaternion.Euler(change * e));
                    break;
                default:
                    setter(Quaternion.Euler(startEuler + change * e));
                    break;
            }
        }
    }

    /// <summary>Shakes a Vector3 through random points of decreasing strength, ending where it started.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        private readonly DOGetter<Vector3> getter;
        private readonly DOSetter<Vector3> setter;
        private readonly Vector3 strength;
        private readonly int vibrato;
        private readonly float randomness;
        private readonly bool fadeOut;
        internal bool snapping;
        private Vector3[] points;

        public ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato,
            float randomness, bool fadeOut)
        {
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            this.strength = strength;
            this.vibrato = vibrato;
            this.randomness = randomness;
            this.fadeOut = fadeOut;
        }

        internal override void Startup()
        {
            Vector3 original = getter();
            int segments = Math.Max(2, (int)(vibrato * duration));
            points = new Vector3[segments + 1];
            points[0] = original;
            points[segments] = original;
            // The offsets come from the shared System.Random that TweenManager reseeds with a
            // fixed seed on each host reset, so the same shakes in the same order after a reset
            // give the same points. DOTween draws its shake offsets from UnityEngine.Random.
            System.Random rng = TweenManager.ShakeRandom;
            Vector3 dir = RandomUnit(rng);
            for (int i = 1; i < segments; i++)
            {
                if (i > 1)
                {
                    float angle = (float)((rng.NextDouble() * 2.0 - 1.0) * randomness);
                    dir = Quaternion.AngleAxis(angle, RandomUnit(rng)) * -dir;
                }
                float factor = fadeOut ? (float)(segments - i) / segments : 1f;
                Vector3 offset = Vector3.Scale(strength, dir) * factor;
                points[i] = original + offset;
            }
        }

        private static Vector3 RandomUnit(System.Random rng)
        {
            for (int tries = 0; tries < 16; tries++)
            {
                Vector3 v = new Vector3((float)(rng.NextDouble() * 2 - 1), (float)(rng.NextDouble() * 2 - 1),
                    (float)(rng.NextDouble() * 2 - 1));
                float m = v.magnitude;
                if (m > 0.1f && m <= 1f)
                {
                    return v / m;
                }
            }
            return Vector3.up;
        }

        internal override void Apply(double fraction, int increment, bool withCallbacks)
        {
            int segments = points.Length - 1;
            double s = Math.Max(0.0, Math.Min(1.0, fraction)) * segments;
            int i = Math.Min(segments - 1, (int)Math.Floor(s));
            double local = s - i;
            Vector3 v = Vector3Ops.Instance.Lerp(points[i], points[i + 1], EaseAt(local));
            if (snapping)
            {
                v = Vector3Ops.Instance.Snap(v);
            }
            setter(v);
        }
    }
}
