/*
 * Places one effect at the screen centre and steps through moveData. Each entry waits its time,
 * then hurts nearby enemies at its point (in game mode only), then waits its delay if that is
 * positive. After the last entry, backTime passes and index goes beyond moveData.Length, after
 * which nothing runs. At half the skill's duration the sequence restarts from the first entry and
 * the effect is replayed.
 */
using UnityEngine;

public class SkillLLBD : SkillBase {
	public SkillMoveData[] moveData;
	public float m_lifeTime1;
	private int index;
	private float curTime;
	public float backTime;
	private bool needDelay;
	public float attackDistance;
	private GameObject skillObj;
	private bool isPlayAgain;

	private bool m_isTime0;

	
	protected override void initData() {
		index = 0;
		curTime = 0;
		needDelay = false;
		m_isTime0 = false;
		isPlayAgain = false;
	}

	protected override void UpdateSkill()
	{
		if (!m_isTime0)
		{
			m_isTime0 = true;
			skillObj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
			SkillCollider.initSkillBase(skillObj, this, false, userIsPKAI);
			skillObj.transform.SetParent(m_transformParent);
			// The start point's screen depth is kept. Replacing x and y with the screen centre and
			// converting back gives a world point at the centre, the same distance from the
			// camera.
			Vector3 vec3 = m_camera.WorldToScreenPoint(m_vec3PlayerPointStart);
			// Outside game mode, the size of DataController's render target is used instead of the
			// screen.
			int width = m_isGame?Screen.width:DataController.instance.m_render.width, height = m_isGame?Screen.height:DataController.instance.m_render.height; 
			vec3.x = width / 2;
			vec3.y = height / 2;
			Vector3	vec3tmp = m_camera.ScreenToWorldPoint(vec3);
			skillObj.transform.position = vec3tmp;
			transform.position = vec3tmp;
			transform.localScale = Vector3.one;
			transform.localRotation = m_playerTransform.rotation;
			SkillHelper.DestroyObjectDelay(skillObj, m_FdurationTime);
		}
		if(index < moveData.Length)
		{
			if (!needDelay)
			{
				if (curTime < moveData[index].time)
				{
					curTime += Time.deltaTime;
					if (curTime >= moveData[index].time)
					{
						// The clamp marks the step done for the check below, which then resets
						// curTime for the next step or the delay.
						curTime = moveData[index].time;
						needDelay = moveData[index].delay > 0;
						if(m_isGame)
							EnemyManager.instance
								.EnemySkillHurt(this, transform, moveData[index].point, attackDistance,
									m_isHitFly?index == moveData.Length - 1: false);
					}
					if (curTime >= moveData[index].time)
					{
						curTime = 0;
						if (!needDelay)
							index++;
					}
				}
				else
				{
					// Reached when an entry's time is zero or less, because curTime starts at 0.
					// Such an entry fires at once.
					curTime = 0;
					needDelay = moveData[index].delay > 0;
					if(m_isGame)
						EnemyManager.instance
							.EnemySkillHurt(this, transform, moveData[index].point, attackDistance, m_isHitFly?index == moveData.Length - 1: false);
					if (!needDelay)
						index++;
				}
			}
			else
			{
				// Delay phase: once the entry's delay has passed, index moves to the next entry.
				if (curTime < moveData[index].delay)
				{
					curTime += Time.deltaTime;
					if (curTime >= moveData[index].delay)
					{
						index++;
						needDelay = false;
						curTime = 0;
					}
				}
			}
		} else if (index == moveData.Length)
		{
			// Back phase: after backTime, index becomes moveData.Length + 1 and no branch runs
			// until the restart.
			if (curTime < backTime)
			{
				curTime += Time.deltaTime;
				if (curTime >= backTime)
				{
					curTime = backTime;
					index++;
				}
			}
			else
			{
				index++;
			}
		}

		// Runs once at the halfway point: the sequence state is reset and the effect is played
		// again.
		if (!isPlayAgain && m_FdurtionTimeSelf >= m_FdurationTime / 2)
		{
			isPlayAgain = true;
			index = 0;
			curTime = 0;
			needDelay = false;
			CommonTools.PlayEffect(skillObj);
		}
	}
}
