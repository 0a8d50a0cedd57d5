/*
 * VipMessage holds one VIP level's row of the table and the purchase tied to it. It turns its
 * rewards text into items, answers pay queries, and on a successful buy gives and upgrades its
 * bound item. VIPPayManager buys a VIP level directly: Pay1 stores the level and callback in
 * static fields, and OnBuyResult1 reads them when the payment answers, adding the VIP item if it
 * is absent and raising its level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class VipMessage : IPayData, IItemData
{
    public int level = 0;
    public string rewards = "1_2";
    public string vipName = "DiamondVIP";
    public int additionId = 1;
    public int unlock;
    public int bindItemId = 100;
    public int bindItemLevel = 1;
    public int timeToRefresh = 100;

    public List<Item> getRewards()
    {
        string[] list = this.rewards.Split(new char[] { ',' });
        int count = list.Length;
        List<Item> lstItems = new List<Item>();
        for (int i = 0; i < count; i++)
        {
            string[] strArray2 = list[i].Split(new char[] { '_' });
            int id = -1;
            int level = -1;
            // TryParse sets its out value to 0 when it fails, so a part that is not a number gives
            // id or level 0 rather than -1; a part without '_' throws when strArray2[1] is read.
            int.TryParse(strArray2[0], out id);
            int.TryParse(strArray2[1], out level);
            Item item = ItemManager.instance.CloneItem(id, level);
            lstItems.Add(item);
        }
        return lstItems;
    }



    public void Init()
    {
    }

    private Item _item;
    public Item Iitem
    {
        get
        {
            // The VIP item is fetched once and kept for later reads.
            if (null == _item)
                _item = ItemManager.instance.GetItem(ItemID.VIP);
            return _item;
        }
    }

    /// <summary>
    /// 购买成功后的调用函数
    /// </summary>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.BUY:
                {
                    var item = ItemManager.instance.GetItem(this.bindItemId);
                    // A bind item the player does not own is added once before it is upgraded.
                    if (!(item.Count > 0))
                    {
                        ItemManager.instance.AddItem(this.bindItemId, 1);
                    }
                    // The level never drops: a player who owns level 2 with bindItemLevel 1 keeps
                    // level 2.
                    ItemManager.instance.UpgradeItemTo(this.bindItemId, Mathf.Max(item.Level, this.bindItemLevel));
                    UIManager.instance.showAlertTip("Congratulations!Upgrade VIP success!\n\nGet: " + ItemManager.instance.GetItem(this.bindItemId).name);
                    break;
                }
            // Any reason other than BUY only logs an error.
            default:
                HowinLog.Error("Buy VIP failed! ");
                break;
        }
    }

    public int getMaxLevel()
    {
        return 3;
    }

    public int getMinLevel()
    {
        return 1;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        throw new NotSupportedException();
    }

    public int getPayConfigIDUnlock()
    {
        return unlock;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        throw new NotSupportedException();
    }

    public bool isGet()
    {
        // Returns true when this row's level is at most the VIP item's count.
        return this.level <= Iitem.Count;
    }


    public int getRebornMaxCount()
    {
        return 0;
    }

    public int getPayConfigIDQuickReborn()
    {
        throw new NotSupportedException();
    }
}




public class VIPPayManager
{
    /// <summary>
    /// These fields are shared by Pay1 and OnBuyResult1, so a second Pay1 before the first result
    /// overwrites the level and callback that the result will use.
    /// </summary>
    static int level = -1;
    static CallBack_Void_B callback;


    /// <summary>
    /// VIPLevel为 level
    /// </summary>
    public static void Pay1(int lv, CallBack_Void_B cb)
    {
        callback = cb;
        level = lv;
        LogSender.SaveIntentPayInfo(PayReason.VIP_BUY, (int)ItemID.VIP, level, -1, PayPos.VIP___, "");
        PaymentManager.instance.StartBuyItem((int)PayID.None, (int)ItemID.VIP, level, OnBuyResult1);
    }

    public static void OnBuyResult1(bool result, int param1, int param2)
    {
        if (result)
        {
            var item = ItemManager.instance.GetItem(ItemID.VIP);
            if (!(item.Count > 0))
            {
                ItemManager.instance.AddItem(ItemID.VIP, 1);
            }
            // This only upgrades: buying a level lower than the current one keeps the current
            // level.
            if (VIPManager.getVipLevel() < level)
            {
                ItemManager.instance.UpgradeItemTo(ItemID.VIP, level);
            }
            // The message is set only while the callback runs, so the callback can read it, and it
            // is emptied afterwards.
            m_vipInfoString = "Congratulations!Ypu have upgraded to：" + VIPManager.getMessage(level).vipName + "!\n";
            if (callback != null)
                callback(true);
            m_vipInfoString = "";
        }
        else
        {
            UIManager.instance.showAlertTip("Buy VIP failed！");
            if (callback != null)
                callback(false);
        }
    }


    public static string m_vipInfoString = "";
}
