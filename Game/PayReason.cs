/// <summary>
/// What a purchase the player set out to make is for (LogSender.SaveIntentPayInfo).
/// </summary>
public enum PayReason
{
    DRAW_VIDEO,
    ShipUnlock,
    ShipUpgrade,
    VIP_BUY,
}
