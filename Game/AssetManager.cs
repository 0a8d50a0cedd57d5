/*
 * Pools road segment GameObjects per theme, building each one from serialized segment data under
 * Resources. LoadAsset starts a coroutine that, when PlayerControl.Instance exists, builds the
 * number of copies each map entry asks for. It parks them under "Map<theme>" children and advances
 * loadedAssetPercent before calling the stored callback. getObject hands out a pooled copy by
 * name, and falls back first to building a new one from segment data, then to instantiating a
 * prefab. Names follow "Road_<theme>_<id>", and the middle number picks the theme's dictionary at
 * index theme minus one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using RoadSystem;


//资源管理器，加载资源出去
public class AssetManager : MonoBehaviour
{
    public static AssetManager instance;
	/// <summary>
	/// Awake creates one dictionary for each theme up to this count.
	/// </summary>
	public int						countThemes = 4;//资源所有主题个数
	/// <summary>
	/// One dictionary per theme, indexed by theme id minus one, mapping a segment name to its idle
	/// pooled copies.
	/// </summary>
	public Dictionary<string, List<GameObject>>[]	dicArrys;//资源对象《资源名称，资源对象列表》
    /// <summary>
    /// Scratch list shared by addObject and getObject as the TryGetValue target.
    /// </summary>
    private List<GameObject>        tmpList;//资源对象
    /// <summary>
    /// Pooled copies are moved to this position when they are added to the pool.
    /// </summary>
    private Vector3 initLocation = new Vector3(0, 1000, 0);
    /// <summary>
    /// Cached own transform; the per-theme "Map&lt;theme&gt;" containers are created under it.
    /// </summary>
    private Transform trans; //Map场景对象

    [HideInInspector]
    public float                    loadedAssetPercent = 0f;//资源载入百分比

	public OnAssetLoaded			assetLoadedCallBack;//资源载入成功后回调
    public OnAssetLoaded            removeAndLoadCallback;//游戏开始后载入

    void Awake()
    {
        instance = this;

		dicArrys = new Dictionary<string, List<GameObject>>[4];
		for(int i = 0;i < countThemes;i ++){
			dicArrys[i] = new Dictionary<string, List<GameObject>>();
		}
        trans = transform;
    }
	//载入资源
    public void LoadAsset(OnAssetLoaded callBack)
    {
        HowinLog.Error("LoadAsset");
		assetLoadedCallBack = callBack;

        loadedAssetPercent = 0f;
		// Started by method name, so Unity resolves the coroutine by that string at run time.
		StartCoroutine("LoadSceneAsset");
    }

	//载入资源对象
	IEnumerator LoadSceneAsset(){

        HowinLog.Error("LoadSceneAsset");
		DataController.GCCollect();

		//判断游戏是否是从退出到开始开始,如果是，则加载资源
		if(PlayerControl.Instance != null){

            Dictionary<int, Dictionary<int, LoadMapInfo>> aAll = GroundManager.instance.mapRandom.GetAllMapID();
            // Total entries across all themes, used to split 0.6 evenly: 3 themes with 5 ids each
            // gives 15 entries, so each loaded entry adds 0.04.
            int iMap = 0;
            foreach (int i in aAll.Keys)
            {
                iMap += aAll[i].Keys.Count;
            }

			foreach(int themeId in aAll.Keys){
                Dictionary<int, LoadMapInfo> aMap = aAll[themeId];
                foreach (int id in aMap.Keys)
                {
                        string segmentName = "Road_" + themeId + "_" + id;

                        GameObject prefab = GetRoadSystemObj(segmentName);
                        if (prefab != null)
                        {
                            int num = aMap[id].num;

                            // The first copy reuses the object already built for the null check,
                            // and the remaining num minus one copies are built fresh.
                            for (int temp = 1; temp <= num; temp++)
                            {
                                if (temp == 1)
                                    addObject(prefab); 
                                else
                                    addObject(GetRoadSystemObj(segmentName));
                            }

                            loadedAssetPercent += 0.6f / iMap;
                            // Waits one frame per entry so progress can be shown between builds.
                            yield return 1;
                        }
                        else
                        {
                            // A missing entry adds no progress, which the fixed 0.6 below makes up
                            // for.
                            HowinLog.Error("Scene" + themeId + "/Road_" + themeId + "_" + id + " 不存在！");
                        }
                }
			}

            // Snaps to 0.6 to cover skipped entries and float rounding.
            loadedAssetPercent = 0.6f;
        }

		loadedAssetPercent = 0.7f;
        HowinLog.Error("LoadSceneAsset End!");

        // Called on both paths, once loading is done.
        assetLoadedCallBack();
    }
	//添加资源对象
	public void addObject(GameObject _obj,bool isActive = true){
        _obj.transform.position = initLocation;
        // Stripping "(Clone)" keeps the pool key equal to the name getObject asks for.
        _obj.name = _obj.name.Replace("(Clone)","");
		string zoneName = _obj.name;
		string[] breaks = zoneName.Split('_');
		// A name without an underscore returns here, after the object has been moved but before it
		// is parented or pooled.
		if(breaks.Length == 1)return;
		// For "Road_2_3" this gives theme 2 and dictionary index 1; a non-numeric middle part
		// makes int.Parse throw.
		int themeId = int.Parse(breaks[1]);
        // The theme container is created the first time an object of that theme is pooled.
        Transform themeTrans = trans.Find("Map" + themeId);
        if (themeTrans == null)
        {
            themeTrans = new GameObject("Map" + themeId).transform;
            themeTrans.parent = trans;
        }
        _obj.transform.parent = themeTrans;

        if(dicArrys[themeId - 1].TryGetValue(zoneName,out tmpList)){
			// An object already in the list is only logged, so each object is pooled at most once.
			if(tmpList.Contains(_obj)){
				HowinLog.Log(_obj + "already exist");
			}else{
				tmpList.Add(_obj);
			}
		}else{
			tmpList = new List<GameObject>();
			tmpList.Add(_obj);
			dicArrys[themeId - 1].Add(zoneName,tmpList);
		}
	}
	//返回GameObject
	public GameObject getObject(string _tag){
        tmpList = null;
		int next = int.Parse(_tag.Split('_')[1]);
        dicArrys[next - 1].TryGetValue(_tag, out tmpList);
		GameObject result;
		if(tmpList != null)
        {
            if (tmpList.Count > 0)
            {
                // Takes the oldest pooled copy and detaches it from its theme container; its
                // position stays at the parking spot.
                result = tmpList[0];
                tmpList.RemoveAt(0);
                result.transform.parent = null;
                return result;
            }
        }
        // When the pool is missing or empty, a new copy is built from segment data.
        result = GetRoadSystemObj(_tag);
        if (result != null)
        {
            return result;
        }
        else
        {
            // Last fallback loads a prefab from "Scene<theme>/<name>" and logs the instantiation
            // as an error.
            GameObject prefab = (GameObject)Resources.Load("Scene" + next + "/" + _tag,typeof(GameObject));
            if(prefab != null)
            {
                result = GameObject.Instantiate(prefab);
                HowinLog.Error("*********map: " + result.name + " error********");
                // The tag is used as the name so the copy can be pooled under it later.
                result.name = _tag;
                // Frees assets that are no longer referenced after the prefab was instantiated.
                Resources.UnloadUnusedAssets();
                if (result != null)
                    return result;
            }
            else
            {
                HowinLog.Log("Scene" + next + "/" + _tag + " 不存在!");
            }
		    // Null is returned when neither segment data nor a prefab exists.
		    return null;
        }
    }


    /// <summary>
    /// 获取下一关的主题
    /// </summary>
    public int GetNextMapId(int theme)
    {
        //依据地图随机算法获取下一关编号
        print("GetNextMapId:" + theme);
        // Integer Random.Range excludes its upper bound, so adding 1 yields 1 through GetMaxSubID
        // inclusive, which is 1 to 5 here.
        int id = 0;
        //随机路段
        id = UnityEngine.Random.Range(1, GetMaxSubID(theme) + 1);

        return id;
    }

    int GetMaxSubID(int themeId)
    {
        // Returns 5 for every theme; themeId is not used.
        return 5;
    }
    /// <summary>
    /// 获取指定下一条赛道所使用的游戏对象
    /// </summary>
    /// <param name="themeId"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject GetRoad(int themeId, int id = 1)
    {
        HowinLog.Log("GetRoad:" + themeId + " " + id);
        // Builds the pool key, for example theme 2 and id 3 give "Road_2_3".
        return getObject("Road_" + themeId + "_" + id);
    }
    /// <summary>
    /// Build a road gameobject from the serialized segment data
    /// </summary>
    /// <param name="segmentName">Segment name</param>
    private GameObject GetRoadSystemObj(string segmentName)
    {
        // Null when no TextAsset exists under "Segments/".
        Segment segment = LoadRoadSystemSegment(segmentName);
        if (segment == null) return null;
        // The root is named after the segment so it can be pooled under that name, and the mesh
        // goes into a child "model" with an identity local transform.
        GameObject newRoad = new GameObject(segmentName);
        Transform model = new GameObject("model").transform;
        model.parent = newRoad.transform;
        model.localPosition = Vector3.zero;
        model.localRotation = Quaternion.identity;
        model.localScale = Vector3.one;

        RoadModelConfig.CreateChunkFromSegmentGenerator(segment, newRoad.transform, model);
        return newRoad;
    }
    public static Segment LoadRoadSystemSegment(string segmentName)
    {
        TextAsset asset = Resources.Load("Segments/" + segmentName, typeof(TextAsset)) as TextAsset;
        if (asset == null) return null;
        Segment segment = (Segment)DataSerializer.Deserialize(asset.bytes, SegmentFactory.Instance);
        // The segment id is taken from the asset's name.
        segment.id = asset.name;
        // The text asset is unloaded once its bytes have been deserialized.
        Resources.UnloadAsset(asset);
        return segment;
    }
}
