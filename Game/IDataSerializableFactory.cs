/// <summary>
/// Makes the empty record a DataSerializer fills when reading. typeName is the class written with a
/// top-level record, or null.
/// </summary>
public interface IDataSerializableFactory
{
	IDataSerializable Create(string typeName);
}
