using UnityEngine;

namespace Assets.Scripts.Utils
{
    public static class Curve
    {
        /// <summary>
        /// A Catmull-Rom curve through the points: it starts at the first point, ends at the last,
        /// and has about smoothness points for each input point.
        /// </summary>
        public static Vector3[] MakeSmooth(Vector3[] points, float smoothness)
        {
            int steps = System.Math.Max(1, (int)smoothness);
            if (points.Length < 2)
            {
                return (Vector3[])points.Clone();
            }

            var smoothed = new Vector3[(points.Length - 1) * steps + 1];
            for (int i = 0; i < points.Length - 1; i++)
            {
                var p0 = points[System.Math.Max(i - 1, 0)];
                var p1 = points[i];
                var p2 = points[i + 1];
                var p3 = points[System.Math.Min(i + 2, points.Length - 1)];

                for (int s = 0; s < steps; s++)
                {
                    float t = (float)s / steps;
                    smoothed[i * steps + s] = 0.5f * (2f * p1 + (p2 - p0) * t
                        + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
                        + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
                }
            }
            smoothed[smoothed.Length - 1] = points[points.Length - 1];

            return smoothed;
        }
    }
}
