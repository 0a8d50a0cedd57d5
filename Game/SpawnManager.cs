/*
 * Keeps a name-keyed pool of inactive level objects under this manager's transform and hands them
 * out for spawning. Init creates the pool and starts a coroutine that loads prefabs from
 * Resources, using per-level preloading data when it exists. That coroutine pre-instantiates
 * copies, reports loading progress and finally invokes the caller's callback. LoadSceneObject
 * empties and refills the pool in the same way for another scene. Get methods take the first
 * pooled instance or instantiate a new one at height 1000, and PutbackSpawnObject deactivates an
 * object and files it back under its clone-stripped name. The InEdit methods instantiate directly
 * from prefabs or Resources, bypassing the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake also runs in the editor, so Instance and Self are available to the InEdit helpers there.
/// </summary>
[ExecuteInEditMode]
public class SpawnManager : MonoBehaviour
{

    /// <summary>
    /// Cached singleton, set by Awake or found lazily by Instance.
    /// </summary>
    private static SpawnManager instance;

	void Awake () {
        // Self must be set here, because PutbackSpawnObject destroys objects instead of pooling
        // them while Self is null.
        instance = this;
        Self = this.transform;

    }

    public static SpawnManager Instance
    {
        get
        {
            // If Awake has not yet run, this looks for the object at the hierarchy path
            // Managers/SpawnManager. It returns null if that object is absent or lacks this
            // component.
            if (instance == null)
            {
                GameObject manager = GameObject.Find("Managers/SpawnManager");
                if (manager != null)
                {
                    instance = manager.GetComponent<SpawnManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Prefab arrays are indexed by ID minus one. The matching name arrays are resolved against the
    /// Obstacle, Build, Enemy and Trap Resources folders by LoadAsset, which rebuilds prefabs,
    /// builds, enemys and traps when preloading data or string mode applies.
    /// </summary>
    public GameObject[] prefabs;//障碍物
    public string[] prefabNames;//障碍物
    public GameObject[] pickups;//可收集物
    public GameObject[] props;//道具
    public GameObject[] bossPrefabs;//boss
    
    public GameObject[] builds;//建筑
    public string[] buildNames;//建筑
    public GameObject[] enemys;//小怪
    public string[] enemyNames;//小怪
    public GameObject[] traps;//陷阱
    public string[] trapNames;//陷阱

    /// <summary>
    /// Pool of inactive instances keyed by object name without the (Clone) suffix, so keys match
    /// prefab names. It is created only in Init, so Init must run before any get or putback call.
    /// </summary>
    public Dictionary<string,  List<GameObject>> objectDicPool;

    public Transform Self;
    public ObstacleLoadInfo[] obstacleLoadInfo;

    /// <summary>
    /// When true and a level has no preloading data, prefabs are loaded from Resources by name
    /// instead of coming from the Inspector arrays. The editor lookups also load by name in this
    /// mode.
    /// </summary>
    public bool isStringMode = false;

    public delegate void LoadSceneAssetCallback();
    /// <summary>
    /// Shared by both loading coroutines; each one invokes whichever callback was stored last at
    /// the moment it finishes.
    /// </summary>
    LoadSceneAssetCallback callback;

    /// 初始化道路资源池
    /// <summary>
    /// 初始化道路资源池
    /// </summary>
    public void Init(LoadSceneAssetCallback _callback)
    {
        objectDicPool = new Dictionary<string, List<GameObject>>();
        callback = _callback;
        // Loading spans many frames, so the callback, not the return of Init, signals that the
        // pool is ready.
        StartCoroutine("LoadAsset", 1);
    }

    /// 加载游戏场景
    /// <summary>
    /// 加载游戏场景
    /// </summary>
    public void LoadSceneObject(int sceneID, LoadSceneAssetCallback _callback)
    {
        callback = _callback;
        // The coroutine is started by name with the scene ID as its single argument; completion is
        // reported through the callback.
        StartCoroutine("LoadObjectAsset", sceneID);
    }

    IEnumerator LoadObjectAsset(int sceneId)
    {
        // Destroy takes effect only at the end of the frame, so the child stays counted until the
        // yield. Without yielding on each pass, childCount would never drop. This removes pooled
        // objects and the special assets alike.
        while (Self.childCount > 0)
        {
            Destroy(Self.GetChild(0).gameObject);

            yield return 1;
        }
        // Every pooled instance was just destroyed, so the lists are cleared before refilling.
        // LoadSpecialAsset then recreates the weapon, wing, reward box and wall objects that the
        // loop destroyed.
        objectDicPool.Clear();
        LoadSpecialAsset();
        DataController.GCCollect();

        // Warms the pool with CoinNum copies of the first pickup within one frame. It then adds
        // three instances of every non-null obstacle, building and enemy prefab, one instance per
        // frame.
        for (int i = 0; i < CoinNum; i++)
        {
            GameObject add = Instantiate(pickups[0], new Vector3(0, 1000, 0), Quaternion.identity);
            PutbackSpawnObject(add);
        }

        for (int j = 0; j < prefabs.Length; j++)
        {
            if (prefabs[j] != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject add = Instantiate(prefabs[j], new Vector3(0, 1000, 0), Quaternion.identity);
                    PutbackSpawnObject(add);
                    yield return 1;
                }
            }
        }

        for (int j = 0; j < builds.Length; j++)
        {
            if (builds[j] != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject add = Instantiate(builds[j], new Vector3(0, 1000, 0), Quaternion.identity);
                    PutbackSpawnObject(add);
                    yield return 1;
                }
            }
        }

        for (int j = 0; j < enemys.Length; j++)
        {
            if (enemys[j] != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject add = Instantiate(enemys[j], new Vector3(0, 1000, 0), Quaternion.identity);
                    PutbackSpawnObject(add);
                    yield return 1;
                }
              }
        }
        if (callback != null) callback();
    }

    void LoadSpecialAsset()
    {
        // Resource paths use the role index plus one: index 0 loads prop/weapon1_2, prop/weapon1_3
        // and prop/wing_1. Each object is parented under this manager and kept hidden until used.
        int index = GameDataManager.getCurrentRoleIndex();
        weaponIcon1 = Instantiate(Resources.Load<GameObject>("prop/weapon" + (index + 1) + "_2"));
        weaponIcon1.transform.parent = this.transform;
        weaponIcon1.SetActive(false);

        weaponIcon2 = Instantiate(Resources.Load<GameObject>("prop/weapon" + (index + 1) + "_3"));
        weaponIcon2.transform.parent = this.transform;
        weaponIcon2.SetActive(false);

        wingIcon = Instantiate(Resources.Load<GameObject>("prop/wing_" + (index + 1)));
        wingIcon.transform.parent = this.transform;
        wingIcon.SetActive(false);

        goldRewardBox = Instantiate(Resources.Load<GameObject>("Open_scene/LevelRewardBox_gold"));
        goldRewardBox.transform.parent = this.transform;
        goldRewardBox.SetActive(false);

        cuprumRewardBox = Instantiate(Resources.Load<GameObject>("Open_scene/LevelRewardBox_cuprum"));
        cuprumRewardBox.transform.parent = this.transform;
        cuprumRewardBox.SetActive(false);

        leftFieldWall = Instantiate(Resources.Load<GameObject>("Build/Fx_fengqiang_1"));
        leftFieldWall.transform.parent = this.transform;
        leftFieldWall.SetActive(false);

        // The two walls are separate instances of the same resource, so ShowFieldWall can place
        // each one independently.
        rightFieldWall = Instantiate(Resources.Load<GameObject>("Build/Fx_fengqiang_1"));
        rightFieldWall.transform.parent = this.transform;
        rightFieldWall.SetActive(false);

        // Only the prefab reference is kept; nothing is instantiated from it here.
        independentCameraPrefab = Resources.Load<GameObject>("Open_scene/RoadIndependentCamera");
    }

    IEnumerator LoadAsset(int sceneId)
    {
        HowinLog.Error("SpawnManager LoadAsset");

        // This coroutine fills the progress range from 0.7 toward 1.0.
        AssetManager.instance.loadedAssetPercent = 0.7f;

        // PK mode decides which panel's buffer pool is initialized before loading starts.
        if (!GameControl.instance.isPKMode)
        {
            GameRunUI.initBufferPool();
        }
        else
        {
            PKGameRunPanel.initBufferPool();
        }

        ImportLightData();

        LoadSpecialAsset();//加载特别的资源，预加载时加载

        // totalCount is CoinNum plus the counts of every build, enemy, obstacle and trap entry.
        // For example, 50 coins plus entries of 10, 20, 15 and 5 gives 100.
        int totalCount = CoinNum;

        // Per-level data is read from PreloadingData/Level followed by the current level ID. A
        // null result falls through to string mode, or otherwise leaves the Inspector arrays as
        // they are.
        var preloadData = XMLReader<PreloadingData>.ImportXMLDataInPlayingMode("PreloadingData/Level" + GroundManager.instance.levelID);
        if (preloadData != null)
        {
            for (int i = 0; i < preloadData.buildDataList.Count; i++)
            {
                totalCount += preloadData.buildDataList[i].count;
            }
            for (int i = 0; i < preloadData.enemyDataList.Count; i++)
            {
                totalCount += preloadData.enemyDataList[i].count;
            }
            for (int i = 0; i < preloadData.obstacleDataList.Count; i++)
            {
                totalCount += preloadData.obstacleDataList[i].count;
            }
            for (int i = 0; i < preloadData.trapDataList.Count; i++)
            {
                totalCount += preloadData.trapDataList[i].count;
            }
        }

        int preloadedCount = 0;

        if (preloadData != null)
        {
            // Builds are named directly in the data, so the array is rebuilt at the data's size
            // and in list order. A missing resource is logged, its count is skipped, and its slot
            // stays null.
            builds = new GameObject[preloadData.buildDataList.Count];
            buildNames = new string[builds.Length];

            for (int i = 0; i < builds.Length; i++)
            {
                buildNames[i] = preloadData.buildDataList[i].buildName;
                builds[i] = Resources.Load<GameObject>("Build/" + buildNames[i]);
                if (builds[i] == null)
                {
                    HowinLog.Error("Build: " + buildNames[i]);
                    continue;
                }
                for (int j = 0; j < preloadData.buildDataList[i].count; j++)
                {
                    GameObject add = Instantiate(builds[i], new Vector3(0, 1000, 0), Quaternion.identity);
                    add.name = buildNames[i];
                    PutbackSpawnObject(add);

                    // Progress is computed before the increment, so with totalCount 100 the 41st
                    // object reports 0.7 + 0.3 * 40 / 100 = 0.82. The float factor makes the
                    // division floating point. Yielding on every fifth object spreads
                    // instantiation over several frames.
                    AssetManager.instance.loadedAssetPercent = 0.7f + 0.3f * preloadedCount / totalCount;
                    preloadedCount++;
                    if (preloadedCount % 5 == 0)
                    {
                        yield return 1;
                    }
                }
            }

            // Enemy, obstacle and trap entries carry 1-based IDs into the name arrays, so ID 3
            // loads the resource named in enemyNames[2] into enemys[2]. Each ID must lie between 1
            // and the name array's length. Unlisted IDs stay null and cannot be served by
            // GetSpawnObject.
            enemys = new GameObject[enemyNames.Length];

            for (int i = 0; i < preloadData.enemyDataList.Count; i++)
            {
                enemys[preloadData.enemyDataList[i].enemyID - 1] = Resources.Load<GameObject>("Enemy/" + enemyNames[preloadData.enemyDataList[i].enemyID - 1]);
                if (enemys[preloadData.enemyDataList[i].enemyID - 1] == null)
                {
                    UnityEngine.Debug.LogError("Enemy: " + preloadData.enemyDataList[i].enemyID);
                    continue;
                }
                for (int j = 0; j < preloadData.enemyDataList[i].count; j++)
                {
                    GameObject add = Instantiate(enemys[preloadData.enemyDataList[i].enemyID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                    add.name = enemyNames[preloadData.enemyDataList[i].enemyID - 1];
                    // InitFsm is called once for each preloaded enemy before it enters the pool.
                    // Instances created later by the get methods do not receive this call in this
                    // class.
                    add.GetComponent<Enemy>().InitFsm();
                    
                    PutbackSpawnObject(add);

                    AssetManager.instance.loadedAssetPercent = 0.7f + 0.3f * preloadedCount / totalCount;
                    preloadedCount++;
                    if (preloadedCount % 5 == 0)
                    {
                        yield return 1;
                    }
                }
            }

            prefabs = new GameObject[prefabNames.Length];

            for (int i = 0; i < preloadData.obstacleDataList.Count; i++)
            {
                prefabs[preloadData.obstacleDataList[i].obstacleID - 1] = Resources.Load<GameObject>("Obstacle/" + prefabNames[preloadData.obstacleDataList[i].obstacleID - 1]);
                if (prefabs[preloadData.obstacleDataList[i].obstacleID - 1] == null)
                {
                    UnityEngine.Debug.LogError("Obstacle: " + preloadData.obstacleDataList[i].obstacleID);
                    continue;
                }
                for (int j = 0; j < preloadData.obstacleDataList[i].count; j++)
                {
                    GameObject add = Instantiate(prefabs[preloadData.obstacleDataList[i].obstacleID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                    add.name = prefabNames[preloadData.obstacleDataList[i].obstacleID - 1];
                    PutbackSpawnObject(add);

                    AssetManager.instance.loadedAssetPercent = 0.7f + 0.3f * preloadedCount / totalCount;
                    preloadedCount++;
                    if (preloadedCount % 5 == 0)
                    {
                        yield return 1;
                    }
                }
            }

            traps = new GameObject[trapNames.Length];

            for (int i = 0; i < preloadData.trapDataList.Count; i++)
            {
                traps[preloadData.trapDataList[i].trapID - 1] = Resources.Load<GameObject>("Trap/" + trapNames[preloadData.trapDataList[i].trapID - 1]);
                if (traps[preloadData.trapDataList[i].trapID - 1] == null)
                {
                    UnityEngine.Debug.LogError("Trap: " + preloadData.trapDataList[i].trapID);
                    continue;
                }
                for (int j = 0; j < preloadData.trapDataList[i].count; j++)
                {
                    GameObject add = Instantiate(traps[preloadData.trapDataList[i].trapID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                    add.name = trapNames[preloadData.trapDataList[i].trapID - 1];
                    PutbackSpawnObject(add);

                    AssetManager.instance.loadedAssetPercent = 0.7f + 0.3f * preloadedCount / totalCount;
                    preloadedCount++;
                    if (preloadedCount % 5 == 0)
                    {
                        yield return 1;
                    }
                }
            }
        }
        else if (isStringMode)
        {
            // String mode only resolves names to prefabs and pre-instantiates nothing except
            // coins, so the pool fills only as objects are put back. Empty names leave null slots.
            prefabs = new GameObject[prefabNames.Length];
            for (int i = 0; i < prefabNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(prefabNames[i]))
                {
                    prefabs[i] = Resources.Load<GameObject>("Obstacle/" + prefabNames[i]);
                }
            }

            builds = new GameObject[buildNames.Length];
            for (int i = 0; i < buildNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(buildNames[i]))
                {
                    builds[i] = Resources.Load<GameObject>("Build/" + buildNames[i]);
                }
            }

            enemys = new GameObject[enemyNames.Length];
            for (int i = 0; i < enemyNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(enemyNames[i]))
                {
                    enemys[i] = Resources.Load<GameObject>("Enemy/" + enemyNames[i]);
                }
            }

            traps = new GameObject[trapNames.Length];
            for (int i = 0; i < trapNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(trapNames[i]))
                {
                    traps[i] = Resources.Load<GameObject>("Trap/" + trapNames[i]);
                }
            }
        }

        // Coins come from pickups[0] in every mode, yielding every tenth object. With no pickups,
        // the loop adds nothing.
        for (int i = 0; i < CoinNum; i++)
        {
            if (pickups != null && pickups.Length != 0)
            {
                GameObject add = Instantiate(pickups[0], new Vector3(0, 1000, 0), Quaternion.identity);
                PutbackSpawnObject(add);

                AssetManager.instance.loadedAssetPercent = 0.7f + 0.3f * preloadedCount / totalCount;
                preloadedCount++;
                if (preloadedCount % 10 == 0)
                {
                    yield return 1;
                }
            }
        }

        yield return 1;

        if (callback != null) callback();

        HowinLog.Error("SpawnManager LoadAsset Finish");
    }



    /// 导入光照数据文件
    /// <summary>
    /// 导入光照数据文件
    /// </summary>
    public void ImportLightData()
    {
    }

    private void AddLightData(GameObject obj)
    {
    }

    /// <summary>
    /// Returns the obstacle info and build info of the first entry whose levelId matches, joined by
    /// a semicolon. It returns null when no entry matches.
    /// </summary>
    private string GetObstacleLoadInfo(int levelId)
    {
        for (int i = 0; i < obstacleLoadInfo.Length; i++)
        {
            if (obstacleLoadInfo[i].levelId == levelId)
            {
                return obstacleLoadInfo[i].obstacleInfo + ";" + obstacleLoadInfo[i].buildInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Number of pickups[0] copies that both loading coroutines pool; it is also part of
    /// totalCount.
    /// </summary>
    public int CoinNum = 50;

    /// 获取道路上的物品、障碍物、收集物
    /// <summary>
    /// 获取道路上的物品、障碍物、收集物
    /// </summary>
    /// <param name="type"></param>
    /// <param name="spawnID"></param>
    /// <returns></returns>
    public GameObject GetSpawnObject(SpawnType type, int spawnID)
    {
        // spawnID is 1-based and only its upper bound is checked. An ID of 0 or less throws inside
        // the try, is logged with type and ID, and gives null. Null slots and types without a case
        // also give null.
        try
        {

            switch (type)
            {
                case SpawnType.收集物:
                    if (spawnID <= pickups.Length && pickups[spawnID - 1] != null)
                    {
                        return GetSpawnObjectByPrefab(pickups[spawnID - 1]);

                    }
                    break;
                case SpawnType.障碍物:
                    if (spawnID <= prefabs.Length && prefabs[spawnID - 1] != null)
                    {
                        GameObject returnObject = GetSpawnObjectByPrefab(prefabs[spawnID - 1]);

                        AddLightData(returnObject);
                        return returnObject;
                    }
                    break;
                case SpawnType.道具:
                    if (props != null && spawnID <= props.Length && props[spawnID - 1] != null)
                    {
                        return GetSpawnObjectByPrefab(props[spawnID - 1]);
                    }
                    break;
                case SpawnType.小怪:
                    if (spawnID <= enemys.Length && enemys[spawnID - 1] != null)
                    {
                        return GetSpawnObjectByPrefab(enemys[spawnID - 1]);
                    }
                    break;
                case SpawnType.Boss1:
                    if (spawnID <= bossPrefabs.Length && bossPrefabs[spawnID - 1] != null)
                    {
                        return GetSpawnObjectByPrefab(bossPrefabs[spawnID - 1]);
                    }
                    break;
                case SpawnType.陷阱:
                    if (spawnID <= traps.Length && traps[spawnID - 1] != null)
                    {
                        return GetSpawnObjectByPrefab(traps[spawnID - 1]);
                    }
                    break;
            }

        }
        catch (System.Exception ex)
        {
            HowinLog.Log(ex.Message, type, spawnID);
        }
        return null;
    }


    /// <summary>
    /// Scratch fields shared by all get and putback methods for TryGetValue results and the chosen
    /// object; each call overwrites them.
    /// </summary>
    List<GameObject> tmpList;
    GameObject obj;

    public GameObject GetSpawnObjectByPrefab(GameObject prefab, bool isBuild = false)
    {
        try
        {
            if (prefab == null) return null;




            // The key is the prefab name, which equals pooled objects' names after
            // PutbackSpawnObject strips (Clone) or loading renames them. The first pooled entry is
            // taken and detached from the manager. It stays inactive, so the caller must activate
            // it, whereas a fresh instance keeps the prefab's own active state.
            if (objectDicPool.TryGetValue(prefab.name, out tmpList))
            {
                if (tmpList.Count > 0)
                {
                    obj = tmpList[0];
                    tmpList.RemoveAt(0);
                    obj.transform.parent = null;
                    AddLightData(obj);

                    return obj;
                }
            }
            // With no pooled copy, a new instance is made at y 1000. It joins the pool only when
            // put back.
            obj = Instantiate(prefab, new Vector3(0, 1000, 0), Quaternion.identity);
            AddLightData(obj);
            return obj;
        }
        catch (System.Exception ex)
        {
            HowinLog.Log(ex.Message);
            return null;
        }
    }

    /// <param name="bossID"></param>
    /// <returns></returns>
    public GameObject GetBossObject(int bossID)
    {
        try
        {

            // bossID is 1-based. An out-of-range ID or a null prefab throws inside the try, is
            // logged, and returns null.
            if (objectDicPool.TryGetValue(bossPrefabs[bossID - 1].name, out tmpList))
            {
                if (tmpList.Count > 0)
                {
                    obj = tmpList[0];
                    tmpList.RemoveAt(0);
                    obj.transform.parent = null;

                    return obj;
                }
            }
            obj = Instantiate(bossPrefabs[bossID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
            return obj;
        }
        catch (System.Exception ex)
        {
            HowinLog.Log(ex.Message);
            return null;
        }
    }


    /// 获取可收集物品
    /// <summary>
    /// 获取可收集物品
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public GameObject GetSpawnObject(SpawnType type)
    {
        // Here the enum's integer value, not a 1-based ID, indexes prefabs: a type whose value is
        // 2 uses prefabs[2]. There is no try block, so a bad index or null prefab throws to the
        // caller.
        if (objectDicPool.TryGetValue(prefabs[(int)type].name, out tmpList))
        {
            if (tmpList.Count > 0)
            {
                obj = tmpList[0];
                tmpList.RemoveAt(0);
                obj.transform.parent = null;


                return obj;
            }
        }
        obj = Instantiate(prefabs[(int)type], new Vector3(0, 1000, 0), Quaternion.identity);
        return obj;
    }

    /// 获取障碍物
    /// <summary>
    /// 获取障碍物
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public GameObject GetSpawnObject(int ID)
    {
        try
        {
            // ID is 1-based into prefabs. A null slot is logged and returns null; an out-of-range
            // ID is caught below.
            if (prefabs[ID - 1] == null)
            {
                HowinLog.Log("ID: " + ID + " 的障碍物不存在！");
                return null;
            }
            if (objectDicPool.TryGetValue(prefabs[ID - 1].name, out tmpList))
            {
                if (tmpList.Count > 0)
                {
                    obj = tmpList[0];
                    tmpList.RemoveAt(0);
                    obj.transform.parent = null;

                    AddLightData(obj);

                    return obj;
                }
            }

            obj = Instantiate(prefabs[ID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
            AddLightData(obj);

            return obj;
        }
        catch (System.Exception ex)
        {
            HowinLog.Log(ex.Message);

            return null;
        }
    }

    /// 回收障碍物
    /// <summary>
    /// 回收障碍物
    /// </summary>
    /// <param name="obj"></param>
    public void PutbackSpawnObject(GameObject obj)
    {
        // Self is set in Awake; before that, the object is destroyed instead of pooled.
        if (Self == null)
        {
            Destroy(obj);
            return;
        }
        if (obj == null)
        {
            return;
        }
        // Instantiate names a copy after its prefab plus (Clone). Stripping it, so that
        // Coin(Clone) becomes Coin, makes the key match the prefab name the get methods look up.
        obj.name = obj.name.Replace("(Clone)", "");
        if ( obj.activeSelf) obj.SetActive(false);
        // Pooled objects sit under this manager, which is how LoadObjectAsset's child loop finds
        // and destroys them.
        obj.transform.parent = this.transform;
        if (objectDicPool.TryGetValue(obj.name, out tmpList))
        {
            // An object already in its list is not added twice, so a repeated putback leaves the
            // list unchanged.
            if (tmpList.Contains(obj))
            {
                return;
            }
            tmpList.Add(obj);
        }
        else
        {
            tmpList = new List<GameObject>();
            tmpList.Add(obj);
            objectDicPool.Add(obj.name, tmpList);
        }



    }

    /// <summary>
    /// 获取场景物体用于编辑器
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public GameObject GetSpawnObjectInEdit(SpawnType type)
    {
        // Editor helper that bypasses the pool and indexes prefabs by the enum value, as
        // GetSpawnObject(SpawnType) does.
        GameObject obj = null;
        if (prefabs[(int)type] != null)
        {
            obj = Instantiate(prefabs[(int)type], new Vector3(0, 1000, 0), Quaternion.identity);
        }

        return obj;
    }

    /// <summary>
    /// 障碍物
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public GameObject GetSpawnObjectInEdit(int ID)
    {
        // String mode loads the obstacle from Resources by name on each call; otherwise the
        // Inspector prefab is used. Both branches require ID between 1 and the array length, and
        // both log invalid IDs.
        if (isStringMode)
        {
            if (ID >= 1 && ID <= prefabNames.Length && !string.IsNullOrEmpty(prefabNames[ID-1]))
            {
                var obj = Instantiate(Resources.Load("Obstacle/" + prefabNames[ID - 1]), new Vector3(0, 1000, 0), Quaternion.identity) as GameObject;
                AddLightData(obj);

                return obj;
            }
        }
        else
        {
            if (ID >= 1 && ID <= prefabs.Length)
            {
                if (prefabs[ID - 1] != null)
                {
                    var obj = Instantiate(prefabs[ID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                    AddLightData(obj);

                    return obj;
                }
            }
        }
        HowinLog.Log("GetSpawnObjectInEdit ID无效 ：" + ID);
        return null;
    }

    public GameObject GetBuildObjectInEdit(string name)
    {
        // The copy is renamed to the requested name, which drops the (Clone) suffix.
        var build = GetBuildPrefabInEditor(name);
        if (build != null)
        {
            GameObject buildInInspector = Instantiate(build);
            buildInInspector.name = name;
            AddLightData(buildInInspector);
            return buildInInspector;
        }
        else
        {
            HowinLog.Error("error: 未找到build(" + name + ")!");
            return null;
        }
    }

    public GameObject GetBuildPrefabInEditor(string name)
    {
        // String mode compares against buildNames and loads from Resources on a match; otherwise
        // it compares prefab names in builds. The first match wins, and null means no match.
        if (isStringMode)
        {
            for (int i = 0; i < buildNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(buildNames[i]))
                {
                    if (buildNames[i] == name)
                    {
                        return Resources.Load<GameObject>("Build/" + buildNames[i]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < builds.Length; i++)
            {
                if (builds[i] != null)
                {
                    if (builds[i].name == name)
                    {
                        return builds[i];
                    }
                }
            }
        }
        return null;
    }

    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject GetBuildPrefab(string name)
    {
        // Runtime lookup by prefab name over builds, which LoadAsset fills from preloading data or
        // string mode. It returns the prefab itself, not an instance.
        for (int i = 0; i < builds.Length; i++)
        {
            if (builds[i] != null)
            {
                if (builds[i].name == name)
                {
                    return builds[i];
                }
            }
        }
        return null;
    }

    public GameObject GetSpawnObjectInEdit(SpawnType type, int spawnID)
    {
        GameObject obj = null;
        // Only obstacles, pickups and props are handled, by 1-based ID with only the upper bound
        // checked; any other type returns null.
        switch (type)
        {


            case SpawnType.障碍物:
                if (spawnID <= prefabs.Length && prefabs[spawnID - 1] != null)
                {
                    obj = Instantiate(prefabs[spawnID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                }
                break;
            case SpawnType.收集物:
                if (spawnID <= pickups.Length && pickups[spawnID - 1] != null)
                {
                    obj = Instantiate(pickups[spawnID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                }
                break;
            case SpawnType.道具:
                if (spawnID <= props.Length && props[spawnID - 1] != null)
                {
                    obj = Instantiate(props[spawnID - 1], new Vector3(0, 1000, 0), Quaternion.identity);
                }

                break;

        }
        return obj;
    }

    public GameObject GetTrapPrefabByEditor(int ID)
    {
        // Returns the trap prefab for a 1-based ID. In string mode it is loaded by name; otherwise
        // it comes from traps, whose slot may be null.
        if (isStringMode)
        {
            if (ID > 0 && ID <= trapNames.Length && !string.IsNullOrEmpty(trapNames[ID - 1]))
            {
                return Resources.Load<GameObject>("Trap/" + trapNames[ID - 1]);
            }
        }
        else if (ID > 0 && ID <= traps.Length)
        {
            return traps[ID - 1];
        }
        return null;
    }

    [ContextMenu("更新ID")]
    public void UpdateObstacleID()
    {
        // Gives each pickup prefab's PickupSpawn a spawnID of its index plus one, so pickups[0]
        // gets 1, matching the 1-based pickup lookup in GetSpawnObject. Every slot must hold a
        // prefab.
        for (int i = 0; i < pickups.Length; i++)
        {

            PickupSpawn build = pickups[i].GetComponent<PickupSpawn>();
            if (build != null) build.spawnID = i + 1;
        }
        
    }

    /// <summary>
    /// These are created by LoadSpecialAsset and parented under this manager; they are null until a
    /// loading coroutine has run.
    /// </summary>
    public GameObject weaponIcon1, weaponIcon2, wingIcon;
    public GameObject goldRewardBox;
    public GameObject cuprumRewardBox;
    public GameObject leftFieldWall, rightFieldWall;

    public void ShowFieldWall(float left, float right)
    {
        // Keeps the player's x and y and moves only z. With left 0, right 10 and fieldWallOffset
        // 1, the walls sit at z 1 and z 9. The walls from LoadSpecialAsset must already exist.
        Vector3 pos = PlayerControl.Instance.trans.position;
        pos.z = left + GroundManager.instance.fieldWallOffset;
        leftFieldWall.transform.position = pos;
        leftFieldWall.SetActive(true);
        pos.z = right - GroundManager.instance.fieldWallOffset;
        rightFieldWall.transform.position = pos;
        rightFieldWall.SetActive(true);
    }
    public void HideFieldWall()
    {
        leftFieldWall.SetActive(false);
        rightFieldWall.SetActive(false);
    }

    /// <summary>
    /// LoadSpecialAsset assigns this as a prefab reference only.
    /// </summary>
    public GameObject independentCameraPrefab;
}
