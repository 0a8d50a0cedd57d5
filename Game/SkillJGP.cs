/*
 * On the first update, creates one "_1" effect at the cast start point under m_transformParent and
 * destroys it after m_lifeTime1.
 */
using UnityEngine;

public class SkillJGP : SkillBase
{
	private bool m_isTime0;
	
	public float m_lifeTime1;
	protected override void initData()
	{
		m_isTime0 = false;
	}
	
	protected override void UpdateSkill()
	{
		GameObject obj;
		if (!m_isTime0)
		{
			m_isTime0 = true;
			obj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
			SkillCollider.initSkillBase(obj, this, m_isHitFly, userIsPKAI);
			
			obj.transform.SetParent(m_transformParent);
			obj.transform.localRotation = m_playerTransform.rotation;
			obj.transform.position = m_vec3PlayerPointStart;
			// Facing left is handled here by setting the local z scale to -1, not by rotating the
			// object.
			if (SkillHelper.isLeft(m_playerTransform))
			{
				obj.transform.localScale = new Vector3(1, 1, -1);
			}
			else
			{
				obj.transform.localScale = Vector3.one;
			}
			SkillHelper.DestroyObjectDelay(obj, m_lifeTime1);
		}
	}
}
