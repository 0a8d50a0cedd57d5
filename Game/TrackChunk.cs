using UnityEngine;

/// <summary>
/// One piece of track: authored waypoints in its own space, joined by straight lines. InitPosition
/// places it (after the previous chunk, or at an origin) and Init lays the interpolated waypoints there.
/// </summary>
public class TrackChunk : IDataSerializable
{
	[DataSerializable]
	public TrackMaterialType trackType;

	/// <summary>
	/// The chunk's control points; the track starts at the first.
	/// </summary>
	[DataSerializable]
	public Vector3[] waypoints;

	/// <summary>
	/// How far from its centre line a point still counts as on the track.
	/// </summary>
	[DataSerializable]
	public float width = 10;

	public TrackWaypoint[] interpolatedWaypoints;

	public Segment segment;

	public DebugInfo debugInfo;

	Vector3 origin;

	Quaternion heading = Quaternion.identity;

	public struct DebugInfo
	{
		public int chunkNumber;
		public bool flipped;
		public int itemSetNumber;
	}

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("trackType", ref trackType);
		dataSerializer.Serialize("width", ref width);
		dataSerializer.Serialize("waypoints", ref waypoints);
	}

	/// <summary>
	/// A new unplaced chunk with the same look and its own copy of the waypoints.
	/// </summary>
	public TrackChunk CloneConfiguration()
	{
		TrackChunk copy = new TrackChunk();
		copy.trackType = trackType;
		copy.width = width;
		copy.waypoints = waypoints == null ? null : (Vector3[])waypoints.Clone();
		return copy;
	}

	/// <summary>
	/// Mirrors the waypoints left to right.
	/// </summary>
	public void Flip()
	{
		for (int i = 0; waypoints != null && i < waypoints.Length; i++)
			waypoints[i].x = -waypoints[i].x;
	}

	/// <summary>
	/// A straight chunk of the given length along z, looking like lookFrom when one is given.
	/// </summary>
	public static TrackChunk GetStraightChunk(float length, TrackChunk lookFrom)
	{
		TrackChunk chunk = lookFrom == null ? new TrackChunk() : lookFrom.CloneConfiguration();
		chunk.waypoints = new Vector3[] { Vector3.zero, new Vector3(0, 0, length) };
		return chunk;
	}

	public bool CanBeInitialized()
	{
		return waypoints != null && waypoints.Length >= 2;
	}

	/// <summary>
	/// Starts the chunk at the previous chunk's last waypoint, facing its heading (the previous chunk
	/// must be initialized), or at origin and rotation when there is none.
	/// </summary>
	public void InitPosition(TrackChunk previous, Vector3 origin, Quaternion rotation)
	{
		if (previous == null)
		{
			this.origin = origin;
			heading = rotation;
			return;
		}
		TrackWaypoint last = previous.LastWaypoint();
		this.origin = last.position;
		heading = Quaternion.LookRotation(last.forward, Vector3.up);
	}

	/// <summary>
	/// Lays resolution steps along each straight between two waypoints, in the placed position.
	/// </summary>
	public void Init(int resolution)
	{
		int steps = Mathf.Max(1, resolution);
		interpolatedWaypoints = new TrackWaypoint[(waypoints.Length - 1) * steps + 1];
		for (int i = 0; i < interpolatedWaypoints.Length; i++)
		{
			int leg = Mathf.Min(i / steps, waypoints.Length - 2);
			Vector3 from = waypoints[leg], to = waypoints[leg + 1];
			interpolatedWaypoints[i] = new TrackWaypoint(Vector3.Lerp(from, to, (i - leg * steps) / (float)steps), (to - from).normalized);
			interpolatedWaypoints[i].Transform(origin, heading);
		}
	}

	/// <summary>
	/// True when the point lies within width of the nearest interpolated waypoint, which hitInfo gives.
	/// </summary>
	public bool IsPointInside(Vector3 point, out TrackChunkHitInfo hitInfo)
	{
		hitInfo = new TrackChunkHitInfo();
		float nearest = float.MaxValue;
		foreach (TrackWaypoint waypoint in interpolatedWaypoints)
		{
			float distance = (point - waypoint.position).sqrMagnitude;
			if (distance < nearest)
			{
				nearest = distance;
				hitInfo.waypoint = waypoint;
			}
		}
		return nearest <= width * width;
	}

	/// <summary>
	/// True when bounds meets the box around the interpolated waypoints, widened by width.
	/// </summary>
	public bool IntersectsBounds(Bounds bounds)
	{
		Bounds own = new Bounds(interpolatedWaypoints[0].position, Vector3.zero);
		foreach (TrackWaypoint waypoint in interpolatedWaypoints)
			own.Encapsulate(waypoint.position);
		own.Expand(2 * width);
		return own.Intersects(bounds);
	}

	public TrackWaypoint LastWaypoint()
	{
		return interpolatedWaypoints[interpolatedWaypoints.Length - 1];
	}
}
