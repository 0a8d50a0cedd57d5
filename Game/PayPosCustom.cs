/// <summary>
/// Where in the game a purchase is offered (GameHelper.dealPay, the pay panels, the intent-to-pay
/// log). TYPE_None is the default: no position.
/// </summary>
public enum PayPosCustom
{
    TYPE_None,
    TYPE_GetNull,
    TYPE_GetTestUI,
    TYPE_GetRoleUI,
    TYPE_GetWeaponUI,
    TYPE_GetWingUI,
    TYPE_GetPetUI,
    TYPE_GetGoldenRoleUI,
    EquipmentID,
    WingID,
    PetID,
    GoldenSkinID,
    WeaponPanel,
    COMPANION,
    COMPANION_LEVEL,
    StartUp_ShipUnlock,
    Common_ShipQuickUpgrade,
    VIP购买页__,
}
