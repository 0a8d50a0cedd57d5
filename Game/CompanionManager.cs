using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The companion table (Resources/companionConfig.json) and the companions carried into battle:
/// three slots, each a companion item id or -1 for empty, kept in PlayerPrefs.
/// </summary>
public class CompanionManager : IPayDataManager
{
    private const string c_fileName = "companionConfig";
    private const string c_keyCurrent = "CompanionCurrentIDs";
    private const int c_slotCount = 3;

    private static CompanionManager _instance;

    private List<CompanionConfig> m_listCompanion = new List<CompanionConfig>();

    public static CompanionManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CompanionManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listCompanion))
                {
                    HowinLog.Error("加载伙伴配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// The carried companions, one item id (or -1) per slot. The list read is a copy: changes to
    /// it are kept by setting it back.
    /// </summary>
    public List<int> ICurrentIDs
    {
        get
        {
            List<int> list = new List<int>();
            string saved = PlayerPrefs.GetString(c_keyCurrent, "");
            if (saved.Length > 0)
            {
                foreach (string id in saved.Split(','))
                {
                    list.Add(int.Parse(id));
                }
            }
            while (list.Count < c_slotCount)
            {
                list.Add(-1);
            }
            return list;
        }
        set
        {
            PlayerPrefs.SetString(c_keyCurrent, string.Join(",", value));
        }
    }

    public List<int> getCurrentItemIDs()
    {
        return ICurrentIDs;
    }

    public bool isCurrentItemID(int itemID)
    {
        return ICurrentIDs.Contains(itemID);
    }

    public void setCurrentItemIDByIndex(int slot, int itemID)
    {
        List<int> list = ICurrentIDs;
        list[slot] = itemID;
        ICurrentIDs = list;
    }

    /// <summary>
    /// By the companion's 1-based index.
    /// </summary>
    public CompanionConfig getCompanionByIndex(int index)
    {
        return m_listCompanion.Find(companion => companion.index == index);
    }

    public CompanionConfig getCompanionByItemID(int itemID)
    {
        return m_listCompanion.Find(companion => companion.itemID == itemID);
    }

    public int getCount()
    {
        return m_listCompanion.Count;
    }

    /// <summary>
    /// The power the carried companions add: each one's fight times its level.
    /// </summary>
    public int getCurrentFighting()
    {
        int fighting = 0;
        foreach (int itemID in ICurrentIDs)
        {
            CompanionConfig companion = getCompanionByItemID(itemID);
            if (companion != null && companion.isGet())
            {
                fighting += companion.fight * companion.Iitem.Level;
            }
        }
        return fighting;
    }

    public IPayData getDataByItemID(int itemID)
    {
        return getCompanionByItemID(itemID);
    }

    /// <summary>
    /// The companion in the first filled slot; null when none is carried.
    /// </summary>
    public IPayData getDataCurrent()
    {
        return ICurrentIDs.ConvertAll(getCompanionByItemID).Find(companion => companion != null);
    }

    public List<IPayData> getListData()
    {
        return m_listCompanion.ConvertAll<IPayData>(companion => companion);
    }
}
