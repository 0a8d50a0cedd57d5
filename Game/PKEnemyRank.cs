/// <summary>
/// The PK opponent met (ChallengeManager.EnemyRank): its rank, which picks the AI's tuning.
/// </summary>
public class PKEnemyRank
{
    public RankEnum rankEnum;
}
