using System.Collections.Generic;

/// <summary>
/// The golden skin table (Resources/goldenSkinConfig.json).
/// </summary>
public class GoldenSkinManger
{
    private const string c_fileName = "goldenSkinConfig";

    /// <summary>
    /// Whether golden skins are shown and sold at all.
    /// </summary>
    public static bool s_isShowGoldSkin = true;

    private static GoldenSkinManger _instance;

    private List<GoldenSkinConfig> m_listSkin = new List<GoldenSkinConfig>();

    public static GoldenSkinManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoldenSkinManger();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listSkin))
                {
                    HowinLog.Error("加载金装配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public GoldenSkinConfig getSkinAttrsByItemID(int itemID)
    {
        return m_listSkin.Find(skin => skin.itemID == itemID);
    }

    /// <summary>
    /// The golden skin of the role with this showIndex.
    /// </summary>
    public GoldenSkinConfig getSkinAttrsByItemIDByIndex(int showIndex)
    {
        return m_listSkin.Find(skin => skin.showIndex == showIndex);
    }
}
