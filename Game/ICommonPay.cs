/// <summary>
/// A row bought in stages: evolution up to one level, then super evolution up to a higher one.
/// </summary>
public interface ICommonPay
{
    int getEvolutionMaxLevel();
    int getSuperEvolutionMaxLevel();
    int getPayConfigIDEvolution();
    int getPayConfigIDSuperEvolution();
}
