/// <summary>
/// Sends VIP debug logs: page views are flagged true and button presses false, each with its enum
/// id.
/// </summary>
public class VIPDebugLog
{
	public static void SendButtonLog(VIPButtonID btnId)
	{
		AldeniaManager.instance.logSender.SendDebugLog(false, (int)btnId, "");
	}

	public static void SendPageLog(VIPPageID pageId)
	{
		AldeniaManager.instance.logSender.SendDebugLog(true, (int)pageId, "");
	}
}
