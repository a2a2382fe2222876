// Plain stand-in for part of Unity's engine (Bounds), written for this project.
using System;

namespace UnityEngine
{
    /// <summary>An axis-aligned box by center and extents, as Unity's Bounds.</summary>
    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        /// <summary>Creates a box from center and total size.</summary>
        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        /// <summary>Center.</summary>
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        /// <summary>Total size (twice the extents).</summary>
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        /// <summary>Half the size.</summary>
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
        /// <summary>Minimal corner.</summary>
        public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
        /// <summary>Maximal corner.</summary>
        public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

        /// <summary>Sets the box from its corners.</summary>
        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        /// <summary>Grows the box to include a point.</summary>
        public void Encapsulate(Vector3 point)
        {
            SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        }

        /// <summary>Grows the box to include another box.</summary>
        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        /// <summary>Grows the size by amount on every axis.</summary>
        public void Expand(float amount)
        {
            amount *= 0.5f;
            m_Extents += new Vector3(amount, amount, amount);
        }

        /// <summary>Grows the size by amount per axis.</summary>
        public void Expand(Vector3 amount)
        {
            m_Extents += amount * 0.5f;
        }

        /// <summary>True if the point is inside (edges included).</summary>
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        /// <summary>True if the two boxes overlap.</summary>
        public bool Intersects(Bounds bounds)
        {
            Vector3 a0 = min, a1 = max, b0 = bounds.min, b1 = bounds.max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        /// <summary>True if the ray hits the box.</summary>
        public bool IntersectRay(Ray ray)
        {
            float distance;
            return IntersectRay(ray, out distance);
        }

        /// <summary>True if the ray hits the box; distance to the entry point (0 if the origin is inside).</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            Vector3 lo = min;
            Vector3 hi = max;
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        distance = 0f;
                        return false;
                    }
                }
                else
                {
                    float t1 = (lo[i] - o[i]) / d[i];
                    float t2 = (hi[i] - o[i]) / d[i];
                    if (t1 > t2)
                    {
                        float tmp = t1;
                        t1 = t2;
                        t2 = tmp;
                    }
                    if (t1 > tMin) tMin = t1;
                    if (t2 < tMax) tMax = t2;
                }
            }
            if (tMax < 0f || tMin > tMax)
            {
                distance = 0f;
                return false;
            }
            distance = tMin < 0f ? 0f : tMin;
            return true;
        }

        /// <summary>Closest point of the box to a point.</summary>
        public Vector3 ClosestPoint(Vector3 point)
        {
            return Vector3.Max(min, Vector3.Min(max, point));
        }

        /// <summary>Squared distance from a point to the box.</summary>
        public float SqrDistance(Vector3 point)
        {
            return (ClosestPoint(point) - point).sqrMagnitude;
        }

        /// <summary>Equality of center and extents.</summary>
        public static bool operator ==(Bounds lhs, Bounds rhs) { return lhs.center == rhs.center && lhs.extents == rhs.extents; }
        /// <summary>Inequality.</summary>
        public static bool operator !=(Bounds lhs, Bounds rhs) { return !(lhs == rhs); }
        /// <summary>Exact equality.</summary>
        public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
        /// <summary>Exact equality.</summary>
        public bool Equals(Bounds other) { return m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents); }
        /// <summary>Hash code.</summary>
        public override int GetHashCode() { return m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2); }
        /// <summary>"Center: .., Extents: ..".</summary>
        public override string ToString() { return "Center: " + m_Center + ", Extents: " + m_Extents; }
    }
}
