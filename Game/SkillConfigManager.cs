using System.Collections.Generic;

/// <summary>
/// The companion skill table, read from Resources/skillV2Config.json on first use.
/// </summary>
public static class SkillConfigManager
{
    private const string c_fileName = "skillV2Config";

    private static Dictionary<int, SkillV2> s_dicSkill;

    /// <summary>
    /// Null for a skill id not in the table.
    /// </summary>
    public static SkillV2 getSkill(int skillID)
    {
        if (s_dicSkill == null)
        {
            s_dicSkill = new Dictionary<int, SkillV2>();
            List<SkillV2> list = new List<SkillV2>();
            if (!FileUtil.loadConfig(c_fileName, ref list))
            {
                HowinLog.Error("加载伙伴技能配置文件出错");
            }
            foreach (SkillV2 skill in list)
            {
                s_dicSkill[skill.skillID] = skill;
            }
        }
        SkillV2 result;
        s_dicSkill.TryGetValue(skillID, out result);
        return result;
    }
}
