using System;

/// <summary>
/// A config row that evolves (role, wing, golden skin): its evolution and super evolution max levels
/// and pay config ids, read from its table as they are.
/// </summary>
[Serializable]
public abstract class EvolvingPayDataConfig : PayDataConfig, ICommonPay
{
    public int evolutionMaxLevel;
    public int superEvolutionMaxLevel;
    public int evolutionPayConfigId;
    public int superEvolutionPayConfigId;

    public int getEvolutionMaxLevel()
    {
        return this.evolutionMaxLevel;
    }

    public int getSuperEvolutionMaxLevel()
    {
        return this.superEvolutionMaxLevel;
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
