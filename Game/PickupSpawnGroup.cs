/*
 * Keeps a list of local pickup positions for one group and fills them from the spawn pool. In the
 * editor, Serialize records the local positions of the current children into position and deletes
 * the children, and Deserialize spawns edit-mode copies back when none exist. At run time,
 * ShowPickup returns the previous pickups and starts InitPickUp, which spawns one pickup per
 * frame. One random slot may take a special item instead of the default one, and HidePickup
 * returns a single slot.
 */
using UnityEngine;
using System.Collections;


public class PickupSpawnGroup : MonoBehaviour {

	public int containerId;
	public Vector3[] position;
	public SpawnType spawnType;
	public int spawnID;//这里编辑器序列化保存的生成物品的id
	public GameObject[] pickupArr;//生成的对象数组
	public Transform Self;
	public SpawnGroupType spawnGroupType = SpawnGroupType.曲线;
	public bool isSpawned = false; // 是否已经生成过(清过一次金币后再出来就不生成了)
	public float fruitRate;//生成水果的概率
	public bool isAllFruit;//是否只生成水果
	public int minFruitIndex;//生成水果的 随机范围 Min
	public int maxFruitIndex;//生成水果的 随机范围 Max
	public bool isTriggerCreate;//是否是被trigger激活生成
	public Vector3[] splinePointsPos;//曲线的编辑点路径
	/// <summary>
	/// Slot that receives the special item; -1 means none.
	/// </summary>
	private int boxPosId=-1;
	private bool isDropBinggan = false;
	/// <summary>
	/// 是否生成了 收集物箱子
	/// </summary>
	private bool isDropBox = false;
	public string money;//关卡对应的金钱
	AbsorbCoins absorbCoins;
	void Awake ()
	{
		Self = transform;
		absorbCoins = GetComponent<AbsorbCoins>();
	}

	/// <summary>
	/// World position of the first slot, or the group's own position when there are no slots.
	/// </summary>
	public Vector3 StartPickupPosition ()
	{
		if (position.Length > 0) {
			return Self.TransformPoint (position [0]);
		} else {
			return Self.position;
		}
	}

	public void ShowPickup()
	{
		// Pickups from the previous show go back to the pool before the array is replaced with one
		// sized to position.
		if (pickupArr != null) {
			for (int i = 0; i < pickupArr.Length; i++) {
				HidePickup(i);
			}
		}
		pickupArr = null;
		pickupArr = new GameObject[position.Length];
		boxPosId = -1;
		isDropBinggan = isDropBox = false;
		// Started by name, so it can also be stopped by the same name.
		StartCoroutine("InitPickUp");
	}

	IEnumerator	 InitPickUp()
	{
		//不用到每帧可能产生道具的地方
		isDropBox = ItemDropMgr.IsDropBox();

		isDropBox = false;
        
        


        // fruitRate works on a 0..100 scale against an integer roll in 0..99: fruitRate 30 passes
        // for 30 of the 100 values.
        if (!isDropBox) isDropBinggan = Random.Range(0, 100) < fruitRate;

		if(isDropBox)
		{
			boxPosId = Random.Range(0,position.Length);
		}
		else if(isDropBinggan)
		{
			// minFruitIndex and maxFruitIndex are 1-based and inclusive, and the -1 turns them
			// into a 0-based slot, so 1..3 gives slot 0, 1 or 2. A result outside the slot range
			// matches no slot.
			boxPosId = Random.Range(minFruitIndex,maxFruitIndex+1) - 1;
		}

		GameObject pickupGo = null;

		for(int i = 0; i < position.Length; i ++)
		{
			// Only an object still parented to this group is returned to the pool; one that was
			// moved elsewhere is left alone.
			if (pickupArr[i] != null && pickupArr[i].transform.parent == Self) {
					SpawnManager.Instance.PutbackSpawnObject(pickupArr[i]);
			}

			//生成菠萝水果
			if(i == boxPosId)
			{
				int errInt = 0;//0 box 1 bingo 2 dollar
				if(isDropBox && !isAllFruit)
					pickupGo = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, 5);//5为 箱子 ID
				else
					pickupGo = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, spawnID);//spawnID 是菠萝的ID
				
				if(pickupGo != null)
				{
					pickupGo.transform.parent = Self;
					pickupGo.transform.localPosition = position[i];
					pickupGo.transform.rotation = Quaternion.identity;
					pickupGo.SetActive(true);
				}
				else
				{
					HowinLog.Log(new object[]{"Init Pickup == null 1" + errInt});
				}
			}
			else
			{
				//只掉落 水果(菠萝)的道具
				if(isAllFruit)
				{
					pickupGo = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, spawnID);
				}
				else
				{
					pickupGo = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, 1);//这里有把 小水果 放到里面
				}

				if(pickupGo != null)
				{
					pickupGo.transform.parent = Self;
					pickupGo.transform.localPosition = position[i];
					// Ordinary slots are tilted 90° about x, while the special slot keeps the
					// identity rotation.
					pickupGo.transform.rotation = Quaternion.Euler(90.0f,0f,0f);
					pickupGo.SetActive(true);
				}
				else
				{
					HowinLog.Log(new object[]{"Init Pickup == null 2"});
				}
			}

			// A failed spawn stores null, which HidePickup and the next show both skip.
			pickupArr[i] = pickupGo;

			// Yields after each slot so that a large group spreads its spawning over several
			// frames.
			yield return 1;

		}

		yield break;
	}

	/// <summary>
	/// 隐藏道具
	/// </summary>
	/// <param name="id">道具序号</param>
	public void HidePickup(int id)
	{
		// Same ownership check as in InitPickUp: only an object still under this group goes back
		// to the pool.
		if (pickupArr[id] != null && pickupArr[id].transform.parent == Self) {
				SpawnManager.Instance.PutbackSpawnObject(pickupArr[id]);
		}

		pickupArr[id] = null;
	}

	/// <summary>
	/// Runs from the component's context menu in the inspector.
	/// </summary>
	[ContextMenu("Serialize")]
	public void Serialize ()
	{
		if (spawnGroupType == SpawnGroupType.曲线) {
			SplineSerialize ();
		} else if (spawnGroupType == SpawnGroupType.手动) {
			ManualSerialize ();
		}


	}

	private void ManualSerialize ()
	{
		int count = transform.childCount;
		// With no children, the existing position array is kept unchanged.
		if (count == 0)
			return;
		position = new Vector3[count];
		for (int i = 0; i < count; i++) {
			position [i] = transform.GetChild (i).localPosition;
		}
		//节点序列化之后 清空当前收集物所在节点
		while (transform.childCount > 0) {
			// Always removes child 0, because each destroy shifts the remaining children down.
			DestroyImmediate (transform.GetChild (0).gameObject);
		}
	}

	private void SplineSerialize ()
	{
			
		int count = transform.childCount;
		if (count == 0)
			return;
		// When the first child's name starts with point, CreateGolds and HideSplineController are
		// sent to the other components on this object first. The child count is then read again,
		// since those calls can change the children.
		if (transform.GetChild (0).name.Substring (0, 5) == "point") {
			
			//进来说明是第一次创建动态的收集物,初始点是points下,而不是前面固定好的点
			HowinLog.Log (new object[]{"CreatePickUp"});
			gameObject.SendMessage ("CreateGolds");
			//通知曲线收集物的点，隐藏box和sphere
			gameObject.SendMessage ("HideSplineController");

			//获取子点的总个数，
			count = transform.childCount;
		}

		position = new Vector3[count];
		for (int i = 0; i < count; i++) {
			position [i] = transform.GetChild (i).localPosition;
		}
		//节点序列化之后 清空当前收集物所在节点
		while (transform.childCount > 0) {
			DestroyImmediate (transform.GetChild (0).gameObject);
		}
	}

	public void Deserialize ()
	{
		// Does nothing when children already exist, so repeated calls do not stack copies.
		if (transform.childCount > 0)
			return;
		
		GameObject pickupGo = null;
		for (int i = 0; i < position.Length; i++) {
			pickupGo = SpawnManager.Instance.GetSpawnObjectInEdit (SpawnType.收集物, spawnID);

			pickupGo.transform.parent = transform;
			pickupGo.transform.localPosition = position [i];
			pickupGo.transform.rotation = Quaternion.identity;
			pickupGo.SetActive (true);
		}
	}
}
