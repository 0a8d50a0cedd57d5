/*
 * Keeps a group of buildings as plain BuildInfo records and turns them into scene objects and
 * back. In the editor, SerializeBuilds folds building children into buildList and deletes them,
 * DeserializeBulids lays them out again, and CreateDeadZone and CreateCollision add trigger and
 * blocking boxes. At runtime Init sizes builds, ShowBuild fetches each building from
 * SpawnManager's pool and collects its tintable materials, ShowShakeColor pulses those materials'
 * alpha, and DestroyBuild returns the objects. BuildGroupTransition copies records to and from the
 * BuildGroupData held by a DataSerializableProxyBehavior on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BuildGroup : MonoBehaviour
{
	/// <summary>
	/// 创建所有该组建筑物
	/// </summary>
	public BuildInfo[] buildList;
	/// <summary>
	/// 实际创建的建筑物
	/// </summary>
	[HideInInspector]
	public GameObject[] builds;
	/// <summary>
	/// Child trigger objects that CheckBuild treats as non-buildings; each is expected to carry a
	/// BoxCollider, which TransDeadTriggerData reads.
	/// </summary>
	public DeadTrigger[] deadZone;
	/// <summary>
	/// Child blocking-box objects, also skipped by CheckBuild; each is expected to carry a
	/// BoxCollider.
	/// </summary>
	public GameObject[] boxCollider;

	/// <summary>
	/// Material instances using the alpha-colour shader, gathered by initMaterial from every shown
	/// building and tinted together by coroutine_material; Init empties it.
	/// </summary>
	private List<Material> m_listMaterial = new List<Material>();
	private void initMaterial(GameObject obj)
	{
		// Reading Renderer.material gives each renderer its own material instance, so the tint
		// below changes only this group's copies and not the shared asset.
		Renderer[] renderer = obj.GetComponentsInChildren<Renderer>();
		if (renderer == null)
			return;
		Color colortemp;
		for (int i = 0; i < renderer.Length; i++)
		{
			if (renderer[i].material.shader.name == "Custom/CustomAlphaColor")
			{
				colortemp = renderer[i].material.GetColor("_Color");
				m_listMaterial.Add(renderer[i].material);
				// Starts fully transparent white so the overlay shows nothing until a flash is
				// requested.
				renderer[i].material.SetColor("_Color", new Color(1,1,1, 0));
			}
		}
	}

	/// <summary>
	/// 确定闪变方向
	/// </summary>
	private bool m_isShaderUp = true;
	/// <summary>
	/// Seconds of flashing left; counts down only on frames where SkillHelper.isRun() is true.
	/// </summary>
	private float m_FhurtDuration;
	/// <summary>
	/// Alpha ceiling of the pulse, taken from the requested colour's alpha.
	/// </summary>
	private float m_FhurtMax = 1;
	/// <summary>
	/// Alpha change per second.
	/// </summary>
	private float m_FhurtSpeed = 1;
	private Color m_color;

	/// <summary>
	/// Restarts the pulse from transparent: the coroutine is started by name so the named
	/// StopCoroutine can cancel a running pulse first, and nothing starts when no material was
	/// collected, which also keeps coroutine_material's read of index 0 in range.
	/// </summary>
	public void ShowShakeColor(Color color,float duration,float speed)
	{
		m_color = color;
		m_FhurtDuration = duration;
		m_FhurtSpeed = speed;
		m_FhurtMax = color.a;
		m_isShaderUp = true;
		if (m_listMaterial.Count > 0)
		{
			StopCoroutine("coroutine_material");
			StartCoroutine("coroutine_material");
		}
	}

	/// <summary>
	/// 附加流动shader效果
	/// </summary>
	IEnumerator coroutine_material()
	{
		// Resets every material to transparent, waits a frame, then each frame moves the shared
		// alpha one step of deltaTime times speed toward m_FhurtMax and back to zero, bouncing at
		// each end. Example: speed 2 and deltaTime 0.02 give a step of 0.04; with a maximum of 0.5
		// and alpha at 0.48, 0.52 passes the ceiling, so alpha is clamped to 0.5 and the direction
		// flips. A maximum of 0 keeps alpha at 0.
		for(int i = 0; i < m_listMaterial.Count;i++)
		{
			m_listMaterial[i].SetColor("_Color", new Color(1, 1, 1, 0));
		}
		yield return null;
		while (m_FhurtDuration > 0)
		{
			if (SkillHelper.isRun())
			{
				
				float speed = Time.deltaTime * m_FhurtSpeed;
				Color targetColor = m_color;

				// The current alpha is read from the first material only; every material gets the
				// same colour each frame, so they stay in step.
				targetColor.a = m_listMaterial[0].GetColor("_Color").a;
				if (m_isShaderUp)
				{
					if (targetColor.a + speed >= m_FhurtMax)
					{
						targetColor.a = m_FhurtMax;
						m_isShaderUp = false;
					}
					else
					{
						targetColor.a += speed;
					}
				}
				else
				{
					if (targetColor.a - speed <= 0)
					{
						targetColor.a = 0;
						m_isShaderUp = true;
					}
					else
					{
						targetColor.a -= speed;
					}
				}
				for (int i = 0; i < m_listMaterial.Count; i++)
				{
					m_listMaterial[i].SetColor("_Color", targetColor);
				}
				// Inside the isRun check, so paused frames neither animate nor use up the
				// duration.
				m_FhurtDuration -= Time.deltaTime;
			}
			yield return null;
		}
		// When time runs out the overlay is cleared and the direction reset, so the next pulse
		// rises first.
		for (int i = 0; i < m_listMaterial.Count; i++)
		{
			m_listMaterial[i].SetColor("_Color", new Color(1, 1, 1, 0));
		}
		m_isShaderUp = true;
	}

	/// <summary>
	/// Editor action that turns every building child into a BuildInfo record and deletes the child,
	/// leaving dead zones and blocking boxes in place, then pushes the result to the serialization
	/// proxy.
	/// </summary>
	[ContextMenu("SerializeBuilds")]
	public void SerializeBuilds()
	{
		int childCount = transform.childCount;
		if (childCount > 0)
		{
			List<BuildInfo> buildInfoList = new List<BuildInfo>();
			for (int i = 0; i < childCount; i++)
			{
				Transform childTrans = transform.GetChild(i);
				if (CheckBuild(childTrans.gameObject))
				{

					BuildInfo buildInfo = new BuildInfo();
					string buildname = childTrans.name;
					// Strips a copy suffix, so "Rock (2)" becomes "Rock", because buildName is
					// later handed to SpawnManager to find the building; a name whose first
					// character is "(" is kept whole since the index must be above 0.
					if (buildname.IndexOf("(")>0)
						buildname = buildname.Substring(0, buildname.IndexOf("(")).Trim();
					buildInfo.buildName = buildname;
					buildInfo.localPosition = childTrans.localPosition;
					buildInfo.localRotation = childTrans.localRotation.eulerAngles;
					buildInfo.localScale = childTrans.localScale;
					BuildComponent buildComp = childTrans.GetComponent<BuildComponent>();
					if (buildComp != null)
					{
						buildInfo.buildCompInfo = new BuildComponentInfo();
						buildComp.Serialize(buildInfo.buildCompInfo);
					}
					buildInfoList.Add(buildInfo);
					// Destroying the child shifts later children down one slot, so the index and
					// count step back to visit the child now at i.
					DestroyImmediate(childTrans.gameObject);
					i--;
					childCount--;
				}
			}
			// buildList is kept as it was when no building child was found.
			if(buildInfoList.Count>0)
				buildList = buildInfoList.ToArray();
			TransBuildGroupData(GetComponent<DataSerializableProxyBehavior>());
		}
	}

	/// <summary>
	/// Returns false for an object registered in deadZone or boxCollider and true for any other,
	/// which tells buildings apart from helper boxes.
	/// </summary>
	bool CheckBuild(GameObject obj)
	{
		if (deadZone!= null)
		{
			for (int i = 0; i < deadZone.Length; i++)
			{
				if (obj == deadZone[i].gameObject)
					return false;
			}
		}

		if (boxCollider != null)
		{
			for (int i = 0; i < boxCollider.Length; i++)
			{
				if (obj == boxCollider[i])
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 没有其他控件,返回false
	/// </summary>
	bool CheckBuilds()
	{
		// True as soon as one child is a building; with no children, or only helper boxes, it
		// returns false.
		for (int i = 0; i < transform.childCount; i++)
		{
			if (CheckBuild(transform.GetChild(i).gameObject))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Editor action that rebuilds building children from buildList, skipped when the list is empty
	/// or building children already exist, so a second copy is never laid out.
	/// </summary>
	[ContextMenu("DeserializeBulids")]
	public void DeserializeBulids()
	{
		if (buildList != null && buildList.Length > 0 && !CheckBuilds())
		{
			SpawnManager.Instance.ImportLightData();

			Transform parent = transform.parent.parent;
			if (parent == null)
				parent = transform.parent;

			for (int i = 0; i < buildList.Length; i++)
			{

				GameObject build = SpawnManager.Instance.GetBuildObjectInEdit(buildList[i].buildName);

				Vector3 localScale = buildList[i].localScale;
				// Names containing this literal are enlarged: a stored scale of (1,1,1) is built
				// at (1.1,1.1,1.1).
				if (buildList[i].buildName.Contains("PK背景"))
				{
					// Only the built object is scaled by 10%; the stored entry stays as it is.
					localScale = localScale * 1.1f;
				}

				// A name SpawnManager cannot supply is skipped without notice.
				if (build != null)
				{
					build.transform.parent = transform;
					build.transform.localPosition = buildList[i].localPosition;
					build.transform.localRotation = Quaternion.Euler(buildList[i].localRotation);
					build.transform.localScale = localScale;
					build.SetActive(true);
					BuildComponent buildComp = build.GetComponent<BuildComponent>();
					if (buildComp != null)
					{
						buildComp.Deserialize(buildList[i].buildCompInfo);
					}
				}
			}
		}
	}

	/// <summary>
	/// True when every child has a DeadTrigger, including when there are no children.
	/// </summary>
	bool CheckBuildGroup()
	{
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			if (transform.GetChild(i).GetComponent<DeadTrigger>() == null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Must run before ShowBuild and DestroyBuild, which walk builds by its length and index
	/// buildList with the same index; the material list is emptied so a new showing collects only
	/// its own materials.
	/// </summary>
	public void Init()
	{
		builds = new GameObject[buildList.Length];
		m_listMaterial.Clear();
	}

	/// <summary>
	/// 实例化出来所有障碍物和死亡陷阱显示场景
	/// </summary>
	public void ShowBuild()
	{
		for (int i = 0; i < builds.Length; i++)
		{
			// Each building comes from SpawnManager's pool by prefab; unlike DeserializeBulids, no
			// extra scale is applied here, and the object takes the record's name.
			builds[i] = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(buildList[i].buildName), false);
			if (builds[i] != null)
			{

				builds[i].transform.parent = transform;
				builds[i].name = buildList[i].buildName;
				builds[i].transform.localPosition = buildList[i].localPosition;

				builds[i].transform.localRotation = Quaternion.Euler(buildList[i].localRotation);
				builds[i].transform.localScale = buildList[i].localScale;
				builds[i].SetActive(true);
				BuildComponent buildComp = builds[i].GetComponent<BuildComponent>();
				if (buildComp != null)
				{
					buildComp.Deserialize(buildList[i].buildCompInfo);
				}
				// Collects tintable materials only for buildings that were actually spawned.
				initMaterial(builds[i]);
			}
			else
			{
				// A missing building leaves a null slot, which DestroyBuild then skips.
				HowinLog.Error("建筑对象\""+buildList[i].buildName+"\"不存在!");
			}
			
		}
	}

	/// <summary>
	/// Returns every spawned building to the pool, clears each record's isSpawned flag and hides
	/// the whole group; when builds is still null, only the group is hidden.
	/// </summary>
	public void DestroyBuild()
	{
		if (builds != null)
		{
			for (int i = 0; i < builds.Length; i++)
			{
				if (builds[i] != null)
				{
					SpawnManager.Instance.PutbackSpawnObject(builds[i]);
					builds[i] = null;
				}
				buildList[i].isSpawned = false;
			}
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Editor helper that adds a child trigger box on the Obstacle layer and appends its
	/// DeadTrigger to deadZone; the array is rebuilt through a list because arrays cannot grow.
	/// </summary>
	public void CreateDeadZone()
	{
		GameObject obj = new GameObject("死亡陷阱");
		obj.transform.parent = transform;
		obj.layer = LayerMask.NameToLayer("Obstacle");
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		DeadTrigger trigger = obj.AddComponent<DeadTrigger>();
		//创建碰撞器
		BoxCollider collider = obj.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		
		List<DeadTrigger> deadList = new List<DeadTrigger>();
		if (deadZone != null && deadZone.Length > 0)
		{
			deadList.AddRange(deadZone);
		}
		deadList.Add(trigger);
		deadZone = deadList.ToArray();
	}

	/// <summary>
	/// Works like CreateDeadZone, but the box is a solid collider on the Ground layer and the
	/// object itself is appended to boxCollider.
	/// </summary>
	public void CreateCollision()
	{
		GameObject collsionObj = new GameObject("阻挡框");
		collsionObj.transform.parent = transform;
		collsionObj.layer = LayerMask.NameToLayer("Ground");
		collsionObj.transform.localPosition = Vector3.zero;
		collsionObj.transform.localRotation = Quaternion.identity;
		collsionObj.transform.localScale = Vector3.one;
		BoxCollider boxColl = collsionObj.AddComponent<BoxCollider>();

		List<GameObject> collsionList = new List<GameObject>();
		if (boxCollider != null && boxCollider.Length > 0)
		{
			collsionList.AddRange(boxCollider);
		}
		collsionList.Add(collsionObj);
		boxCollider = collsionList.ToArray();
	}

	#region 数据接口的相关操作
	/// <summary>
	/// 将数据转移到新类中用来数据序列化
	/// </summary>
	public void TransBuildGroupData(DataSerializableProxyBehavior target)
	{
		// Copies the three arrays into the proxy's BuildGroupData; the cast throws if the proxy
		// holds another data type, and a null array here leaves the matching data field as it was.
		if (target == null)
			return;
		BuildGroupData data = (BuildGroupData)target.GetDataSerializable();

		if (buildList != null)
		{
			data.buildList = new BuildInfoData[buildList.Length];

			for (int i = 0; i < buildList.Length; i++)
			{
				data.buildList[i] = new BuildInfoData();
				BuildGroupTransition.TransBuildInfoData(data.buildList[i], buildList[i]);
			}
		}

		if (deadZone != null)
		{
			
			data.deadZone = new DeadTriggerData[deadZone.Length];
			for (int i = 0; i < deadZone.Length; i++)
			{
				
				data.deadZone[i] = new DeadTriggerData();
				BuildGroupTransition.TransDeadTriggerData(data.deadZone[i], deadZone[i]);
			}
		}

		if (boxCollider != null)
		{

			data.boxCollider = new BoxColliderData[boxCollider.Length];
			for (int i = 0; i < boxCollider.Length; i++)
			{
				data.boxCollider[i] = new BoxColliderData();
				BuildGroupTransition.TransBoxColliderData(data.boxCollider[i], boxCollider[i]);
			}
		}
	}

	/// <summary>
	/// 根据数据序列化对象进行建筑物创建
	/// </summary>
	public void TransBuildGroup()
	{
		// Rebuilds this group from the data held by its own proxy; does nothing without one.
		DataSerializableProxyBehavior target = GetComponent<DataSerializableProxyBehavior>();
		if (target == null)
			return;
		BuildGroupData data = (BuildGroupData)target.GetDataSerializable();
		CreateBuildGroup(data);
	}

	/// <summary>
	/// 创建障碍物组
	/// </summary>
	public void CreateBuildGroup(BuildGroupData data)
	{
		// Fills buildList with records only and leaves instancing to ShowBuild, while dead zones
		// and blocking boxes are created as child objects at once. A null data array becomes an
		// empty array, so later loops over buildList, deadZone and boxCollider need no null
		// checks.
		if (data != null)
		{
            
            if (data.buildList != null)
			{
                int buildListLen = data.buildList.Length;
                buildList = new BuildInfo[buildListLen];
				for (int i = 0; i < buildListLen; i++)
				{
					buildList[i] = new BuildInfo();
					BuildGroupTransition.TransBuildInfo(buildList[i], data.buildList[i]);
				}
			}
			else
				buildList = new BuildInfo[0];
			if (data.deadZone != null)
			{
				deadZone = new DeadTrigger[data.deadZone.Length];
				for (int i = 0; i < deadZone.Length; i++)
				{
					GameObject obj = new GameObject(data.deadZone[i].name);
					DeadTrigger trigger = obj.AddComponent<DeadTrigger>();
					// Parented before its transform values are applied, so those values are read
					// as local to this group.
					obj.transform.parent = transform;
					
					BuildGroupTransition.TransDeadTriggerInfo(trigger, data.deadZone[i]);
					deadZone[i] = trigger;
				}
			}
			else
				deadZone = new DeadTrigger[0];

			if (data.boxCollider != null)
			{
				boxCollider = new GameObject[data.boxCollider.Length];
				for (int i = 0; i < boxCollider.Length; i++)
				{
					boxCollider[i] = new GameObject();
					boxCollider[i].transform.parent = transform;
					BuildGroupTransition.TransBoxColliderInfo(boxCollider[i], data.boxCollider[i]);
				 }
			}
			else
				boxCollider = new GameObject[0];
		}
	}
	#endregion
}


//================================数据类
/// <summary>
/// 用来序列化数据的数据类
/// </summary>
[System.Serializable]
public class BuildInfo
{
	/// <summary>
	/// Record for one building; buildName is passed to SpawnManager to find its prefab.
	/// </summary>
	public string buildName;
	public Vector3 localPosition;
	public Vector3 localRotation;
	public Vector3 localScale;
	public BuildComponentInfo buildCompInfo;
	/// <summary>
	/// Cleared by DestroyBuild when the group's buildings go back to the pool.
	/// </summary>
	public bool isSpawned;
	public bool isHide;
}

/// <summary>
/// Settings a BuildComponent writes in Serialize and reads back in Deserialize.
/// </summary>
[System.Serializable]
public class BuildComponentInfo
{
	public int moveType;
	public int rotateType;
	public int animType;
	public Vector3 target;
	public float speed;
	public float acceration;
	public float activeDis;
	public ObstacleAnimClip animClip;
}


/// <summary>
/// 用来处理数据相关的类
/// </summary>
public class BuildGroupTransition
{
	/// <summary>
	/// Copies a BuildInfo into its data form; component settings and the clip are copied only when
	/// present, and the clip's wrap mode is stored as an int.
	/// </summary>
	public static void TransBuildInfoData(BuildInfoData data, BuildInfo info)
	{
		data.buildName = info.buildName;
		data.localPosition = info.localPosition;
		data.localRotation = info.localRotation;
		data.localScale = info.localScale;
		if (info.buildCompInfo != null)
		{
			data.buildCompInfo = new BuildComponentInfoData();
			data.buildCompInfo.moveType = info.buildCompInfo.moveType;
			data.buildCompInfo.rotateType = info.buildCompInfo.rotateType;
			data.buildCompInfo.animType = info.buildCompInfo.animType;
			data.buildCompInfo.target = info.buildCompInfo.target;
			data.buildCompInfo.speed = info.buildCompInfo.speed;
			data.buildCompInfo.acceration = info.buildCompInfo.acceration;
			data.buildCompInfo.activeDis = info.buildCompInfo.activeDis;
			if (info.buildCompInfo.animClip != null)
			{
				data.buildCompInfo.animClip = new ObstacleAnimClipData();
				data.buildCompInfo.animClip.name = info.buildCompInfo.animClip.name;
				data.buildCompInfo.animClip.speed = info.buildCompInfo.animClip.speed;
				data.buildCompInfo.animClip.wrapMode = (int)info.buildCompInfo.animClip.wrapMode;
			}
		}
	}

	/// <summary>
	/// 转译障碍物info数据
	/// </summary>
	public static void TransBuildInfo(BuildInfo info, BuildInfoData data)
	{
		// Always gives the record a BuildComponentInfo, and an ObstacleAnimClip whenever component
		// data exists, so BuildComponent.Deserialize receives a non-null object even for data
		// saved without them.
		info.buildName = data.buildName;
		info.localPosition = data.localPosition;
		info.localRotation = data.localRotation;
		info.localScale = data.localScale;
		// Example: a stored scale of (1,1,1) becomes (1.13,1.13,1.13).
		if (info.buildName.Contains("PK背景"))
		{
			// Only the converted entry is scaled; the source data stays as it is.
			info.localScale = data.localScale * 1.13f;
		}
		info.buildCompInfo = new BuildComponentInfo();
		if (data.buildCompInfo != null)
		{
			info.buildCompInfo.moveType = data.buildCompInfo.moveType;
			info.buildCompInfo.rotateType = data.buildCompInfo.rotateType;
			info.buildCompInfo.animType = data.buildCompInfo.animType;
			info.buildCompInfo.target = data.buildCompInfo.target;
			info.buildCompInfo.speed = data.buildCompInfo.speed;
			info.buildCompInfo.acceration = data.buildCompInfo.acceration;
			info.buildCompInfo.activeDis = data.buildCompInfo.activeDis;

			info.buildCompInfo.animClip = new ObstacleAnimClip();
			if (data.buildCompInfo.animClip != null)
			{
				info.buildCompInfo.animClip.name = data.buildCompInfo.animClip.name;
				info.buildCompInfo.animClip.speed = data.buildCompInfo.animClip.speed;
				info.buildCompInfo.animClip.wrapMode = (WrapMode)data.buildCompInfo.animClip.wrapMode;
			}
		}
	}

	/// <summary>
	/// 转译死亡陷阱数据信息
	/// </summary>
	public static void TransDeadTriggerData(DeadTriggerData data, DeadTrigger info)
	{
		// Expects a BoxCollider on the trigger object, as CreateDeadZone and TransDeadTriggerInfo
		// add; the collider's centre and size are stored alongside the transform.
		data.name = info.name;
		data.localPosition = info.transform.localPosition;
		data.localRotation = info.transform.localRotation;
		data.localScale = info.transform.localScale;
		BoxCollider collider = info.GetComponent<BoxCollider>();
		data.colliderCenter = collider.center;
		data.colliderSize = collider.size;
		data.resurrectPosition = info.resurrectPosition;
	}

	/// <summary>
	/// 转译死亡陷阱数据
	/// </summary>
	public static void TransDeadTriggerInfo(DeadTrigger info, DeadTriggerData data)
	{
		info.name = data.name;
		info.transform.localPosition = data.localPosition;
		info.transform.localRotation = data.localRotation;
		info.transform.localScale = data.localScale;
		// A new BoxCollider is added on every call; CreateBuildGroup calls this only on freshly
		// created objects.
		BoxCollider collider = info.gameObject.AddComponent<BoxCollider>();
		collider.gameObject.layer = LayerMask.NameToLayer("Obstacle");
		collider.isTrigger = true;
		collider.center = data.colliderCenter;
		collider.size = data.colliderSize;
		
		info.resurrectPosition = data.resurrectPosition;
	}

	/// <summary>
	/// 转译碰撞框数据信息
	/// </summary>
	public static void TransBoxColliderData(BoxColliderData data, GameObject info)
	{
		// Same as TransDeadTriggerData without the resurrect position; expects a BoxCollider on
		// the object.
		data.name = info.name;
		data.localPosition = info.transform.localPosition;
		data.localRotation = info.transform.localRotation;
		data.localScale = info.transform.localScale;
		BoxCollider collider = info.GetComponent<BoxCollider>();
		data.colliderCenter = collider.center;
		data.colliderSize = collider.size;
	}

	/// <summary>
	/// 转译碰撞框数据
	/// </summary>
	public static void TransBoxColliderInfo(GameObject info, BoxColliderData data)
	{
		info.name = data.name;
		info.transform.localPosition = data.localPosition;
		info.transform.localRotation = data.localRotation;
		info.transform.localScale = data.localScale;
		// The restored box is solid, not a trigger, and lies on the Ground layer like boxes made
		// by CreateCollision.
		BoxCollider collider = info.AddComponent<BoxCollider>();
		collider.gameObject.layer = LayerMask.NameToLayer("Ground");
		collider.center = data.colliderCenter;
		collider.size = data.colliderSize;
	}
}
