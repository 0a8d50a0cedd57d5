using System.Collections.Generic;

/// <summary>
/// Reads the item lists of the config tables: "itemId_count" pairs joined by '#', as the level
/// rewards are written ("2_500#1_20" is 500 of item 2 and 20 of item 1). An empty string is no
/// items.
/// </summary>
public static class ConfigAnalyse
{
    public static List<Item> ChangeStringToItems(string str)
    {
        List<Item> items = new List<Item>();
        if (string.IsNullOrEmpty(str))
            return items;
        foreach (string pair in str.Split('#'))
        {
            string[] idCount = pair.Split('_');
            items.Add(ItemManager.instance.CloneItem(int.Parse(idCount[0]), int.Parse(idCount[1])));
        }
        return items;
    }
}
