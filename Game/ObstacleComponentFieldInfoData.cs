using UnityEngine;

/// <summary>
/// An obstacle of an obstacle plan in the level data (ObstacleGroupData.obstacleInfoList): which pooled
/// obstacle it is, the enemy field and wave it comes with, where it stands and, for a moving obstacle, how it is set
/// going (activeType; for a trigger, its box's place and size), its speed and its end point (PointB); its other settings
/// are the obstacle's own.
/// </summary>
public class ObstacleComponentFieldInfoData : IDataSerializable
{
    [DataSerializable]
    public int obstacleID;

    [DataSerializable]
    public int fieldID;

    [DataSerializable]
    public int enemyContainerID;

    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;

    [DataSerializable]
    public Vector3 localScale = Vector3.one;

    [DataSerializable]
    public ActiveType activeType;

    [DataSerializable]
    public Vector3 triggerPosition;

    [DataSerializable]
    public Vector3 triggerSize;

    [DataSerializable]
    public float moveSpeed;

    [DataSerializable]
    public Vector3 PointB;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("obstacleID", ref obstacleID);
        dataSerializer.Serialize("fieldID", ref fieldID);
        dataSerializer.Serialize("enemyContainerID", ref enemyContainerID);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("activeType", ref activeType);
        dataSerializer.Serialize("triggerPosition", ref triggerPosition);
        dataSerializer.Serialize("triggerSize", ref triggerSize);
        dataSerializer.Serialize("moveSpeed", ref moveSpeed);
        dataSerializer.Serialize("PointB", ref PointB);
    }
}
