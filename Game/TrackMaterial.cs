/// <summary>
/// Settings of one track look.
/// </summary>
public class TrackMaterial
{
	/// <summary>
	/// Interpolated waypoints laid between two authored waypoints of a chunk.
	/// </summary>
	public int WAYPOINT_INTERPOLATION_RESOLUTION = 10;
}
