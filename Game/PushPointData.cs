/*
 * Placement record for a push point: a local transform, a push type, two distances and a speak id.
 * Serialize passes each field under a key that matches the field's name.
 */
using UnityEngine;

public class PushPointData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation;
    [DataSerializable]
    public int pushType;
    [DataSerializable]
    public float createDisatnce;
    /// <summary>
    /// startDistance has an explicit default of 0; the other numeric fields start at their type's
    /// default.
    /// </summary>
    [DataSerializable]
    public float startDistance = 0;
    [DataSerializable]
    public int speakId;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("pushType", ref pushType);
        dataSerializer.Serialize("createDisatnce", ref createDisatnce);
        dataSerializer.Serialize("startDistance", ref startDistance);
        dataSerializer.Serialize("speakId", ref speakId);
    }
}
