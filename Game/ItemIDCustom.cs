/// <summary>
/// Where each kind of item starts in the item ids: an item's id is its kind's start plus its
/// 0-based index in that kind (pet 31 is pet 0, role 102 is role 2). Role/Players/ROLE/RoleId and
/// Pet/Pets are the callers' other names for the role and pet starts. Weapons and equipment share
/// one range. Constant's *_ID_FIX values are these starts.
/// </summary>
public enum ItemIDCustom
{
    ITEM_PET_START = 31,
    Pet = ITEM_PET_START,
    Pets = ITEM_PET_START,

    ITEM_ROLE_START = 100,
    Role = ITEM_ROLE_START,
    Players = ITEM_ROLE_START,
    ROLE = ITEM_ROLE_START,
    RoleId = ITEM_ROLE_START,

    ITEM_WEAPON_START = 200,
    ITEM_EQUIPMENT_START = ITEM_WEAPON_START,

    ITEM_WING_START = 400,
    ITEM_WING_MODEL = 450,
    ITEM_SKIN_START = 500,
    ITEM_SHIP_START = 1300,
}
