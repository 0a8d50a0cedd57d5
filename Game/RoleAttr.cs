using System;

/// <summary>
/// One role (Resources/roleConfig.json). showIndex is the role's 1-based place in the role list;
/// weaponID is the first of the role's three weapons (weaponID, weaponID + 1, weaponID + 2 in
/// the equipment table), wingID its wing and weaponModelID the weapon item shown on its own.
/// </summary>
[Serializable]
public class RoleAttr : EvolvingPayDataConfig
{
    public int showIndex;
    public int weaponID;
    public int wingID;
    public int weaponModelID;
    public string gradeSpriteName = "";
    public int[] skillInfoIds;

    /// <summary>
    /// The highest of the role's three weapons the player owns; the first one when none is owned.
    /// </summary>
    public int getCurWeaponItemID()
    {
        for (int itemID = this.weaponID + 2; itemID > this.weaponID; itemID--)
        {
            if (EquipmentManage.instance.getEquipmentByItemID(itemID).isGet())
            {
                return itemID;
            }
        }
        return this.weaponID;
    }
}
