// Plain stand-in for the game engine's 2D physics: bodies move by their velocity and drag, boxes
// report their contacts. No gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        float _mass = 1;

        public Vector2 velocity;
        public float drag;
        public float angularDrag;
        public float gravityScale = 1;

        public float mass
        {
            get => _mass;
            set => _mass = Math.Max(value, 0.0001f);
        }

        /// <summary>
        /// Force acts over one step, Impulse at once; both divided by the mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * ((mode == ForceMode2D.Force ? Time.deltaTime : 1) / mass);
        }

        /// <summary>
        /// Sleeping here is only a speed under 0.01, with no sleep state or time threshold as in
        /// Unity.
        /// </summary>
        public bool IsSleeping() => velocity.magnitude < 0.01f;

        internal void Step()
        {
            velocity = velocity * (1 / (1 + Time.deltaTime * drag));
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }

    /// <summary>
    /// A box around its transform.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        public bool enabled = true;

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> Contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The first collider along the ray, triggers included; one that holds the origin is met
        /// at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            foreach (var c in Colliders())
            {
                Bounds b = c.bounds;
                float near = 0, far = float.MaxValue;
                foreach (var (o, d, min, max) in new[] { (origin.x, direction.x, b.min.x, b.max.x), (origin.y, direction.y, b.min.y, b.max.y) })
                {
                    if (d == 0)
                    {
                        if (o < min || o > max) far = -1;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        /// <summary>
        /// Moves the bodies, then sends the trigger messages of overlapping pairs where one is a
        /// trigger, and OnCollisionEnter2D where neither is.
        /// </summary>
        internal static void Step()
        {
            foreach (var body in Host.Live().SelectMany(o => o.Components.OfType<Rigidbody2D>())) body.Step();
            var all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Every overlapping pair of enabled colliders counts, even colliders with no
            // Rigidbody2D or on the same body, which Unity does not report.
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (Overlap(all[i].bounds, all[j].bounds)) now.Add((all[i], all[j]));
                }
            }
            foreach (var (a, b) in now)
            {
                bool known = Contacts.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    Both(a, b, known ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                }
                else if (!known)
                {
                    var relative = Velocity(a) - Velocity(b);
                    Host.SendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D { relativeVelocity = relative });
                    Host.SendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D { relativeVelocity = -relative });
                }
            }
            // Exit is sent only for trigger pairs; unlike Unity, solid pairs never get
            // OnCollisionStay2D or OnCollisionExit2D.
            foreach (var (a, b) in Contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Both(a, b, "OnTriggerExit2D");
            }
            Contacts = now;
        }

        static void Both(Collider2D a, Collider2D b, string message)
        {
            Host.SendTo(a.gameObject, message, b);
            Host.SendTo(b.gameObject, message, a);
        }

        static List<Collider2D> Colliders() => Host.Live().SelectMany(o => o.Components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static Vector2 Velocity(Collider2D c)
        {
            var body = c.GetComponentInParent<Rigidbody2D>();
            return body == null ? Vector2.zero : body.velocity;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }
}
