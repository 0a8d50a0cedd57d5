/*
 * Sets one skill slot's icon sprite and its two badge images from whether the skill is owned and
 * from the role's level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButtonMsg : MonoBehaviour {

    public Image m_icon;
    public Image m_redPoint;
    public Image m_add;

    public void InitSkillInfor(RoleAttr role, SkillConfig skill)
    {
        // The high sprite shows and both badges hide when the skill is owned, or when the role is
        // owned and its level reaches roleUnLockLevel; otherwise the normal sprite shows with both
        // badges. Example: role level 3 with roleUnLockLevel 5 gives the normal sprite and badges.
        if (!skill.isGet())
        {
            if (!role.isGet())
            {
                ImageUtil.SetSprite(this.m_icon, skill.normalSkillName);
                m_redPoint.enabled = true;
                m_add.enabled = true;
            }
            else
            {
                if (GameHelper.getLevel(role) >= skill.roleUnLockLevel)
                {
                    ImageUtil.SetSprite(this.m_icon, skill.highSkillName);
                    m_redPoint.enabled = false;
                    m_add.enabled = false;
                }
                else
                {
                    ImageUtil.SetSprite(this.m_icon, skill.normalSkillName);
                    m_redPoint.enabled = true;
                    m_add.enabled = true;
                }
            }
        }
        else
        {
            ImageUtil.SetSprite(this.m_icon, skill.highSkillName);
            m_redPoint.enabled = false;
            m_add.enabled = false;
        }
    }
}
