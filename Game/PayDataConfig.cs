using System;
using UnityEngine;

/// <summary>
/// What every bought-and-upgraded config row (role, weapon, wing, pet, golden skin, companion,
/// ship) shares: its item, its level range, its pay config ids and what a purchase does to the
/// item. A row of the tables under Resources/.
/// </summary>
[Serializable]
public abstract class PayDataConfig : IPayData
{
    public int itemID;
    public int minLevel = 1;
    public int maxLevel = 1;
    public int unlockPayConfigId;
    public int upgradePayConfigId;
    public int quickUpgradePayConfigId;

    public void Init()
    {
    }

    public Item Iitem
    {
        get { return ItemManager.instance.GetItem(this.itemID); }
    }

    /// <summary>
    /// Owned once the player holds the item.
    /// </summary>
    public bool isGet()
    {
        return this.Iitem.Count > 0;
    }

    public int getMinLevel()
    {
        return this.minLevel;
    }

    public int getMaxLevel()
    {
        return this.maxLevel;
    }

    public int getPayConfigIDUnlock()
    {
        return this.unlockPayConfigId;
    }

    /// <summary>
    /// One pay config serves every level.
    /// </summary>
    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return this.upgradePayConfigId;
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return this.quickUpgradePayConfigId;
    }

    public int getPayConfigIDQuickReborn()
    {
        return 0;
    }

    public int getRebornMaxCount()
    {
        return 0;
    }

    /// <summary>
    /// Unlock (BUY) gives exactly one of the item at toLevel; every other reason raises the
    /// item to toLevel.
    /// </summary>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        if (reason == DealReason.Unlock)
        {
            ItemManager.instance.AddItem(this.itemID, 1 - this.Iitem.Count);
        }
        ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
    }

    /// <summary>
    /// A value that grows linearly from first at the minimum level to max at the maximum level;
    /// levels outside the range count as its ends.
    /// </summary>
    protected double valueByLevel(double first, double max, int level)
    {
        if (this.maxLevel <= this.minLevel) return max;
        level = Mathf.Clamp(level, this.minLevel, this.maxLevel);
        return first + (max - first) * (level - this.minLevel) / (this.maxLevel - this.minLevel);
    }
}
