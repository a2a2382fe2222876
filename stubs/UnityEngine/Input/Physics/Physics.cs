// A plain stand-in for part of Unity's engine (Physics queries, RaycastHit, QueryTriggerInteraction), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Whether a query hits trigger colliders.</summary>
    public enum QueryTriggerInteraction
    {
        /// <summary>Follow Physics.queriesHitTriggers.</summary>
        UseGlobal = 0,
        /// <summary>Never hit triggers.</summary>
        Ignore = 1,
        /// <summary>Always hit triggers.</summary>
        Collide = 2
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

        /// <summary>The collider hit.</summary>
        public Collider collider
        {
            get { return m_Collider; }
        }

        /// <summary>World point where the ray hit.</summary>
        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        /// <summary>Surface normal at the hit.</summary>
        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        /// <summary>Distance from the ray's origin.</summary>
        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        /// <summary>The rigidbody of the collider hit, if any.</summary>
        public Rigidbody rigidbody
        {
            get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
        }

        /// <summary>The transform of the rigidbody hit, or else of the collider hit.</summary>
        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                if (body != null)
                {
                    return body.transform;
                }
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
    }

    /// <summary>
    /// Raycasts against the box, sphere and capsule colliders of active objects (mesh colliders as
    /// their bounds box), and global physics settings. The rigidbody simulation runs on the host's
    /// fixed step (see Rigidbody).
    /// </summary>
    public static class Physics
    {
        /// <summary>Layer mask of the Ignore Raycast layer's bit.</summary>
        public const int IgnoreRaycastLayer = 1 << 2;

        /// <summary>Every layer but Ignore Raycast.</summary>
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>Every layer.</summary>
        public const int AllLayers = ~0;

        private static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

        static Physics()
        {
            Host.Resetting += () =>
            {
                s_Gravity = new Vector3(0f, -9.81f, 0f);
                queriesHitTriggers = true;
            };
        }

        /// <summary>Acceleration applied to rigidbodies that use gravity.</summary>
        public static Vector3 gravity
        {
            get { return s_Gravity; }
            set { s_Gravity = value; }
        }

        /// <summary>Whether queries hit triggers by default.</summary>
        public static bool queriesHitTriggers { get; set; } = true;

        /// <summary>Whether a ray from origin along direction hits a collider.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        /// <summary>The nearest collider a ray from origin along direction hits.</summary>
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

        /// <summary>Whether the ray hits a collider.</summary>
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        }

        /// <summary>The nearest collider the ray hits.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        /// <summary>Every collider the ray hits, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        }

        /// <summary>Every collider a ray from origin along direction hits, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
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
