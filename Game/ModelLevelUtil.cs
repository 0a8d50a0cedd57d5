using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level table's helpers: its reward lists and its chances.
/// </summary>
public static class ModelLevelUtil
{
    /// <summary>
    /// One item list per tier: tiers joined by '#', each "itemId_count" pairs joined by ','
    /// ("2_100#2_200,1_5" is 100 of item 2, then 200 of item 2 and 5 of item 1). Empty: no tiers.
    /// </summary>
    public static List<Item>[] ChangeStringToItemListArray(string str)
    {
        if (string.IsNullOrEmpty(str))
            return new List<Item>[0];
        string[] tiers = str.Split('#');
        List<Item>[] lists = new List<Item>[tiers.Length];
        for (int i = 0; i < tiers.Length; i++)
        {
            lists[i] = new List<Item>();
            foreach (string pair in tiers[i].Split(','))
            {
                string[] idCount = pair.Split('_');
                lists[i].Add(ItemManager.instance.CloneItem(int.Parse(idCount[0]), int.Parse(idCount[1])));
            }
        }
        return lists;
    }

    /// <summary>
    /// True with a chance of percent in 100.
    /// </summary>
    public static bool Probability(int percent)
    {
        return Random.Range(0, 100) < percent;
    }
}
