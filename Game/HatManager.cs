using System.Collections.Generic;

/// <summary>
/// The hat table (Resources/hatConfig.json).
/// </summary>
public class HatManager
{
    private const string c_fileName = "hatConfig";

    private static HatManager _instance;

    private List<HatConfig> m_list = new List<HatConfig>();

    public static HatManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HatManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_list))
                {
                    HowinLog.Error("加载帽子配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public HatConfig getHatConfigByItemID(int itemID)
    {
        return m_list.Find(row => row.itemID == itemID);
    }
}
