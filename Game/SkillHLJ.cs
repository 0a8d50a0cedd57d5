/*
 * Spawns two timed effect objects one after the other and, in PK mode, hurts the opponent at
 * intervals while they are active. The first update creates the "_1" object. The "_2" object is
 * created once the skill's own elapsed time reaches m_lifeStartTime2. While PK mode is on, PKTimer
 * adds up frame time. Every PKAttackCD seconds it checks whether the two fighters are within
 * PKAttackRange on the z axis, and if so hurts whichever side did not cast.
 */
using UnityEngine;

public class SkillHLJ : SkillBase {
	/// <summary>
	/// Both damage phases share this timer. It is reset to zero when each stage object spawns, so
	/// each stage's first tick comes one full PKAttackCD later.
	/// </summary>
	private float PKTimer = 0f;
	private float PKAttackCD = 0.3f;
	private float PKAttackRange = 2;

	public float m_lifeStartTime2;

	private bool m_isTime0;
	private bool m_isTime1;

	public float m_lifeTime1;
	public float m_lifeTime2;
	
	protected override void initData() {
		m_isTime0 = false;
		m_isTime1 = false;
	}

	protected override void UpdateSkill() {
		GameObject obj;
		if (!m_isTime0) {
			m_isTime0 = true;
			obj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
			SkillCollider.initSkillBase(obj, this, false, userIsPKAI);
			obj.transform.SetParent(m_transformParent);
			
			obj.transform.position = m_vec3PlayerPointStart;
			obj.transform.localRotation = m_playerTransform.rotation;
			obj.transform.localScale = Vector3.one;
			
			SkillHelper.DestroyObjectDelay(obj, m_lifeTime1);
			PKTimer = 0;
		}
		else if (!m_isTime1 && GameControl.instance != null && GameControl.instance.isPKMode)
		{
			PKTimer += Time.deltaTime;
			if (PKTimer >= PKAttackCD)
			{
				PKTimer = 0;
				// Only the z distance counts. With PKAttackRange 2, z values 5 and 6.5 (gap 1.5)
				// hit, but 5 and 7 (gap 2) do not, because the test is strict.
				if(Mathf.Abs(PKAIControl.Instance.trans.position.z - PlayerControl.Instance.trans.position.z) < PKAttackRange)
				{
					// userIsPKAI picks the victim: when the player cast the skill the PK AI is
					// checked and hurt, otherwise the player is.
					if (!userIsPKAI)
					{
						if (PKAIControl.Instance.CheckPKSkillHurt())
						{
							PKAIControl.Instance.OnHurtSkill(SkillManage.TypeSkill.火龙卷, this);
						}
					}
					else
					{
						if (PlayerControl.Instance.CheckPKSkillHurt())
						{
							PlayerControl.Instance.OnHurtSkill(SkillManage.TypeSkill.火龙卷, this);
						}
					}
				}
			}
		}
		// This is a separate if, not an else-if of the first branch. If m_lifeStartTime2 is zero
		// or less, both stage objects spawn on the same first frame.
		if (!m_isTime1 && m_FdurtionTimeSelf >= m_lifeStartTime2) {
			m_isTime1 = true;
			obj = SkillHelper.InstanceObject(getStringName(m_type) + "_2");
			SkillCollider.initSkillBase(obj, this, false, userIsPKAI);
			obj.transform.SetParent(m_transformParent);
			
			obj.transform.position = m_vec3PlayerPointStart;
			obj.transform.localRotation = m_playerTransform.rotation;
			obj.transform.localScale = Vector3.one;
			
			SkillHelper.DestroyObjectDelay(obj, m_lifeTime2);
			PKTimer = 0;
		}
		else if (m_isTime1 && GameControl.instance != null && GameControl.instance.isPKMode)
		{
			PKTimer += Time.deltaTime;
			if (PKTimer >= PKAttackCD)
			{
				PKTimer = 0;
				if(Mathf.Abs(PKAIControl.Instance.trans.position.z - PlayerControl.Instance.trans.position.z) < PKAttackRange)
				{
					if (!userIsPKAI)
					{
						if (PKAIControl.Instance.CheckPKSkillHurt())
						{
							PKAIControl.Instance.OnHurtSkill(SkillManage.TypeSkill.火龙卷, this);
						}
					}
					else
					{
						if (PlayerControl.Instance.CheckPKSkillHurt())
						{
							PlayerControl.Instance.OnHurtSkill(SkillManage.TypeSkill.火龙卷, this);
						}
					}
				}
			}
		}
	}
}
