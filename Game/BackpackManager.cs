using System.Collections.Generic;

/// <summary>
/// The backpack table (Resources/backpackConfig.json).
/// </summary>
public class BackpackManager
{
    private const string c_fileName = "backpackConfig";

    private static BackpackManager _instance;

    private List<BackpackConfig> m_list = new List<BackpackConfig>();

    public static BackpackManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BackpackManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_list))
                {
                    HowinLog.Error("加载背包配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public BackpackConfig getBackpackConfigByItemID(int itemID)
    {
        return m_list.Find(row => row.itemID == itemID);
    }
}
