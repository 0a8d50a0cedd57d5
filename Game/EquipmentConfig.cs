using System;

/// <summary>
/// One weapon (Resources/equipmentConfig.json). Each role has three, one after another
/// (RoleAttr.weaponID and the two after it); index is the role's showIndex and equipmentID counts
/// the weapons from 1, so a multiple of 3 is a role's last weapon. Upgrades past
/// evolutionStep1Lv and evolutionStep2Lv are bought as evolution and super evolution. The table
/// also holds a row for each role's weapon model item (RoleAttr.weaponModelID).
/// </summary>
[Serializable]
public class EquipmentConfig : PayDataConfig, ICommonPay
{
    public int index;
    public int equipmentID;
    public string smallLogo = "";
    public string gradeSprite = "";
    public int attack;
    public int attackMax;
    public int fight;
    public int fightMax;
    public int evolutionStep1Lv;
    public int evolutionStep2Lv;
    public int evolutionPayConfigId;
    public int superEvolutionPayConfigId;

    /// <summary>
    /// The weapon's place among its role's three: 1, 2 or 3.
    /// </summary>
    public int getWeaponStepLv()
    {
        return (this.equipmentID - 1) % 3 + 1;
    }

    /// <summary>
    /// Linear from attack at the minimum level to attackMax at the maximum level.
    /// </summary>
    public int getAttackDataByLevel(int level)
    {
        return (int)valueByLevel(this.attack, this.attackMax, level);
    }

    /// <summary>
    /// Linear from fight at the minimum level to fightMax at the maximum level.
    /// </summary>
    public int getFightingValueDataByLevel(int level)
    {
        return (int)valueByLevel(this.fight, this.fightMax, level);
    }

    /// <summary>
    /// Evolution takes the weapon one level past evolutionStep1Lv.
    /// </summary>
    public int getEvolutionMaxLevel()
    {
        return this.evolutionStep1Lv + 1;
    }

    /// <summary>
    /// Super evolution takes the weapon one level past evolutionStep2Lv.
    /// </summary>
    public int getSuperEvolutionMaxLevel()
    {
        return this.evolutionStep2Lv + 1;
    }

    public int getPayConfigIDEvolution()
    {
        return this.evolutionPayConfigId;
    }

    public int getPayConfigIDSuperEvolution()
    {
        return this.superEvolutionPayConfigId;
    }
}
