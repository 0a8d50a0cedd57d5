using System;
using UnityEngine;

/// <summary>
/// One step of a multi-function (多功能) obstacle: when it runs (state), what it does to target (type),
/// with its time (move/turn time, or the lead time of the obstacle's own 显示), the gap before the next
/// step, the end position or Euler angles (Vec) and the clip name (str).
/// </summary>
[Serializable]
public class ObstacleMoreData
{
    public ObstacleMoreState state;
    public ObstacleMoreItemType type;
    public GameObject target;
    public float time;
    public float gapTime;
    public Vector3 Vec;
    public string str;

    /// <summary>
    /// Copies the settings of data; target stays this step's own object.
    /// </summary>
    public void SetData(ObstacleMoreData data)
    {
        state = data.state;
        type = data.type;
        time = data.time;
        gapTime = data.gapTime;
        Vec = data.Vec;
        str = data.str;
    }
}
