using UnityEngine;

namespace Howin.Unity
{
    /// <summary>
    /// Object helpers as extension methods.
    /// </summary>
    public static class UnityExtensions
    {
        /// <summary>
        /// Puts the object and everything under it on the layer.
        /// </summary>
        public static void SetLayer(this GameObject gameObject, int layer)
        {
            HowinMonoUtil.SetLayer(gameObject, layer);
        }

        /// <summary>
        /// Destroys every child of the transform.
        /// </summary>
        public static void DeleteAllChild(this Transform transform)
        {
            foreach (Transform child in transform)
                Object.Destroy(child.gameObject);
        }
    }
}
