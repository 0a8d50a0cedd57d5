using UnityEngine;

/// <summary>
/// Lays a road's surface points: across each waypoint, its left and right edge at half the road's width.
/// </summary>
public class TrackPointGenerator
{
    public Vector3[] GetPoints(TrackWaypoint waypoint, float width)
    {
        Vector3 side = waypoint.rotation * Vector3.right * (width / 2f);
        return new Vector3[] { waypoint.position - side, waypoint.position + side };
    }
}
