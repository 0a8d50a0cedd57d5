/// <summary>
/// Where a purchase made straight through PaymentManager is offered (LogSender.SaveIntentPayInfo).
/// </summary>
public enum PayPos
{
    ShipUpgradeCoin,
    StartUp_ShipUnlock,
    VIP___,
}
