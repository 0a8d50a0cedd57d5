/// <summary>
/// One item of a boss drop in the level data (made by BossDataDropItemVOFactory). Nothing reads or writes its fields yet, so it stores none.
/// </summary>
public class BossDataDropItemVO : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
