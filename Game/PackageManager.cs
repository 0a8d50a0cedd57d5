using System.Collections.Generic;

/// <summary>
/// The gift pack table (Resources/packageConfig.json); the packs' item ids are PayID's.
/// </summary>
public class PackageManager : IPayDataManager
{
    private const string c_fileName = "packageConfig";

    private static PackageManager _instance;

    private List<PackageConfigUI> m_listPackage = new List<PackageConfigUI>();

    public static PackageManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PackageManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listPackage))
                    HowinLog.Error("加载礼包配置文件出错");
            }
            return _instance;
        }
    }

    public IPayData getDataByItemID(int itemID)
    {
        return m_listPackage.Find(package => package.itemID == itemID);
    }

    /// <summary>
    /// A pack is bought, never in use: there is no current one.
    /// </summary>
    public IPayData getDataCurrent()
    {
        return null;
    }

    public List<IPayData> getListData()
    {
        return m_listPackage.ConvertAll<IPayData>(package => package);
    }
}
