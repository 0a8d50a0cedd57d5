using UnityEngine;

/// <summary>
/// A decoration of a decoration plan in the level data: the pooled build it is, its local pose
/// (rotation as Euler angles) and its motion settings.
/// </summary>
public class BuildInfoData : IDataSerializable
{
    [DataSerializable]
    public string buildName;

    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Vector3 localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public BuildComponentInfoData buildCompInfo;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("buildName", ref buildName);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("buildCompInfo", ref buildCompInfo, DefaultDataSerializableFactory<BuildComponentInfoData>.Instance);
    }
}
