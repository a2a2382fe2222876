// Plain stand-in for part of Unity's engine (Matrix4x4), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 4x4 transformation matrix, as Unity's Matrix4x4 (mRC = row R, column C; column vectors).</summary>
    [Serializable]
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        /// <summary>Row 0, column 0.</summary>
        public float m00;
        /// <summary>Row 1, column 0.</summary>
        public float m10;
        /// <summary>Row 2, column 0.</summary>
        public float m20;
        /// <summary>Row 3, column 0.</summary>
        public float m30;
        /// <summary>Row 0, column 1.</summary>
        public float m01;
        /// <summary>Row 1, column 1.</summary>
        public float m11;
        /// <summary>Row 2, column 1.</summary>
        public float m21;
        /// <summary>Row 3, column 1.</summary>
        public float m31;
        /// <summary>Row 0, column 2.</summary>
        public float m02;
        /// <summary>Row 1, column 2.</summary>
        public float m12;
        /// <summary>Row 2, column 2.</summary>
        public float m22;
        /// <summary>Row 3, column 2.</summary>
        public float m32;
        /// <summary>Row 0, column 3.</summary>
        public float m03;
        /// <summary>Row 1, column 3.</summary>
        public float m13;
        /// <summary>Row 2, column 3.</summary>
        public float m23;
        /// <summary>Row 3, column 3.</summary>
        public float m33;

        /// <summary>Creates a matrix from four columns.</summary>
        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
        {
            m00 = column0.x; m01 = column1.x; m02 = column2.x; m03 = column3.x;
            m10 = column0.y; m11 = column1.y; m12 = column2.y; m13 = column3.y;
            m20 = column0.z; m21 = column1.z; m22 = column2.z; m23 = column3.z;
            m30 = column0.w; m31 = column1.w; m32 = column2.w; m33 = column3.w;
        }

        /// <summary>Element at row, column.</summary>
        public float this[int row, int column]
        {
            get { return this[row + column * 4]; }
            set { this[row + column * 4] = value; }
        }

        /// <summary>Element by column-major index.</summary>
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

        /// <summary>The identity matrix.</summary>
        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = 1f;
                m.m11 = 1f;
                m.m22 = 1f;
                m.m33 = 1f;
                return m;
            }
        }

        /// <summary>All zeros.</summary>
        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

        /// <summary>Inverse of this matrix (zero if singular).</summary>
        public Matrix4x4 inverse { get { return Inverse(this); } }

        /// <summary>Transpose of this matrix.</summary>
        public Matrix4x4 transpose { get { return Transpose(this); } }

        /// <summary>Determinant.</summary>
        public float determinant { get { return Determinant(this); } }

        /// <summary>True if this is the identity.</summary>
        public bool isIdentity { get { return this == identity; } }

        /// <summary>Rotation part (assumes a TRS matrix).</summary>
        public Quaternion rotation
        {
            get
            {
                Vector3 c0 = GetColumn(0);
                Vector3 c1 = GetColumn(1);
                Vector3 c2 = GetColumn(2);
                return Quaternion.FromBasis(c0.normalized, c1.normalized, c2.normalized);
            }
        }

        /// <summary>Scale part (assumes a TRS matrix).</summary>
        public Vector3 lossyScale
        {
            get { return new Vector3(((Vector3)GetColumn(0)).magnitude, ((Vector3)GetColumn(1)).magnitude, ((Vector3)GetColumn(2)).magnitude); }
        }

        /// <summary>A column.</summary>
        public Vector4 GetColumn(int index)
        {
            return new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
        }

        /// <summary>A row.</summary>
        public Vector4 GetRow(int index)
        {
            return new Vector4(this[index, 0], this[index, 1], this[index, 2], this[index, 3]);
        }

        /// <summary>Translation part.</summary>
        public Vector3 GetPosition() { return new Vector3(m03, m13, m23); }

        /// <summary>Sets a column.</summary>
        public void SetColumn(int index, Vector4 column)
        {
            this[0, index] = column.x;
            this[1, index] = column.y;
            this[2, index] = column.z;
            this[3, index] = column.w;
        }

        /// <summary>Sets a row.</summary>
        public void SetRow(int index, Vector4 row)
        {
            this[index, 0] = row.x;
            this[index, 1] = row.y;
            this[index, 2] = row.z;
            this[index, 3] = row.w;
        }

        /// <summary>Sets this to a translation, rotation and scale matrix.</summary>
        public void SetTRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            this = TRS(pos, q, s);
        }

        /// <summary>Transforms a point with projective divide.</summary>
        public Vector3 MultiplyPoint(Vector3 point)
        {
            float x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
            float y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
            float z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
            float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
            if (w != 0f && w != 1f)
            {
                w = 1f / w;
                x *= w;
                y *= w;
                z *= w;
            }
            return new Vector3(x, y, z);
        }

        /// <summary>Transforms a point by the affine part.</summary>
        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return new Vector3(
                m00 * point.x + m01 * point.y + m02 * point.z + m03,
                m10 * point.x + m11 * point.y + m12 * point.z + m13,
                m20 * point.x + m21 * point.y + m22 * point.z + m23);
        }

        /// <summary>Transforms a direction (no translation).</summary>
        public Vector3 MultiplyVector(Vector3 vector)
        {
            return new Vector3(
                m00 * vector.x + m01 * vector.y + m02 * vector.z,
                m10 * vector.x + m11 * vector.y + m12 * vector.z,
                m20 * vector.x + m21 * vector.y + m22 * vector.z);
        }

        /// <summary>Translation, rotation and scale matrix (scale first, then rotate, then translate).</summary>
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

        /// <summary>Translation matrix.</summary>
        public static Matrix4x4 Translate(Vector3 vector)
        {
            Matrix4x4 m = identity;
            m.m03 = vector.x;
            m.m13 = vector.y;
            m.m23 = vector.z;
            return m;
        }

        /// <summary>Scale matrix.</summary>
        public static Matrix4x4 Scale(Vector3 vector)
        {
            Matrix4x4 m = new Matrix4x4();
            m.m00 = vector.x;
            m.m11 = vector.y;
            m.m22 = vector.z;
            m.m33 = 1f;
            return m;
        }

        /// <summary>Rotation matrix.</summary>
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

        /// <summary>Perspective projection (OpenGL convention, as Unity): fov in degrees, vertical.</summary>
        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float cot = 1f / (float)Math.Tan(fov * Mathf.Deg2Rad * 0.5f);
            float depth = zNear - zFar;
            Matrix4x4 m = new Matrix4x4();
            m.m00 = cot / aspect;
            m.m11 = cot;
            m.m22 = (zFar + zNear) / depth;
            m.m23 = 2f * zFar * zNear / depth;
            m.m32 = -1f;
            return m;
        }

        /// <summary>Orthographic projection (OpenGL convention, as Unity).</summary>
        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            Matrix4x4 m = identity;
            m.m00 = 2f / (right - left);
            m.m11 = 2f / (top - bottom);
            m.m22 = -2f / (zFar - zNear);
            m.m03 = -(right + left) / (right - left);
            m.m13 = -(top + bottom) / (top - bottom);
            m.m23 = -(zFar + zNear) / (zFar - zNear);
            return m;
        }

        /// <summary>A matrix placing an object at from, looking at to.</summary>
        public static Matrix4x4 LookAt(Vector3 from, Vector3 to, Vector3 up)
        {
            return TRS(from, Quaternion.LookRotation(to - from, up), Vector3.one);
        }

        /// <summary>Transpose.</summary>
        public static Matrix4x4 Transpose(Matrix4x4 m)
        {
            Matrix4x4 r = new Matrix4x4();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i, j] = m[j, i];
                }
            }
            return r;
        }

        /// <summary>Determinant.</summary>
        public static float Determinant(Matrix4x4 m)
        {
            double[] a = ToArray(m);
            double[] inv;
            return (float)InvertArray(a, out inv);
        }

        /// <summary>Inverse (zero matrix if singular).</summary>
        public static Matrix4x4 Inverse(Matrix4x4 m)
        {
            double[] inv;
            double det = InvertArray(ToArray(m), out inv);
            if (det == 0) return zero;
            Matrix4x4 r = new Matrix4x4();
            for (int i = 0; i < 16; i++) r[i / 4, i % 4] = (float)inv[i];
            return r;
        }

        private static double[] ToArray(Matrix4x4 m)
        {
            double[] a = new double[16];
            for (int i = 0; i < 16; i++) a[i] = m[i / 4, i % 4];
            return a;
        }

        // row-major 4x4 inverse by cofactors; returns the determinant
        private static double InvertArray(double[] m, out double[] inv)
        {
            inv = new double[16];
            inv[0] = m[5] * m[10] * m[15] - m[5] * m[11] * m[14] - m[9] * m[6] * m[15] + m[9] * m[7] * m[14] + m[13] * m[6] * m[11] - m[13] * m[7] * m[10];
            inv[4] = -m[4] * m[10] * m[15] + m[4] * m[11] * m[14] + m[8] * m[6] * m[15] - m[8] * m[7] * m[14] - m[12] * m[6] * m[11] + m[12] * m[7] * m[10];
            inv[8] = m[4] * m[9] * m[15] - m[4] * m[11] * m[13] - m[8] * m[5] * m[15] + m[8] * m[7] * m[13] + m[12] * m[5] * m[11] - m[12] * m[7] * m[9];
            inv[12] = -m[4] * m[9] * m[14] + m[4] * m[10] * m[13] + m[8] * m[5] * m[14] - m[8] * m[6] * m[13] - m[12] * m[5] * m[10] + m[12] * m[6] * m[9];
            inv[1] = -m[1] * m[10] * m[15] + m[1] * m[11] * m[14] + m[9] * m[2] * m[15] - m[9] * m[3] * m[14] - m[13] * m[2] * m[11] + m[13] * m[3] * m[10];
            inv[5] = m[0] * m[10] * m[15] - m[0] * m[11] * m[14] - m[8] * m[2] * m[15] + m[8] * m[3] * m[14] + m[12] * m[2] * m[11] - m[12] * m[3] * m[10];
            inv[9] = -m[0] * m[9] * m[15] + m[0] * m[11] * m[13] + m[8] * m[1] * m[15] - m[8] * m[3] * m[13] - m[12] * m[1] * m[11] + m[12] * m[3] * m[9];
            inv[13] = m[0] * m[9] * m[14] - m[0] * m[10] * m[13] - m[8] * m[1] * m[14] + m[8] * m[2] * m[13] + m[12] * m[1] * m[10] - m[12] * m[2] * m[9];
            inv[2] = m[1] * m[6] * m[15] - m[1] * m[7] * m[14] - m[5] * m[2] * m[15] + m[5] * m[3] * m[14] + m[13] * m[2] * m[7] - m[13] * m[3] * m[6];
            inv[6] = -m[0] * m[6] * m[15] + m[0] * m[7] * m[14] + m[4] * m[2] * m[15] - m[4] * m[3] * m[14] - m[12] * m[2] * m[7] + m[12] * m[3] * m[6];
            inv[10] = m[0] * m[5] * m[15] - m[0] * m[7] * m[13] - m[4] * m[1] * m[15] + m[4] * m[3] * m[13] + m[12] * m[1] * m[7] - m[12] * m[3] * m[5];
            inv[14] = -m[0] * m[5] * m[14] + m[0] * m[6] * m[13] + m[4] * m[1] * m[14] - m[4] * m[2] * m[13] - m[12] * m[1] * m[6] + m[12] * m[2] * m[5];
            inv[3] = -m[1] * m[6] * m[11] + m[1] * m[7] * m[10] + m[5] * m[2] * m[11] - m[5] * m[3] * m[10] - m[9] * m[2] * m[7] + m[9] * m[3] * m[6];
            inv[7] = m[0] * m[6] * m[11] - m[0] * m[7] * m[10] - m[4] * m[2] * m[11] + m[4] * m[3] * m[10] + m[8] * m[2] * m[7] - m[8] * m[3] * m[6];
            inv[11] = -m[0] * m[5] * m[11] + m[0] * m[7] * m[9] + m[4] * m[1] * m[11] - m[4] * m[3] * m[9] - m[8] * m[1] * m[7] + m[8] * m[3] * m[5];
            inv[15] = m[0] * m[5] * m[10] - m[0] * m[6] * m[9] - m[4] * m[1] * m[10] + m[4] * m[2] * m[9] + m[8] * m[1] * m[6] - m[8] * m[2] * m[5];
            double det = m[0] * inv[0] + m[1] * inv[4] + m[2] * inv[8] + m[3] * inv[12];
            if (det == 0) return 0;
            double invDet = 1.0 / det;
            for (int i = 0; i < 16; i++) inv[i] *= invDet;
            return det;
        }

        /// <summary>Matrix product.</summary>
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

        /// <summary>Matrix times column vector.</summary>
        public static Vector4 operator *(Matrix4x4 lhs, Vector4 vector)
        {
            return new Vector4(
                lhs.m00 * vector.x + lhs.m01 * vector.y + lhs.m02 * vector.z + lhs.m03 * vector.w,
                lhs.m10 * vector.x + lhs.m11 * vector.y + lhs.m12 * vector.z + lhs.m13 * vector.w,
                lhs.m20 * vector.x + lhs.m21 * vector.y + lhs.m22 * vector.z + lhs.m23 * vector.w,
                lhs.m30 * vector.x + lhs.m31 * vector.y + lhs.m32 * vector.z + lhs.m33 * vector.w);
        }

        /// <summary>Exact element-wise equality.</summary>
        public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs)
        {
            for (int i = 0; i < 16; i++) if (lhs[i] != rhs[i]) return false;
            return true;
        }
        /// <summary>Inequality.</summary>
        public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs) { return !(lhs == rhs); }

        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Matrix4x4 && this == (Matrix4x4)other; }
        /// <summary>Exact equality.</summary>
        public bool Equals(Matrix4x4 other) { return this == other; }
        /// <summary>Hash code.</summary>
        public override int GetHashCode()
        {
            int h = 17;
            for (int i = 0; i < 16; i++) h = h * 31 + this[i].GetHashCode();
            return h;
        }
        /// <summary>Four rows of numbers.</summary>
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
