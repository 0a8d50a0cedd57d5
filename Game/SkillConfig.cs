/*
 * Holds one skill's configuration row, loaded from config data, and answers pay and stat queries
 * for it. Per-level values are stored as comma-separated strings and read at index level minus
 * one. Ownership and current level come from the Item fetched lazily by itemID. dealSuccess
 * applies a finished unlock or upgrade to that item, and for upgrades also raises fighting power.
 */
using System;
using System.Linq;

[Serializable]
public class SkillConfig : IPayData , IItemData
{
    public int skillID;
    public int itemID;
    public int skillType;
    public string skillName;
    public int unlockPayConfigId = 0;
    public int quickUpgradePayConfigId = 0;
    public int minLevel = 1;
    public int maxLevel = 5;
    /// <summary>
    /// Comma-separated pay config ids, one per level, read by getUpgradePayConfigID.
    /// </summary>
    public string upgradePayConfigIDs;
    public string normalSkillName = "grade_B";
    public string highSkillName = "grade_C";
    public int roleUnLockLevel = 0;
    public string gameSkillSprite;
    public string gameSkillIcon;
    public string cdTimeStr = "";//冷却时间
    public string durationStr = ""; //持续时长
    public string countStr = ""; //资源数量
    public string distanceStr = "";//技能攻击距离
    public string attackValues = "";//技能伤害
    public string desc = "";//技能描述
    public string gradeSpriteName = "";
    public int gameTypeUI;

    public string attackValuesUI = "";//技能伤害

    public string critValue = "", critMultipleValue = "";

    /// <summary>
    /// Turns the 1-based level into a 0-based index, so level 2 with "7,8,9" returns 8.
    /// </summary>
    public int getUpgradePayConfigID(int level)
    {
        level = level - 1;
        return this.getIntFromString(this.upgradePayConfigIDs, level);
    }

    /// <summary>
    /// An index past the end reuses the last entry, so index 5 on a three-entry list reads the
    /// third. A null or empty string, or an entry that is not an integer, gives 0.
    /// </summary>
    private int getIntFromString(string st,int level) {
        if (!string.IsNullOrEmpty(st))
        {
            string[] sls = st.Split(',');
            int cd;
            if (int.TryParse(sls[Math.Min(sls.Length - 1, level)], out cd))
            {
                return cd;
            }
        }
        return 0;
    }

    public void Init()
    {
        ;
    }

    #region IPayData

    private Item _item;
    public Item Iitem
    {
        get
        {
            // Cached after the first lookup, so a later change to itemID does not change the
            // returned item.
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(this.itemID);
            }
            return _item;
        }
    }


    public void dealSuccess(DealReason reason, int toLevel)
    {
        MusicManager.instance.PlaySkillUpgrade(skillID);
        switch (reason)
        {
            case DealReason.Unlock:
                // The amount passed is 1 minus the current count: 1 when none is held, -2 when
                // three are.
                ItemManager.instance.AddItem(this.itemID, 1 - this.Iitem.Count);
                ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
                UIManager.instance.showAlertTip("恭喜您解锁 " + skillName);
                addFreeItem(toLevel);
                break;
            case DealReason.Upgrade:
                ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
                addFreeItem(toLevel);
                // Unlock adds no fighting value; both upgrade paths add the value computed for the
                // target level.
                FightAddManger.instance.UpFightValue(getFightingValueDataByLevel(toLevel));
                break;
            case DealReason.QuickUpgrade:
                UIManager.instance.showAlertTip("恭喜您一键升级成功 " + skillName);
                ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
                addFreeItem(toLevel);
                FightAddManger.instance.UpFightValue(getFightingValueDataByLevel(toLevel));
                break;
        }
    }

    void addFreeItem(int level) {

    }

    public int getPayConfigIDQuickReborn()
    {
        return 0;
    }

    public int getPayConfigIDUnlock()
    {
        return this.unlockPayConfigId;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return this.getUpgradePayConfigID(level);
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return this.quickUpgradePayConfigId;
    }

    public int getMaxLevel()
    {
        return this.maxLevel;
    }

    public int getMinLevel()
    {
        return this.minLevel;
    }

    public bool isGet()
    {
        return this.Iitem.Count > 0;
    }

    public bool isMaxLevel()
    {
        return this.Iitem.Level >= this.maxLevel;
    }

    public int getRebornMaxCount()
    {
        return 0;
    }

    /// <summary>
    /// Returns -1 when attackValuesUI is empty or the level is past the list. With "10,20", level 2
    /// gives 20 and level 3 gives -1; an entry that is not a number makes int.Parse throw.
    /// </summary>
    public int getAttackUIDataByLevel(int level)
    {
        level = level - 1;
        if (!string.IsNullOrEmpty(attackValuesUI))
        {
            string[] sl = attackValuesUI.Split(',');
            if (level > sl.Length - 1)
            {
                return -1;
            }
            else
            {
                return int.Parse(sl[level]);
            }
        }
        else
        {
            return -1;
        }
    }

    public int getAttackDataByLevel(int level)
    {
        // GameHelper.SplitByIndex gets a 0-based index, and its result must parse as an integer or
        // int.Parse throws.
        return int.Parse(GameHelper.SplitByIndex(this.attackValues, level - 1));
    }

    public int getFightingValueDataByLevel(int level)
    {
        // Only the attack value reaches CalculatePowerAddition; the other two arguments are zero.
        int attack = getAttackDataByLevel(level);
        return DataController.instance.CalculatePowerAddition(0, attack, 0);
    }

    public float getCDTimeDataByLevel(int level)
    {
        return float.Parse(GameHelper.SplitByIndex(this.cdTimeStr, level - 1));
    }

    /// <summary>
    /// crit, critMultiple, hurtValue and cdTime all read their values at the skill's current level
    /// from GameHelper.getLevel.
    /// </summary>
    public float crit
    {
        get
        {
            return float.Parse(GameHelper.SplitByIndex(this.critValue, GameHelper.getLevel(this) - 1));
        }
    }

    public float critMultiple
    {
        get
        {
            return float.Parse(GameHelper.SplitByIndex(this.critMultipleValue, GameHelper.getLevel(this) - 1));
        }
    }

    public float hurtValue
    {
        get
        {
            return this.getAttackDataByLevel(GameHelper.getLevel(this));
        }
    }

    public float cdTime
    {
        get
        {
            return this.getCDTimeDataByLevel(GameHelper.getLevel(this));
        }
    }

    #endregion
}
