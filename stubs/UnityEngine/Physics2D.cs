// Stand-in for the engine's 2D physics, as far as the scripts use it: colliders are rectangles (size times
// the object's scale, centred on its position) and Physics2D.Raycast finds the collider under a point.
// MouseEvents sends the engine's OnMouseEnter / OnMouseExit as the pointer comes over and leaves colliders.
using System.Collections.Generic;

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
    }

    public static class Physics2D
    {
        /// <summary>The topmost enabled collider of the loaded scenes' active objects that contains origin:
        /// the one whose object's SpriteRenderer has the highest sortingOrder (0 without one), the last
        /// created among equals. Only this point test (the zero direction the scripts pass) is modelled;
        /// the direction is not followed.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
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

    /// <summary>The engine's mouse messages to 2D colliders, sent each frame before Update: OnMouseEnter
    /// to the scripts of each enabled collider the pointer has come over since the last frame, OnMouseExit
    /// to those of each one it has left (or that was switched off under it).</summary>
    internal static class MouseEvents
    {
        static HashSet<Collider2D> over = new HashSet<Collider2D>();

        internal static void Send()
        {
            HashSet<Collider2D> now = new HashSet<Collider2D>();
            Camera cam = Camera.main;
            if (cam != null)
            {
                Vector2 point = cam.ScreenToWorldPoint(Input.mousePosition);
                foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                    if (c.enabled && c.OverlapPoint(point)) now.Add(c);
            }
            foreach (Collider2D c in over)
                if (!now.Contains(c)) SendTo(c, "OnMouseExit");
            foreach (Collider2D c in now)
                if (!over.Contains(c)) SendTo(c, "OnMouseEnter");
            over = now;
        }

        static void SendTo(Collider2D c, string message)
        {
            if (c.destroyed) return;
            foreach (MonoBehaviour b in c.GetComponents<MonoBehaviour>())
                if (b.isActiveAndEnabled) Engine.Send(b, message);
        }

        internal static void Reset() { over.Clear(); }
    }
}
