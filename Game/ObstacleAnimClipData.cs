/// <summary>
/// A clip in the level data: its name, speed and WrapMode (stored as an int).
/// </summary>
public class ObstacleAnimClipData : IDataSerializable
{
    [DataSerializable]
    public string name;

    [DataSerializable]
    public float speed;

    [DataSerializable]
    public int wrapMode;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("name", ref name);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("wrapMode", ref wrapMode);
    }
}
