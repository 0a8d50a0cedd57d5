/*
 * On the first update, spawns two effects: one of "_1"/"_2" chosen at random, and the other one.
 * They start at the left and right screen edges, moved inward by m_radius. Each is given a move
 * target m_radius to its side of the screen midpoint, plus the midpoint with m_rotateSpeed and
 * m_rotateSpeedAdd.
 */
using UnityEngine;

public class SkillLJF : SkillBase
{
    public float m_radius;

    private bool m_isTime0;

    public float m_speed;
    public float m_speedAdd;

    public float m_rotateSpeed;
    public float m_rotateSpeedAdd;

    protected override void initData()
    {
        m_isTime0 = false;
    }

    protected override void UpdateSkill()
    {
        if (!m_isTime0)
        {
            m_isTime0 = true;
            Vector3 vec3 = (m_vec3ScreenPointLeft + m_vec3ScreenPointRight) / 2;

            // Integer Random.Range excludes the upper bound, so i is 1 or 2. Then 3 - i names the
            // other variant, and each variant is used exactly once.
            int i = Random.Range(1, 3);


            GameObject obj1 = SkillHelper.InstanceObject(getStringName(m_type) + "_" + i);

            SkillCollider.initSkillBase(obj1, this, false, userIsPKAI);

            obj1.transform.SetParent(m_transformParent);
            obj1.transform.localRotation = m_playerTransform.rotation;
            obj1.transform.localScale = Vector3.one;

            // The left object starts one m_radius in from the left edge along the player's right.
            // The right object mirrors this from the right edge.
            obj1.transform.position = m_vec3ScreenPointLeft + m_playerTransform.right * m_radius;

            obj1.GetComponent<SkillCollider>().initSkill(m_speed, m_speedAdd, vec3 + m_playerTransform.right * m_radius, 0, vec3, m_rotateSpeed, m_rotateSpeedAdd);
            
            GameObject obj2 = SkillHelper.InstanceObject(getStringName(m_type) + "_" + (3 - i));

            SkillCollider.initSkillBase(obj2, this, false, userIsPKAI);

            obj2.transform.SetParent(m_transformParent);
            obj2.transform.localRotation = m_playerTransform.rotation;
            obj2.transform.localScale = Vector3.one;

            obj2.transform.position = m_vec3ScreenPointRight - m_playerTransform.right * m_radius;

            obj2.GetComponent<SkillCollider>().initSkill(m_speed, m_speedAdd, vec3 - m_playerTransform.right * m_radius, 0, vec3, m_rotateSpeed, m_rotateSpeedAdd);
        }
    }
}
