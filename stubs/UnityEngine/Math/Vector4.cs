// Plain stand-in for part of Unity's engine (Vector4), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 4D vector, as Unity's Vector4.</summary>
    [Serializable]
    public struct Vector4 : IEquatable<Vector4>
    {
        /// <summary>Tolerance used by comparisons.</summary>
        public const float kEpsilon = 0.00001f;

        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;
        /// <summary>Z component.</summary>
        public float z;
        /// <summary>W component.</summary>
        public float w;

        /// <summary>Creates a vector.</summary>
        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>Creates a vector with w = 0.</summary>
        public Vector4(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            w = 0f;
        }

        /// <summary>Component by index.</summary>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
        }

        /// <summary>(0,0,0,0).</summary>
        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
        /// <summary>(1,1,1,1).</summary>
        public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }
        /// <summary>Length.</summary>
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        /// <summary>Squared length.</summary>
        public float sqrMagnitude { get { return Dot(this, this); } }
        /// <summary>This vector with length 1 (zero if too small).</summary>
        public Vector4 normalized
        {
            get
            {
                float mag = magnitude;
                return mag > kEpsilon ? this / mag : zero;
            }
        }

        /// <summary>Sets the components.</summary>
        public void Set(float newX, float newY, float newZ, float newW)
        {
            x = newX;
            y = newY;
            z = newZ;
            w = newW;
        }

        /// <summary>Dot product.</summary>
        public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
        /// <summary>Distance.</summary>
        public static float Distance(Vector4 a, Vector4 b) { return (a - b).magnitude; }
        /// <summary>Linear interpolation, t clamped to [0,1].</summary>
        public static Vector4 Lerp(Vector4 a, Vector4 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
        /// <summary>Linear interpolation without clamping.</summary>
        public static Vector4 LerpUnclamped(Vector4 a, Vector4 b, float t)
        {
            return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
        }
        /// <summary>Component-wise product.</summary>
        public static Vector4 Scale(Vector4 a, Vector4 b) { return new Vector4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w); }

        /// <summary>Sum.</summary>
        public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
        /// <summary>Difference.</summary>
        public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
        /// <summary>Negation.</summary>
        public static Vector4 operator -(Vector4 a) { return new Vector4(-a.x, -a.y, -a.z, -a.w); }
        /// <summary>Scaling.</summary>
        public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
        /// <summary>Scaling.</summary>
        public static Vector4 operator *(float d, Vector4 a) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
        /// <summary>Division.</summary>
        public static Vector4 operator /(Vector4 a, float d) { return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d); }
        /// <summary>Approximate equality, as Unity.</summary>
        public static bool operator ==(Vector4 lhs, Vector4 rhs) { return (lhs - rhs).sqrMagnitude < kEpsilon * kEpsilon; }
        /// <summary>Approximate inequality.</summary>
        public static bool operator !=(Vector4 lhs, Vector4 rhs) { return !(lhs == rhs); }
        /// <summary>Vector3 to Vector4 (w = 0).</summary>
        public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
        /// <summary>Vector4 to Vector3 (drops w).</summary>
        public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
        /// <summary>Vector2 to Vector4.</summary>
        public static implicit operator Vector4(Vector2 v) { return new Vector4(v.x, v.y, 0f, 0f); }
        /// <summary>Vector4 to Vector2.</summary>
        public static implicit operator Vector2(Vector4 v) { return new Vector2(v.x, v.y); }

        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Vector4 && Equals((Vector4)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Vector4 other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
        /// <summary>"(x, y, z, w)".</summary>
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ", " + z.ToString("F1", c) + ", " + w.ToString("F1", c) + ")";
        }
    }
}
