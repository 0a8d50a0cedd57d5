using UnityEngine;

/// <summary>
/// The player's PK profile, kept in PlayerPrefs under "challenge_" + the field's name: sign-up
/// (nickname, icon), daily logins, points and ranks, the box reached and the role chosen.
/// </summary>
public static class ChallengeManager
{
    static int getInt(string name) { return PlayerPrefs.GetInt("challenge_" + name); }
    static void setInt(string name, int value) { PlayerPrefs.SetInt("challenge_" + name, value); }

    /// <summary>The day of the year of the last daily login counted.</summary>
    public static int LoginTime
    {
        get { return getInt("LoginTime"); }
        set { setInt("LoginTime", value); }
    }

    /// <summary>The days the player has logged in on.</summary>
    public static int LoginGameTimes
    {
        get { return getInt("LoginGameTimes"); }
        set { setInt("LoginGameTimes", value); }
    }

    public static string PlayerIconName
    {
        get { return PlayerPrefs.GetString("challenge_PlayerIconName"); }
        set { PlayerPrefs.SetString("challenge_PlayerIconName", value); }
    }

    public static string NickName
    {
        get { return PlayerPrefs.GetString("challenge_NickName"); }
        set { PlayerPrefs.SetString("challenge_NickName", value); }
    }

    public static bool IsRegistered
    {
        get { return getInt("IsRegistered") == 1; }
        set { setInt("IsRegistered", value ? 1 : 0); }
    }

    public static int CurrentBoxNum
    {
        get { return getInt("CurrentBoxNum"); }
        set { setInt("CurrentBoxNum", value); }
    }

    public static int PlayerPoint
    {
        get { return getInt("PlayerPoint"); }
        set { setInt("PlayerPoint", value); }
    }

    public static int HighPoint
    {
        get { return getInt("HighPoint"); }
        set { setInt("HighPoint", value); }
    }

    public static int SelectRoleIndex
    {
        get { return getInt("SelectRoleIndex"); }
        set { setInt("SelectRoleIndex", value); }
    }

    /// <summary>The rank of PlayerPoint; the lowest before any is set.</summary>
    public static RankEnum UserRank
    {
        get { return (RankEnum)PlayerPrefs.GetInt("challenge_UserRank", (int)RankEnum.倔强青铜II); }
        set { setInt("UserRank", (int)value); }
    }

    /// <summary>The rank of HighPoint; the lowest before any is set.</summary>
    public static RankEnum UserHighestRank
    {
        get { return (RankEnum)PlayerPrefs.GetInt("challenge_UserHighestRank", (int)RankEnum.倔强青铜II); }
        set { setInt("UserHighestRank", (int)value); }
    }

    // A PK result's points, which the code gives nowhere: chosen here, a win gives 100 (a rank step at
    // first), a loss takes 50; the points never go below 0.
    const int c_winPoint = 100;
    const int c_losePoint = 50;

    /// <summary>A PK result: the points won or lost, HighPoint the highest, both ranks by their points.</summary>
    public static void AddResult(bool win)
    {
        PlayerPoint = Mathf.Max(0, PlayerPoint + (win ? c_winPoint : -c_losePoint));
        HighPoint = Mathf.Max(HighPoint, PlayerPoint);
        UserRank = RankLogic.instance.GetRankByScore(PlayerPoint);
        UserHighestRank = RankLogic.instance.GetRankByScore(HighPoint);
    }

    /// <summary>The PK opponent met; of the player's own rank until a match sets another.</summary>
    public static PKEnemyRank EnemyRank
    {
        get { return enemyRank ?? new PKEnemyRank { rankEnum = UserRank }; }
        set { enemyRank = value; }
    }
    static PKEnemyRank enemyRank;
}
