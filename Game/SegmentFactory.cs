using System;
using System.IO;

/// <summary>
/// Makes the Segment subclass named by the class line of a level file.
/// </summary>
public class SegmentFactory : IDataSerializableFactory
{
	public static readonly SegmentFactory Instance = new SegmentFactory();

	public IDataSerializable Create(string typeName)
	{
		Type type = typeName == null ? null : typeof(Segment).Assembly.GetType(typeName);
		if (type == null || !typeof(Segment).IsAssignableFrom(type) || type.IsAbstract)
			throw new InvalidDataException("level data: \"class: " + typeName + "\" names no kind of Segment");
		return (Segment)Activator.CreateInstance(type);
	}
}
