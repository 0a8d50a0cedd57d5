/// <summary>
/// * 说明：标识位32位 
/// </summary>
public class DortanorFlagInt
{
	public int Data = 0;
	public DortanorFlagInt (int dataVal = 0)
	{
		Data = dataVal;
	}
	/// <summary>
	/// 打开标记
	/// </summary>
	/// <param name="site"></param>
	public void Open(int site){
		// Only bits 0 to 31 are accepted; others are logged and ignored. Bit 31 is the sign bit,
		// so opening it makes Data negative.
		if(ChekRange(31, site))
			Data = Data | (1 << site);
	}
	
	/// <summary>
	/// 关闭标记
	/// </summary>
	/// <param name="site"></param>
	public void Close(int site){
		if(ChekRange(31, site))
			Data = Data & ~(1 << site);
	}

	/// <summary>
	/// 是否打开标记
	/// </summary>
	/// <param name="site"></param>
	public bool IsOpen(int site){
		// No range check here; C# uses only the low 5 bits of the shift count, so site 33 tests
		// bit 1.
		return (Data & (1 << site)) == 0 ? false : true;
	}
	
	private bool ChekRange(int max, int site){
		if(site < 0 || site > max){
			DortanorLog.Error("标识位超出[0, "+max+"]", site);
			return false;
		}
		return true;
	}

	public override string ToString ()
	{
		return DortanorStringUtil.ToBinaryString(Data);
	}
}
