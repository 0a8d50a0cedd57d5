/// <summary>
/// The pages of the button log (DebugLog.SendButtonLog).
/// </summary>
public enum PageID
{
    关卡详情界面,
}
