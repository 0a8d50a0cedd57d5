using UnityEngine;

/// <summary>
/// A RoadIndependentCamera in the level data: its local position, ID, trigger type (stored as an
/// int), trigger distance and the camera clip's bone name.
/// </summary>
public class RoadIndependentCameraData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public int ID;

    [DataSerializable]
    public int triggerType;

    [DataSerializable]
    public float triggerDis;

    [DataSerializable]
    public string animBoneName;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("ID", ref ID);
        dataSerializer.Serialize("triggerType", ref triggerType);
        dataSerializer.Serialize("triggerDis", ref triggerDis);
        dataSerializer.Serialize("animBoneName", ref animBoneName);
    }
}
