/*
 * Record for a train-mode trigger: its local transform, a collider center and size, and a start
 * and end position. Serialize passes every field under a key equal to its name, in declaration
 * order.
 */
using Howin;
using UnityEngine;

public class TrainModeTriggerData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation;
    /// <summary>
    /// localScale has no initializer, so it stays zero until data is loaded.
    /// </summary>
    [DataSerializable]
    public Vector3 localScale;

    /// <summary>
    /// The explicit zero is the same as the Vector3 default, so colliderCenter starts at the origin
    /// like the other vectors.
    /// </summary>
    [DataSerializable]
    public Vector3 colliderCenter = new Vector3(0, 0, 0);
    [DataSerializable]
    public Vector3 colliderSize;
    [DataSerializable]
    public Vector3 startPos;
    [DataSerializable]
    public Vector3 endPos;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);

        dataSerializer.Serialize("colliderCenter", ref colliderCenter);
        dataSerializer.Serialize("colliderSize", ref colliderSize);
        dataSerializer.Serialize("startPos", ref startPos);
        dataSerializer.Serialize("endPos", ref endPos);
    }
}
