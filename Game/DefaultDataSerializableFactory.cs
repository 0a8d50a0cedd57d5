/// <summary>
/// Makes a new T whatever the data names.
/// </summary>
public class DefaultDataSerializableFactory<T> : IDataSerializableFactory where T : IDataSerializable, new()
{
	public static readonly DefaultDataSerializableFactory<T> Instance = new DefaultDataSerializableFactory<T>();

	public IDataSerializable Create(string typeName)
	{
		return new T();
	}
}
