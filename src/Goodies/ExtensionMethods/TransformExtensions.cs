using UnityEngine;

namespace Goodies.ExtensionMethods
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Sets the world y, and keeps x and z.
        /// </summary>
        public static void SetY(this Transform transform, float y)
        {
            var position = transform.position;
            position.y = y;
            transform.position = position;
        }
    }
}
