// Plain stand-in for part of Unity's engine (Rect), written for this project.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 2D rectangle by x, y, width, height, as Unity's Rect.</summary>
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float m_XMin;
        private float m_YMin;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public float x { get => m_XMin; set => m_XMin = value; }
        public float y { get => m_YMin; set => m_YMin = value; }
        public float width { get => m_Width; set => m_Width = value; }
        public float height { get => m_Height; set => m_Height = value; }
        public Vector2 position
        {
            get => new Vector2(m_XMin, m_YMin);
            set
            {
                m_XMin = value.x;
                m_YMin = value.y;
            }
        }
        public Vector2 size
        {
            get => new Vector2(m_Width, m_Height);
            set
            {
                m_Width = value.x;
                m_Height = value.y;
            }
        }
        public Vector2 center
        {
            get => new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f);
            set
            {
                m_XMin = value.x - m_Width / 2f;
                m_YMin = value.y - m_Height / 2f;
            }
        }
        /// <summary>
        /// Unity's xMin returns the stored x, and its xMax returns x + width, so a negative width
        /// there gives an xMax below xMin. This stub takes the smaller and larger edge instead, and
        /// the same goes for yMin and yMax.
        /// </summary>
        public float xMin
        {
            get => Math.Min(m_XMin, m_XMin + m_Width);
            set
            {
                float oldMax = xMax;
                m_XMin = value;
                m_Width = oldMax - m_XMin;
            }
        }
        public float yMin
        {
            get => Math.Min(m_YMin, m_YMin + m_Height);
            set
            {
                float oldMax = yMax;
                m_YMin = value;
                m_Height = oldMax - m_YMin;
            }
        }
        public float xMax
        {
            get => Math.Max(m_XMin, m_XMin + m_Width);
            set => m_Width = value - m_XMin;
        }
        public float yMax
        {
            get => Math.Max(m_YMin, m_YMin + m_Height);
            set => m_Height = value - m_YMin;
        }

        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

        public bool Contains(Vector3 point) => Contains(new Vector2(point.x, point.y));

        /// <summary>
        /// allowInverse is ignored. Because xMin to yMax here already order the edges, a rectangle
        /// with negative size contains points whatever the flag, while Unity accepts such
        /// rectangles only when the flag is true.
        /// </summary>
        public bool Contains(Vector3 point, bool allowInverse) => Contains(point);

        public static bool operator ==(Rect lhs, Rect rhs) => lhs.Equals(rhs);
        public static bool operator !=(Rect lhs, Rect rhs) => !lhs.Equals(rhs);
        public override bool Equals(object other) => other is Rect && Equals((Rect)other);
        public bool Equals(Rect other)
        {
            return m_XMin == other.m_XMin && m_YMin == other.m_YMin && m_Width == other.m_Width && m_Height == other.m_Height;
        }
        public override int GetHashCode() { return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(x:" + x.ToString("F2", c) + ", y:" + y.ToString("F2", c) + ", width:" + width.ToString("F2", c) + ", height:" + height.ToString("F2", c) + ")";
        }
    }
}
