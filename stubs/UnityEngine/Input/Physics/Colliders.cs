// A plain stand-in for part of Unity's engine (Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider), written for this project.
namespace UnityEngine
{
    /// <summary>Base of the colliders: a shape on an object that raycasts and rigidbodies hit.</summary>
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public bool isTrigger;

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

        /// <summary>The transform of the rigidbody it belongs to, else its own.</summary>
        internal Transform BodyTransform
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                return body != null ? body.transform : transform;
            }
        }

        public Bounds bounds => PhysicsShape.Of(this).WorldBounds();

        /// <summary>Whether the collider is enabled and on an active object in a scene.</summary>
        internal bool IsLive => this != null && m_Enabled && gameObject.activeInHierarchy;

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
        public Vector3 center = Vector3.zero;

        public Vector3 size = Vector3.one;
    }

    /// <summary>A sphere collider.</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;

        public float radius = 0.5f;
    }

    /// <summary>A capsule collider: a cylinder with half spheres at its ends.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;

        public float radius = 0.5f;

        public float height = 2f;

        public int direction = 1;
    }

    /// <summary>A mesh collider; here it is the box of its mesh's bounds (a unit box without a mesh).</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        public bool convex;
    }
}
