/// <summary>
/// A boss's attacks in the level data (EnemyControl.bossAttackData): attackType[i] does damage[i];
/// fireBallCount is min and max.
/// </summary>
public class BossAttackData : IDataSerializable
{
	[DataSerializable]
	public int[] attackType;

	[DataSerializable]
	public int[] damage;

	[DataSerializable]
	public int[] fireBallCount;

	[DataSerializable]
	public float lastHp;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("attackType", ref attackType);
		dataSerializer.Serialize("damage", ref damage);
		dataSerializer.Serialize("fireBallCount", ref fireBallCount);
		dataSerializer.Serialize("lastHp", ref lastHp);
	}
}
