using System;

/// <summary>
/// One companion skill (Resources/skillV2Config.json): its sprite name and the item that names and
/// describes it.
/// </summary>
[Serializable]
public class SkillV2
{
    public int skillID;
    public int itemID;
    public string skillName = "";

    public Item Iitem
    {
        get { return ItemManager.instance.GetItem(this.itemID); }
    }
}
