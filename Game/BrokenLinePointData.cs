using UnityEngine;

/// <summary>
/// One point of a broken-line obstacle path (BrokenLinePointInfo in the level data).
/// </summary>
public class BrokenLinePointData : IDataSerializable
{
	[DataSerializable]
	public Vector3 point;

	/// <summary>
	/// A BrokenLineActiveType, stored as an int.
	/// </summary>
	[DataSerializable]
	public int activeType;

	[DataSerializable]
	public float speed;

	[DataSerializable]
	public int fieldId;

	[DataSerializable]
	public int enemyContainerID;

	[DataSerializable]
	public float activeTime;

	[DataSerializable]
	public int activeEnemyID;

	[DataSerializable]
	public float enemyHpRate;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("point", ref point);
		dataSerializer.Serialize("activeType", ref activeType);
		dataSerializer.Serialize("speed", ref speed);
		dataSerializer.Serialize("fieldId", ref fieldId);
		dataSerializer.Serialize("enemyContainerID", ref enemyContainerID);
		dataSerializer.Serialize("activeTime", ref activeTime);
		dataSerializer.Serialize("activeEnemyID", ref activeEnemyID);
		dataSerializer.Serialize("enemyHpRate", ref enemyHpRate);
	}
}
