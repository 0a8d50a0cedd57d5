using UnityEngine;

/// <summary>
/// One obstacle plan of a segment: the enemy fields laid along it, its obstacles and its traps.
/// </summary>
public class ObstacleGroupData : IDataSerializable
{
	[DataSerializable(factory = typeof(EnemyFieldFactory))]
	public EnemyFieldData[] enemyFields;

	[DataSerializable]
	public ObstacleComponentFieldInfoData[] obstacleInfoList;

	[DataSerializable]
	public TrapControlData[] trapControls;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("enemyFields", ref enemyFields, DefaultDataSerializableFactory<EnemyFieldData>.Instance);
		dataSerializer.Serialize("obstacleInfoList", ref obstacleInfoList, DefaultDataSerializableFactory<ObstacleComponentFieldInfoData>.Instance);
		dataSerializer.Serialize("trapControls", ref trapControls, DefaultDataSerializableFactory<TrapControlData>.Instance);
	}
}
