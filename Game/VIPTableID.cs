// VIP表格的类型 //
public enum VIPButtonID
{
	/// <summary>
	/// This value is cast to int and sent as the log id by VIPDebugLog.SendButtonLog.
	/// </summary>
	VIP领取按钮 = 19,
}

public enum VIPPageID
{
	VIP界面 = 15,
}



// VIP的加成      /////////////////////////////////////
public enum VipBuff
{
	Coin_Add = 0,
	Classic_Model_Score_Add = 1,
	Prop_Time_Add = 2,
}
