// Stand-in for the Unity engine, not Unity itself: box colliders, rays and a kinematic body.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    // A box the size of its object's scale, centred on its position.
    public class Collider2D : Component
    {
        public bool isTrigger;

        internal Vector2 min => (Vector2)transform.position - half;
        internal Vector2 max => (Vector2)transform.position + half;
        private Vector2 half => new Vector2(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)) * 0.5f;

        internal bool Overlaps(Collider2D other)
        {
            return min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;
        }
    }

    /// <summary>
    /// Has no velocity or gravity and never moves by itself, unlike a dynamic Unity body, which
    /// falls under gravity by default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;

        /// <summary>
        /// Moves the transform at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }
    }

    public static class Physics2D
    {
        // The nearest collider of layerMask's layers on the segment; one holding the origin is hit at once.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = default;
            float nearest = float.MaxValue;
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Host.Active().SelectMany(go => go.components.OfType<Collider2D>()))
            {
                float enter = 0;
                float exit = distance;
                if ((layerMask & (1 << c.gameObject.layer)) != 0
                    && Slab(origin.x, dir.x, c.min.x, c.max.x, ref enter, ref exit)
                    && Slab(origin.y, dir.y, c.min.y, c.max.y, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        private static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (MathF.Abs(dir) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir;
            float t2 = (max - origin) / dir;
            enter = MathF.Max(enter, MathF.Min(t1, t2));
            exit = MathF.Min(exit, MathF.Max(t1, t2));
            return enter <= exit;
        }
    }
}
