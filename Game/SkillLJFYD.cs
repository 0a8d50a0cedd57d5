/*
 * Spawns two effects behind and in front of the player and spins them around the player until
 * UpdateSkillEnd removes them. Two empty helper objects parented to the player carry the orbit.
 * Each frame the helpers are rotated about the player's position, and the visible effects, which
 * live under m_transformParent, copy the helpers' positions. The first update creates the helpers
 * and effects; later updates advance the angle.
 */
using UnityEngine;

public class SkillLJFYD : SkillBase
{
    public float m_rotateSpeed;
    /// <summary>
    /// Angular speed for this cast. It is reset to m_rotateSpeed in initData and grows by
    /// m_rotateSpeedAdd per second.
    /// </summary>
    private float m_rotateSpeedSelf;
    public float m_rotateSpeedAdd;

    public float m_radius;

    private bool m_isTime0;
    private float m_Fspeed;

	private Vector3 m_scale;

    private GameObject m_objectLeft;
    private GameObject m_objectRight;

    private GameObject m_objectL;
    private GameObject m_objectR;


    protected override void initData()
    {
        m_isTime0 = false;
        m_rotateSpeedSelf = m_rotateSpeed;

    }

    protected override void UpdateSkill()
    {
        if (!m_isTime0)
        {

            // Helpers are made only when missing and are parented to the player, so they follow
            // its movement and are reused on later casts.
            if (m_objectL == null)
            {
                m_objectL = new GameObject("left");
                m_objectL.transform.SetParent(m_playerTransform);
            }
            if (m_objectR == null)
            {
                m_objectR = new GameObject("Right");
                m_objectR.transform.SetParent(m_playerTransform);
            }

            m_isTime0 = true;
            Vector3 vec3 = (m_vec3ScreenPointLeft + m_vec3ScreenPointRight) / 2;

            int i = Random.Range(1, 3);


            GameObject obj1 = SkillHelper.InstanceObject(getStringName(m_type) + "_" + i);

            SkillCollider.initSkillBase(obj1, this, false, userIsPKAI);

            obj1.transform.SetParent(m_transformParent);
            obj1.transform.localRotation = m_playerTransform.rotation;
            obj1.transform.localScale = Vector3.one;

            obj1.transform.position = m_vec3PlayerPointStart - m_playerTransform.forward * m_radius;
            m_objectLeft = obj1;
            GameObject obj2 = SkillHelper.InstanceObject(getStringName(m_type) + "_" + (3 - i));

            SkillCollider.initSkillBase(obj2, this, false, userIsPKAI);

            obj2.transform.SetParent(m_transformParent);
            obj2.transform.localRotation = m_playerTransform.rotation;
            obj2.transform.localScale = Vector3.one;

            obj2.transform.position = m_vec3PlayerPointStart + m_playerTransform.forward * m_radius;
            m_objectRight = obj2;
            // Helpers start at the effects' positions, so the orbit begins where the effects were
            // placed.
            m_objectL.transform.position = m_objectLeft.transform.position;
            m_objectR.transform.position = m_objectRight.transform.position;

			m_scale = m_playerTransform.localScale;
        }
        else
        {
	        // A change in the player's scale would move the child helpers. They are moved back to
	        // the effects' current world positions so the orbit carries on from there.
	        if (m_playerTransform.localScale != m_scale)
	        {
		        m_scale = m_playerTransform.localScale;
		        m_objectR.transform.position = m_objectRight.transform.position;
		        m_objectL.transform.position = m_objectLeft.transform.position;
	        }
            // The angle step uses constant acceleration: v·dt + ½·a·dt². For v 180, a 60 and dt
            // 0.02 this is 3.6 + 0.012 = 3.612 degrees.
            float f = Time.deltaTime * m_rotateSpeedSelf + 0.5f * Time.deltaTime * Time.deltaTime * m_rotateSpeedAdd;
            // RotateAround also turns the helper. Resetting it to the player's rotation each frame
            // makes the spin axis the player's up every time.
            m_objectL.transform.localRotation = m_playerTransform.rotation;
            m_objectR.transform.localRotation = m_playerTransform.rotation;
            m_objectL.transform.RotateAround(m_playerTransform.position, m_objectL.transform.up, f);
            m_objectR.transform.RotateAround(m_playerTransform.position, m_objectR.transform.up, f);
            m_objectLeft.transform.position = m_objectL.transform.position;
            m_objectRight.transform.position = m_objectR.transform.position;
            m_rotateSpeedSelf += Time.deltaTime * m_rotateSpeedAdd;
        }
    }

    protected override void UpdateSkillEnd()
    {
        // Both effects are destroyed with no delay. The helper objects stay under the player.
        SkillHelper.DestroyObjectDelay(m_objectLeft, 0);
        SkillHelper.DestroyObjectDelay(m_objectRight, 0);
    }
}
