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

        /// <summary>Creates a rectangle.</summary>
        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        /// <summary>Creates a rectangle from position and size.</summary>
        public Rect(Vector2 position, Vector2 size)
        {
            m_XMin = position.x;
            m_YMin = position.y;
            m_Width = size.x;
            m_Height = size.y;
        }

        /// <summary>Copies a rectangle.</summary>
        public Rect(Rect source)
        {
            m_XMin = source.m_XMin;
            m_YMin = source.m_YMin;
            m_Width = source.m_Width;
            m_Height = source.m_Height;
        }

        /// <summary>Rectangle (0,0,0,0).</summary>
        public static Rect zero { get { return new Rect(0f, 0f, 0f, 0f); } }

        /// <summary>Rectangle from min and max coordinates.</summary>
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
        {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        /// <summary>Sets all values.</summary>
        public void Set(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        /// <summary>Left edge.</summary>
        public float x { get { return m_XMin; } set { m_XMin = value; } }
        /// <summary>Bottom edge.</summary>
        public float y { get { return m_YMin; } set { m_YMin = value; } }
        /// <summary>Width.</summary>
        public float width { get { return m_Width; } set { m_Width = value; } }
        /// <summary>Height.</summary>
        public float height { get { return m_Height; } set { m_Height = value; } }
        /// <summary>(x, y).</summary>
        public Vector2 position
        {
            get { return new Vector2(m_XMin, m_YMin); }
            set
            {
                m_XMin = value.x;
                m_YMin = value.y;
            }
        }
        /// <summary>(width, height).</summary>
        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set
            {
                m_Width = value.x;
                m_Height = value.y;
            }
        }
        /// <summary>Center point (setting it moves the rectangle).</summary>
        public Vector2 center
        {
            get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
            set
            {
                m_XMin = value.x - m_Width / 2f;
                m_YMin = value.y - m_Height / 2f;
            }
        }
        /// <summary>(xMin, yMin).</summary>
        public Vector2 min
        {
            get { return new Vector2(xMin, yMin); }
            set
            {
                xMin = value.x;
                yMin = value.y;
            }
        }
        /// <summary>(xMax, yMax).</summary>
        public Vector2 max
        {
            get { return new Vector2(xMax, yMax); }
            set
            {
                xMax = value.x;
                yMax = value.y;
            }
        }
        /// <summary>Left edge (setting it keeps xMax).</summary>
        public float xMin
        {
            get { return Math.Min(m_XMin, m_XMin + m_Width); }
            set
            {
                float oldMax = xMax;
                m_XMin = value;
                m_Width = oldMax - m_XMin;
            }
        }
        /// <summary>Bottom edge (setting it keeps yMax).</summary>
        public float yMin
        {
            get { return Math.Min(m_YMin, m_YMin + m_Height); }
            set
            {
                float oldMax = yMax;
                m_YMin = value;
                m_Height = oldMax - m_YMin;
            }
        }
        /// <summary>Right edge.</summary>
        public float xMax
        {
            get { return Math.Max(m_XMin, m_XMin + m_Width); }
            set { m_Width = value - m_XMin; }
        }
        /// <summary>Top edge.</summary>
        public float yMax
        {
            get { return Math.Max(m_YMin, m_YMin + m_Height); }
            set { m_Height = value - m_YMin; }
        }

        /// <summary>True if the point is inside (min inclusive, max exclusive).</summary>
        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        /// <summary>True if the point's x and y are inside.</summary>
        public bool Contains(Vector3 point)
        {
            return Contains(new Vector2(point.x, point.y));
        }

        /// <summary>True if the point is inside; allowInverse is accepted (edges are normalized anyway).</summary>
        public bool Contains(Vector3 point, bool allowInverse)
        {
            return Contains(point);
        }

        /// <summary>True if the two rectangles overlap.</summary>
        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        /// <summary>True if the two rectangles overlap.</summary>
        public bool Overlaps(Rect other, bool allowInverse)
        {
            return Overlaps(other);
        }

        /// <summary>Normalized coordinates of a point inside the rectangle.</summary>
        public static Vector2 PointToNormalized(Rect rectangle, Vector2 point)
        {
            return new Vector2(Mathf.InverseLerp(rectangle.x, rectangle.xMax, point.x), Mathf.InverseLerp(rectangle.y, rectangle.yMax, point.y));
        }

        /// <summary>Point of normalized coordinates inside the rectangle.</summary>
        public static Vector2 NormalizedToPoint(Rect rectangle, Vector2 normalizedRectCoordinates)
        {
            return new Vector2(Mathf.Lerp(rectangle.x, rectangle.xMax, normalizedRectCoordinates.x), Mathf.Lerp(rectangle.y, rectangle.yMax, normalizedRectCoordinates.y));
        }

        /// <summary>Exact equality.</summary>
        public static bool operator ==(Rect lhs, Rect rhs) { return lhs.Equals(rhs); }
        /// <summary>Inequality.</summary>
        public static bool operator !=(Rect lhs, Rect rhs) { return !lhs.Equals(rhs); }
        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Rect other)
        {
            return m_XMin == other.m_XMin && m_YMin == other.m_YMin && m_Width == other.m_Width && m_Height == other.m_Height;
        }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }
        /// <summary>"(x:.., y:.., width:.., height:..)".</summary>
        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(x:" + x.ToString("F2", c) + ", y:" + y.ToString("F2", c) + ", width:" + width.ToString("F2", c) + ", height:" + height.ToString("F2", c) + ")";
        }
    }
}
