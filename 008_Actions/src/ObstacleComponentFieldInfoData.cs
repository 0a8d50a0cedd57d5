/// <summary>
/// An obstacle of an obstacle plan in the level data (ObstacleGroupData.obstacleInfoList): which
/// pooled obstacle it is.
/// </summary>
public class ObstacleComponentFieldInfoData : IDataSerializable
{
    [DataSerializable]
    public int obstacleID;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("obstacleID", ref obstacleID);
    }
}
