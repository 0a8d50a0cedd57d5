/// <summary>
/// One entry of a level's run of roads (MapRandom): the road Road_&lt;sceneID&gt;_&lt;mapID&gt;, the obstacle
/// and decoration plans it shows (1-based, 0 for none), its background colour and fog, and its kind.
/// </summary>
public class MapConfig
{
    public int sceneID;
    public int mapID;
    public int obstacleID;
    public int decorationID;
    public int colorID;
    public int fogID;
    public MapType type;
}
