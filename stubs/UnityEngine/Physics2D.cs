// Stand-in for the Unity engine: 2D physics. Bodies fall under gravity and move by their velocity;
// every collider is a trigger. The ball is this game's only body, so overlaps are found between a
// circle and a circle or a box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each fixed step moves active bodies by gravity and their velocity, with no collision
    /// response, and a ray is tested against every active collider on the mask. Of Unity's force
    /// modes this enum keeps only Impulse.
    /// </summary>
    public enum ForceMode2D
    {
        Impulse,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        // An impulse changes the velocity at once.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + force / mass;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        // The distance along a ray from origin in the unit direction to this collider, or null.
        internal abstract float? Cast(Vector2 origin, Vector2 direction);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal Vector2 center { get { return transform.position; } }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override float? Cast(Vector2 origin, Vector2 direction)
        {
            Vector2 toCenter = center - origin;
            float r = worldRadius;
            if (toCenter.magnitude <= r)
                return 0f;
            float along = toCenter.x * direction.x + toCenter.y * direction.y;
            float miss = toCenter.magnitude * toCenter.magnitude - along * along;
            if (along < 0f || miss > r * r)
                return null;
            return along - (float)Math.Sqrt(r * r - miss);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // A point in the box's own turned frame, with the box's world half extents.
        internal Vector2 Local(Vector2 point, out Vector2 half)
        {
            Vector3 s = transform.lossyScale;
            half = new Vector2(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f);
            return new Quaternion { angle = -transform.rotation.angle }.Turn((Vector3)(point - (Vector2)transform.position));
        }

        internal override float? Cast(Vector2 origin, Vector2 direction)
        {
            Vector2 o = Local(origin, out Vector2 half);
            Vector2 d = new Quaternion { angle = -transform.rotation.angle }.Turn(direction);
            float near = 0f, far = float.MaxValue;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, hs = { half.x, half.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i])
                        return null;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        public static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        // The nearest active collider on a layer in the mask that the ray meets, or a hit whose
        // collider is null.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 unit = direction / direction.magnitude;
            RaycastHit2D hit = new RaycastHit2D();
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float? d = c.Cast(origin, unit);
                if (d.HasValue && d.Value <= distance && (hit.collider == null || d.Value < hit.distance))
                    hit = new RaycastHit2D { collider = c, distance = d.Value };
            }
            return hit;
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.isActiveAndEnabled)
                    found.Add(c);
            return found;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
            Collider2D other = circle == a ? b : a;
            // Two boxes never count as overlapping here, so a body with only a box collider
            // triggers nothing against a box; Unity reports box pairs too.
            if (circle == null)
                return false;
            if (other is CircleCollider2D c)
                return (circle.center - c.center).magnitude < circle.worldRadius + c.worldRadius;
            Vector2 p = ((BoxCollider2D)other).Local(circle.center, out Vector2 half);
            Vector2 nearest = new Vector2(Math.Max(-half.x, Math.Min(half.x, p.x)), Math.Max(-half.y, Math.Min(half.y, p.y)));
            return (p - nearest).magnitude < circle.worldRadius;
        }

        // One fixed step: gravity and velocity move the bodies; then each collider of a body that
        // starts to overlap another collider sends OnTriggerEnter2D to both objects.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                rb.velocity = rb.velocity + gravity * (rb.gravityScale * dt);
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
            }
            List<Collider2D> colliders = Colliders();
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D a in colliders)
            {
                if (a.GetComponent<Rigidbody2D>() == null)
                    continue;
                foreach (Collider2D b in colliders)
                {
                    KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    if (b.gameObject == a.gameObject || !Overlap(a, b))
                        continue;
                    now.Add(pair);
                    if (!touching.Contains(pair))
                        entered.Add(pair);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            // Only the start of an overlap is reported; Unity also sends OnTriggerStay2D while a
            // pair stays and OnTriggerExit2D when it parts.
            foreach (KeyValuePair<Collider2D, Collider2D> pair in entered)
            {
                if (pair.Key.isActiveAndEnabled && pair.Value.isActiveAndEnabled)
                {
                    Host.SendToObject(pair.Key.gameObject, "OnTriggerEnter2D", pair.Value);
                    Host.SendToObject(pair.Value.gameObject, "OnTriggerEnter2D", pair.Key);
                }
            }
        }
    }
}
