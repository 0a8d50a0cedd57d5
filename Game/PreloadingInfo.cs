/*
 * Plain data types for the preload counts that PreloadingResources exports as XML. PreloadingData
 * holds one list each for decorations keyed by name and for enemies, obstacles and traps keyed by
 * integer ID, and each entry pairs its key with a count.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


public class PreloadingData
{
    public List<PreloadingBuildData> buildDataList = new List<PreloadingBuildData>();
    public List<PreloadingEnemyData> enemyDataList = new List<PreloadingEnemyData>();
    public List<PreloadingObstacleData> obstacleDataList = new List<PreloadingObstacleData>();
    public List<PreloadingTrapData> trapDataList = new List<PreloadingTrapData>();
}

public class PreloadingBuildData
{
    public string buildName;
    public int count;
}


public class PreloadingEnemyData
{
    public int enemyID;
    public int count;
}

public class PreloadingObstacleData
{
    public int obstacleID;
    public int count;
}

public class PreloadingTrapData
{
    public int trapID;
    public int count;
}
