using UnityEngine;

/// <summary>
/// Helpers for spline paths.
/// </summary>
public static class SplineUtil
{
    /// <summary>
    /// The length of the polyline through points, back to the first one when close.
    /// </summary>
    public static float PathLength(Vector3[] points, bool close)
    {
        float length = 0;
        for (int i = 1; i < points.Length; i++)
            length += Vector3.Distance(points[i - 1], points[i]);
        if (close && points.Length > 1)
            length += Vector3.Distance(points[points.Length - 1], points[0]);
        return length;
    }
}
