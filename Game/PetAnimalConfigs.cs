using System;

/// <summary>
/// One pet (Resources/petConfig.json): showIndex is its 1-based place in the pet list. Attack,
/// attack speed and skill power grow linearly with the level from their first-level value to
/// their max; the pet evolves once past evolutionStep1Lv and again past evolutionStep2Lv.
/// </summary>
[Serializable]
public class PetAnimalConfigs : PayDataConfig
{
    public int showIndex;
    public string petIcon = "";
    public int attack;
    public int attackMax;
    public double attackSpeed;
    public double attackSpeedMax;
    public int skillPower;
    public int skillPowerMax;
    public int evolutionStep1Lv;
    public int evolutionStep2Lv;

    public int getAttackDataByLevel(int level)
    {
        return (int)valueByLevel(this.attack, this.attackMax, level);
    }

    public int getSkillPowerDataByLevel(int level)
    {
        return (int)valueByLevel(this.skillPower, this.skillPowerMax, level);
    }

    public float getAttackSpeedShowByLevel(int level)
    {
        return (float)valueByLevel(this.attackSpeed, this.attackSpeedMax, level);
    }

    public float AttackSpeedMax()
    {
        return (float)this.attackSpeedMax;
    }

    /// <summary>
    /// 0 before the first evolution, 1 after it, 2 after the second, by the pet's current level.
    /// </summary>
    public int getPetEvolutionStep()
    {
        int level = this.Iitem.Level;
        if (level > this.evolutionStep2Lv) return 2;
        if (level > this.evolutionStep1Lv) return 1;
        return 0;
    }
}
