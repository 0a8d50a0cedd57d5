/// <summary>
/// What TrackChunk.IsPointInside found: the chunk's waypoint nearest to the point.
/// </summary>
public class TrackChunkHitInfo
{
	public TrackWaypoint waypoint;
}
