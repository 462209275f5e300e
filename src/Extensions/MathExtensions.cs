using UnityEngine;

namespace Extensions
{
    public static class MathExtensions
    {
        /// <summary>
        /// Maps value linearly from the range from1..to1 onto from2..to2; values outside are not
        /// clamped.
        /// </summary>
        public static float Remap(this float value, float from1, float to1, float from2, float to2)
        {
            return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
        }

        /// <summary>
        /// The horizontal plane of a world vector: (x, z).
        /// </summary>
        public static Vector2 xz(this Vector3 v)
        {
            return new Vector2(v.x, v.z);
        }
    }
}
