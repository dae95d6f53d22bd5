// Stand-in for the match-three engine's Transform helpers.
using UnityEngine;

namespace Yurowm.GameCore
{
    public static class TransformExtensions
    {
        public static void DestroyChilds(this Transform transform)
        {
            for (int i = 0; i < transform.childCount; i++)
                Object.Destroy(transform.GetChild(i).gameObject);
        }

        /// <summary>Puts the transform at its parent's origin with scale one (rotation is not modelled).</summary>
        public static void Reset(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
        }
    }
}
