/// <summary>
/// The game's fixed names and numbers: the item tags of the item table (Resources/itemConfig.json),
/// the first item id of each kind (an item's index in its kind is its id less the kind's *_ID_FIX,
/// the same starts as ItemIDCustom), the pet evolution steps and the item upgrade event's name.
/// </summary>
public static class Constant
{
    public const string ITEM_ROLE = "role";
    public const string ITEM_WEAPON = "weapon";
    public const string ITEM_EQUIPMENT = "equipment";
    public const string ITEM_WING = "wing";
    public const string ITEM_WINGMODEL = "wingmodel";
    public const string ITEM_SKIN = "skin";
    public const string ITEM_HAT = "hat";
    public const string ITEM_PET = "pet";
    public const string ITEM_BACKPACK = "backpack";
    public const string ITEM_SHIP = "ship";
    public const string ITEM_FISH = "fish";
    public const string ITEM_PACKAGE = "package";
    public const string ITEM_COMPANION = "companion";

    public const int ROLE_ID_FIX = (int)ItemIDCustom.ITEM_ROLE_START;
    public const int WEAPON_ID_FIX = (int)ItemIDCustom.ITEM_WEAPON_START;
    public const int EQUIPMENT_ID_FIX = (int)ItemIDCustom.ITEM_EQUIPMENT_START;
    public const int WING_ID_FIX = (int)ItemIDCustom.ITEM_WING_START;
    public const int PET_ID_FIX = (int)ItemIDCustom.ITEM_PET_START;
    public const int SKIN_ID_FIX = (int)ItemIDCustom.ITEM_SKIN_START;
    public const int BACKPACK_ID_FIX = 600;
    public const int COMPANION_ID_FIX = 700;

    /// <summary>
    /// A pet's model steps: 0 before it evolves, 2 at its last evolution.
    /// </summary>
    public const int PET_EVOLUTION_STEP_0 = 0;
    public const int PET_EVOLUTION_STEP_2 = 2;

    public const int GAMEMODE_PK = 1;

    public const string EVT_ITEMUPGRADE = ItemUpgradeEvent.Name;
}
