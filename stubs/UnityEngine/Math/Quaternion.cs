// Plain stand-in for part of Unity's engine (Quaternion), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A rotation, as Unity's Quaternion. Euler angles use Unity's order: z, then x, then y (q = qy * qx * qz).</summary>
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        /// <summary>Tolerance used by comparisons.</summary>
        public const float kEpsilon = 0.000001f;

        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;
        /// <summary>Z component.</summary>
        public float z;
        /// <summary>W component.</summary>
        public float w;

        /// <summary>Creates a quaternion from its components.</summary>
        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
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
                    default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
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
                    default: throw new IndexOutOfRangeException("Invalid Quaternion index!");
                }
            }
        }

        /// <summary>No rotation.</summary>
        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>This rotation with length 1.</summary>
        public Quaternion normalized { get { return Normalize(this); } }

        /// <summary>Euler angles in degrees, each in [0,360).</summary>
        public Vector3 eulerAngles
        {
            get { return ToEuler(this); }
            set { this = Euler(value); }
        }

        /// <summary>Sets the components.</summary>
        public void Set(float newX, float newY, float newZ, float newW)
        {
            x = newX;
            y = newY;
            z = newZ;
            w = newW;
        }

        /// <summary>Makes this quaternion length 1.</summary>
        public void Normalize()
        {
            this = Normalize(this);
        }

        /// <summary>Makes this the rotation looking along view.</summary>
        public void SetLookRotation(Vector3 view)
        {
            this = LookRotation(view);
        }

        /// <summary>Makes this the rotation looking along view with the given up.</summary>
        public void SetLookRotation(Vector3 view, Vector3 up)
        {
            this = LookRotation(view, up);
        }

        /// <summary>Makes this the rotation from one direction to another.</summary>
        public void SetFromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            this = FromToRotation(fromDirection, toDirection);
        }

        /// <summary>Gives the angle in degrees and the axis of this rotation.</summary>
        public void ToAngleAxis(out float angle, out Vector3 axis)
        {
            Quaternion q = Normalize(this);
            if (q.w < 0f) q = new Quaternion(-q.x, -q.y, -q.z, -q.w);
            float w1 = Mathf.Clamp(q.w, -1f, 1f);
            angle = 2f * (float)Math.Acos(w1) * Mathf.Rad2Deg;
            float s = (float)Math.Sqrt(1f - w1 * w1);
            if (s < 0.0001f) axis = Vector3.right;
            else axis = new Vector3(q.x / s, q.y / s, q.z / s);
        }

        /// <summary>The rotation of the given length-1 form.</summary>
        public static Quaternion Normalize(Quaternion q)
        {
            float mag = (float)Math.Sqrt(Dot(q, q));
            if (mag < Mathf.Epsilon) return identity;
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        /// <summary>Dot product.</summary>
        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        /// <summary>Angle in degrees between two rotations.</summary>
        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return dot > 1f - kEpsilon ? 0f : (float)Math.Acos(dot) * 2f * Mathf.Rad2Deg;
        }

        /// <summary>Rotation of angle degrees around axis.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            if (n.sqrMagnitude < 1e-12f) return identity;
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        /// <summary>Rotation by Euler angles in degrees: z around z, then x around x, then y around y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            float hx = x * Mathf.Deg2Rad * 0.5f;
            float hy = y * Mathf.Deg2Rad * 0.5f;
            float hz = z * Mathf.Deg2Rad * 0.5f;
            Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }

        /// <summary>Rotation by Euler angles in degrees.</summary>
        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        /// <summary>Rotation whose forward is along forward and whose up is towards up.</summary>
        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        /// <summary>Rotation whose forward is along forward and whose up is towards upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f.sqrMagnitude < 1e-12f) return identity;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f)
            {
                // forward parallel to up: rotate from the z axis straight to forward
                return FromToRotation(Vector3.forward, f);
            }
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        /// <summary>Rotation taking fromDirection onto toDirection.</summary>
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 a = fromDirection.normalized;
            Vector3 b = toDirection.normalized;
            if (a.sqrMagnitude < 1e-12f || b.sqrMagnitude < 1e-12f) return identity;
            float dot = Mathf.Clamp(Vector3.Dot(a, b), -1f, 1f);
            if (dot > 1f - 1e-6f) return identity;
            if (dot < -1f + 1e-6f)
            {
                Vector3 axis = Vector3.Cross(Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up, a).normalized;
                return new Quaternion(axis.x, axis.y, axis.z, 0f);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Normalize(new Quaternion(c.x, c.y, c.z, 1f + dot));
        }

        /// <summary>Inverse rotation.</summary>
        public static Quaternion Inverse(Quaternion rotation)
        {
            float sq = Dot(rotation, rotation);
            if (sq < Mathf.Epsilon) return identity;
            return new Quaternion(-rotation.x / sq, -rotation.y / sq, -rotation.z / sq, rotation.w / sq);
        }

        /// <summary>Normalized linear interpolation, t clamped to [0,1].</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }

        /// <summary>Normalized linear interpolation without clamping.</summary>
        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
        }

        /// <summary>Spherical interpolation, t clamped to [0,1].</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }

        /// <summary>Spherical interpolation without clamping.</summary>
        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            a = Normalize(a);
            b = Normalize(b);
            float dot = Dot(a, b);
            if (dot < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            if (dot > 0.9995f) return LerpUnclamped(a, b, t);
            float theta = (float)Math.Acos(Math.Min(dot, 1f));
            float sin = (float)Math.Sin(theta);
            float wa = (float)Math.Sin((1f - t) * theta) / sin;
            float wb = (float)Math.Sin(t * theta) / sin;
            return Normalize(new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
        }

        /// <summary>Rotates from towards to by at most maxDegreesDelta.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0f) return to;
            return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        /// <summary>Composition: rotate by rhs, then by lhs.</summary>
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        /// <summary>Rotates a point or direction.</summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x2 = rotation.x * 2f;
            float y2 = rotation.y * 2f;
            float z2 = rotation.z * 2f;
            float xx = rotation.x * x2;
            float yy = rotation.y * y2;
            float zz = rotation.z * z2;
            float xy = rotation.x * y2;
            float xz = rotation.x * z2;
            float yz = rotation.y * z2;
            float wx = rotation.w * x2;
            float wy = rotation.w * y2;
            float wz = rotation.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
                (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
                (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
        }

        /// <summary>True if the two rotations are (nearly) the same.</summary>
        public static bool operator ==(Quaternion lhs, Quaternion rhs) { return Dot(lhs, rhs) > 1f - kEpsilon; }
        /// <summary>True if the two rotations differ.</summary>
        public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Quaternion other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
        /// <summary>"(x, y, z, w)".</summary>
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(" + x.ToString("F1", c) + ", " + y.ToString("F1", c) + ", " + z.ToString("F1", c) + ", " + w.ToString("F1", c) + ")";
        }

        /// <summary>Rotation whose rotated x, y, z axes are r, u, f (orthonormal).</summary>
        internal static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            // matrix columns r, u, f: m[row,col]
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return Normalize(q);
        }

        private static Vector3 ToEuler(Quaternion q)
        {
            q = Normalize(q);
            // rotation matrix entries needed for R = Ry * Rx * Rz
            double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
            double m00 = 1 - 2 * (qy * qy + qz * qz);
            double m02 = 2 * (qx * qz + qw * qy);
            double m10 = 2 * (qx * qy + qw * qz);
            double m11 = 1 - 2 * (qx * qx + qz * qz);
            double m12 = 2 * (qy * qz - qw * qx);
            double m20 = 2 * (qx * qz - qw * qy);
            double m22 = 1 - 2 * (qx * qx + qy * qy);
            double sx = -m12;
            double ex, ey, ez;
            if (sx >= 0.9999999)
            {
                ex = Math.PI / 2;
                ey = Math.Atan2(-m20, m00);
                ez = 0;
            }
            else if (sx <= -0.9999999)
            {
                ex = -Math.PI / 2;
                ey = Math.Atan2(-m20, m00);
                ez = 0;
            }
            else
            {
                ex = Math.Asin(sx);
                ey = Math.Atan2(m02, m22);
                ez = Math.Atan2(m10, m11);
            }
            return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
        }

        private static float Wrap(double radians)
        {
            double deg = radians * (180.0 / Math.PI);
            deg %= 360.0;
            if (deg < 0) deg += 360.0;
            float f = (float)deg;
            if (f > 359.9999f) f = 0f;
            return f + 0f;
        }
    }
}
