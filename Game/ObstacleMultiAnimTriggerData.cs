using System;

/// <summary>
/// When an obstacle's chain of clips starts: once the player is within activeTime seconds of it at his
/// current speed.
/// </summary>
[Serializable]
public class ObstacleMultiAnimTriggerData
{
    public float activeTime;

    public void SetData(ObstacleMultiAnimTriggerData data)
    {
        activeTime = data.activeTime;
    }
}
