using UnityEngine;

/// <summary>
/// An obstacle of an obstacle plan in the level data (ObstacleGroupData.obstacleInfoList): which pooled
/// obstacle it is, the enemy field and wave it comes with and where it stands; its other settings are
/// the obstacle's own.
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

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("obstacleID", ref obstacleID);
        dataSerializer.Serialize("fieldID", ref fieldID);
        dataSerializer.Serialize("enemyContainerID", ref enemyContainerID);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
    }
}
