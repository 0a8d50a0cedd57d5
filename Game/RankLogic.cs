/// <summary>
/// The PK ranks by points: each rank starts at its entry of c_minScore (the lowest at 0).
/// </summary>
public class RankLogic
{
    /// <summary>The lowest score of each rank, from 倔强青铜II (1) to 最强王者 (11).</summary>
    public static readonly int[] c_minScore = { 0, 100, 200, 400, 600, 900, 1200, 1600, 2000, 2500, 3000 };

    static RankLogic _instance;
    public static RankLogic instance
    {
        get
        {
            if (_instance == null)
                _instance = new RankLogic();
            return _instance;
        }
    }

    public RankEnum GetRankByScore(int score)
    {
        int rank = 1;
        while (rank < c_minScore.Length && score >= c_minScore[rank])
            rank++;
        return (RankEnum)rank;
    }
}
