/*
 * Manages the run's road segments. MapRandom supplies map configs, AssetManager supplies road
 * objects, and each normal road is aligned to a fixed first ground while the previous road is
 * hidden. Awake finds that first ground, InitLevelModel picks the level's MapRandom, and
 * Initialize places the first road. After that, Update polls every frame: once TrainModeFinished
 * sets isAllFieldsDestroy, reaching the end point switches to the next road, after a black-screen
 * transition during a game. In train mode, extra roads are chained end to end ahead of the player
 * instead. Every road change pushes the playable z-span to the camera, player, pet and enemies.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 场景分配控制
/// </summary>
public class GroundManager : MonoBehaviour
{
    //管理所有的地板实例
    //地板动画效果控制，例如地板的晃动或闪动等等
    public static GroundManager instance = null;
    public float hideGoAniDis = 5f;
    [HideInInspector]
    public MapRandom mapRandom;
    /// <summary>
    /// Distances along world z that StartPoint and EndPoint move inward from the road's markers;
    /// with markers at z 0 and 200 and both offsets at 30, the playable span is 30 to 170.
    /// </summary>
    public float startOffset = 30f;
    public float endOffset = 30f;
    [HideInInspector]
    public int levelID = 0;
    [HideInInspector]
    public Ground curGround;
    

    //私有
    Ground firstGround;
    /// <summary>
    /// Config read ahead when a road is placed; HasNextRoad inspects it and ShowNextRoad promotes
    /// it to mapConfig.
    /// </summary>
    MapConfig nextMapConfig = null;
    public float fieldWallOffset = 0;
    [HideInInspector]
    public bool hasFieldActive = false;
    [HideInInspector]
    public EnemyField curEnemyField;
    [HideInInspector]
    public bool showGoAnim = false;
    [HideInInspector]
    public int roadIndex=0;
    /// <summary>
    /// World z distance from the left screen edge to the screen centre at the player's depth, used
    /// to keep the camera inside the field.
    /// </summary>
    float screenOffset = 0;
        
    //训练所切换
    public float showDistance = 20;
    public float hideDistance = 20;
    [HideInInspector]
    public bool openTrainMode=false;
    
    /// <summary>
    /// Returns the instance set in Awake, falling back to a scene lookup of Managers/GroundManager
    /// while it is still null.
    /// </summary>
    public  static GroundManager Instance
    {
        get{
            if (null == instance) { 
                instance = GameObject.Find("Managers/GroundManager").GetComponent<GroundManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 当前摄像机最左边x的位置
    /// </summary>
    [HideInInspector]
    public float curLeftLimit;
    /// <summary>
    /// 当前摄像机最右边x的位置
    /// </summary>
    [HideInInspector]
    public float curRightLimit;
    PreloadingResources preloading;
    
    void Awake()
    {
        instance = this;
        MapRandom[] mapRandoms = GetComponents<MapRandom>();
        if (GameObject.Find("Grounds")!=null){
            // The first Ground under Grounds is the anchor that AddNextRoad aligns every normal
            // road to.
            firstGround = GameObject.Find("Grounds").GetComponentInChildren<Ground>();
        }
        preloading = GetComponent<PreloadingResources>();
    }

    #region public method
    /// <summary>
    /// 开局调用初始化
    /// </summary>
    /// <param name="levelID"></param>
    public void InitLevelModel(int levelID)
    {
        this.levelID = levelID;

        // Level settings live on a child named by the number, e.g. levelID 3 looks for Level3;
        // without that child mapRandom keeps its previous value.
        Transform t = transform.Find("Level" + levelID);
        if (t != null)
        {
            mapRandom = t.GetComponent<MapRandom>();
            EnemyLevelConfig enem= t.GetComponent<EnemyLevelConfig>();
            if (enem!=null){
                EnemyManager.instance.InitEnemyAttributes(enem.enemyAttributes);
            }
        }
    }

    /// <summary>
    /// 地板闪烁效果
    /// </summary>
    /// <param name="color"></param>
    /// <param name="duration"></param>
    /// <param name="speed"></param>
    public void ShowShakeColor(Color color, float duration, float speed)
    {
    }

    /// <summary>
    /// False when no enemy field is active; otherwise the field itself decides.
    /// </summary>
    public bool IsCurEnemyField(int fieldId, int waveIndex)
    {
        if (curEnemyField != null)
        {
            return curEnemyField.CheckEnemyField(fieldId, waveIndex);
        }
        return false;
    }
    #endregion

    #region private method
 
    /// <summary>
    /// 初始化，读写框架流程初始化后调用
    /// </summary>
    public void Initialize()
    {
        // Needs mapRandom from InitLevelModel. The first config goes straight to mapConfig and
        // nextRoadIndex starts at 1, so AddNextRoad records road index 1.
        if (firstGround != null)
        {
            mapConfig = mapRandom.GetNextMapContent();
            nextRoadIndex = 1;
            AddNextRoad();
        }

    }

    /// <summary>
    /// Sums road counts over positions 1..n, where n is the number of scene IDs, not over the ID
    /// values; three IDs give GetRoadCount(1)+GetRoadCount(2)+GetRoadCount(3).
    /// </summary>
    private int GetMapTotalCount(){
        int total = 0;
        int[] ids = mapRandom.GetAllSceneID();
        for (int i = 1 ; i <= ids.Length ; ++i){
            total += mapRandom.GetRoadCount(i);
        }

        return total;
    }

    public void InitScreenOffset()
    {
        // The player's screen point keeps its depth, so converting x = 0 and x = half width back
        // to world gives two points at the player's distance; their z gap is how far half the
        // screen reaches along the road.
        Vector3 point = CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position);
        point.x = 0;
        Vector3 p0 = CameraFollow.Instance.cam[0].ScreenToWorldPoint(point);
        point.x = Screen.width / 2f;
        Vector3 p1 = CameraFollow.Instance.cam[0].ScreenToWorldPoint(point);
        screenOffset =  Mathf.Abs(p1.z - p0.z);

        ResetFieldLimited();
    }

    public void UpdateScreenOffset(){
        Vector3 point = CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position);
        point.x = 0;
        Vector3 p0 = CameraFollow.Instance.cam[0].ScreenToWorldPoint(point);
        point.x = Screen.width / 2f;
        Vector3 p1 = CameraFollow.Instance.cam[0].ScreenToWorldPoint(point);
        screenOffset =  Mathf.Abs(p1.z - p0.z);

        // Same measurement, but the limits follow the active enemy field, so curEnemyField must be
        // set.
        UpdateFieldLimited(curEnemyField.start.position.z,curEnemyField.end.position.z);
    }

    void Update()
    {
        if (null == PlayerControl.Instance) return;
        // When the current road has no successor and its end is within showDistance, the next
        // train config is attached, wrapping to the first after the last; once the player passes
        // the end, curGround moves to the successor.
        if(openTrainMode){
            Vector3 trainPos=PlayerControl.Instance.trans.position;
            if(curGround.nextGround ==null){
                if(curGround.end.position.z-trainPos.z<=showDistance){
                    AddNextTrainRoad(trainMapConfigs[trainRoadIndex]);
                    if(++trainRoadIndex >= trainMapConfigs.Length){
                        trainRoadIndex =0;
                    }
                }
            }else{
                if(trainPos.z>curGround.end.position.z){
                    curGround=curGround.nextGround;
            	}
            }
            // A road's predecessor is hidden once the player is hideDistance beyond that road's
            // start.
            if(curGround.preGround!=null){
                if(trainPos.z-curGround.start.position.z >=hideDistance){
                    curGround.preGround.HideGround();
                }
            }
        }
        // Road switching is only polled after TrainModeFinished has set isAllFieldsDestroy.
        if (curGround != null)
        {
            //关卡检测
            if (isAllFieldsDestroy)
            {
                //没有怪了，要准备到下一关了
                UpdateSwitchRoad();
            }

        }
    }

    bool isAllFieldsDestroy = false;
    int nextRoadIndex = 0;
    MapConfig mapConfig;
    MapConfig[] trainMapConfigs;
    int trainRoadIndex=0;
    void UpdateSwitchRoad()
    {
        //使用捷径时限制进入下一张地图
        if(SkillManage.isSkill())
        {
            return;
        }
        //使用捷径时限制进入下一张地图结束

        if (HasNextRoad())
        {
            // Triggers at the end point less the side offset and a 0.1 margin, e.g. end z 170 with
            // sideOffset 1 switches at z 168.9 or beyond.
            if (PlayerControl.Instance.trans.position.z >= EndPoint().z - PlayerControl.Instance.sideOffset - 0.1f)
            {
                PlayerControl.Instance.playerAction.EndAutoRun();
                if (GameHelper.isGame == true)
                {
                    // This branch runs every frame while the player is past the threshold;
                    // m_showNextMap lets the black-screen transition start once, and ShowNextRoad
                    // sets it back to true.
                    if (m_showNextMap == true)
                    {
                        m_showNextMap = false;
                        //先隐藏重生动画
                        instance.EndGoAnimation();

                        GameRunUI.instance.ShowBlackViewAni(ShowNextRoad);
                    }
                }
                else
                {
                    ShowNextRoad();
                }
                

            }
            

        }
    }
    bool m_showNextMap = true;
    void ShowNextRoad()
    {
        m_showNextMap = true;
        //切换场景移除所有掉落物品
        mapConfig = nextMapConfig;
        // Clearing the flag stops further switch checks until TrainModeFinished runs again.
        isAllFieldsDestroy = false;
        LostItemManager.instance.RemoveAllProps();
        LostItemManager.instance.RemoveAllPickupImmediate();

        // Train mode is closed before AddNextRoad because StartPoint and EndPoint return the
        // container's points while it is open, which would give the new road's limits and spawn
        // point from the container.
        if (TrainContainer.instance && openTrainMode)
        {
            CloseTrainMode();
            TrainContainer.instance.Recycle();
        }

        AddNextRoad();

        //如果有保护罩，则移除保护罩
        if (LevelModelManager.Instance.protectTrans)
        {
            LevelModelManager.Instance.protectTrans.gameObject.SetActive(false);
        }

        if (null != mapConfig)
        {
            // The player keeps its x offset and current height here; SetPlayerPosY corrects the
            // height a frame later.
            Vector3 pos = StartPoint();
            pos.x += PlayerControl.Instance.xOffset;
            pos.y = PlayerControl.Instance.trans.position.y;
            PlayerControl.Instance.trans.position = pos;
            StartCoroutine("SetPlayerPosY");
            //如果不存在PK模式 如果有宠物 则需重置
            if (!GameControl.instance.isPKMode)
            {
                if (PlayerControl.Instance.shipsContrl.isHavePet)
                {
                    PetControl.instance.Reset();
                }
            }

            CameraFollow.Instance.UpdatePosition();
            PlayerControl.Instance.EnableInput = true;
        }
    }

    IEnumerator SetPlayerPosY()
    {
        // Waits one frame, then casts down from 50 units above the player over 100 units, so
        // ground up to 50 units below is found; on a miss the height is left as it was.
        yield return 1;
        RaycastHit hit;
        Vector3 pos = PlayerControl.Instance.trans.position;
        if (Physics.Raycast(
            PlayerControl.Instance.trans.position + Vector3.up * 50.0f,
            Vector3.down,
            out hit,
            100.0f,
            1 << LayerMask.NameToLayer("Ground")))
        {
            pos.y = hit.point.y;
        }
        PlayerControl.Instance.trans.position = pos;
    }

    public void EndGoAnimation()
    {
        // showGoAnim makes starting and ending the UI animation happen once per toggle.
        if (GroundManager.instance.showGoAnim)
        {
            GroundManager.instance.showGoAnim = false;
            GameRunUI.instance.EndGoAnimation();
        }
    }

    public void ShowGoAnimation()
    {
        if (GameRunUI.instance && !GroundManager.instance.showGoAnim)
        {
            GroundManager.instance.showGoAnim = true;
            GameRunUI.instance.PlayGoAnimation();
        }
    }

    public void OpenTrainMode()
    {
        openTrainMode = true;
    }

    public void CloseTrainMode()
    {
        if (openTrainMode)
        {
            openTrainMode = false;
        }
    }

    //获取地板信息
    //增加车厢模式下车厢的起始点和结束点
    public Vector3 StartPoint()
    {
        // While in train mode the limits come from the train container instead of the road
        // markers.
        if (openTrainMode)
        {
            return TrainContainer.instance.StartPos;
        }
        return curGround.start.position + new Vector3(0,0,startOffset);
    }
    public Vector3 EndPoint()
    {
        if (openTrainMode)
        {
            return TrainContainer.instance.EndPos;
        }
        return curGround.end.position - new Vector3(0, 0, endOffset);
    }

    /// <summary>
    /// 获取摄像机可视区域的最左边的顶点（世界坐标）
    /// </summary>
    /// <returns></returns>
    public float CameraLeftPoint(float point)
    {
        // Pulls the limit inward by half a screen, e.g. start 30 with screenOffset 8 keeps the
        // camera centre at 38 or more; CameraRightPoint does the same from the end.
        return point + screenOffset;
    }

    /// <summary>
    /// 获取摄像机可视区域的最右边的顶点（世界坐标）
    /// </summary>
    /// <returns></returns>
    public float CameraRightPoint(float point)
    {
        return point - screenOffset;
    }

    public bool HasNextRoad()
    {
        // An expand-type config carries the train road list, so switching waits until
        // TrainModeFinished reads the config after it.
        return nextMapConfig != null && nextMapConfig.type != MapType.MT_expand;
    }

    public void TrainModeFinished()
    {
        //排除车厢中还有子车厢 则不获取下一张地图
        if(openTrainMode)
        {
            // In train mode the config read here is the one after the train configs that
            // AddNextRoad already took from mapRandom.
            nextMapConfig = mapRandom.GetNextMapContent();
        }
        isAllFieldsDestroy = true;
    }

    void AddNextRoad()
    {
        if (mapConfig != null)
        {
            // roadIndex takes the index prepared by the previous call, and the old road is hidden
            // before the new one is fetched.
            roadIndex = nextRoadIndex;
            
            if (curGround != null)
                curGround.HideGround();
            GameObject road = AssetManager.instance.GetRoad(mapConfig.sceneID, mapConfig.mapID);
            InitMapData(road, mapConfig.sceneID, mapConfig.obstacleID, mapConfig.decorationID);
            CameraFollow.Instance.SetBackGroundColor(mapConfig.colorID);
            CameraFollow.Instance.SetFogData(mapConfig.fogID);

            curGround = road.GetComponent<Ground>();
            // Rotation and position are solved so the new road's start marker lands exactly on
            // firstGround's start marker, so each normal road occupies the same place in the
            // world.
            road.transform.rotation = Quaternion.Inverse(curGround.start.localRotation) * firstGround.start.rotation;
            road.transform.position = firstGround.start.position - road.transform.rotation * curGround.start.localPosition;

            ResetFieldLimited();
            nextMapConfig = mapRandom.GetNextMapContent();
            
            // For an expand entry, mapID is the number of train roads: that many configs are read
            // now and the index skips mapID + 2, e.g. 4 with mapID 3 becomes 9. obstacleID is
            // 1-based into this road's obstacle groups.
            if (nextMapConfig!=null && nextMapConfig.type == MapType.MT_expand)
            {
                nextRoadIndex += nextMapConfig.mapID + 2;
                trainMapConfigs=new MapConfig[nextMapConfig.mapID];
                for(int i=0;i<trainMapConfigs.Length;i++){
                    trainMapConfigs[i]=mapRandom.GetNextMapContent();
                }
                trainRoadIndex =0;
                if (TrainContainer.instance)
                    TrainContainer.instance.DeserializeObstacleGroupData(road.GetComponent<Obstacles>().obstacle[nextMapConfig.obstacleID -1].GetComponent<ObstacleGroup>());
            }
            else
                nextRoadIndex++;
            
            GameDataManager.setVal(G_DataType.G_NORMAL_ROAD_INDEX,  GroundManager.instance.roadIndex);
        }
    }

    /// <summary>
    /// Puts the new road's start marker on curGround's end marker and links the two both ways, so
    /// Update can advance along and hide the chain.
    /// </summary>
    void AddNextTrainRoad(MapConfig mapConfig)
    {
        GameObject road = AssetManager.instance.GetRoad(mapConfig.sceneID, mapConfig.mapID);
        InitMapData(road, mapConfig.sceneID, mapConfig.obstacleID, mapConfig.decorationID);
        curGround.nextGround = road.GetComponent<Ground>();
        road.transform.rotation = Quaternion.Inverse(curGround.nextGround.start.localRotation) * curGround.end.rotation;
        road.transform.position = curGround.end.position - road.transform.rotation * curGround.nextGround.start.localPosition;
        curGround.nextGround.preGround =curGround;
    }

    public void UpdateFieldLimited(float start, float end)
    {
        curLeftLimit = start;
        curRightLimit = end;

        // Player, pet and enemies get the raw span; only the camera's span is narrowed by
        // screenOffset at both ends.
        CameraFollow.Instance.SetCameraLimited(CameraLeftPoint(start), CameraRightPoint(end));
        PlayerControl.Instance.SetPlayerLimited(start, end);
        //如果不存在PK模式 如果有宠物则要添加限制
        if (!GameControl.instance.isPKMode) {
            if (PlayerControl.Instance.shipsContrl.isHavePet)
            {
                PetControl.instance.SetPetLimited(start, end);
            }
        }
        EnemyManager.instance.SetEnemyLimited(start, end);
    }

    public void ResetFieldLimited()
    {
        UpdateFieldLimited(StartPoint().z, EndPoint().z);
    }

    void InitMapData(GameObject map, int sceneId, int obstacleID, int buildId, string key = null)
    {
        // Reactivates the road, stamps its IDs on its Ground, which must be present, and passes
        // the obstacle and decoration IDs on when Obstacles exists; both callers leave key null.
        if (map == null)
            return;
        if (!map.activeSelf)
            map.SetActive(true);
        Obstacles o = map.GetComponent<Obstacles>();
        Ground g = map.GetComponent<Ground>();

        g.sceneID = sceneId;
        g.obstacleID = obstacleID;
        g.buildID = buildId;
        g.key = key;
        if (o != null)
        {
            o.SetObstacleID(obstacleID, buildId);
        }
    }
    #endregion
}
