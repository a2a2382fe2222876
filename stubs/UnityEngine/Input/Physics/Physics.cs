// A plain stand-in for part of Unity's engine (Physics queries, RaycastHit, QueryTriggerInteraction), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Whether a query hits trigger colliders.</summary>
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
    }

    /// <summary>What a ray hit.</summary>
    public struct RaycastHit
    {
        private Collider m_Collider;
        private Vector3 m_Point;
        private Vector3 m_Normal;
        private float m_Distance;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Normal = normal;
            m_Distance = distance;
        }

        public Collider collider => m_Collider;

        public Vector3 point
        {
            get => m_Point;
            set => m_Point = value;
        }

        public Vector3 normal
        {
            get => m_Normal;
            set => m_Normal = value;
        }

        public float distance
        {
            get => m_Distance;
            set => m_Distance = value;
        }

        public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;

        public Transform transform => m_Collider != null ? m_Collider.BodyTransform : null;
    }

    /// <summary>Raycasts against the box, sphere and capsule colliders of active objects (mesh colliders as their bounds box), and global physics settings.</summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;

        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

        static Physics()
        {
            Host.Resetting += () =>
            {
                s_Gravity = new Vector3(0f, -9.81f, 0f);
                queriesHitTriggers = true;
            };
        }

        public static Vector3 gravity
        {
            get => s_Gravity;
            set => s_Gravity = value;
        }

        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction);
            if (hits.Count == 0)
            {
                hitInfo = new RaycastHit();
                return false;
            }
            hitInfo = hits[0];
            return true;
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        }

        /// <summary>Whether a collider should be seen by a query with this mask and trigger rule.</summary>
        internal static bool Accepts(Collider collider, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            if (!collider.IsLive)
            {
                return false;
            }
            if ((layerMask & (1 << collider.gameObject.layer)) == 0)
            {
                return false;
            }
            if (collider.isTrigger)
            {
                if (queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                {
                    return false;
                }
                if (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Every hit along the ray within maxDistance, nearest first.</summary>
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f)
            {
                return hits;
            }
            Vector3 unit = direction.normalized;
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                Collider collider = colliders[i];
                if (!Accepts(collider, layerMask, queryTriggerInteraction))
                {
                    continue;
                }
                float distance;
                Vector3 normal;
                if (PhysicsShape.Of(collider).Raycast(origin, unit, out distance, out normal) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit(collider, origin + unit * distance, normal, distance));
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }
    }
}
