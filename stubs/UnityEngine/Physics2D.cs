// Stand-in for the engine's 2D physics, as far as the scripts use it: colliders are rectangles (size times
// the object's scale, centred on its position) and Physics2D.Raycast finds the collider under a point.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>The rectangle's size in the object's own units.</summary>
        public Vector2 size = Vector2.one;

        /// <summary>The rectangle in world space: the object's position and size times its scale
        /// (its own localScale and its parents').</summary>
        public Bounds bounds
        {
            get
            {
                float sx = size.x, sy = size.y;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    sx *= t.localScale.x;
                    sy *= t.localScale.y;
                }
                return new Bounds(transform.position, new Vector3(Mathf.Abs(sx), Mathf.Abs(sy), 0f));
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            Vector3 lo = b.min, hi = b.max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y;
        }
    }

    public class PolygonCollider2D : Collider2D { }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        /// <summary>True when something was hit.</summary>
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>The topmost enabled collider of the loaded scenes' active objects that contains origin:
        /// the one whose object's SpriteRenderer has the highest sortingOrder (0 without one), the last
        /// created among equals. Only this point test (the zero direction the scripts pass) is modelled;
        /// direction and distance are not followed.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            RaycastHit2D hit = new RaycastHit2D { point = origin };
            int best = int.MinValue;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !c.OverlapPoint(origin))
                    continue;
                SpriteRenderer sr = c.GetComponent<SpriteRenderer>();
                int order = sr != null ? sr.sortingOrder : 0;
                if (order >= best)
                {
                    best = order;
                    hit.collider = c;
                }
            }
            return hit;
        }
    }
}
