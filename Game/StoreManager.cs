using System.Collections.Generic;

/// <summary>
/// The shop (Resources/storeConfig.json): the offers of coins and diamonds the game makes when the
/// player has too few.
/// </summary>
public class StoreManager
{
    private const string c_fileName = "storeConfig";

    private static StoreManager _instance;

    private List<StoreItemModel> m_listItem = new List<StoreItemModel>();

    public static StoreManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StoreManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listItem))
                    HowinLog.Error("加载商店配置文件出错");
            }
            return _instance;
        }
    }

    /// <summary>
    /// The offer of count of itemId; null when the shop has none.
    /// </summary>
    public StoreItemModel getStoreItemByItemIDCount(int itemId, int count)
    {
        return m_listItem.Find(item => item.itemId == itemId && item.count == count);
    }

    /// <summary>
    /// The first offer of itemId (the shop lists them smallest first) that gives at least count, else the last.
    /// </summary>
    public StoreItemModel getStoreItemCovering(int itemId, int count)
    {
        return m_listItem.Find(item => item.itemId == itemId && item.count >= count) ?? m_listItem.FindLast(item => item.itemId == itemId);
    }
}
