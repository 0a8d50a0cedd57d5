/*
 * Carries the setup of one enemy: its type, stats, transform, activation rules, drops, an optional
 * movement component, and attack and weak-point arrays with boss names. Serialize hands every
 * field to the DataSerializer by ref under a key equal to its name. Nested objects and object
 * arrays are passed together with a DefaultDataSerializableFactory for their type, while scalars,
 * vectors and the int array go without one.
 */
using UnityEngine;

public class EnemyControlData : IDataSerializable
{
	/// <summary>
	/// The values of enemyType, in the order of EnemyControl.EnemyType; stored as an int so the level data stays plain.
	/// </summary>
	public enum EnemyType { SmallMonster, Boss }

	#region public serialzable
	/// <summary>
	/// enemyType stores the enum as an int; with default numbering SmallMonster is 0 and Boss is 1,
	/// so (EnemyType)enemyType turns a stored 1 into Boss.
	/// </summary>
	[DataSerializable] public int enemyType;
	[DataSerializable] public int hp;
	[DataSerializable] public int attack;
	[DataSerializable] public bool openIndependentCamera;
	[DataSerializable] public int independentCameraID;
	[DataSerializable] public bool hasEndSkillMust;
	[DataSerializable] public BossWeakData[] bossWeakLastBlood;
	[DataSerializable] public BossAttackData[] bossAttackData;

	[DataSerializable]
	public Vector3 localPosition;
	
	[DataSerializable]
	public Quaternion localRotation;
	
	[DataSerializable]
	public Vector3 localScale;
	
	[DataSerializable]
	public int enemyID;
	
	[DataSerializable]
	public int actionID;
	
	[DataSerializable]
	public int activeType;
	
	[DataSerializable]
	public float activeTime;
	
	[DataSerializable]
    public float activeDistance;
	
	[DataSerializable]
	public bool isScreenMode;
	
	[DataSerializable]
	public float screenPosX;
	
	[DataSerializable]
	public float activeDelay;
	
	[DataSerializable]
	public bool isKeyEnemy;
	
	[DataSerializable]
	public bool isActiveEnemy;
	
	[DataSerializable]
	public float lastHpRate;

	/// <summary>
	/// activeEnemyIndex is a plain int array, so unlike the object arrays below it is serialized
	/// without a factory.
	/// </summary>
	[DataSerializable]
    public int[] activeEnemyIndex;
	
	[DataSerializable]
	public EnemyLostItemData lostItemData;

	[DataSerializable]
	public EnemyLostPropData[] lostPropData;

	[DataSerializable]
	public ObstacleMoveComponentData obstacleMoveComponent;
	#endregion

	#region IDataSerializable implementation

	/// <summary>
	/// The call order does not follow the declaration order: hp, attack, the camera fields and the
	/// boss arrays are declared first but handed over last.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("enemyType", ref enemyType);
		dataSerializer.Serialize("enemyID", ref enemyID);
		dataSerializer.Serialize("actionID", ref actionID);
		dataSerializer.Serialize("activeType", ref activeType);
		dataSerializer.Serialize("activeTime", ref activeTime);
		dataSerializer.Serialize("activeDistance", ref activeDistance);
		dataSerializer.Serialize("isScreenMode", ref isScreenMode);
		dataSerializer.Serialize("screenPosX", ref screenPosX);
		dataSerializer.Serialize("activeDelay", ref activeDelay);
		dataSerializer.Serialize("isKeyEnemy", ref isKeyEnemy);
		dataSerializer.Serialize("isActiveEnemy", ref isActiveEnemy);
		dataSerializer.Serialize("lastHpRate", ref lastHpRate);
        dataSerializer.Serialize("activeEnemyIndex", ref activeEnemyIndex);
		// Single nested objects such as lostItemData and obstacleMoveComponent get a factory in
		// the same way the arrays do.
		dataSerializer.Serialize("lostItemData", ref lostItemData, DefaultDataSerializableFactory<EnemyLostItemData>.Instance);
		dataSerializer.Serialize("lostPropData", ref lostPropData, DefaultDataSerializableFactory<EnemyLostPropData>.Instance);
		dataSerializer.Serialize("obstacleMoveComponent", ref obstacleMoveComponent, DefaultDataSerializableFactory<ObstacleMoveComponentData>.Instance);
		dataSerializer.Serialize("hp", ref hp);
		dataSerializer.Serialize("attack", ref attack);
		dataSerializer.Serialize("openIndependentCamera", ref openIndependentCamera);
		dataSerializer.Serialize("independentCameraID", ref independentCameraID);
		dataSerializer.Serialize("hasEndSkillMust", ref hasEndSkillMust);
		// The boss arrays are serialized for every enemy, whatever value enemyType holds.
		dataSerializer.Serialize("bossWeakLastBlood", ref bossWeakLastBlood, DefaultDataSerializableFactory<BossWeakData>.Instance);
		dataSerializer.Serialize("bossAttackData", ref bossAttackData, DefaultDataSerializableFactory<BossAttackData>.Instance);
	}

	#endregion
}
