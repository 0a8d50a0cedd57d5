/*
 * Spawns a row of skill pieces along the player's facing, one every m_detaTime and each
 * m_detaDistance further out, until m_detaDistanceTotal is covered.
 */
using UnityEngine;

/// <summary>
/// 弹弹类型的技能
/// 上一次出生Z坐标
/// </summary>
public class SkillDD : SkillBase
{

    public float m_detaTime;
    public float m_detaDistance;
    public float m_detaDistanceTotal;

    public float m_offsetZ;
    public float m_lifeTime1;

    protected int m_tmp;
    protected int m_current;
    protected int m_count;
    protected override void initData()
    {
        m_tmp = 0;
        m_current = -1;
        // Truncated step count; total 10 and step 2 give 5, and since indices run 0 to 5, six
        // pieces spawn.
        m_count = (int)(m_detaDistanceTotal / m_detaDistance);
    }

    protected override void UpdateSkill()
    {
        // At most one piece spawns per call, so a late frame catches up over the following calls.
        m_tmp = Mathf.Min(m_count, (int)(m_FdurtionTimeSelf / m_detaTime));
        if (m_tmp > m_current)
        {
            m_current++;
            GameObject obj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
            // Only the final piece, and only on hit-fly skills, counts as the last attack.
            SkillCollider.initSkillBase(obj, this, m_isHitFly ? m_current == m_count : false, userIsPKAI);
            obj.transform.SetParent(m_transformParent);
            obj.transform.localRotation = m_playerTransform.rotation;
            obj.transform.localScale = Vector3.one;
            // Facing left mirrors the offsets along forward.
            if (SkillHelper.isLeft(m_playerTransform))
            {
                obj.transform.position = m_vec3PlayerPointStart + m_playerTransform.forward * (-m_offsetZ - m_current * m_detaDistance);
            }
            else
            {
                obj.transform.position = m_vec3PlayerPointStart + m_playerTransform.forward * (m_offsetZ + m_current * m_detaDistance);
            }
            SkillHelper.DestroyObjectDelay(obj, m_lifeTime1);
        }
    }
}
