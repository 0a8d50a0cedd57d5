using System;

/// <summary>
/// 轨道移动数据
/// </summary>
[Serializable]
public class TrackIndexAndOffset
{
    /// <summary>
    /// 当前点索引
    /// </summary>
    public int curIndex;

    /// <summary>
    /// 和索引跨越的距离
    /// </summary>
    public float deltaDistance;

    /// <summary>
    /// Copies the values into this instance, so the source can keep changing independently.
    /// </summary>
    public void Clone(TrackIndexAndOffset data)
    {
        curIndex = data.curIndex;
        deltaDistance = data.deltaDistance;
    }
}
