using UnityEngine;

/// <summary>
/// The NPC to protect in an enemy field, in the level data: its local pose, hp and defend.
/// </summary>
public class ProtectedNpcControlData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public int hp;

    [DataSerializable]
    public int defend;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("hp", ref hp);
        dataSerializer.Serialize("defend", ref defend);
    }
}
