/// <summary>
/// What a pay button (ButtonPayConfig) does; None is a plain button. A free Unlock, Upgrade,
/// Reborn, QuickReborn or QuickUpgrade shows its own free caption.
/// </summary>
public enum TypeButtonPay
{
    None,
    Unlock,
    Upgrade,
    QuickUpgrade,
    Reborn,
    QuickReborn,
    SuperReborn,
    Evolution,
    ItemTwo,
    NUMBER,
    GameCoin,
    BUTTON_TYPE_COIN,
    BUTTON_TYPE_DIAMOND,
}
