/// <summary>
/// The kind of a MapRandom entry: a road, or a train marker (火车专用, also called MT_expand): its mapID
/// is the number of entries after it that form the train run, and its obstacleID an extra obstacle
/// plan of the road before it.
/// </summary>
public enum MapType
{
    MT_normal,
    火车专用,
    MT_expand = 火车专用,
}
