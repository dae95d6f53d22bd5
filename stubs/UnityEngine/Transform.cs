// Stand-in for the engine's Transform and RectTransform: the parent/child tree and positions.
// A world position is the parent's world position plus the local one (parent rotation and scale
// are ignored); anchoredPosition is the local x, y.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            Vector3 world = position;
            GameObject oldRoot = root.gameObject;
            SetParentInternal(p);
            if (p == null) gameObject.sceneRecord = oldRoot.sceneRecord;
            Engine.Reroot(gameObject, oldRoot.sceneRecord);
            if (worldPositionStays) position = world;
            Engine.RefreshActive(gameObject);
        }

        // Moves this node in the tree only; scene roots and messages are the caller's business.
        internal void SetParentInternal(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        // Rotation is ignored, so both spaces move the same way.
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) { localPosition = localPosition + translation; }

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
