/// <summary>
/// The level pages of the debug log (ModelLeveLDebugLog); the log sends the number.
/// </summary>
public enum ModelLevelPageID
{
    关卡结算界面,
}
