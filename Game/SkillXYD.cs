/*
 * Spawns a single effect on the first update after initData clears m_isTime0, placing it at the
 * player with the player's rotation and destroying it after m_lifeTime1.
 */
using UnityEngine;

/// <summary>
/// 迅影刀.
/// </summary>
public class SkillXYD : SkillBase
{
    private bool m_isTime0;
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
            GameObject obj = SkillHelper.InstanceObject (getStringName(m_type) + "_1");
            SkillCollider.initSkillBase(obj, this, m_isHitFly, userIsPKAI);
            obj.transform.SetParent (m_transformParent);
            obj.transform.position = m_playerTransform.position;
            obj.transform.localRotation = m_playerTransform.rotation;
            // Negating the z scale mirrors the effect when SkillHelper.isLeft reports true.
            if(SkillHelper.isLeft(m_playerTransform))
                obj.transform.localScale = new Vector3(1,1,-1);
            else
                obj.transform.localScale = Vector3.one;
            SkillHelper.DestroyObjectDelay (obj, m_lifeTime1);
        }
    }
}
