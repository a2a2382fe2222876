// A plain stand-in for part of Unity's engine (the rigidbody simulation), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The physics step, run on the host's fixed step.</summary>
    internal static class PhysicsWorld
    {
        /// <summary>Distance within which resting shapes still count as touching.</summary>
        private const float ContactSkin = 0.01f;

        /// <summary>Friction between solid colliders.</summary>
        private const float Friction = 0.4f;

        private static bool s_Hooked;

        private static Dictionary<long, Pair> s_Previous = new Dictionary<long, Pair>();

        /// <summary>Two colliders touching, and how.</summary>
        private class Pair
        {
            public Collider A;
            public Collider B;
            public bool Trigger;
            public Vector3 Normal;
            public Vector3 Point;
            public float Depth;
            public Vector3 VelocityA;
            public Vector3 VelocityB;
        }

        /// <summary>Subscribes the step to the host's fixed step (once).</summary>
        internal static void Hook()
        {
            if (s_Hooked)
            {
                return;
            }
            s_Hooked = true;
            Host.FixedStep += Step;
            Host.Resetting += () => s_Previous = new Dictionary<long, Pair>();
        }

        private static long Key(Collider a, Collider b) => ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();

        private static Vector3 VelocityOf(Collider collider)
        {
            Rigidbody body = collider.attachedRigidbody;
            return body != null ? body.velocity : Vector3.zero;
        }

        /// <summary>One physics step.</summary>
        private static void Step()
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            if (bodies.Length == 0 && s_Previous.Count == 0)
            {
                return;
            }
            List<Collider> colliders = new List<Collider>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider.IsLive)
                {
                    colliders.Add(collider);
                }
            }
            Dictionary<long, Pair> current = new Dictionary<long, Pair>();
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody body in bodies)
            {
                if (body.IsDynamic)
                {
                    Move(body, colliders, dt, current);
                }
            }
            FindTouching(colliders, current);
            SendMessages(current);
            s_Previous = current;
        }

        /// <summary>Moves one body through its step, resolving what it runs into.</summary>
        private static void Move(Rigidbody body, List<Collider> colliders, float dt, Dictionary<long, Pair> touching)
        {
            if (body.useGravity)
            {
                body.velocity += Physics.gravity * dt;
            }
            if (body.drag > 0f)
            {
                body.velocity *= 1f / (1f + body.drag * dt);
            }
            if (body.angularDrag > 0f)
            {
                body.angularVelocity *= 1f / (1f + body.angularDrag * dt);
            }
            List<Collider> own = new List<Collider>();
            float thinnest = float.PositiveInfinity;
            foreach (Collider collider in colliders)
            {
                if (!collider.isTrigger && collider.attachedRigidbody == body)
                {
                    own.Add(collider);
                    thinnest = Mathf.Min(thinnest, PhysicsShape.Of(collider).MinExtent);
                }
            }
            Vector3 displacement = body.velocity * dt;
            int steps = 1;
            if (own.Count > 0 && thinnest > 1e-4f)
            {
                steps = Mathf.Clamp(Mathf.CeilToInt(displacement.magnitude / (thinnest * 0.5f)), 1, 32);
            }
            for (int s = 0; s < steps; s++)
            {
                if (body == null || !body.IsDynamic)
                {
                    return;
                }
                body.transform.position += body.velocity * (dt / steps);
                foreach (Collider mine in own)
                {
                    if (mine == null || !mine.IsLive)
                    {
                        continue;
                    }
                    foreach (Collider other in colliders)
                    {
                        // Candidates are filtered only by liveness, trigger flag and owning body;
                        // unlike Unity, layers, the layer collision matrix and
                        // Physics.IgnoreCollision are never consulted.
                        if (other == null || !other.IsLive || other.isTrigger || other.attachedRigidbody == body)
                        {
                            continue;
                        }
                        Resolve(body, mine, other, touching);
                    }
                }
            }
            Vector3 spin = body.angularVelocity;
            if (spin.sqrMagnitude > 1e-12f)
            {
                // Spin comes only from the body's own angular velocity; contacts and friction
                // never change it, whereas in Unity an off-centre contact makes a body rotate.
                body.transform.rotation = Quaternion.AngleAxis(spin.magnitude * dt * Mathf.Rad2Deg, spin.normalized) * body.transform.rotation;
            }
        }

        /// <summary>Pushes a moving body out of another solid collider and stops its approach.</summary>
        private static void Resolve(Rigidbody body, Collider mine, Collider other, Dictionary<long, Pair> touching)
        {
            Vector3 normal;
            float depth;
            Vector3 point;
            if (!PhysicsShape.Overlap(PhysicsShape.Of(mine), PhysicsShape.Of(other), 0f, out normal, out depth, out point) || depth <= 0f)
            {
                return;
            }
            Rigidbody otherBody = other.attachedRigidbody;
            bool otherMoves = otherBody != null && otherBody.IsDynamic;
            float inverseMine = 1f / Mathf.Max(body.mass, 1e-4f);
            float inverseOther = otherMoves ? 1f / Mathf.Max(otherBody.mass, 1e-4f) : 0f;
            float inverseSum = inverseMine + inverseOther;
            Vector3 velocityMine = body.velocity;
            Vector3 velocityOther = otherBody != null ? otherBody.velocity : Vector3.zero;

            body.transform.position -= normal * (depth * inverseMine / inverseSum);
            if (otherMoves)
            {
                otherBody.transform.position += normal * (depth * inverseOther / inverseSum);
            }

            Vector3 relative = velocityMine - velocityOther;
            float approach = Vector3.Dot(relative, normal);
            if (approach > 0f)
            {
                // The approach speed along the normal is removed entirely, so contacts never
                // bounce; Unity instead takes a bounciness value from the colliders' physic
                // materials.
                float impulse = approach / inverseSum;
                body.velocity -= normal * (impulse * inverseMine);
                if (otherMoves)
                {
                    otherBody.velocity += normal * (impulse * inverseOther);
                }
                Vector3 tangent = relative - normal * approach;
                float slide = tangent.magnitude;
                if (slide > 1e-6f)
                {
                    // Every pair uses the one fixed Friction constant, whereas Unity combines
                    // friction values from the two colliders' physic materials.
                    float change = Mathf.Min(slide, Friction * approach);
                    Vector3 direction = tangent / slide;
                    body.velocity -= direction * (change * inverseMine / inverseSum);
                    if (otherMoves)
                    {
                        otherBody.velocity += direction * (change * inverseOther / inverseSum);
                    }
                }
            }

            long key = KeyOf(mine, other);
            if (!touching.ContainsKey(key))
            {
                Pair pair = NewPair(mine, other);
                pair.Normal = pair.A == mine ? normal : -normal;
                pair.Point = point;
                pair.Depth = depth;
                pair.VelocityA = pair.A == mine ? velocityMine : velocityOther;
                pair.VelocityB = pair.A == mine ? velocityOther : velocityMine;
                touching[key] = pair;
            }
        }

        private static long KeyOf(Collider a, Collider b) => a.GetInstanceID() < b.GetInstanceID() ? Key(a, b) : Key(b, a);

        private static Pair NewPair(Collider a, Collider b)
        {
            Pair pair = new Pair();
            if (a.GetInstanceID() < b.GetInstanceID())
            {
                pair.A = a;
                pair.B = b;
            }
            else
            {
                pair.A = b;
                pair.B = a;
            }
            return pair;
        }

        /// <summary>Adds every other touching pair that can report (at least one body involved).</summary>
        private static void FindTouching(List<Collider> colliders, Dictionary<long, Pair> touching)
        {
            int count = colliders.Count;
            PhysicsShape[] shapes = new PhysicsShape[count];
            Rigidbody[] owners = new Rigidbody[count];
            Bounds[] boxes = new Bounds[count];
            for (int i = 0; i < count; i++)
            {
                if (colliders[i] == null || !colliders[i].IsLive)
                {
                    continue;
                }
                shapes[i] = PhysicsShape.Of(colliders[i]);
                owners[i] = colliders[i].attachedRigidbody;
                boxes[i] = shapes[i].WorldBounds();
                boxes[i].Expand(ContactSkin * 2f);
            }
            for (int i = 0; i < count; i++)
            {
                Collider a = colliders[i];
                if (a == null || !a.IsLive)
                {
                    continue;
                }
                for (int j = i + 1; j < count; j++)
                {
                    Collider b = colliders[j];
                    if (b == null || !b.IsLive)
                    {
                        continue;
                    }
                    Rigidbody bodyA = owners[i];
                    Rigidbody bodyB = owners[j];
                    // As with the solid checks in Move, layers and ignored collider pairs play no
                    // part here, unlike in Unity.
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB)
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !(bodyA != null && bodyA.IsDynamic) && !(bodyB != null && bodyB.IsDynamic))
                    {
                        continue;
                    }
                    long key = KeyOf(a, b);
                    if (touching.ContainsKey(key) || !boxes[i].Intersects(boxes[j]))
                    {
                        continue;
                    }
                    Vector3 normal;
                    float depth;
                    Vector3 point;
                    if (!PhysicsShape.Overlap(shapes[i], shapes[j], trigger ? 0f : ContactSkin, out normal, out depth, out point))
                    {
                        continue;
                    }
                    if (trigger && depth <= 0f)
                    {
                        continue;
                    }
                    Pair pair = NewPair(a, b);
                    pair.Trigger = trigger;
                    pair.Normal = pair.A == a ? normal : -normal;
                    pair.Point = point;
                    pair.Depth = depth;
                    pair.VelocityA = VelocityOf(pair.A);
                    pair.VelocityB = VelocityOf(pair.B);
                    touching[key] = pair;
                }
            }
        }

        /// <summary>Enter for new pairs, Stay for kept ones, Exit for pairs that came apart.</summary>
        private static void SendMessages(Dictionary<long, Pair> current)
        {
            foreach (KeyValuePair<long, Pair> entry in current)
            {
                Pair pair = entry.Value;
                Pair before;
                bool had = s_Previous.TryGetValue(entry.Key, out before);
                if (had)
                {
                    pair.Trigger = before.Trigger;
                }
                Send(pair, had ? "Stay" : "Enter");
            }
            foreach (KeyValuePair<long, Pair> entry in s_Previous)
            {
                if (!current.ContainsKey(entry.Key))
                {
                    Pair pair = entry.Value;
                    if (pair.A != null && pair.B != null && pair.A.IsLive && pair.B.IsLive)
                    {
                        Send(pair, "Exit");
                    }
                }
            }
        }

        private static void Send(Pair pair, string stage)
        {
            if (pair.A == null || pair.B == null)
            {
                return;
            }
            if (pair.Trigger)
            {
                string message = "OnTrigger" + stage;
                Deliver(pair.A, message, pair.B);
                if (pair.A != null && pair.B != null)
                {
                    Deliver(pair.B, message, pair.A);
                }
            }
            else
            {
                string message = "OnCollision" + stage;
                Deliver(pair.A, message, MakeCollision(pair, true));
                if (pair.A != null && pair.B != null)
                {
                    Deliver(pair.B, message, MakeCollision(pair, false));
                }
            }
        }

        private static Collision MakeCollision(Pair pair, bool forA)
        {
            Collision collision = new Collision();
            collision.m_Collider = forA ? pair.B : pair.A;
            collision.m_RelativeVelocity = forA ? pair.VelocityB - pair.VelocityA : pair.VelocityA - pair.VelocityB;
            ContactPoint contact = new ContactPoint();
            contact.m_Point = pair.Point;
            contact.m_Normal = forA ? -pair.Normal : pair.Normal;
            contact.m_ThisCollider = forA ? pair.A : pair.B;
            contact.m_OtherCollider = forA ? pair.B : pair.A;
            contact.m_Separation = -pair.Depth;
            // Each collision carries a single contact point, whereas Unity can report several
            // contacts for one collision.
            collision.m_Contacts = new[] { contact };
            return collision;
        }

        /// <summary>Sends a contact message to every script on the collider's object, and on its body's object when that is another one.</summary>
        private static void Deliver(Collider receiver, string message, object argument)
        {
            GameObject first = receiver.gameObject;
            Rigidbody body = receiver.attachedRigidbody;
            GameObject second = body != null ? body.gameObject : null;
            DeliverTo(first, message, argument);
            if (second != null && second != first)
            {
                DeliverTo(second, message, argument);
            }
        }

        private static void DeliverTo(GameObject target, string message, object argument)
        {
            if (target == null)
            {
                return;
            }
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                if (script != null)
                {
                    Engine.SendMessage(script, message, argument, true);
                }
            }
        }
    }
}
