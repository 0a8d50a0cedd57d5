/// <summary>
/// A boss reward record of the level data (made by BossRewardFactory). Nothing reads or writes its fields yet, so it stores none.
/// </summary>
public class BossRewardData : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
