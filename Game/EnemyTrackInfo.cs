/*
 * Holds a position along a path of ground node transforms: a segment index plus the distance
 * travelled into that segment. It also caches that segment's start point, unit direction and
 * length. MovementBehaviour advances it and refreshes the cache; the distance helpers and the
 * subtraction operator measure along the path.
 */
using UnityEngine;

public class EnemyTrackInfo
{
    public TrackIndexAndOffset trackPoint = new TrackIndexAndOffset();
    public Transform[] curGroundNodes;
    public Vector3 start;
    public Vector3 moveDir;
    public float wayPointDis;

    public void Clone(EnemyTrackInfo trackInfo)
    {
        this.trackPoint.curIndex = trackInfo.trackPoint.curIndex;
        this.trackPoint.deltaDistance = trackInfo.trackPoint.deltaDistance;
        // Copies the array reference, so both infos share the same node array.
        this.curGroundNodes = trackInfo.curGroundNodes;
        this.start = trackInfo.start;
        this.moveDir = trackInfo.moveDir;
        this.wayPointDis = trackInfo.wayPointDis;
    }

    public Vector3 GetCurrentPosition()
    {
        return start + moveDir * trackPoint.deltaDistance;
    }

    public float GetLastDistance()
    {
        float dis = 0;
        for (int i = trackPoint.curIndex; i < curGroundNodes.Length - 1; i++)
        {
            dis += Vector3.Distance(curGroundNodes[i].position, curGroundNodes[i + 1].position);
        }
        // Remaining path length to the last node: segments from curIndex onward minus the part
        // already covered.
        return dis - trackPoint.deltaDistance;
    }

    public float GetPreDistance()
    {
        float dis = 0;
        for (int i = 0; i < trackPoint.curIndex; i++)
        {
            dis += Vector3.Distance(curGroundNodes[i].position, curGroundNodes[i + 1].position);
        }
        // Path length already travelled from the first node.
        return dis + trackPoint.deltaDistance;
    }

    public void End()
    {
        // Puts the position at the end of the last segment; needs at least two nodes. The cached
        // start, direction and length are not refreshed here.
        trackPoint.curIndex = curGroundNodes.Length - 2;
        trackPoint.deltaDistance = Vector3.Distance(curGroundNodes[curGroundNodes.Length - 2].position, curGroundNodes[curGroundNodes.Length - 1].position);
    }

    public void Start()
    {
        // Resets to the first node without refreshing the cached segment data.
        trackPoint.curIndex = 0;
        trackPoint.deltaDistance = 0;
    }

    public static float operator -(EnemyTrackInfo t1, EnemyTrackInfo t2)
    {
        // Signed path distance t1 minus t2, read with t1's nodes and each earlier info's cached
        // segment length. Example: segments of length 5, t1 at (0, 2), t2 at (2, 1). The first
        // step gives -(5 - 2 + 1) = -4, and the middle segment adds -5, so the result is -9,
        // matching positions 2 and 11.
        float minus = 0;
        if (t1.trackPoint.curIndex == t2.trackPoint.curIndex)
        {
            minus = t1.trackPoint.deltaDistance - t2.trackPoint.deltaDistance;
        }
        else
        {
            int i;
            if (t1.trackPoint.curIndex < t2.trackPoint.curIndex)
            {
                minus -= t1.wayPointDis - t1.trackPoint.deltaDistance + t2.trackPoint.deltaDistance;
                for (i = t1.trackPoint.curIndex + 1; i < t2.trackPoint.curIndex; i++)
                {
                    minus -= Vector3.Distance(t1.curGroundNodes[i].position, t1.curGroundNodes[i + 1].position);
                }
            }
            else
            {
                minus += t2.wayPointDis - t2.trackPoint.deltaDistance + t1.trackPoint.deltaDistance;
                for (i = t2.trackPoint.curIndex + 1; i < t1.trackPoint.curIndex; i++)
                {
                    minus += Vector3.Distance(t1.curGroundNodes[i].position, t1.curGroundNodes[i + 1].position);
                }
            }
        }
        return minus;
    }
}
