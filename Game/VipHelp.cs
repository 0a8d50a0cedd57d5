/*
 * Static helpers for VIP data: they turn comma-separated id_level text into cloned items, split
 * text on '#', and read today's local date.
 */
using System.Collections.Generic;
using UnityEngine;



public class VipHelp
{

    /// <summary>
    /// 各个抽象类型转换方法
    /// </summary>
    public static List<Item> changeStringToItems(string str)
    {
        List<Item> items = new List<Item>();
        // Each part must be two integers joined by '_'. For example, "3_1,5_2" gives item 3 at
        // level 1 and item 5 at level 2; int.Parse throws on any other text.
        string[] result = str.Split(new char[1] { ',' });

        foreach (string strItem in result)
        {
            string[] strIdLevel = strItem.Split(new char[1] { '_' });
            Item item = ItemManager.instance.CloneItem(int.Parse(strIdLevel[0]), int.Parse(strIdLevel[1]));
            items.Add(item);
        }
        return items;
    }

    public static List<string> changeStringToStrings(string str)
    {
        List<string> strs = new List<string>();
        strs.AddRange(str.Split(new char[] { '#' }));
        return strs;
    }


    /// <summary>
    /// 获取今天日期（精确到年月日）
    /// </summary>
    public static System.DateTime getToday()
    {
        var today = System.DateTime.Now;
        return new System.DateTime(today.Year, today.Month, today.Day);
    }

}
