// Plain stand-in for part of Unity's engine (Matrix4x4), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 4x4 transformation matrix, as Unity's Matrix4x4 (mRC = row R, column C; column vectors).</summary>
    [Serializable]
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00;
        public float m10;
        public float m20;
        public float m30;
        public float m01;
        public float m11;
        public float m21;
        public float m31;
        public float m02;
        public float m12;
        public float m22;
        public float m32;
        public float m03;
        public float m13;
        public float m23;
        public float m33;

        public float this[int row, int column]
        {
            get => this[row + column * 4];
            set => this[row + column * 4] = value;
        }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m00;
                    case 1: return m10;
                    case 2: return m20;
                    case 3: return m30;
                    case 4: return m01;
                    case 5: return m11;
                    case 6: return m21;
                    case 7: return m31;
                    case 8: return m02;
                    case 9: return m12;
                    case 10: return m22;
                    case 11: return m32;
                    case 12: return m03;
                    case 13: return m13;
                    case 14: return m23;
                    case 15: return m33;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m00 = value; break;
                    case 1: m10 = value; break;
                    case 2: m20 = value; break;
                    case 3: m30 = value; break;
                    case 4: m01 = value; break;
                    case 5: m11 = value; break;
                    case 6: m21 = value; break;
                    case 7: m31 = value; break;
                    case 8: m02 = value; break;
                    case 9: m12 = value; break;
                    case 10: m22 = value; break;
                    case 11: m32 = value; break;
                    case 12: m03 = value; break;
                    case 13: m13 = value; break;
                    case 14: m23 = value; break;
                    case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 r = Rotate(q);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = r.m00 * s.x; m.m01 = r.m01 * s.y; m.m02 = r.m02 * s.z; m.m03 = pos.x;
            m.m10 = r.m10 * s.x; m.m11 = r.m11 * s.y; m.m12 = r.m12 * s.z; m.m13 = pos.y;
            m.m20 = r.m20 * s.x; m.m21 = r.m21 * s.y; m.m22 = r.m22 * s.z; m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }

        public static Matrix4x4 Scale(Vector3 vector)
        {
            Matrix4x4 m = new Matrix4x4();
            m.m00 = vector.x;
            m.m11 = vector.y;
            m.m22 = vector.z;
            m.m33 = 1f;
            return m;
        }

        public static Matrix4x4 Rotate(Quaternion q)
        {
            float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
            float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
            float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
            float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
            Matrix4x4 m = new Matrix4x4();
            m.m00 = 1f - (yy + zz); m.m01 = xy - wz; m.m02 = xz + wy;
            m.m10 = xy + wz; m.m11 = 1f - (xx + zz); m.m12 = yz - wx;
            m.m20 = xz - wy; m.m21 = yz + wx; m.m22 = 1f - (xx + yy);
            m.m33 = 1f;
            return m;
        }

        public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
        {
            Matrix4x4 r = new Matrix4x4();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i, j] = lhs[i, 0] * rhs[0, j] + lhs[i, 1] * rhs[1, j] + lhs[i, 2] * rhs[2, j] + lhs[i, 3] * rhs[3, j];
                }
            }
            return r;
        }

        public static Vector4 operator *(Matrix4x4 lhs, Vector4 vector)
        {
            return new Vector4(
                lhs.m00 * vector.x + lhs.m01 * vector.y + lhs.m02 * vector.z + lhs.m03 * vector.w,
                lhs.m10 * vector.x + lhs.m11 * vector.y + lhs.m12 * vector.z + lhs.m13 * vector.w,
                lhs.m20 * vector.x + lhs.m21 * vector.y + lhs.m22 * vector.z + lhs.m23 * vector.w,
                lhs.m30 * vector.x + lhs.m31 * vector.y + lhs.m32 * vector.z + lhs.m33 * vector.w);
        }

        /// <summary>
        /// Entries are compared exactly here. Unity instead compares the four columns with Vector4
        /// ==, which counts columns as equal when their squared difference is below 1e-10, so
        /// matrices that differ only by float rounding are equal there but unequal in this stub.
        /// </summary>
        public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs)
        {
            for (int i = 0; i < 16; i++) if (lhs[i] != rhs[i]) return false;
            return true;
        }
        public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs) => !(lhs == rhs);

        public override bool Equals(object other) => other is Matrix4x4 && this == (Matrix4x4)other;
        public bool Equals(Matrix4x4 other) => this == other;
        public override int GetHashCode()
        {
            int h = 17;
            for (int i = 0; i < 16; i++) h = h * 31 + this[i].GetHashCode();
            return h;
        }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            string s = "";
            for (int r = 0; r < 4; r++)
            {
                s += this[r, 0].ToString("F5", c) + "\t" + this[r, 1].ToString("F5", c) + "\t" + this[r, 2].ToString("F5", c) + "\t" + this[r, 3].ToString("F5", c) + "\n";
            }
            return s;
        }
    }
}
