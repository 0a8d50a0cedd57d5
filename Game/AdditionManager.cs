using System.Collections.Generic;

/// <summary>
/// The addition table (Resources/additionConfig.json): the property texts that ship and
/// companion rows name by id.
/// </summary>
public class AdditionManager
{
    private const string c_fileName = "additionConfig";

    private static AdditionManager _instance;

    private Dictionary<int, AdditionItem> m_dicAddition = new Dictionary<int, AdditionItem>();

    public static AdditionManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdditionManager();
                _instance.load();
            }
            return _instance;
        }
    }

    private void load()
    {
        List<AdditionItem> list = new List<AdditionItem>();
        if (!FileUtil.loadConfig(c_fileName, ref list))
        {
            HowinLog.Error("加载属性配置文件出错");
            return;
        }
        foreach (AdditionItem item in list)
        {
            m_dicAddition[item.id] = item;
        }
    }

    /// <summary>
    /// Null for an id not in the table.
    /// </summary>
    public AdditionItem GetAddition(int id)
    {
        AdditionItem item;
        m_dicAddition.TryGetValue(id, out item);
        return item;
    }

    /// <summary>
    /// The text of addition id; "" for an id not in the table.
    /// </summary>
    public string GetAdditionDesc(int id)
    {
        AdditionItem item = GetAddition(id);
        return item == null ? "" : item.desc;
    }
}
