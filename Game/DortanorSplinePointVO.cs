using System;
using UnityEngine;

/// <summary>
/// 样条线上的点：an anchor the curve passes through, or a control point that bends it.
/// </summary>
[Serializable]
public class DortanorSplinePointVO
{
    public Vector3 pos;
    public bool isControl;
}
