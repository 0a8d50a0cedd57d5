using System.Collections.Generic;

/// <summary>
/// The pay config table (Resources/payConfig.json), read on first use. The config tables name a
/// row by its id: an item's id times ten plus the kind of purchase (1 unlock, 2 upgrade, 3 quick
/// upgrade, 4 evolution, 5 super evolution); a VIP level n is 10000 + n.
/// </summary>
public static class PayConfigManager
{
    private const string c_fileName = "payConfig";

    private static Dictionary<int, PayConfigItem> s_dictConfig;

    /// <summary>
    /// The row id; null when the table has none.
    /// </summary>
    public static PayConfigItem getPayConfig(int id)
    {
        if (s_dictConfig == null)
        {
            List<PayConfigItem> list = new List<PayConfigItem>();
            if (!FileUtil.loadConfig(c_fileName, ref list))
                HowinLog.Error("加载支付配置文件出错");
            s_dictConfig = new Dictionary<int, PayConfigItem>();
            foreach (PayConfigItem row in list)
                s_dictConfig[row.id] = row;
        }
        PayConfigItem item;
        if (!s_dictConfig.TryGetValue(id, out item))
            HowinLog.Error("no pay config " + id);
        return item;
    }
}
