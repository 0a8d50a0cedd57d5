/// <summary>
/// Why a purchase is made (GameHelper.dealPay, IPayData.dealSuccess). The code spells several
/// reasons two ways; both spellings have the one value. isPower, isDefault and isMoney are the
/// bottom buttons' flags (UIMainBottomButton.setFlags).
/// </summary>
public enum DealReason
{
    Unlock,
    BUY = Unlock,
    Upgrade,
    UPGRADE = Upgrade,
    QuickUpgrade,
    QUICKUPGRADE = QuickUpgrade,
    Evolution,
    EVOLUTION = Evolution,
    SuperEvolution,
    SUPER_EVOLUTION = SuperEvolution,
    UpgradeWeapon,
    VIP,
    isDefault,
    isPower,
    isMoney,
}
