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
}
