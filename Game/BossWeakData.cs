/// <summary>
/// A boss's weak phase in the level data (EnemyControl.bossWeakLastBlood); the enums are stored as ints.
/// </summary>
public class BossWeakData : IDataSerializable
{
	[DataSerializable]
	public int[] weakType;

	[DataSerializable]
	public float lastBloodRate;

	[DataSerializable]
	public int weakSuccessType;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("weakType", ref weakType);
		dataSerializer.Serialize("lastBloodRate", ref lastBloodRate);
		dataSerializer.Serialize("weakSuccessType", ref weakSuccessType);
	}
}
