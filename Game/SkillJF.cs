/*
 * On the first update, spawns one "_1" effect at the player's current position without parenting
 * it, and schedules its destruction after m_lifeTime1.
 */
using UnityEngine;

public class SkillJF : SkillBase {
	
	private bool m_isTime0;

	public float m_lifeTime1;
	
	protected override void initData() {
		m_isTime0 = false;
	}

	protected override void UpdateSkill() {
		GameObject obj;
		if (!m_isTime0) {
			m_isTime0 = true;
			obj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
			SkillCollider.initSkillBase(obj, this, m_isHitFly, userIsPKAI);
			obj.transform.localScale = Vector3.one;
			obj.transform.position = m_playerTransform.position;
			// When the player faces left, the object is turned 180 degrees about Y on top of the
			// player's rotation.
			if(SkillHelper.isLeft(m_playerTransform))
			{
				obj.transform.localRotation = m_playerTransform.rotation * Quaternion.Euler(0, 180, 0);
			}
			else
			{
				obj.transform.localRotation = m_playerTransform.rotation;
			}
			
			SkillHelper.DestroyObjectDelay(obj, m_lifeTime1);
		}
	}	
}
