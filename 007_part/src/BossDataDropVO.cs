/// <summary>
/// A boss drop record of the level data (made by BossDataDropVOFactory). Nothing reads or writes its fields yet, so it stores none.
/// </summary>
public class BossDataDropVO : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
