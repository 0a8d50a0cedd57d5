using System.Collections.Generic;

/// <summary>
/// The wing table (Resources/wingConfig.json).
/// </summary>
public class WingManger
{
    private const string c_fileName = "wingConfig";

    private static WingManger _instance;

    private List<WingConfig> m_listWing = new List<WingConfig>();

    public static WingManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WingManger();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listWing))
                {
                    HowinLog.Error("加载翅膀配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public WingConfig getWingAttrsByItemID(int itemID)
    {
        return m_listWing.Find(wing => wing.itemID == itemID);
    }

    /// <summary>
    /// The wing of the role with this showIndex.
    /// </summary>
    public WingConfig getWingAttrsByItemIDByIndex(int showIndex)
    {
        return m_listWing.Find(wing => wing.showIndex == showIndex);
    }
}
