using System;
using UnityEngine;

/// <summary>
/// Where a model sits under its parent in a view (UIModelHelper's anchors): local position, local
/// Euler angles and uniform scale.
/// </summary>
[Serializable]
public class PosInfo
{
    public Vector3 pos;
    public Vector3 rotate;
    public float size = 1;
}
