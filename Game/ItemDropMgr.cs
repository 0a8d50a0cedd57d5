using UnityEngine;

/// <summary>
/// Rolls the treasure box among a level's pickups: each roll has c_boxRate percent, and a level
/// drops at most c_maxBoxPerLevel boxes.
/// </summary>
public static class ItemDropMgr
{
    public const int c_boxRate = 10;
    public const int c_maxBoxPerLevel = 1;

    static int s_boxCount;

    /// <summary>
    /// A new level: no box dropped yet.
    /// </summary>
    public static void LevelInit()
    {
        s_boxCount = 0;
    }

    public static bool IsDropBox()
    {
        if (s_boxCount >= c_maxBoxPerLevel || Random.Range(0, 100) >= c_boxRate)
            return false;
        s_boxCount++;
        return true;
    }
}
