using UnityEngine;

/// <summary>
/// A point on the track's centre line with its heading. ModelPosition/ModelRotation place the chunk
/// model it belongs to.
/// </summary>
public struct TrackWaypoint
{
	public Vector3 position;

	public Quaternion rotation;

	public Vector3 forward;

	public Vector3 ModelPosition;

	public Quaternion ModelRotation;

	public TrackWaypoint(Vector3 position, Vector3 forward)
	{
		this.position = position;
		this.forward = forward;
		rotation = Quaternion.LookRotation(forward, Vector3.up);
		ModelPosition = Vector3.zero;
		ModelRotation = Quaternion.identity;
	}

	/// <summary>
	/// Moves the waypoint into the space of a placement (rotation, then offset).
	/// </summary>
	public void Transform(Vector3 position, Quaternion rotation)
	{
		this.position = rotation * this.position + position;
		this.rotation = rotation * this.rotation;
		forward = rotation * forward;
	}
}
