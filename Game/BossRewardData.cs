/// <summary>
/// The boss rewards (Resources/bossReward.txt, made by BossRewardFactory, read by BossSystem):
/// drops[i] is what the boss in slot i drops.
/// </summary>
public class BossRewardData : IDataSerializable
{
	[DataSerializable]
	public BossDataDropVO[] drops;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("drops", ref drops, BossDataDropVOFactory.Instance);
	}
}
