using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's VIP: its level is the level of the VIP item (0 for none), and each level's
/// message is a row of the VIP table (Resources/vipConfig.json), read on first use.
/// </summary>
public static class VIPManager
{
    private const string c_fileName = "vipConfig";

    private static List<VipMessage> s_listMessage;

    public static int getVipLevel()
    {
        return ItemManager.instance.GetItem(ItemID.VIP).Level;
    }

    public static bool isVip()
    {
        return getVipLevel() > 0;
    }

    /// <summary>
    /// The message of VIP level; -1 is the player's own level, the first for a player without
    /// VIP. Null for a level the table has not.
    /// </summary>
    public static VipMessage getMessage(int level)
    {
        if (s_listMessage == null)
        {
            s_listMessage = new List<VipMessage>();
            if (!FileUtil.loadConfig(c_fileName, ref s_listMessage))
                HowinLog.Error("加载VIP配置文件出错");
        }
        if (level == -1)
            level = Mathf.Max(1, getVipLevel());
        return s_listMessage.Find(message => message.level == level);
    }

    /// <summary>
    /// What the VIP screens read from the game: the additions' texts (AdditionManager).
    /// </summary>
    public static AdditionManager mInf
    {
        get { return AdditionManager.instance; }
    }

    public static bool hasNextLevel(int level)
    {
        return getMessage(level + 1) != null;
    }

    /// <summary>
    /// Whether the daily gift of VIP level was collected today (kept in PlayerPrefs by the day).
    /// </summary>
    public static bool isTodayHasCollected(int level)
    {
        return PlayerPrefs.GetInt("VIP_collected_" + level, 0) == TimeManager.getTodayOfYear();
    }

    public static void setTodayHasCollected(int level, bool isCollected)
    {
        PlayerPrefs.SetInt("VIP_collected_" + level, isCollected ? TimeManager.getTodayOfYear() : 0);
    }
}
