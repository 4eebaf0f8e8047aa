namespace Pelrano
{
    using UnityEngine;

    /// <summary>
    /// Per-axis helpers; each method takes whole Vector3 bounds rather than scalar limits.
    /// </summary>
    public static class MathVector3
    {
        public static Vector3 Clamp(Vector3 value, Vector3 min, Vector3 max)
        {
            return default;
        }

        /// <summary>
        /// The ratio is a Vector3, so each axis carries its own interpolation factor.
        /// </summary>
        public static Vector3 LerpUnclamped(Vector3 min, Vector3 max, Vector3 ratio)
        {
            return default;
        }

        public static Vector3 InverseLerp(Vector3 min, Vector3 max, Vector3 current)
        {
            return default;
        }

        /// <summary>
        /// Unlike InverseLerp, this reduces the three vectors to one float result.
        /// </summary>
        public static float InverseLerpFloat(Vector3 min, Vector3 max, Vector3 current)
        {
            return default;
        }
    }
}
