// Plain stand-in for Unity's 2D physics (UnityEngine): velocities move objects, solid boxes stop
// them, box overlaps send OnTriggerEnter2D / OnCollisionEnter2D, rays hit boxes on the asked
// layers. Not Unity itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of size, centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            // The box uses only its size and its object's position, ignoring the object's scale
            // and rotation, which Unity's BoxCollider2D follows.
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignored.Add(pair);
            }
            else
            {
                ignored.Remove(pair);
            }
        }

        static IEnumerable<BoxCollider2D> Colliders() => Engine.Live().OfType<BoxCollider2D>().Where(c => c.enabled);

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        /// <summary>The nearest collider on layerMask that the ray crosses.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            var d = direction.normalized;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector2 p = c.transform.position;
                float enter = 0, exit = distance;
                if (Slab(origin.x, d.x, p.x - c.size.x / 2, p.x + c.size.x / 2, ref enter, ref exit)
                    && Slab(origin.y, d.y, p.y - c.size.y / 2, p.y + c.size.y / 2, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { point = origin + d * enter, collider = c };
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction, b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }

        /// <summary>Two boxes of other objects, on layers that collide, that overlap.</summary>
        static bool Touch(BoxCollider2D a, BoxCollider2D b)
        {
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            return !ignored.Contains((Math.Min(la, lb), Math.Max(la, lb))) && Root(a.transform) != Root(b.transform) && a.Overlaps(b);
        }

        /// <summary>
        /// One physics step: moves the bodies, a solid one back where it would overlap another solid
        /// box, then reports the overlaps that began.
        /// </summary>
        internal static void Step()
        {
            var solids = Colliders().Where(c => !c.isTrigger).ToArray();
            foreach (var body in Engine.Live().OfType<Rigidbody2D>())
            {
                var from = body.transform.position;
                // Bodies move by velocity alone here, with no gravity, mass or drag; a Unity
                // Rigidbody2D also falls under gravity by default.
                body.transform.position = from + (Vector3)(body.velocity * Time.deltaTime);
                var box = body.GetComponent<BoxCollider2D>();
                if (box && !box.isTrigger && solids.Any(c => Touch(box, c)))
                {
                    // A blocked body goes back to where the step began and keeps its velocity, so
                    // it tries again next step; Unity resolves the contact instead.
                    body.transform.position = from;
                }
            }

            var colliders = Colliders().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Length; i++)
            {
                for (var j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (!Touch(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)) && !contacts.Contains((b, a)))
                    {
                        began.Add((a, b));
                    }
                }
            }
            contacts = now;

            foreach (var (a, b) in began)
            {
                // Events go to any overlapping pair, with or without a Rigidbody2D; Unity sends
                // them only when at least one of the two has one.
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    // Collision2D is empty here; Unity's carries the other collider and the
                    // contact points.
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D());
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D());
                }
            }
        }
    }
}
