using UnityEngine;

/// <summary>
/// 怪兽waver
/// </summary>
public class EnemyContainer : MonoBehaviour {
	/// <summary>
	/// Wave number for this container as stored in the level data.
	/// </summary>
	public int containerID;
	public float interval; //编辑器配置waver波数之间的间隔
	[HideInInspector]
	public EnemyControl[] enemys;

	public EnemyContainerData Serialize()
	{
		EnemyContainerData data = new EnemyContainerData();
		
		data.localPosition = transform.localPosition;
		data.localRotation = transform.localRotation;
		data.localScale = transform.localScale;
		data.containerID = containerID;
		data.interval = interval;
		
		// Refreshes the cached array from the live hierarchy, inactive children included, so slots
		// added or removed in the editor are all saved in child order.
		enemys = this.GetComponentsInChildren<EnemyControl>(true);
		if(enemys != null)
		{
			data.enemys = new EnemyControlData[enemys.Length];
			for(int i=0;i<enemys.Length;i++)
			{
				data.enemys[i] = enemys[i].Serialize ();
			}
		}
		
		return data;
	}

	
	/// <summary>
	/// Rebuilds every slot as a new child object; existing children are kept, so loading twice into
	/// one container duplicates its slots.
	/// </summary>
	public void Deserialize(EnemyContainerData data)
	{	
		transform.localPosition = data.localPosition;
		transform.localRotation = data.localRotation;
		transform.localScale = data.localScale;
		containerID = data.containerID;
		interval = data.interval;

		if(data.enemys != null)
		{
			enemys = new EnemyControl[data.enemys.Length];
			for(int i=0;i<enemys.Length;i++)
			{
				GameObject go = new GameObject("怪物");
				go.transform.parent = this.transform;

				enemys[i] = go.AddComponent<EnemyControl>();
				// Slot ids are 1-based positions in the saved array, the same numbering
				// activeEnemyIndex uses.
				enemys[i].Deserialize(data.enemys[i] , i+1);
			}
			
			// Init runs in a second pass because a key enemy looks up its sibling slots by index,
			// and those must all exist first.
			for(int i=0;i<enemys.Length;i++)
			{
				enemys[i].Init();
			}
		}
	}

	/// <summary>
	/// 创建敌人
	/// </summary>
	public void CreateEnemy(){
		//添加怪物
		GameObject enemy = new GameObject("怪物");
		// Appended at the end of the array, so the new slot gets the next 1-based index.
		enemy.transform.parent = this.transform;
		enemy.transform.localPosition = Vector3.zero;
		enemy.transform.localRotation = Quaternion.identity;
		enemy.transform.localScale = Vector3.one;
		EnemyControl enemyControl = enemy.AddComponent<EnemyControl>();
		
		System.Collections.Generic.List<EnemyControl> enemyControls = new System.Collections.Generic.List<EnemyControl>();
		if(null != enemys)
			enemyControls.AddRange(enemys);

		enemyControls.Add(enemyControl);
		enemys = enemyControls.ToArray();
	}
}

#if false // the same class as EnemyContainerData.cs, whose IDataSerializable copy is the one built
//EnemyContainer 对应的编辑器序列化配置类
[System.Serializable]
public class EnemyContainerData
{
	/// <summary>
	/// Saved container values; see EnemyContainer.Serialize for how they are filled.
	/// </summary>
	public int containerID;
	public float interval;
	public EnemyControlData[] enemys;
	
	//在关卡编辑器中使用
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;
}
#endif
