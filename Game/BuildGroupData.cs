/// <summary>
/// One decoration plan of a segment: its builds, dead zones and ground collision boxes.
/// </summary>
public class BuildGroupData : IDataSerializable
{
	[DataSerializable]
	public BuildInfoData[] buildList;

	[DataSerializable]
	public DeadTriggerData[] deadZone;

	[DataSerializable]
	public BoxColliderData[] boxCollider;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("buildList", ref buildList, DefaultDataSerializableFactory<BuildInfoData>.Instance);
		dataSerializer.Serialize("deadZone", ref deadZone, DefaultDataSerializableFactory<DeadTriggerData>.Instance);
		dataSerializer.Serialize("boxCollider", ref boxCollider, DefaultDataSerializableFactory<BoxColliderData>.Instance);
	}
}
