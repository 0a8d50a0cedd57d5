/// <summary>
/// Value carrier passed to listeners: name selects the listener lists, and the rest holds two ints,
/// two floats, two strings and one object.
/// </summary>
public struct DortanorEvent
{
	public string name;

	public int int1;
	public int int2;

	public float float1;
	public float float2;

	public string string1;
	public string string2;

	public object obj;

	public override string ToString ()
	{
		return name + " i1:" + int1 + " i2:" + int2 + " f1:" + float1 + " f2:" + float2 + " s1:" + string1 + " s2:" + string2 + " o:" + (obj != null ? obj : "null");
	}
}
