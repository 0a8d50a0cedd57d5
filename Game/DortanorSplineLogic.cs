using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 样条线：cubic Bézier segments of points i..i+3 stepping by 3 (anchor, control, control,
/// anchor); t runs from 0 to duration, spread evenly over the segments.
/// </summary>
[Serializable]
public class DortanorSplineLogic
{
    public List<DortanorSplinePointVO> pointList = new List<DortanorSplinePointVO>();
    public float duration;

    public Vector3 GetPos(float t)
    {
        float u;
        int i = GetSegment(t, out u);
        if (i < 0)
            return pointList.Count > 0 ? pointList[0].pos : Vector3.zero;
        float v = 1 - u;
        return v * v * v * pointList[i].pos + 3 * v * v * u * pointList[i + 1].pos
            + 3 * v * u * u * pointList[i + 2].pos + u * u * u * pointList[i + 3].pos;
    }

    public Quaternion GetRot(float t)
    {
        float u;
        int i = GetSegment(t, out u);
        if (i < 0)
            return Quaternion.identity;
        float v = 1 - u;
        Vector3 dir = 3 * v * v * (pointList[i + 1].pos - pointList[i].pos)
            + 6 * v * u * (pointList[i + 2].pos - pointList[i + 1].pos)
            + 3 * u * u * (pointList[i + 3].pos - pointList[i + 2].pos);
        if (dir == Vector3.zero)
            return Quaternion.identity;
        return Quaternion.LookRotation(dir);
    }

    /// <summary>
    /// Index of the segment's first point (-1 when there is no whole segment) and the 0..1
    /// position u inside it.
    /// </summary>
    int GetSegment(float t, out float u)
    {
        u = 0;
        int segCount = (pointList.Count - 1) / 3;
        if (segCount < 1)
            return -1;
        float s = duration > 0 ? Mathf.Clamp01(t / duration) * segCount : 0;
        int seg = Mathf.Min((int)s, segCount - 1);
        u = s - seg;
        return seg * 3;
    }
}
