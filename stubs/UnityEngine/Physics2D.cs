// Stand-in for Unity's Physics2D: line casts against the enabled box colliders.
using System;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// The collider met first going from start to end; one that holds start counts.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            BoxCollider2D nearest = null;
            float nearestEnter = float.MaxValue;
            foreach (BoxCollider2D box in Engine.Colliders())
            {
                // Only boxes are tested, axis-aligned about the transform position, ignoring the
                // offset, rotation and scale that Unity applies.
                Vector2 centre = box.transform.position;
                float enter = 0f, exit = 1f;
                if (Slab(start.x, end.x - start.x, centre.x, box.size.x / 2, ref enter, ref exit)
                    && Slab(start.y, end.y - start.y, centre.y, box.size.y / 2, ref enter, ref exit)
                    && enter < nearestEnter)
                {
                    nearest = box;
                    nearestEnter = enter;
                }
            }
            return new RaycastHit2D(nearest);
        }

        private static bool Slab(float start, float delta, float centre, float half, ref float enter, ref float exit)
        {
            if (delta == 0f)
            {
                return Math.Abs(start - centre) <= half;
            }
            float t1 = (centre - half - start) / delta;
            float t2 = (centre + half - start) / delta;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
