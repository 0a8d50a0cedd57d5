/// <summary>
/// The buttons of the button log (DebugLog.SendButtonLog); the log sends the number.
/// </summary>
public enum ButtonID
{
    关卡详情界面_武器按钮,
    关卡详情界面_战翅按钮,
    关卡详情界面_精灵按钮,
    关卡详情界面_技能按钮,
    关卡详情界面_右侧礼包入口,
}
