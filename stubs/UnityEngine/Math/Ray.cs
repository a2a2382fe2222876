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

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }

        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;

        public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
    }
}
