// A plain stand-in for part of Unity's engine (Rigidbody, Collision, ContactPoint), written for this project.
namespace UnityEngine
{
    /// <summary>A body the physics step moves.</summary>
    public class Rigidbody : Component
    {
        static Rigidbody() => PhysicsWorld.Hook();

        public Vector3 velocity;

        public Vector3 angularVelocity;

        public bool useGravity = true;

        public bool isKinematic;

        public float mass = 1f;

        public float drag;

        public float angularDrag = 0.05f;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>Whether the body moves on its own (not kinematic, on an active object).</summary>
        internal bool IsDynamic => this != null && !isKinematic && gameObject.activeInHierarchy;
    }

    /// <summary>One point where two colliders touch.</summary>
    public struct ContactPoint
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal Collider m_ThisCollider;
        internal Collider m_OtherCollider;
        internal float m_Separation;
    }

    /// <summary>A collision as one of the two objects sees it: the other collider, its object and body.</summary>
    public class Collision
    {
        internal Collider m_Collider;
        internal Vector3 m_RelativeVelocity;
        internal ContactPoint[] m_Contacts;

        public GameObject gameObject => m_Collider != null ? m_Collider.gameObject : null;

        public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;

        public Transform transform => m_Collider != null ? m_Collider.BodyTransform : null;
    }
}
