/// <summary>
/// The level buttons of the debug log (ModelLeveLDebugLog); the log sends the number.
/// </summary>
public enum ModelLevelButtonID
{
    关卡结算升级按钮,
}
