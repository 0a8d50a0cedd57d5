/*
 * Walks an EnemyTrackInfo along its ground nodes for enemy movement scripts. It returns the world
 * displacement for each step, crosses node boundaries and refreshes the cached segment data as it
 * goes. It stops at either end of the path. It can also supply a facing direction blended toward
 * the next segment.
 */
using UnityEngine;

/// <summary>
/// 敌人移动行为
/// </summary>
public abstract class MovementBehaviour : MonoBehaviour
{
    public void RefreshGroundNode(EnemyTrackInfo trackInfo)
    {
        // Reloads the cached start, direction and length for segment curIndex; curIndex + 1 must
        // be a valid node.
        trackInfo.start = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position;
        trackInfo.moveDir = (trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position - trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position).normalized;
        trackInfo.wayPointDis = Vector3.Distance(trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position, trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position);
    }

    /// <summary>
    /// 向下一个点进行移动
    /// </summary>
    public Vector3 MoveForward(EnemyTrackInfo trackInfo, float distance)
    {
        Vector3 position = Vector3.zero;
        while (true)
        {
            // Strictly greater, so landing exactly on a node moves onto the next segment at offset
            // 0. Example: length 3, offset 2, step 4: 1 is used here, then 3 more go onto the next
            // segment. If that segment's length is 5, the offset ends at 3.
            if (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance > distance)
            {
                trackInfo.trackPoint.deltaDistance += distance;
                position += trackInfo.moveDir * distance;
                break;
            }
            else
            {
                distance -= trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance;
                position += trackInfo.moveDir * (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance);
                if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
                {
                    trackInfo.trackPoint.curIndex++;
                    RefreshGroundNode(trackInfo);
                    trackInfo.trackPoint.deltaDistance = 0;
                }
                else
                {
                    // On the last segment the position is clamped to its end and the unused
                    // distance is dropped.
                    trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                    break;
                }
            }
        }
        return position;
    }

    /// <summary>
    /// 向上一个点后退
    /// </summary>
    public Vector3 MoveBack(EnemyTrackInfo trackInfo, float distance)
    {
        Vector3 position = Vector3.zero;
        while (true)
        {
            // The returned sum is built from moveDir of each segment crossed, scaled by the
            // distance given back. At the first node the offset clamps to 0 and the rest is
            // dropped.
            if (trackInfo.trackPoint.deltaDistance >= distance)
            {
                trackInfo.trackPoint.deltaDistance -= distance;
                position += trackInfo.moveDir * distance;
                break;
            }
            else
            {
                distance -= trackInfo.trackPoint.deltaDistance;
                position += trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
                if (trackInfo.trackPoint.curIndex > 0)
                {
                    trackInfo.trackPoint.curIndex--;
                    RefreshGroundNode(trackInfo);
                    trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                }
                else
                {
                    trackInfo.trackPoint.deltaDistance = 0;
                    break;
                }
            }
        }
        return position;
    }

    /// <summary>
    /// 检查当前方向
    /// </summary>
    /// <param name="trackInfo"></param>
    /// <returns></returns>
    public Vector3 GetDirectionLerp(EnemyTrackInfo trackInfo)
    {
        Vector3 next = GetNextDirection(trackInfo);
        // Blends from this segment's direction toward the next by the fraction covered. Halfway
        // along, it sits midway between the two directions; on the last segment both are the same.
        return Vector3.Lerp(trackInfo.moveDir, next, trackInfo.trackPoint.deltaDistance / trackInfo.wayPointDis);
    }

    /// <summary>
    /// 获取下一个方向
    /// </summary>
    /// <returns></returns>
    private Vector3 GetNextDirection(EnemyTrackInfo trackInfo)
    {
        if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
        {
            return (trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 2].position - trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position).normalized;
        }
        else
        {
            return trackInfo.moveDir;
        }
    }
}
