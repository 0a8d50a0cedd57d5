using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's items. Each id has one Item, shared by every caller, whose Count and Level are
/// kept in PlayerPrefs ("item_count_" / "item_level_" + id, read again at every GetItem) and
/// start from the item table
/// (Resources/itemConfig.json). A count change sends ItemCountChangeEvent, a level change
/// ItemUpgradeEvent. An id missing from the table is an item with no name.
/// </summary>
public class ItemManager
{
    public const string c_fileName = "itemConfig";

    static ItemManager _instance;
    public static ItemManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new ItemManager();
            return _instance;
        }
    }

    readonly Dictionary<int, Item> table = new Dictionary<int, Item>();
    readonly Dictionary<int, Item> items = new Dictionary<int, Item>();

    ItemManager()
    {
        List<Item> list = null;
        if (!FileUtil.loadConfig(c_fileName, ref list))
            Debug.LogError("ItemManager: no item table " + c_fileName);
        if (list != null)
            foreach (Item row in list)
                table[row.itemId] = row;
    }

    /// <summary>
    /// The number of rows in the item table.
    /// </summary>
    public int ItemCount
    {
        get { return table.Count; }
    }

    static string countKey(int itemId) { return "item_count_" + itemId; }
    static string levelKey(int itemId) { return "item_level_" + itemId; }

    Item row(int itemId)
    {
        Item item;
        if (table.TryGetValue(itemId, out item))
            return item.Clone();
        return new Item { itemId = itemId };
    }

    public Item GetItem(int itemId)
    {
        Item item;
        if (!items.TryGetValue(itemId, out item))
        {
            item = row(itemId);
            items.Add(itemId, item);
        }
        Item start;
        bool inTable = table.TryGetValue(itemId, out start);
        item.Count = PlayerPrefs.GetInt(countKey(itemId), inTable ? start.Count : 0);
        item.Level = PlayerPrefs.GetInt(levelKey(itemId), inTable ? start.Level : 0);
        return item;
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    /// <summary>
    /// A copy of the item's row holding count (a reward or a price to show), apart from the
    /// player's own.
    /// </summary>
    public Item CloneItem(int itemId, int count)
    {
        Item item = row(itemId);
        item.Count = count;
        return item;
    }

    public void AddItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        item.Count += count;
        PlayerPrefs.SetInt(countKey(itemId), item.Count);
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent((ItemID)itemId));
    }

    public void AddItem(ItemID itemId, int count)
    {
        AddItem((int)itemId, count);
    }

    /// <summary>
    /// Spends count of the item and logs it; false, and nothing spent, when the player holds fewer.
    /// </summary>
    public bool UseItem(ItemID itemId, int count)
    {
        if (!UseItemWithoutLog((int)itemId, count))
            return false;
        HowinLog.Log("UseItem", itemId, count, GetItem(itemId).Count);
        return true;
    }

    public bool UseItemWithoutLog(int itemId, int count)
    {
        if (GetItem(itemId).Count < count)
            return false;
        AddItem(itemId, -count);
        return true;
    }

    public void UpgradeItemTo(int itemId, int level)
    {
        Item item = GetItem(itemId);
        item.Level = level;
        PlayerPrefs.SetInt(levelKey(itemId), level);
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent(itemId));
    }

    public void UpgradeItemTo(ItemID itemId, int level)
    {
        UpgradeItemTo((int)itemId, level);
    }
}
