/// <summary>
/// The level screens' page and button logs, sent by id number through the publisher SDK's log
/// sender (as VIPDebugLog sends the VIP ones).
/// </summary>
public static class ModelLeveLDebugLog
{
    public static void SendPageLog(ModelLevelPageID pageId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(true, (int)pageId, "");
    }

    public static void SendButtonLog(ModelLevelButtonID btnId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(false, (int)btnId, "");
    }
}
