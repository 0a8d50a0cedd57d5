/*
 * Spawns the skill's "_1" object once per cast: initData clears m_isTime0, and the first
 * UpdateSkill then creates the object, links it to this skill through SkillCollider, places it at
 * the start point with the player's rotation and destroys it after m_lifeTime1.
 */
using UnityEngine;

public class SkillDHWL : SkillBase {


    private bool m_isTime0;

    /// <summary>
    /// DHWL_1的生命周期
    /// </summary>
    public float m_lifeTime1;



    protected override void initData()
    {
        m_isTime0 = false;
    }

    protected override void UpdateSkill()
    {
        if (!m_isTime0)
        {
            m_isTime0 = true;

            GameObject iconObj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
            SkillCollider.initSkillBase(iconObj, this, m_isHitFly,userIsPKAI);
            iconObj.transform.SetParent(m_transformParent);
            iconObj.transform.position = m_vec3PlayerPointStart;
            iconObj.transform.localRotation = m_playerTransform.rotation;
            if (SkillHelper.isLeft(m_playerTransform))
            {
                // A negative Z scale mirrors the object when the player faces left.
                iconObj.transform.localScale = new Vector3(1, 1, -1);
            }
            else {
                iconObj.transform.localScale = Vector3.one;
            }

            SkillHelper.DestroyObjectDelay(iconObj, m_lifeTime1);
        }
    }
}
