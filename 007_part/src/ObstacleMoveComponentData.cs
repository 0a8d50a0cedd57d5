/// <summary>
/// The saved settings of an ObstacleMoveComponent on an enemy (made by ObstacleMoveComponentFactory). Nothing reads or writes its fields yet, so it stores none.
/// </summary>
public class ObstacleMoveComponentData : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
