/*
 * Walks the road sequence a MapRandom produces, works out how many of each decoration, enemy,
 * obstacle and trap must sit in a pool, and writes those counts to an XML file named after the
 * MapRandom. Calculate resets the state and reads map configs one at a time, looking one config
 * ahead to spot train runs. It turns each config into a SegmentPreloadingInfo through
 * GetSegmentInfo and feeds it to CalculateSegment, whose four helpers update per-kind scratch and
 * pool dictionaries shared across the run. Loaded road segments are cached by name during a run.
 * StatisticsEnemyCount is a separate pass that totals every enemy spawned and logs the sum.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 预载资源
/// </summary>
[ExecuteInEditMode]
public class PreloadingResources : MonoBehaviour
{
    /// <summary>
    /// Editor context-menu action that fills mapRandomList with the MapRandom of each direct child
    /// that has one, in child order; deeper descendants are not searched.
    /// </summary>
    [ContextMenu("一键获取MapRandom")]
    void AddMapRandomInfoOneKey()
    {
        List<MapRandom> list = new List<MapRandom>();

        for (int i = 0; i < transform.childCount; ++i)
        {
            MapRandom mapRandom = transform.GetChild(i).GetComponent<MapRandom>();
            if (mapRandom != null)
            {
                list.Add(mapRandom);
            }
        }

        mapRandomList = list.ToArray();
    }

    public MapRandom[] mapRandomList;
    
    #region 计算

    /// <summary>
    /// A train marker's mapID is the number of configs after it that form the train run, and its
    /// obstacleID names an extra obstacle scheme. For example, a marker with mapID 3 makes the loop
    /// read the 3 following configs into trainMapConfig and then one more as the new next. The
    /// first config must not be a marker, and two markers may not be adjacent; both cases throw
    /// UnityException before anything is exported.
    /// </summary>
    public void Calculate(MapRandom mapRandom)
    {
        // Clear comes before the null check, so a null mapRandom still wipes the previous run's
        // results while exporting nothing.
        Clear();
        if (mapRandom == null) return;

        // Restarts the sequence so the walk begins at its first config.
        mapRandom.ResetMapRandom();

        curMapConfig = mapRandom.GetNextMapContent();

        if (curMapConfig != null)
        {
            if (curMapConfig.type == MapType.火车专用)
            {
                throw new UnityException(mapRandom.name + ": 第一段路类型不能为\"火车专用\"");
            }
        }

        //遍历地图
        while (curMapConfig != null)
        {
            int obstacleIdForTrain = 0;

            // Lookahead: the current config cannot be counted until it is known whether the next
            // one is a train marker.
            nextMapConfig = mapRandom.GetNextMapContent();

            if (nextMapConfig != null && nextMapConfig.type == MapType.火车专用)
            {
                obstacleIdForTrain = nextMapConfig.obstacleID;
                // mapID 0 would leave no train configs and obstacleID 0 or below no train scheme,
                // so both are rejected; this also keeps trainSegment[0] valid in
                // CalculateTrainSegments.
                if (nextMapConfig.mapID == 0 || obstacleIdForTrain <= 0)
                {
                    throw new UnityException(mapRandom.name + "\"火车专用\"配置错误");
                }

                trainMapConfig = new MapConfig[nextMapConfig.mapID];
                for (int i = 0; i < trainMapConfig.Length; ++i)
                {
                    trainMapConfig[i] = mapRandom.GetNextMapContent();
                }

                // The marker and its train configs are consumed here, so the config after the run
                // becomes the next curMapConfig and the train configs are never counted on their
                // own.
                nextMapConfig = mapRandom.GetNextMapContent();
                if (nextMapConfig != null && nextMapConfig.type == MapType.火车专用)
                {
                    throw new UnityException(mapRandom.name + ": \"火车专用\"不能连续使用");
                }
            }

            //拼接单段资源信息
            if (obstacleIdForTrain == 0)
            {
                SegmentPreloadingInfo segmentInfoCur = GetSegmentInfo(curMapConfig, 0);
                CalculateSegment(segmentInfoCur);
            }
            else
            {
                CalculateTrainSegments(obstacleIdForTrain);
            }

            //读取下一段
            curMapConfig = nextMapConfig;
        }

        //输出xml
        ExportXML(mapRandom.name);
    }

    /// <summary>
    /// Counts one segment's content in a fixed order and skips each null array. The enemy waves of
    /// each field are sorted by containerID and fed in overlapping pairs: wave 0 with no
    /// predecessor, then (0,1), (1,2) and so on. As a result, the pool sizes cover two consecutive
    /// waves that are alive at once.
    /// </summary>
    void CalculateSegment(SegmentPreloadingInfo segmentInfo)
    {
        //1. 计算装饰数据
        if (segmentInfo.builds != null)
        {
            CalculateBuilds(segmentInfo.builds);
        }

        //2. 计算敌人波数据
        if (segmentInfo.enemyFields != null)
        {
            for (int i = 0; i < segmentInfo.enemyFields.Length; i++)
            {
                EnemyContainerSort(segmentInfo.enemyFields[i].enemyWaves);
                for (int j = 0; j < segmentInfo.enemyFields[i].enemyWaves.Length; j++)
                {
                    CalculateEnemys(j == 0 ? null : segmentInfo.enemyFields[i].enemyWaves[j - 1],
                        segmentInfo.enemyFields[i].enemyWaves[j]);
                }
            }
        }

        //3. 计算障碍数据
        if (segmentInfo.obstacles != null)
        {
            CalculateObstacles(segmentInfo.obstacles);
        }

        //4. 计算机关数据
        if (segmentInfo.trapControls != null)
        {
            CalculateTraps(segmentInfo.trapControls);
        }
    }

    /// <summary>
    /// Arrays with fewer than two waves are left untouched. Array.Sort works in place and is not
    /// stable, so waves that share a containerID may come out in any order.
    /// </summary>
    void EnemyContainerSort(EnemyContainerData[] enemyWaves)
    {
        if (enemyWaves != null && enemyWaves.Length > 1)
        {
            System.Array.Sort(enemyWaves, ComparerContainer);
        }
    }

    /// <summary>
    /// Ascending order by containerID: returns 1, 0 or -1 when a's ID is greater than, equal to or
    /// less than b's.
    /// </summary>
    int ComparerContainer(EnemyContainerData a, EnemyContainerData b)
    {
        if (a.containerID > b.containerID) return 1;
        else if (a.containerID == b.containerID) return 0;
        else return -1;
    }

    /// <summary>
    /// Counts a train run as overlapping pairs. Each train segment is paired with its predecessor
    /// (the first with curObstacle) and with the segment after the run, and finally the first train
    /// segment is paired with the last. Example with train configs T0 and T1 and following segment
    /// N: (C,T0), (T0,N), (T0,T1), (T1,N), then (T0,T1) again.
    /// </summary>
    void CalculateTrainSegments(int id)
    {
        // The segment before the run, with its own obstacle scheme merged with scheme id from the
        // same road.
        SegmentPreloadingInfo curObstacle = GetSegmentInfo(curMapConfig, id);

        SegmentPreloadingInfo[] trainSegment = new SegmentPreloadingInfo[trainMapConfig.Length];
        for (int i = 0; i < trainSegment.Length; ++i)
        {
            trainSegment[i] = GetSegmentInfo(trainMapConfig[i], 0);
        }

        // This is null when the run ends the sequence; the pairs with it are then skipped.
        SegmentPreloadingInfo nextObstacle = GetSegmentInfo(nextMapConfig, 0);

        for (int i = 0; i < trainSegment.Length; ++i)
        {
            CalculateSegment(CombineSegmentInfo(curObstacle, trainSegment[i]));

            if (nextObstacle != null)
            {
                CalculateSegment(CombineSegmentInfo(trainSegment[i], nextObstacle));
            }

            curObstacle = trainSegment[i];
        }

        // trainSegment is non-empty here because Calculate rejects mapID 0, and a negative mapID
        // fails when the array is created.
        CalculateSegment(CombineSegmentInfo(trainSegment[0], trainSegment[trainSegment.Length - 1]));
    }

    /// <summary>
    /// Builds a new info whose four arrays each combine s1's with s2's through
    /// CommonTools.CombineArrays; both arguments must be non-null because their fields are read
    /// directly.
    /// </summary>
    SegmentPreloadingInfo CombineSegmentInfo(SegmentPreloadingInfo s1, SegmentPreloadingInfo s2)
    {
        SegmentPreloadingInfo s = new SegmentPreloadingInfo();

        s.builds = CommonTools.CombineArrays<BuildInfoData>(s1.builds, s2.builds);
        s.enemyFields = CommonTools.CombineArrays<EnemyFieldData>(s1.enemyFields, s2.enemyFields);
        s.obstacles = CommonTools.CombineArrays<ObstacleComponentFieldInfoData>(s1.obstacles, s2.obstacles);
        s.trapControls = CommonTools.CombineArrays<TrapControlData>(s1.trapControls, s2.trapControls);

        return s;
    }

    /// <summary>
    /// decorationID and obstacleID are 1-based indices into the road segment's builds and obstacles
    /// schemes, with 0 meaning none; for example, decorationID 2 selects
    /// segment.builds[1].buildList. A positive trainObstacleId names a second obstacle scheme on
    /// the same road, whose enemy fields, obstacles and traps are combined with those of
    /// mapConfig's own scheme. Returns null only for a null mapConfig.
    /// </summary>
    SegmentPreloadingInfo GetSegmentInfo(MapConfig mapConfig, int trainObstacleId)
    {
        if (mapConfig == null) return null;

        SegmentPreloadingInfo segmentInfo = new SegmentPreloadingInfo();
        SegmentSequence segment = ReadSegment(mapConfig.sceneID, mapConfig.mapID);

        // An ID past the end of the scheme array is reported with the road key and the ID.
        if (mapConfig.decorationID > 0 && mapConfig.decorationID > segment.builds.Length)
        {
            Debug.LogError("Road_" + mapConfig.sceneID + "_" + mapConfig.mapID + "未找到装饰方案: " + mapConfig.decorationID);
        }
        segmentInfo.builds = mapConfig.decorationID > 0 ? segment.builds[mapConfig.decorationID - 1].buildList : null;

        if (mapConfig.obstacleID > 0 && mapConfig.obstacleID > segment.obstacles.Length)
        {
            Debug.LogError("Road_" + mapConfig.sceneID + "_" + mapConfig.mapID + "未找到障碍方案: " + mapConfig.obstacleID);
        }

        if (trainObstacleId > 0 && trainObstacleId > segment.obstacles.Length)
        {
            Debug.LogError("Road_" + mapConfig.sceneID + "_" + mapConfig.mapID + "未找到火车障碍方案: " + trainObstacleId);
        }

        segmentInfo.enemyFields = mapConfig.obstacleID > 0 ? segment.obstacles[mapConfig.obstacleID - 1].enemyFields : null;
        if (trainObstacleId > 0)
        {
            segmentInfo.enemyFields = CommonTools.CombineArrays<EnemyFieldData>(segmentInfo.enemyFields, segment.obstacles[trainObstacleId - 1].enemyFields);
        }

        segmentInfo.obstacles = mapConfig.obstacleID > 0 ? segment.obstacles[mapConfig.obstacleID - 1].obstacleInfoList : null;
        if (trainObstacleId > 0)
        {
            segmentInfo.obstacles = CommonTools.CombineArrays<ObstacleComponentFieldInfoData>(segmentInfo.obstacles, segment.obstacles[trainObstacleId - 1].obstacleInfoList);
        }

        segmentInfo.trapControls = mapConfig.obstacleID > 0 ? segment.obstacles[mapConfig.obstacleID - 1].trapControls : null;
        if (trainObstacleId > 0)
        {
            segmentInfo.trapControls = CommonTools.CombineArrays<TrapControlData>(segmentInfo.trapControls, segment.obstacles[trainObstacleId - 1].trapControls);
        }

        return segmentInfo;
    }

    /// <summary>
    /// Also empties the segment cache, so each Calculate loads roads again through AssetManager.
    /// </summary>
    void Clear()
    {
        segmentList.Clear();

        buildList.Clear();
        buildPoolList.Clear();

        enemyList.Clear();
        enemyPoolList.Clear();

        obstacleList.Clear();
        obstaclePoolList.Clear();

        trapList.Clear();
        trapPoolList.Clear();
    }

    /// <summary>
    /// The key format is Road_&lt;sceneID&gt;_&lt;roadID&gt;, so scene 2 and road 5 give Road_2_5.
    /// The first lookup of a key loads it and caches the result even when that result is null, so a
    /// missing road is loaded once per run but logged on every lookup. A segment of the wrong type
    /// is logged and null is returned.
    /// </summary>
    SegmentSequence ReadSegment(int sceneID, int roadID)
    {
        string content = "Road_" + sceneID + "_" + roadID;
        Segment segmentBase;
        if (segmentList.ContainsKey(content))
        {
            segmentBase = segmentList[content];
        }
        else
        {
            segmentBase = AssetManager.LoadRoadSystemSegment(content);
            segmentList.Add(content, segmentBase);
        }

        if(segmentBase == null)
            Debug.LogError(content + "不存在");
        else if(!(segmentBase is SegmentSequence))
        {
            Debug.LogError(content + "类型与SegmentSequence类型不匹配");
            return null;
        }

        return segmentBase as SegmentSequence;
    }

    /// <summary>
    /// Sets each decoration's pool to the larger of its old pool and this call's demand. The first
    /// loop counts demand in buildList and takes one from the pool per item while the pool lasts;
    /// the second loop adds the demand back and zeroes buildList. For example, pool 2 with demand 3
    /// drops the pool to 0 with buildList 3, so the pool ends at 3; pool 4 with demand 1 ends at 4.
    /// </summary>
    void CalculateBuilds(BuildInfoData[] builds)
    {
        for (int i = 0; i < builds.Length; i++)
        {
            //把前一段还没有销毁的计入池子中
            if (buildPoolList.ContainsKey(builds[i].buildName))
            {
                int count = buildPoolList[builds[i].buildName];
                if (count > 0)
                    buildPoolList[builds[i].buildName]--;

                buildList[builds[i].buildName]++;
            }
            else
            {
                // A new name starts with demand 1 and pool 0, which is the same as taking nothing
                // from an empty pool.
                buildList.Add(builds[i].buildName, 1);
                buildPoolList.Add(builds[i].buildName, 0);
            }
        }
        // The keys are copied because assigning entries while enumerating Keys would invalidate
        // the enumerator.
        List<string> keys = new List<string>(buildList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            // Names absent from this call have demand 0, so their pool is unchanged.
            string key = keys[i];
            buildPoolList[key] += buildList[key];
            buildList[key] = 0;
        }
    }

    /// <summary>
    /// Uses the same running-maximum rule as CalculateBuilds, but the demand per enemyID is the
    /// previous wave's enemies plus the current wave's. For example, 2 of ID 7 in the previous wave
    /// and 1 in the current wave give a demand of 3. With no previous wave, only the current one
    /// counts.
    /// </summary>
    void CalculateEnemys(EnemyContainerData preEnemyContainer, EnemyContainerData curEnemyContainer)
    {
        //把前一段还没有销毁的敌人计入池子中
        if (preEnemyContainer != null)
        {
            for (int i = 0; i < preEnemyContainer.enemys.Length; i++)
            {
                if (enemyPoolList.ContainsKey(preEnemyContainer.enemys[i].enemyID))
                {
                    int count = enemyPoolList[preEnemyContainer.enemys[i].enemyID];
                    if (count > 0)
                        enemyPoolList[preEnemyContainer.enemys[i].enemyID]--;

                    enemyList[preEnemyContainer.enemys[i].enemyID]++;
                }
                else
                {
                    enemyList.Add(preEnemyContainer.enemys[i].enemyID, 1);
                    enemyPoolList.Add(preEnemyContainer.enemys[i].enemyID, 0);
                }
            }
        }
        for (int i = 0; i < curEnemyContainer.enemys.Length; i++)
        {
            if (enemyPoolList.ContainsKey(curEnemyContainer.enemys[i].enemyID))
            {
                int count = enemyPoolList[curEnemyContainer.enemys[i].enemyID];
                if (count > 0)
                    enemyPoolList[curEnemyContainer.enemys[i].enemyID]--;

                enemyList[curEnemyContainer.enemys[i].enemyID]++;
            }
            else
            {
                enemyList.Add(curEnemyContainer.enemys[i].enemyID, 1);
                enemyPoolList.Add(curEnemyContainer.enemys[i].enemyID, 0);
            }
        }
        List<int> keys = new List<int>(enemyList.Keys);
        for (int i = 0; i < enemyList.Count; i++)
        {
            int key = keys[i];
            enemyPoolList[key] += enemyList[key];
            enemyList[key] = 0;
        }
    }

    /// <summary>
    /// Uses the same running-maximum rule, keyed by obstacle ID; each array entry is one unit of
    /// demand.
    /// </summary>
    void CalculateObstacles(ObstacleComponentFieldInfoData[] obstacles)
    {
        for (int i = 0; i < obstacles.Length; i++)
        {
            //把前一段还没有销毁的计入池子中
            if (obstaclePoolList.ContainsKey(obstacles[i].obstacleID))
            {
                int count = obstaclePoolList[obstacles[i].obstacleID];
                if (count > 0)
                    obstaclePoolList[obstacles[i].obstacleID]--;

                obstacleList[obstacles[i].obstacleID]++;
            }
            else
            {
                obstacleList.Add(obstacles[i].obstacleID, 1);
                obstaclePoolList.Add(obstacles[i].obstacleID, 0);
            }
        }
        List<int> keys = new List<int>(obstacleList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            int key = keys[i];
            obstaclePoolList[key] += obstacleList[key];
            obstacleList[key] = 0;
        }
    }

    /// <summary>
    /// Uses the same running-maximum rule, keyed by trap ID.
    /// </summary>
    void CalculateTraps(TrapControlData[] traps)
    {
        for (int i = 0; i < traps.Length; i++)
        {
            //把前一段还没有销毁的计入池子中
            if (trapPoolList.ContainsKey(traps[i].trapId))
            {
                int count = trapPoolList[traps[i].trapId];
                if (count > 0)
                    trapPoolList[traps[i].trapId]--;

                trapList[traps[i].trapId]++;
            }
            else
            {
                trapList.Add(traps[i].trapId, 1);
                trapPoolList.Add(traps[i].trapId, 0);
            }
        }
        List<int> keys = new List<int>(trapList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            int key = keys[i];
            trapPoolList[key] += trapList[key];
            trapList[key] = 0;
        }
    }

    /// <summary>
    /// 数据保存为XML
    /// </summary>
    void ExportXML(string name)
    {
        // Only the pool dictionaries are exported, since they hold the maxima and every scratch
        // count is zero after each update. Entries follow dictionary enumeration order. The file
        // goes to Assets/Resources/PreloadingData under the MapRandom's name plus .xml.
        PreloadingData data = new PreloadingData();

        foreach (string key in buildPoolList.Keys)
        {
            PreloadingBuildData buildData = new PreloadingBuildData();
            buildData.buildName = key;
            buildData.count = buildPoolList[key];

            data.buildDataList.Add(buildData);
        }

        foreach (int key in enemyPoolList.Keys)
        {
            PreloadingEnemyData enemyData = new PreloadingEnemyData();
            enemyData.enemyID = key;
            enemyData.count = enemyPoolList[key];

            data.enemyDataList.Add(enemyData);
        }

        foreach (int key in obstaclePoolList.Keys)
        {
            PreloadingObstacleData obstacleData = new PreloadingObstacleData();
            obstacleData.obstacleID = key;
            obstacleData.count = obstaclePoolList[key];

            data.obstacleDataList.Add(obstacleData);
        }

        foreach (int key in trapPoolList.Keys)
        {
            PreloadingTrapData trapData = new PreloadingTrapData();
            trapData.trapID = key;
            trapData.count = trapPoolList[key];

            data.trapDataList.Add(trapData);
        }

        XMLReader<PreloadingData> reader = new XMLReader<PreloadingData>("Assets/Resources/PreloadingData", name + ".xml");
        reader.ExportXMLDataInEditorMode(data);
    }
    #endregion

    /// <summary>
    /// Shared by Calculate and StatisticsEnemyCount, and cleared by both.
    /// </summary>
    Dictionary<string, Segment> segmentList = new Dictionary<string, Segment>();         //保存读取出的段落信息
    /// <summary>
    /// Each non-pool dictionary holds one call's demand and is zeroed when that call ends; each
    /// pool dictionary holds the running maximum that gets exported.
    /// </summary>
    Dictionary<string, int> buildList = new Dictionary<string, int>();                  //装饰, key是名称, value是数量
    Dictionary<string, int> buildPoolList = new Dictionary<string, int>();              //装饰在池子中的数量
    Dictionary<int, int> enemyList = new Dictionary<int, int>();                        //敌人, key是类型, value是数量
    Dictionary<int, int> enemyPoolList = new Dictionary<int, int>();                    //敌人在池子中的数量
    Dictionary<int, int> obstacleList = new Dictionary<int, int>();                     //障碍, key是ID, value是数量
    Dictionary<int, int> obstaclePoolList = new Dictionary<int, int>();                 //障碍在池子中的数量
    Dictionary<int, int> trapList = new Dictionary<int, int>();                         //机关, key是ID, value是数量
    Dictionary<int, int> trapPoolList = new Dictionary<int, int>();                     //机关在池子中的数量
    /// <summary>
    /// curMapConfig, nextMapConfig and trainMapConfig carry Calculate's walk state into
    /// CalculateTrainSegments; StatisticsEnemyCount also overwrites curMapConfig.
    /// </summary>
    MapConfig curMapConfig;
    MapConfig nextMapConfig;
    MapConfig[] trainMapConfig;
    /// <summary>
    /// Read only by StatisticsEnemyCount, to find the road that a train marker's obstacleID refers
    /// to.
    /// </summary>
    MapConfig preMapConfig;

    #region 敌人数量统计

    /// <summary>
    /// 统计敌人的和数量
    /// </summary>
    public void StatisticsEnemyCount(MapRandom mapRandom)
    {
        // Unlike Calculate, this counts every enemy in every wave of each selected obstacle
        // scheme, giving a plain total rather than a pool size. It prints the result through
        // Debug.LogError as name: id_count|id_count|...总计: total. Train markers are not expanded:
        // a marker's obstacleID is looked up on the previous config's road, and the configs after
        // it count as ordinary segments. A marker with no previous config, or with obstacleID 0 or
        // below, adds nothing.
        if (mapRandom == null) return;

        // Only the cache and enemyCountList are reset; Calculate's pools keep their values.
        segmentList.Clear();
        enemyCountList.Clear();

        mapRandom.ResetMapRandom();

        preMapConfig = null;
        //遍历地图
        while ((curMapConfig = mapRandom.GetNextMapContent()) != null)
        {
            if (curMapConfig.type == MapType.火车专用)
            {
                if (preMapConfig != null && curMapConfig.obstacleID > 0)
                {
                    SegmentSequence segmentPre = ReadSegment(preMapConfig.sceneID, preMapConfig.mapID);
                    EnemyFieldData[] enemyFields = segmentPre.obstacles[curMapConfig.obstacleID - 1].enemyFields;

                    for (int i = 0; i < enemyFields.Length; i++)
                    {
                        StatisticsEnemy(enemyFields[i]);
                    }
                }
            }
            else
            {
                if (curMapConfig.obstacleID > 0)
                {
                    SegmentSequence segmentCur = ReadSegment(curMapConfig.sceneID, curMapConfig.mapID);
                    EnemyFieldData[] enemyFields = segmentCur.obstacles[curMapConfig.obstacleID - 1].enemyFields;

                    for (int i = 0; i < enemyFields.Length; i++)
                    {
                        StatisticsEnemy(enemyFields[i]);
                    }
                }
            }

            preMapConfig = curMapConfig;
        }

        string content = mapRandom.name + ": ";
        int totalCount = 0;
        foreach (int key in enemyCountList.Keys)
        {
            totalCount += enemyCountList[key];
            content += (key + "_" + enemyCountList[key] + "|");
        }

        content += ("总计: " + totalCount);

        Debug.LogError(content);

        // Clearing again leaves the cache and the counts empty once the log is written.
        segmentList.Clear();
        enemyCountList.Clear();
    }

    /// <summary>
    /// Adds one per enemy entry across all waves of the field, keyed by enemyID; repeated IDs
    /// within a wave each count.
    /// </summary>
    void StatisticsEnemy(EnemyFieldData data)
    {
        for (int i = 0; i < data.enemyWaves.Length; i++)
        {
            for (int j = 0; j < data.enemyWaves[i].enemys.Length; j++)
            {
                int key = data.enemyWaves[i].enemys[j].enemyID;
                if (enemyCountList.ContainsKey(key))
                {
                    enemyCountList[key]++;
                }
                else
                {
                    enemyCountList.Add(key, 1);
                }
            }
        }
    }

    /// <summary>
    /// Total spawns per enemyID, filled only during StatisticsEnemyCount.
    /// </summary>
    Dictionary<int, int> enemyCountList = new Dictionary<int, int>();  //敌人
    #endregion

}

/// <summary>
/// The four arrays that one segment contributes. builds is null when the decoration ID is 0, and
/// CalculateSegment skips any array that is null.
/// </summary>
public class SegmentPreloadingInfo
{
    public BuildInfoData[] builds;
    public EnemyFieldData[] enemyFields;
    public ObstacleComponentFieldInfoData[] obstacles;
    public TrapControlData[] trapControls;
}
