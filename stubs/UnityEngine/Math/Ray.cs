// Plain stand-in for part of Unity's engine (Ray), written for this project.
using System;

namespace UnityEngine
{
    /// <summary>A half-line from an origin along a direction, as Unity's Ray.</summary>
    [Serializable]
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        /// <summary>Creates a ray (direction normalized).</summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        /// <summary>Start point.</summary>
        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        /// <summary>Direction (length 1).</summary>
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        /// <summary>Point at distance along the ray.</summary>
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

        /// <summary>"Origin: .., Dir: ..".</summary>
        public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
    }
}
