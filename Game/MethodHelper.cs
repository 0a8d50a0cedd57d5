/*
 * Looks up the sprite name for an item ID: the rider's or equipment's small logo when the item's
 * tag names one, else the item's own sprite. The last ID and its answer are cached, so asking for
 * the same ID twice in a row skips the lookup.
 */
using UnityEngine;

public static class MethodHelper
{
    public const int c_itemIDZXJPackage = 123;

    /// <summary>
    /// Starts at -2, so the first call misses the cache unless it asks for -2.
    /// </summary>
    static int s_itemID = -2;
    static string s_spriteName;

    public static string getItemSpriteName(int itemID)
    {
        if (s_itemID == itemID)
        {
            return s_spriteName;
        }
        else
        {
            s_itemID = itemID;
            Item item = ItemManager.instance.GetItem(s_itemID);
            switch (item.tag)
            {
                case "rider":
                    Rider rider = RiderManager.instance.getRider(item.itemId);
                    s_spriteName = rider.smallLogo;
                    break;
                case "equipment":
                    EquipmentConfig equipment = EquipmentManage.instance.getEquipmentByItemID(item.itemId);
                    s_spriteName = equipment.smallLogo;
                    break;

                default:
                    s_spriteName = item.spriteName;
                    break;
            }
            return s_spriteName;
        }
    }
}
