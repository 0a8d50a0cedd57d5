/// <summary>
/// One item of a boss drop (made by BossDataDropItemVOFactory): num of the item itemId.
/// </summary>
public class BossDataDropItemVO : IDataSerializable
{
	[DataSerializable]
	public int itemId;

	[DataSerializable]
	public int num;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("itemId", ref itemId);
		dataSerializer.Serialize("num", ref num);
	}
}
