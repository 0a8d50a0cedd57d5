/// <summary>
/// A random boss attack record of the level data (made by BossAttackRandomFactory). Nothing reads or writes its fields yet, so it stores none.
/// </summary>
public class BossAttackRandomData : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
