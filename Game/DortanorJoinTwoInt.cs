/// <summary>
/// * 说明：把一个int分割成2部分
/// </summary>
public class DortanorJoinTwoInt {
	public int Data = 0;
	
	public int Key{
		get {
			// Key is the high 16 bits, masked to 0..65535; for example, Data 0x00030005 gives Key
			// 3 and Value 5.
			return (Data >> 16) & (0xffff);
		}
		set{
			Data = (Data & 65535) | (value << 16);
		}
	}
	
	public int Value{
		get {
			return (Data) & (0xffff);
		}
		set{
			// The setter keeps Key's bits and ORs value in as given, so Value reads back unchanged
			// only for 0..65535.
			Data = (int)(Data & 0xffff0000) | (value);
		}
	}

	public DortanorJoinTwoInt (int dataVal = 0)
	{
		Data = dataVal;
	}

	public DortanorJoinTwoInt(int keyVal, int valueVal){
		// For example, keyVal 3 and valueVal 5 give 0x00030005.
		Data = (keyVal << 16) | valueVal;
	}

	public override string ToString ()
	{
		return DortanorStringUtil.ToBinaryString(Data);
	}
}
