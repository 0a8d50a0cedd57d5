/*
 * Builds a road object from a Segment. Each chunk becomes a numbered model child under parent,
 * placed where the previous chunk's last waypoint ends, and its interpolated waypoints are
 * collected together with that placement. For a SegmentSequence, start and end markers are made
 * under root from the first and last waypoint and wired into a Ground on root, which GroundManager
 * later aligns roads by. Last, each obstacle and decoration scheme becomes an inactive child of
 * root, registered on an Obstacles component.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadModelConfig
{
    public static void CreateChunkFromSegmentGenerator(Segment segment, Transform root, Transform parent)
    {
        // Position and rotation start at the origin; each later chunk starts where the previous
        // chunk's last waypoint points.
        segment.Init(0);
        List<TrackWaypoint> waypoints = new List<TrackWaypoint>();
        int chunkCount = 0;
        TrackChunk previousChunk = null;

        Vector3 position = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        while (segment.HasNextChunk())
        {
            TrackChunk chunk = segment.GetNextChunk();
            // A null chunk or one with fewer than two waypoints logs an error and stops, leaving
            // the models built so far and no Ground on root.
            if (chunk == null)
            {
                HowinLog.Error( "Segment generator returned a null chunk!!");
                return;
            }

            if (chunk.waypoints.Length < 2)
            {
                HowinLog.Error("Chunk waypoints length < 2");
                return;
            }

            // Interpolation density comes from the material for the chunk's track type.
            chunk.Init(TrackMaterialFactory.Instance.GetMaterial(chunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);
            chunk.segment = segment;

            if (previousChunk != null)
            {
                // The previous chunk's last waypoint is given the running placement; its position
                // and forward then become the next chunk's origin and facing, with world up kept.
                TrackWaypoint wp = previousChunk.LastWaypoint();
                wp.Transform(position, rotation);
                position = wp.position;
                rotation = Quaternion.LookRotation(wp.forward, Vector3.up);
            }

            Transform mo = CreateModelObject(parent, ++chunkCount, position, rotation);

            TrackChunkBehavior tc = mo.gameObject.AddComponent<TrackChunkBehavior>();
            tc.Init(chunk, TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.TRACK_GENERATOR_RANDOM_TEST), null, mo.gameObject);

            // The first chunk adds its opening waypoint and every chunk adds from index 1, so the
            // waypoint shared at each joint appears once.
            if (chunkCount == 1)
            {
                waypoints.Add(chunk.interpolatedWaypoints[0]);
            }

            for (int i = 1; i < chunk.interpolatedWaypoints.Length; i++)
            {
                // Each waypoint keeps its chunk's placement so GetWaypointPosition can carry it
                // from chunk space into parent space.
                chunk.interpolatedWaypoints[i].ModelPosition = position;
                chunk.interpolatedWaypoints[i].ModelRotation = rotation;
                waypoints.Add(chunk.interpolatedWaypoints[i]);
            }

            if(chunk.trackType == TrackMaterialType.Underworld)
            {
                tc.AddGroundWave(CameraFollow.Instance.cam[0]);
            }
            
            previousChunk = chunk;
        }
       
        //CREATE WAYPOINTS
        Transform wpsParent = new GameObject("WayPoints").transform;
        wpsParent.parent = parent;

        wpsParent.localPosition = Vector3.zero;
        wpsParent.localRotation = Quaternion.identity;
        wpsParent.localScale = Vector3.one;

        //创建起点终点 
        GameObject start = null;
        GameObject end = null;

        // Markers are only created for a SegmentSequence; the Ground below takes them as its start
        // and end.
        if (segment is SegmentSequence)
        {
            start = new GameObject("start");
            start.transform.parent = root;
            // The markers sit under root, not parent, so waypoint placements are taken through
            // parent's full transform.
            start.transform.position = parent.TransformPoint(GetWaypointPosition(waypoints[0]));
            start.transform.rotation = parent.rotation * GetWaypointRotation(waypoints[0]);

            end = new GameObject("end");
            end.transform.parent = root;
            end.transform.position = parent.TransformPoint(GetWaypointPosition(waypoints[waypoints.Count - 1]));
            end.transform.rotation = parent.rotation * GetWaypointRotation(waypoints[waypoints.Count - 1]);
        }

        //为了让FieldManage中第一个Ground取得
        Ground g = root.gameObject.AddComponent<Ground>();

        g.start = start.transform;
        g.end = end.transform;

        CreateObstacles(segment, root);
    }

    static Transform CreateModelObject(Transform parent, int id, Vector3 position, Quaternion rotation)
    {
        Transform go = new GameObject("model" + id).transform;
        go.parent = parent;

        go.localPosition = position;
        go.localRotation = rotation;
        go.localScale = Vector3.one;

        return go;
    }

    static Vector3 GetWaypointPosition(TrackWaypoint waypoint)
    {
        // Maps a chunk-local point into parent space, e.g. model position (0,0,10), a 90° turn
        // about y and local point (0,0,5) give (5,0,10).
        return waypoint.ModelRotation * waypoint.position + waypoint.ModelPosition;
    }

    static Quaternion GetWaypointRotation(TrackWaypoint waypoint)
    {
        return waypoint.ModelRotation * waypoint.rotation;
    }

    //创建障碍物与装饰物
    static void CreateObstacles(Segment segment, Transform root)
    {
        //添加怪物节点 
        //获取怪物节点的生成方案数 创建方案对象
        ObstacleGroupData[] groupDatas = segment.GetObstacles();
        // Groups are stored in data order and named from 1, matching GroundManager's
        // obstacle[obstacleID - 1] lookup.
        List<GameObject> obstacleGroup = new List<GameObject>();
        if (groupDatas != null)
        {
            for (int i = 0; i < groupDatas.Length; i++)
            {
                GameObject group = new GameObject("障碍方案" + (i + 1));
                group.transform.parent = root;
                group.transform.localPosition = Vector3.zero;
                group.transform.localRotation = Quaternion.identity;
                group.transform.localScale = Vector3.one;

                group.AddComponent<ObstacleGroup>().CreateObstacleGroup(groupDatas[i], true);
                // Groups start inactive, and Obstacles later activates them from the IDs it is
                // given.
                group.SetActive(false);
                obstacleGroup.Add(group);
            }
        }

        //添加地图装饰
        BuildGroupData[] buildDatas = segment.GetBuilds();
        List<GameObject> buildGroup = new List<GameObject>();
        if (buildDatas != null)
        {
            for (int i = 0; i < buildDatas.Length; i++)
            {
                GameObject group = new GameObject("装饰方案" + (i + 1));
                group.transform.parent = root;
                group.transform.localPosition = Vector3.zero;
                group.transform.localRotation = Quaternion.identity;
                group.transform.localScale = Vector3.one;

                group.AddComponent<BuildGroup>().CreateBuildGroup(buildDatas[i]);
                group.SetActive(false);
                buildGroup.Add(group);
            }
        }

        //添加障碍物管理 
        if (obstacleGroup.Count + buildGroup.Count > 0)
        {
            Obstacles o = root.gameObject.GetComponent<Obstacles>();
            if (o == null)
            {
                o = root.gameObject.AddComponent<Obstacles>();
            }
            o.obstacle = obstacleGroup.ToArray();
            o.build = buildGroup.ToArray();
        }
    }
}
