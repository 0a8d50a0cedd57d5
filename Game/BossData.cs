/// <summary>
/// A boss record of the level data (made by BossDataFactory). Nothing reads or writes its fields yet, so it stores none.
/// </summary>
public class BossData : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
