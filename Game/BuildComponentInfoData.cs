using UnityEngine;

/// <summary>
/// A decoration's BuildComponent settings in the level data: its move, rotate and animation kinds
/// (stored as ints), target, speed, acceleration, activation distance and clip.
/// </summary>
public class BuildComponentInfoData : IDataSerializable
{
    [DataSerializable]
    public int moveType;

    [DataSerializable]
    public int rotateType;

    [DataSerializable]
    public int animType;

    [DataSerializable]
    public Vector3 target;

    [DataSerializable]
    public float speed;

    [DataSerializable]
    public float acceration;

    [DataSerializable]
    public float activeDis;

    [DataSerializable]
    public ObstacleAnimClipData animClip;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("moveType", ref moveType);
        dataSerializer.Serialize("rotateType", ref rotateType);
        dataSerializer.Serialize("animType", ref animType);
        dataSerializer.Serialize("target", ref target);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("acceration", ref acceration);
        dataSerializer.Serialize("activeDis", ref activeDis);
        dataSerializer.Serialize("animClip", ref animClip, DefaultDataSerializableFactory<ObstacleAnimClipData>.Instance);
    }
}
