/*
 * A lazily created singleton that loads the skill config list and indexes it both by skillID and
 * by itemID. It reloads when the config loader reports an update for its file name. Initialize
 * must run before any lookup, or both maps stay empty.
 */
using System.Collections.Generic;

public class SkillManager
{
    private const string Skill_Att_File_Name = "skillConfig";

    private static SkillManager _instance;

    private Dictionary<int, SkillConfig> mSkillAttrs = new Dictionary<int, SkillConfig>();

    private Dictionary<int, Item> m_dicShowSkill = new Dictionary<int, Item>();

    public int curRoleLevel = 1;

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an unknown item id;
    /// isItemIDExistSKillManger can check first.
    /// </summary>
    public Item getItembyItemID(int itemid) 
    {

        return m_dicShowSkill[itemid];
    }

    public void Initialize()
    {
        LoadSKillAttrCfg();
    }

    private void LoadSKillAttrCfg()
    {
        List<SkillConfig> skillConfigs = new List<SkillConfig>();
        FileUtil.loadConfig(Skill_Att_File_Name, ref skillConfigs, OnCfgUpdateResult);

        if (skillConfigs != null && skillConfigs.Count > 0)
        {
            int len = skillConfigs.Count;
            // Both maps are cleared only when the load returns rows, so a reload that returns
            // nothing keeps the previous data. Add throws on a duplicate skillID or itemID.
            mSkillAttrs.Clear();
            m_dicShowSkill.Clear();
            for (int i = 0; i < len; i++)
            {
                SkillConfig sConfig = skillConfigs[i];
                sConfig.Init();
                m_dicShowSkill.Add(sConfig.itemID, ItemManager.instance.GetItem(sConfig.itemID));
                mSkillAttrs.Add(sConfig.skillID, sConfig);
            }
        }
        else
        {
            HowinLog.Error("加载技能配置文件出错");
        }
    }

    public static SkillManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkillManager();
            }
            return _instance;
        }
    }


    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == Skill_Att_File_Name)
        {
            LoadSKillAttrCfg();
        }
    }

    public SkillConfig getSkillAttrsBySkillID(int skillID)
    {
        if (mSkillAttrs.ContainsKey(skillID))
        {
            return mSkillAttrs[skillID];
        }
        return null;
    }

    public bool isItemIDExistSKillManger(int itemId)
    {
        return m_dicShowSkill.ContainsKey(itemId);
    }
}
