// A plain stand-in for part of Unity's engine (Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider), written for this project.
namespace UnityEngine
{
    /// <summary>
    /// Base of the colliders: a shape on an object that raycasts and rigidbodies hit. Disabled
    /// colliders and colliders on inactive objects take no part.
    /// </summary>
    public class Collider : Component
    {
        private bool m_Enabled = true;

        /// <summary>Whether the collider takes part in raycasts and contacts.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>A trigger reports overlaps (OnTriggerEnter) instead of colliding.</summary>
        public bool isTrigger;

        /// <summary>The rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                    t = t.parent;
                }
                return null;
            }
        }

        /// <summary>The world-space box around the collider.</summary>
        public Bounds bounds
        {
            get { return PhysicsShape.Of(this).WorldBounds(); }
        }

        /// <summary>Whether the collider is enabled and on an active object in a scene.</summary>
        internal bool IsLive
        {
            get { return this != null && m_Enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>The point of the collider nearest to the given world point.</summary>
        public Vector3 ClosestPoint(Vector3 position)
        {
            return PhysicsShape.Of(this).ClosestPoint(position);
        }

        /// <summary>Casts a ray against this collider only (triggers included).</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float distance;
            Vector3 normal;
            if (!PhysicsShape.Of(this).Raycast(ray.origin, ray.direction.normalized, out distance, out normal) || distance > maxDistance)
            {
                return false;
            }
            hitInfo = new RaycastHit(this, ray.origin + ray.direction.normalized * distance, normal, distance);
            return true;
        }
    }

    /// <summary>A box collider: a box of the given size around the center, in local space.</summary>
    public class BoxCollider : Collider
    {
        /// <summary>Center of the box in local space.</summary>
        public Vector3 center = Vector3.zero;

        /// <summary>Size of the box in local space.</summary>
        public Vector3 size = Vector3.one;
    }

    /// <summary>A sphere collider.</summary>
    public class SphereCollider : Collider
    {
        /// <summary>Center of the sphere in local space.</summary>
        public Vector3 center = Vector3.zero;

        /// <summary>Radius in local space (scaled by the largest axis of the object's scale).</summary>
        public float radius = 0.5f;
    }

    /// <summary>A capsule collider: a cylinder with half spheres at its ends.</summary>
    public class CapsuleCollider : Collider
    {
        /// <summary>Center of the capsule in local space.</summary>
        public Vector3 center = Vector3.zero;

        /// <summary>Radius of the capsule.</summary>
        public float radius = 0.5f;

        /// <summary>Total height, end caps included.</summary>
        public float height = 2f;

        /// <summary>The axis of the capsule: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction = 1;
    }

    /// <summary>
    /// A mesh collider; here it is the box of its mesh's bounds (a unit box without a mesh).
    /// </summary>
    public class MeshCollider : Collider
    {
        /// <summary>The mesh whose bounds give the shape.</summary>
        public Mesh sharedMesh;

        /// <summary>Whether the mesh is convex; data only.</summary>
        public bool convex;
    }
}
