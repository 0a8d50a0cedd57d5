using System.Collections.Generic;

/// <summary>
/// The rider table (Resources/riderConfig.json).
/// </summary>
public class RiderManager
{
    private const string c_fileName = "riderConfig";

    private static RiderManager _instance;

    private List<Rider> m_list = new List<Rider>();

    public static RiderManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RiderManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_list))
                {
                    HowinLog.Error("加载骑手配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public Rider getRider(int itemID)
    {
        return m_list.Find(row => row.itemID == itemID);
    }
}
