using UnityEngine;

/// <summary>
/// One obstacle plan of a segment: the enemy fields laid along it.
/// </summary>
public class ObstacleGroupData : IDataSerializable
{
	[DataSerializable(factory = typeof(EnemyFieldFactory))]
	public EnemyFieldData[] enemyFields;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("enemyFields", ref enemyFields, DefaultDataSerializableFactory<EnemyFieldData>.Instance);
	}
}
