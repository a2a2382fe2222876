// Plain stand-in for part of Unity's engine (Vector2), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 2D vector or point, as Unity's Vector2.</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        /// <summary>Tolerance used by comparisons.</summary>
        public const float kEpsilon = 0.00001f;

        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;

        /// <summary>Creates a vector.</summary>
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>Component by index (0 x, 1 y).</summary>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
                }
            }
        }

        /// <summary>(0,0).</summary>
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        /// <summary>(1,1).</summary>
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        /// <summary>(0,1).</summary>
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        /// <summary>(0,-1).</summary>
        public static Vector2 down { get { return new Vector2(0f, -1f); } }
        /// <summary>(-1,0).</summary>
        public static Vector2 left { get { return new Vector2(-1f, 0f); } }
        /// <summary>(1,0).</summary>
        public static Vector2 right { get { return new Vector2(1f, 0f); } }
        /// <summary>All components +infinity.</summary>
        public static Vector2 positiveInfinity { get { return new Vector2(float.PositiveInfinity, float.PositiveInfinity); } }
        /// <summary>All components -infinity.</summary>
        public static Vector2 negativeInfinity { get { return new Vector2(float.NegativeInfinity, float.NegativeInfinity); } }

        /// <summary>Length of the vector.</summary>
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        /// <summary>Squared length of the vector.</summary>
        public float sqrMagnitude { get { return x * x + y * y; } }
        /// <summary>This vector with length 1 (zero if too small).</summary>
        public Vector2 normalized
        {
            get
            {
                Vector2 v = this;
                v.Normalize();
                return v;
            }
        }

        /// <summary>Sets the components.</summary>
        public void Set(float newX, float newY)
        {
            x = newX;
            y = newY;
        }

        /// <summary>Makes this vector length 1 (zero if too small).</summary>
        public void Normalize()
        {
            float mag = magnitude;
            if (mag > kEpsilon) this = this / mag;
            else this = zero;
        }

        /// <summary>Multiplies component-wise by scale.</summary>
        public void Scale(Vector2 scale)
        {
            x *= scale.x;
            y *= scale.y;
        }

        /// <summary>Dot product.</summary>
        public static float Dot(Vector2 lhs, Vector2 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y; }
        /// <summary>Distance between two points.</summary>
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        /// <summary>Component-wise product.</summary>
        public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
        /// <summary>Linear interpolation, t clamped to [0,1].</summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
        /// <summary>Linear interpolation without clamping.</summary>
        public static Vector2 LerpUnclamped(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
        /// <summary>Moves current towards target by at most maxDistanceDelta.</summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 d = target - current;
            float dist = d.magnitude;
            if (dist <= maxDistanceDelta || dist == 0f) return target;
            return current + d / dist * maxDistanceDelta;
        }
        /// <summary>Unsigned angle in degrees between two vectors.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (denominator < 1e-15f) return 0f;
            float dot = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
            return (float)Math.Acos(dot) * Mathf.Rad2Deg;
        }
        /// <summary>Signed angle in degrees (counter-clockwise positive).</summary>
        public static float SignedAngle(Vector2 from, Vector2 to)
        {
            float unsigned = Angle(from, to);
            float sign = Math.Sign(from.x * to.y - from.y * to.x);
            return unsigned * (sign < 0f ? -1f : 1f);
        }
        /// <summary>The vector with its length limited to maxLength.</summary>
        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
        {
            float sq = vector.sqrMagnitude;
            if (sq > maxLength * maxLength) return vector / (float)Math.Sqrt(sq) * maxLength;
            return vector;
        }
        /// <summary>The vector rotated 90 degrees counter-clockwise.</summary>
        public static Vector2 Perpendicular(Vector2 inDirection) { return new Vector2(-inDirection.y, inDirection.x); }
        /// <summary>Reflects a vector off the line with the given normal.</summary>
        public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal)
        {
            return -2f * Dot(inNormal, inDirection) * inNormal + inDirection;
        }
        /// <summary>Component-wise minimum.</summary>
        public static Vector2 Min(Vector2 a, Vector2 b) { return new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y)); }
        /// <summary>Component-wise maximum.</summary>
        public static Vector2 Max(Vector2 a, Vector2 b) { return new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y)); }
        /// <summary>Critically damped spring towards target, using Time.deltaTime.</summary>
        public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime)
        {
            Vector3 v = currentVelocity;
            Vector3 r = Vector3.SmoothDamp(current, target, ref v, smoothTime, Mathf.Infinity, Time.deltaTime);
            currentVelocity = v;
            return r;
        }

        /// <summary>Sum.</summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        /// <summary>Difference.</summary>
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        /// <summary>Negation.</summary>
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        /// <summary>Component-wise product.</summary>
        public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
        /// <summary>Component-wise division.</summary>
        public static Vector2 operator /(Vector2 a, Vector2 b) { return new Vector2(a.x / b.x, a.y / b.y); }
        /// <summary>Scaling.</summary>
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        /// <summary>Scaling.</summary>
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        /// <summary>Division.</summary>
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        /// <summary>Approximate equality, as Unity.</summary>
        public static bool operator ==(Vector2 lhs, Vector2 rhs)
        {
            float dx = lhs.x - rhs.x;
            float dy = lhs.y - rhs.y;
            return dx * dx + dy * dy < kEpsilon * kEpsilon;
        }
        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Vector2 lhs, Vector2 rhs) { return !(lhs == rhs); }
        /// <summary>Vector3 to Vector2 (drops z).</summary>
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        /// <summary>Vector2 to Vector3 (z = 0).</summary>
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Vector2 && Equals((Vector2)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Vector2 other) { return x == other.x && y == other.y; }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        /// <summary>"(x, y)" with one decimal.</summary>
        public override string ToString() { return ToString("F1"); }
        /// <summary>"(x, y)" in the given number format.</summary>
        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ")";
        }
    }
}
