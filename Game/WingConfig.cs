using System;

/// <summary>
/// One wing (Resources/wingConfig.json): showIndex is the role it belongs to, WingModeID the item
/// of the wing's own model. Blood, attack and defense grow linearly with the level from their
/// first-level value to their max.
/// </summary>
[Serializable]
public class WingConfig : EvolvingPayDataConfig
{
    public int showIndex;
    public string WingIcon = "";
    public int WingModeID;
    public int blood;
    public int bloodMax;
    public int attack;
    public int attackMax;
    public int defense;
    public int defenseMax;

    public int getBloodDataByLevel(int level)
    {
        return (int)valueByLevel(this.blood, this.bloodMax, level);
    }

    public int getAttackDataByLevel(int level)
    {
        return (int)valueByLevel(this.attack, this.attackMax, level);
    }

    public int getDefenseDataByLevel(int level)
    {
        return (int)valueByLevel(this.defense, this.defenseMax, level);
    }
}
