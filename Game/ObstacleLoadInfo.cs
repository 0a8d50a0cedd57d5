/*
 * A serializable record that pairs a level id with obstacleInfo and buildInfo strings.
 */
using System;

[Serializable]
public class ObstacleLoadInfo
{
    public int levelId;
    public string obstacleInfo;
    public string buildInfo;
}
