/*
 * Per-axis Vector3 versions of Unity's scalar clamp and interpolation helpers, plus a projection
 * that reduces a point to one clamped fraction along a segment.
 */
namespace Pelrano
{
    using UnityEngine;

    public static class MathVector3
    {
        public static Vector3 Clamp(Vector3 value, Vector3 min, Vector3 max)
        {
            // Each axis clamps independently, e.g. (5,-1,2) within (0,0,0) and (3,3,3) gives
            // (3,0,2).
            return new Vector3(Mathf.Clamp(value.x, min.x, max.x), Mathf.Clamp(value.y, min.y, max.y),
                Mathf.Clamp(value.z, min.z, max.z));
        }

        public static Vector3 LerpUnclamped(Vector3 min, Vector3 max, Vector3 ratio)
        {
            // Ratios outside 0 to 1 extrapolate per axis, e.g. min 0, max 10, ratio 1.5 gives 15.
            return new Vector3(Mathf.LerpUnclamped(min.x, max.x, ratio.x), Mathf.LerpUnclamped(min.y, max.y, ratio.y),
                Mathf.LerpUnclamped(min.z, max.z, ratio.z));
        }

        public static Vector3 InverseLerp(Vector3 min, Vector3 max, Vector3 current)
        {
            // Each axis result is clamped to 0..1.
            return new Vector3(Mathf.InverseLerp(min.x, max.x, current.x), Mathf.InverseLerp(min.y, max.y, current.y),
                Mathf.InverseLerp(min.z, max.z, current.z));
        }

        public static float InverseLerpFloat(Vector3 min, Vector3 max, Vector3 current)
        {
            // current projected on the line from min to max, 0 at min and 1 at max.
            Vector3 line = max - min;
            // Off-line offset is ignored, e.g. min origin, max (10,0,0), current (5,3,0) gives
            // 0.5.
            return Mathf.Clamp01(Vector3.Dot(current - min, line) / Vector3.Dot(line, line));
        }
    }
}
