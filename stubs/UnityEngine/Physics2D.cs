// Stand-in for Unity's 2D physics, kept plain: bodies fall and slide along axis-aligned boxes (every
// collider takes part as its bounds; a collider belongs to the nearest body at or above it, as in Unity),
// and contacts send the Enter and Exit messages; a Collision2D's gameObject is the other body's, as in Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        internal Vector2 force;

        public void AddForce(Vector2 f) => force += f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Vector2 Size { get; }

        /// <summary>
        /// The box ignores the transform's rotation; Unity's bounds enclose the rotated shape.
        /// </summary>
        public Bounds bounds => new Bounds { center = (Vector2)transform.position + offset, size = Size };

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                {
                    return rb;
                }
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => new Vector2(size.x * Mathf.Abs(transform.localScale.x), size.y * Mathf.Abs(transform.localScale.y));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// A circle collides as its enclosing square everywhere in this stub; Unity uses the true
        /// circle.
        /// </summary>
        internal override Vector2 Size => new Vector2(2 * radius * Mathf.Abs(transform.localScale.x), 2 * radius * Mathf.Abs(transform.localScale.y));
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
        public Vector3 extents => size / 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.Body() ? collider.Body().gameObject : collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>
    /// Only collider is filled in; Unity's hit also carries point, normal, distance and fraction.
    /// </summary>
    public struct RaycastHit2D
    {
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
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(int layerMask = -1)
        {
            return Engine.components.OfType<Collider2D>().Where(c => c.isActiveAndEnabled && (layerMask & 1 << c.gameObject.layer) != 0).ToList();
        }

        /// <summary>
        /// The query circle is also tested as a square, so a box near its corners counts, which
        /// Unity would not report.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FirstOrDefault(c => Gap(c.bounds, new Bounds { center = point, size = new Vector2(2 * radius, 2 * radius) }) <= 0);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = distance;
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders(layerMask))
            {
                float enter = 0, exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
                    float min = axis == 0 ? c.bounds.min.x : c.bounds.min.y, max = axis == 0 ? c.bounds.max.x : c.bounds.max.y;
                    if (Mathf.Abs(v) < 1e-6f)
                    {
                        exit = o < min || o > max ? -1 : exit;
                        continue;
                    }
                    float t1 = (min - o) / v, t2 = (max - o) / v;
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        // How far apart two boxes are: above 0 a gap, at or below 0 they touch or overlap (by that much).
        static float Gap(Bounds a, Bounds b)
        {
            return System.Math.Max(System.Math.Max(a.min.x - b.max.x, b.min.x - a.max.x), System.Math.Max(a.min.y - b.max.y, b.min.y - a.max.y));
        }

        internal static void Step()
        {
            // Steps by Time.deltaTime; Unity advances physics by the fixed timestep.
            float dt = Time.deltaTime;
            List<Collider2D> all = Colliders();
            foreach (Rigidbody2D rb in Engine.components.OfType<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy).ToList())
            {
                // No friction, drag or bounce applies, so a body keeps its horizontal speed on the
                // ground, where Unity's default friction slows it.
                rb.velocity += gravity * rb.gravityScale * dt + rb.force / rb.mass * dt;
                rb.force = Vector2.zero;
                Move(rb, all, new Vector2(rb.velocity.x * dt, 0));
                Move(rb, all, new Vector2(0, rb.velocity.y * dt));
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Rigidbody2D a = all[i].Body(), b = all[j].Body();
                    if (all[i].gameObject != all[j].gameObject && (a != null || b != null) && a != b && Gap(all[i].bounds, all[j].bounds) <= 0.01f)
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Message(pair, "Enter2D");
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Message(pair, "Exit2D");
            }
            contacts = now;
        }

        static void Move(Rigidbody2D rb, List<Collider2D> all, Vector2 step)
        {
            if (step == Vector2.zero)
            {
                return;
            }
            rb.transform.position += (Vector3)step;
            foreach (Collider2D own in all.Where(c => c.Body() == rb && !c.isTrigger))
            {
                foreach (Collider2D other in all.Where(c => !c.isTrigger && !InHierarchy(c.transform, rb.transform)))
                {
                    Bounds a = own.bounds, b = other.bounds;
                    if (Gap(a, b) < -1e-4f)
                    {
                        rb.transform.position += step.x > 0 ? new Vector3(b.min.x - a.max.x, 0) : step.x < 0 ? new Vector3(b.max.x - a.min.x, 0)
                            : step.y > 0 ? new Vector3(0, b.min.y - a.max.y) : new Vector3(0, b.max.y - a.min.y);
                        rb.velocity = step.x != 0 ? new Vector2(0, rb.velocity.y) : new Vector2(rb.velocity.x, 0);
                    }
                }
            }
        }

        static bool InHierarchy(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        static void Message((Collider2D a, Collider2D b) pair, string kind)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self.gameObject.activeInHierarchy)
                {
                    continue;
                }
                object arg = trigger ? other : new Collision2D { collider = other };
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Send(m, (trigger ? "OnTrigger" : "OnCollision") + kind, arg);
                }
            }
        }
    }
}
