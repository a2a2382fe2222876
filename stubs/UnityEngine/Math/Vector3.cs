// Plain stand-in for part of Unity's engine (Vector3), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 3D vector or point, as Unity's Vector3 (left-handed, y up, z forward).</summary>
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        /// <summary>Tolerance used by comparisons.</summary>
        public const float kEpsilon = 0.00001f;
        /// <summary>Squared tolerance used by ==.</summary>
        public const float kEpsilonNormalSqrt = 1e-15f;

        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;
        /// <summary>Z component.</summary>
        public float z;

        /// <summary>Creates a vector.</summary>
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>Creates a vector with z = 0.</summary>
        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0f;
        }

        /// <summary>Component by index (0 x, 1 y, 2 z).</summary>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
                }
            }
        }

        /// <summary>(0,0,0).</summary>
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        /// <summary>(1,1,1).</summary>
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        /// <summary>(0,1,0).</summary>
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        /// <summary>(0,-1,0).</summary>
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        /// <summary>(-1,0,0).</summary>
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        /// <summary>(1,0,0).</summary>
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        /// <summary>(0,0,1).</summary>
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        /// <summary>(0,0,-1).</summary>
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
        /// <summary>All components +infinity.</summary>
        public static Vector3 positiveInfinity { get { return new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity); } }
        /// <summary>All components -infinity.</summary>
        public static Vector3 negativeInfinity { get { return new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity); } }

        /// <summary>Length of the vector.</summary>
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        /// <summary>Squared length of the vector.</summary>
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        /// <summary>This vector with length 1 (zero if too small).</summary>
        public Vector3 normalized { get { return Normalize(this); } }

        /// <summary>Sets the components.</summary>
        public void Set(float newX, float newY, float newZ)
        {
            x = newX;
            y = newY;
            z = newZ;
        }

        /// <summary>Makes this vector length 1 (zero if too small).</summary>
        public void Normalize()
        {
            this = Normalize(this);
        }

        /// <summary>Multiplies component-wise by scale.</summary>
        public void Scale(Vector3 scale)
        {
            x *= scale.x;
            y *= scale.y;
            z *= scale.z;
        }

        /// <summary>The vector with length 1 (zero if too small).</summary>
        public static Vector3 Normalize(Vector3 value)
        {
            float mag = value.magnitude;
            if (mag > kEpsilon) return value / mag;
            return zero;
        }
        /// <summary>Component-wise product.</summary>
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        /// <summary>Cross product.</summary>
        public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
        {
            return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
        }
        /// <summary>Dot product.</summary>
        public static float Dot(Vector3 lhs, Vector3 rhs) { return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z; }
        /// <summary>Distance between two points.</summary>
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        /// <summary>Length of a vector.</summary>
        public static float Magnitude(Vector3 vector) { return vector.magnitude; }
        /// <summary>Squared length of a vector.</summary>
        public static float SqrMagnitude(Vector3 vector) { return vector.sqrMagnitude; }
        /// <summary>Linear interpolation, t clamped to [0,1].</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
        /// <summary>Linear interpolation without clamping.</summary>
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        /// <summary>Spherical interpolation of directions (magnitudes interpolated linearly).</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }
        /// <summary>Spherical interpolation without clamping.</summary>
        public static Vector3 SlerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            float ma = a.magnitude;
            float mb = b.magnitude;
            if (ma < kEpsilon || mb < kEpsilon) return LerpUnclamped(a, b, t);
            Vector3 na = a / ma;
            Vector3 nb = b / mb;
            float dot = Mathf.Clamp(Dot(na, nb), -1f, 1f);
            float theta = (float)Math.Acos(dot);
            float mag = ma + (mb - ma) * t;
            if (theta < 1e-5f) return LerpUnclamped(na, nb, t).normalized * mag;
            Vector3 axis;
            if (dot < -0.99999f)
            {
                axis = Cross(na, Math.Abs(na.x) < 0.9f ? right : up).normalized;
            }
            else
            {
                axis = Cross(na, nb).normalized;
            }
            return Quaternion.AngleAxis(theta * t * Mathf.Rad2Deg, axis) * na * mag;
        }
        /// <summary>Moves current towards target by at most maxDistanceDelta.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float dist = d.magnitude;
            if (dist <= maxDistanceDelta || dist == 0f) return target;
            return current + d / dist * maxDistanceDelta;
        }
        /// <summary>Rotates current towards target (angle and magnitude limited).</summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float mc = current.magnitude;
            float mt = target.magnitude;
            if (mc < kEpsilon || mt < kEpsilon) return MoveTowards(current, target, maxMagnitudeDelta);
            float angle = Angle(current, target) * Mathf.Deg2Rad;
            float mag = Mathf.MoveTowards(mc, mt, maxMagnitudeDelta);
            if (angle < 1e-6f) return target.normalized * mag;
            float step = Math.Min(1f, maxRadiansDelta / angle);
            return SlerpUnclamped(current.normalized, target.normalized, step).normalized * mag;
        }
        /// <summary>Critically damped spring towards target, using Time.deltaTime.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
        }
        /// <summary>Critically damped spring towards target, using Time.deltaTime.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
        }
        /// <summary>Critically damped spring towards target.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            smoothTime = Mathf.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 originalTo = target;
            float maxChange = maxSpeed * smoothTime;
            change = ClampMagnitude(change, maxChange);
            target = current - change;
            Vector3 temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            Vector3 output = target + (change + temp) * exp;
            if (Dot(originalTo - current, output - originalTo) > 0f)
            {
                output = originalTo;
                currentVelocity = deltaTime > 0f ? (output - originalTo) / deltaTime : zero;
            }
            return output;
        }
        /// <summary>Unsigned angle in degrees between two vectors.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (denominator < kEpsilonNormalSqrt) return 0f;
            float dot = Mathf.Clamp(Dot(from, to) / denominator, -1f, 1f);
            return (float)Math.Acos(dot) * Mathf.Rad2Deg;
        }
        /// <summary>Signed angle in degrees from one vector to another around an axis.</summary>
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
        {
            float unsigned = Angle(from, to);
            float sign = Math.Sign(Dot(axis, Cross(from, to)));
            return unsigned * (sign < 0f ? -1f : 1f);
        }
        /// <summary>The vector with its length limited to maxLength.</summary>
        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
        {
            float sq = vector.sqrMagnitude;
            if (sq > maxLength * maxLength)
            {
                float mag = (float)Math.Sqrt(sq);
                return vector / mag * maxLength;
            }
            return vector;
        }
        /// <summary>Projects a vector onto another.</summary>
        public static Vector3 Project(Vector3 vector, Vector3 onNormal)
        {
            float sq = Dot(onNormal, onNormal);
            if (sq < Mathf.Epsilon) return zero;
            return onNormal * Dot(vector, onNormal) / sq;
        }
        /// <summary>Projects a vector onto the plane with the given normal.</summary>
        public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
        {
            return vector - Project(vector, planeNormal);
        }
        /// <summary>Reflects a vector off the plane with the given normal.</summary>
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
        {
            return -2f * Dot(inNormal, inDirection) * inNormal + inDirection;
        }
        /// <summary>Component-wise minimum.</summary>
        public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
        /// <summary>Component-wise maximum.</summary>
        public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

        /// <summary>Sum.</summary>
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        /// <summary>Difference.</summary>
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        /// <summary>Negation.</summary>
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        /// <summary>Scaling.</summary>
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>Scaling.</summary>
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>Division.</summary>
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>Approximate equality (difference squared below 1e-10), as Unity.</summary>
        public static bool operator ==(Vector3 lhs, Vector3 rhs)
        {
            float dx = lhs.x - rhs.x;
            float dy = lhs.y - rhs.y;
            float dz = lhs.z - rhs.z;
            return dx * dx + dy * dy + dz * dz < kEpsilon * kEpsilon;
        }
        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Vector3 lhs, Vector3 rhs) { return !(lhs == rhs); }

        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Vector3 && Equals((Vector3)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Vector3 other) { return x == other.x && y == other.y && z == other.z; }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        /// <summary>"(x, y, z)" with one decimal.</summary>
        public override string ToString() { return ToString("F1"); }
        /// <summary>"(x, y, z)" in the given number format.</summary>
        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ", " + z.ToString(format, CultureInfo.InvariantCulture) + ")";
        }
    }
}
