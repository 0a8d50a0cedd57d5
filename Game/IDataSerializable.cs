/// <summary>
/// A level record: one Serialize method both writes and reads its fields through the DataSerializer.
/// </summary>
public interface IDataSerializable
{
	void Serialize(DataSerializer dataSerializer);
}
