/*
 * Centres the skill object between the screen edges. On the first update it spawns a randomly
 * chosen "_1" or "_2" effect at each child's position, each destroyed after m_liftTime1.
 */
using UnityEngine;

public class SkillLJFQ : SkillBase {

	private bool m_isTime0;

	public float m_liftTime1;
	protected override void initData()
	{
		m_isTime0 = false;
		// Moving the object in initData also moves its children, so UpdateSkill reads their
		// positions from the new centre.
		transform.position = (m_vec3ScreenPointLeft + m_vec3ScreenPointRight) / 2;
	}
	
	protected override void UpdateSkill()
	{
		if (!m_isTime0)
		{
			m_isTime0 = true;
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject obj = SkillHelper.InstanceObject(getStringName(m_type) + "_" + Random.Range(1, 3));
				SkillCollider.initSkillBase(obj, this, false, userIsPKAI);
				obj.transform.SetParent(m_transformParent);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = m_playerTransform.rotation;
				obj.transform.position = transform.GetChild(i).position;

				SkillHelper.DestroyObjectDelay(obj, m_liftTime1);
			}
		}
	}
}
