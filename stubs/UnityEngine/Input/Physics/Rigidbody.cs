// A plain stand-in for part of Unity's engine (Rigidbody, Collision, ContactPoint, ForceMode), written for this project.
namespace UnityEngine
{
    /// <summary>How AddForce treats its vector.</summary>
    public enum ForceMode
    {
        /// <summary>A force over the fixed step, using the mass.</summary>
        Force = 0,
        /// <summary>A sudden push, using the mass.</summary>
        Impulse = 1,
        /// <summary>A sudden change of velocity, ignoring the mass.</summary>
        VelocityChange = 2,
        /// <summary>An acceleration over the fixed step, ignoring the mass.</summary>
        Acceleration = 5
    }

    /// <summary>
    /// A body the physics step moves: each fixed step a non-kinematic body gets gravity (if it
    /// uses it), moves by its velocity and is pushed out of the colliders it runs into; contacts
    /// call OnCollisionEnter/Stay/Exit and OnTriggerEnter/Stay/Exit on both objects.
    /// </summary>
    public class Rigidbody : Component
    {
        static Rigidbody()
        {
            PhysicsWorld.Hook();
        }

        /// <summary>Linear velocity in world units per second.</summary>
        public Vector3 velocity;

        /// <summary>Angular velocity in radians per second (world axes).</summary>
        public Vector3 angularVelocity;

        /// <summary>Whether Physics.gravity accelerates the body.</summary>
        public bool useGravity = true;

        /// <summary>A kinematic body is moved only by its transform; it pushes but is not pushed.</summary>
        public bool isKinematic;

        /// <summary>Mass, for contacts between two moving bodies.</summary>
        public float mass = 1f;

        /// <summary>Linear damping per second.</summary>
        public float drag;

        /// <summary>Angular damping per second.</summary>
        public float angularDrag = 0.05f;

        /// <summary>The velocity (Unity 6's name for velocity).</summary>
        public Vector3 linearVelocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        /// <summary>The body's world position (its transform's).</summary>
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>The body's world rotation (its transform's).</summary>
        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>Adds a force (applied to the velocity at once, scaled as the mode says).</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force / m * Time.fixedDeltaTime;
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.fixedDeltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += force / m;
                    break;
                default:
                    velocity += force;
                    break;
            }
        }

        /// <summary>Moves the body to a position.</summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>Turns the body to a rotation.</summary>
        public void MoveRotation(Quaternion rotation)
        {
            transform.rotation = rotation;
        }

        /// <summary>Whether the body moves on its own (not kinematic, on an active object).</summary>
        internal bool IsDynamic
        {
            get { return this != null && !isKinematic && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>One point where two colliders touch.</summary>
    public struct ContactPoint
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal Collider m_ThisCollider;
        internal Collider m_OtherCollider;
        internal float m_Separation;

        /// <summary>The contact point in world space.</summary>
        public Vector3 point
        {
            get { return m_Point; }
        }

        /// <summary>The contact normal, pointing from the other collider toward this one.</summary>
        public Vector3 normal
        {
            get { return m_Normal; }
        }

        /// <summary>The receiver's collider.</summary>
        public Collider thisCollider
        {
            get { return m_ThisCollider; }
        }

        /// <summary>The other collider.</summary>
        public Collider otherCollider
        {
            get { return m_OtherCollider; }
        }

        /// <summary>Distance between the shapes (negative when they overlap).</summary>
        public float separation
        {
            get { return m_Separation; }
        }
    }

    /// <summary>
    /// A collision as one of the two objects sees it: the other collider, its object and body.
    /// </summary>
    public class Collision
    {
        internal Collider m_Collider;
        internal Vector3 m_RelativeVelocity;
        internal ContactPoint[] m_Contacts;

        /// <summary>The collider hit.</summary>
        public Collider collider
        {
            get { return m_Collider; }
        }

        /// <summary>The object of the collider hit.</summary>
        public GameObject gameObject
        {
            get { return m_Collider != null ? m_Collider.gameObject : null; }
        }

        /// <summary>The rigidbody of the collider hit, if any.</summary>
        public Rigidbody rigidbody
        {
            get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
        }

        /// <summary>The transform of the body hit, or else of the collider hit.</summary>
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

        /// <summary>The velocity of the other object relative to this one when they met.</summary>
        public Vector3 relativeVelocity
        {
            get { return m_RelativeVelocity; }
        }

        /// <summary>The contact points.</summary>
        public ContactPoint[] contacts
        {
            get { return m_Contacts ?? new ContactPoint[0]; }
        }

        /// <summary>Number of contact points.</summary>
        public int contactCount
        {
            get { return contacts.Length; }
        }

        /// <summary>One contact point.</summary>
        public ContactPoint GetContact(int index)
        {
            return contacts[index];
        }
    }
}
