// Stand-in for the engine's physics (Rigidbody, BoxCollider, Physics) and navigation (UnityEngine.AI),
// kept plain: gravity, forces and impulses on a fixed step, axis-aligned boxes scaled by their
// object, bodies pushed out of what they run into, contact and trigger messages, raycasts against
// boxes, and a navigation that walks straight over the tops of static boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        internal Vector3 force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) {
                velocity += force / mass;
            } else {
                this.force += force;
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays aligned with the world axes whatever the object's rotation, unlike Unity's
        /// BoxCollider, which turns with its transform.
        /// </summary>
        internal (Vector3 min, Vector3 max) Bounds {
            get {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(s, center);
                Vector3 h = Vector3.Scale(s, size) / 2;
                return (c - h, c + h);
            }
        }
    }

    public class Collision
    {
        public Transform transform;
    }

    public struct RaycastHit
    {
        internal Collider collider;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider c in Engine.Active<BoxCollider>()) {
                // A box the ray starts inside is hit at distance 0, unlike Unity, which does not
                // report colliders that contain the ray's origin.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Cast(ray, c.Bounds, out float t) && t <= maxDistance && t < best) {
                    best = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider is not null;
        }

        /// <summary>Where a ray enters a box; a ray that starts inside hits at once.</summary>
        static bool Cast(Ray ray, (Vector3 min, Vector3 max) box, out float t)
        {
            float near = 0, far = float.MaxValue;
            t = 0;
            for (int i = 0; i < 3; i++) {
                float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(box.min, i), hi = Axis(box.max, i);
                if (Math.Abs(d) < 1e-8f) {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            t = near;
            return true;
        }

        /// <summary>The shortest move that takes box a out of box b, if they overlap.</summary>
        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, bool flat, out Vector3 push)
        {
            push = Vector3.zero;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++) {
                float into = Math.Min(Axis(a.max, i) - Axis(b.min, i), Axis(b.max, i) - Axis(a.min, i));
                if (into <= 0) return false;
                if ((flat && i == 1) || into >= least) continue;
                least = into;
                float sign = Axis(a.min, i) + Axis(a.max, i) < Axis(b.min, i) + Axis(b.max, i) ? -1 : 1;
                push = new Vector3(i == 0 ? sign * into : 0, i == 1 ? sign * into : 0, i == 2 ? sign * into : 0);
            }
            return true;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
                // Messages go only to enabled behaviours on active objects, unlike Unity, which
                // also sends collision and trigger messages to disabled MonoBehaviours.
                if (b.enabled && go.activeInHierarchy) Engine.Send(b, message, arg);
            }
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.Active<Rigidbody>().ToList()) {
                // Gravity applies to every active body here, unlike Unity, where useGravity or
                // isKinematic can turn it off.
                rb.velocity += (gravity + rb.force / rb.mass) * dt;
                rb.force = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
            }
            List<BoxCollider> colliders = Engine.Active<BoxCollider>().ToList();
            List<Rigidbody> bodies = colliders.Select(c => c.GetComponent<Rigidbody>()).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++) {
                BoxCollider a = colliders[i];
                Rigidbody body = bodies[i];
                if (body is null) continue;
                for (int j = 0; j < colliders.Count; j++) {
                    BoxCollider b = colliders[j];
                    Rigidbody other = bodies[j];
                    if (i == j || (other is not null && j < i) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Overlap(a.Bounds, b.Bounds, other is not null && !trigger, out Vector3 push)) continue;
                    touching.Add((a, b));
                    bool enter = !contacts.Contains((a, b));
                    if (trigger) {
                        if (enter) {
                            SendAll(b.gameObject, "OnTriggerEnter", a);
                            SendAll(a.gameObject, "OnTriggerEnter", b);
                        }
                        continue;
                    }
                    if (other is null) {
                        a.transform.position += push;
                        Vector3 n = push.normalized;
                        float into = Vector3.Dot(body.velocity, n);
                        if (into < 0) body.velocity -= n * into;
                    } else {
                        a.transform.position += push / 2;
                        b.transform.position -= push / 2;
                    }
                    if (enter) {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision { transform = b.transform });
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision { transform = a.transform });
                    }
                }
            }
            contacts = touching;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        /// <summary>The nearest point within maxDistance on the top of a static, solid box.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (BoxCollider c in Engine.Active<BoxCollider>()) {
                // areaMask is ignored and any static, non-trigger box top counts, unlike Unity,
                // which only samples areas in the mask.
                if (c.isTrigger || c.GetComponent<Rigidbody>() is not null) continue;
                var (min, max) = c.Bounds;
                var p = new Vector3(Math.Clamp(sourcePosition.x, min.x, max.x), max.y, Math.Clamp(sourcePosition.z, min.z, max.z));
                float d = (p - sourcePosition).magnitude;
                if (d <= maxDistance && d < best) {
                    best = d;
                    hit.position = p;
                }
            }
            return best <= maxDistance;
        }

        /// <summary>The straight path from start to end.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // areaMask and anything in the way are ignored and true is always returned, unlike
            // Unity, which can fail or route the path around obstacles.
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }
}
