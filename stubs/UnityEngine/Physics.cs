// Stand-in for the Unity engine's physics: boxes sized by scale, bodies that slide to rest,
// trigger and collision messages, and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only two of Unity's four force modes, Force, Acceleration, Impulse and VelocityChange, exist
    /// in this stub.
    /// </summary>
    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        public Vector3 centerOfMass;
        internal Vector3 force;

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.VelocityChange) velocity += f;
            else force += f;
        }
    }

    /// <summary>A box around its transform's position, as large as its lossyScale.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal Vector3 min => transform.position - transform.lossyScale / 2;
        internal Vector3 max => transform.position + transform.lossyScale / 2;
        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal bool Overlaps(Collider o) =>
            min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;

        internal bool Holds(Vector3 p) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
    }

    public struct ContactPoint { public Collider otherCollider; }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>How fast a moving body slows down, in units per second per second.</summary>
        public const float friction = 10f;
        internal static readonly HashSet<(Collider body, Collider other)> overlaps = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.live).ToList();

        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!rb.isKinematic)
                {
                    // No gravity is added here, unlike Unity, which pulls each non-kinematic body
                    // that uses gravity down by Physics.gravity.
                    rb.velocity += rb.force / rb.mass * dt;
                    rb.transform.position += rb.velocity * dt;
                    float speed = rb.velocity.magnitude, slower = speed - friction * dt;
                    rb.velocity = slower > 0 ? rb.velocity * (slower / speed) : Vector3.zero;
                }
                rb.force = Vector3.zero;
                Collider body = rb.GetComponent<Collider>();
                if (body == null || !body.live) continue;
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == rb.gameObject) continue;
                    bool now = body.Overlaps(other), was = overlaps.Contains((body, other));
                    if (now == was) continue;
                    if (now) overlaps.Add((body, other)); else overlaps.Remove((body, other));
                    string trigger = now ? "OnTriggerEnter" : "OnTriggerExit";
                    if (body.isTrigger || other.isTrigger)
                    {
                        Engine.Send(rb.gameObject, trigger, other);
                        Engine.Send(other.gameObject, trigger, body);
                    }
                    else if (now)
                    {
                        // This stub only sends OnCollisionEnter and leaves the bodies overlapping,
                        // unlike Unity, which pushes colliding bodies apart and also sends
                        // OnCollisionStay and OnCollisionExit.
                        Vector3 relative = rb.velocity - (other.GetComponent<Rigidbody>()?.velocity ?? Vector3.zero);
                        Collision With(Collider c) => new Collision { contacts = new[] { new ContactPoint { otherCollider = c } }, relativeVelocity = relative };
                        Engine.Send(rb.gameObject, "OnCollisionEnter", With(other));
                        Engine.Send(other.gameObject, "OnCollisionEnter", With(body));
                    }
                }
            }
            overlaps.RemoveWhere(p => !p.body.live || !p.other.live);
        }

        /// <summary>The nearest collider on a layer in the mask along the ray, skipping any box that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            hitInfo = default;
            Vector3 d = direction / direction.magnitude;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Holds(origin)) continue;
                float near = 0, far = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                float[] lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    if (Math.Abs(dir[k]) < 1e-9f)
                    {
                        if (o[k] < lo[k] || o[k] > hi[k]) far = -1;
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / dir[k], t2 = (hi[k] - o[k]) / dir[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= maxDistance && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { distance = near, point = origin + d * near, transform = c.transform };
                }
            }
            return best < float.PositiveInfinity;
        }
    }
}
