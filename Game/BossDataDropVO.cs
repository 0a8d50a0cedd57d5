/// <summary>
/// What one boss drops (made by BossDataDropVOFactory): every item of items.
/// </summary>
public class BossDataDropVO : IDataSerializable
{
	[DataSerializable]
	public BossDataDropItemVO[] items;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("items", ref items, BossDataDropItemVOFactory.Instance);
	}
}
