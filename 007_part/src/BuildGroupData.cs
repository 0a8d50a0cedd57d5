/// <summary>
/// One decoration plan of a segment. Its builds, dead zones and colliders are not read from the level
/// data yet, so it stores none.
/// </summary>
public class BuildGroupData : IDataSerializable
{
	public void Serialize(DataSerializer dataSerializer) { }
}
