/// <summary>
/// A road a level may use (MapRandom.GetAllMapID): how many copies of it the AssetManager builds
/// before the run.
/// </summary>
public class LoadMapInfo
{
    public int num;
}
