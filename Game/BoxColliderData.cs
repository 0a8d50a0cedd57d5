using UnityEngine;

/// <summary>
/// A ground collision box of a decoration plan in the level data: its pose and box.
/// </summary>
public class BoxColliderData : IDataSerializable
{
    [DataSerializable]
    public string name;

    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public Vector3 colliderCenter;

    [DataSerializable]
    public Vector3 colliderSize;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("name", ref name);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("colliderCenter", ref colliderCenter);
        dataSerializer.Serialize("colliderSize", ref colliderSize);
    }
}
