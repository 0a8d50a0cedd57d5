/*
 * Rains "_1" objects in waves every m_delaTime seconds, each at a random point in a randomly
 * chosen slot of the screen width, and destroys each after m_liftTime. While the skill runs, the
 * player is turned to face horizontally. UpdateSkillEnd restores the rotation saved here.
 */
using UnityEngine;

public class SkillLTWJ : SkillBase {
	
	public float m_delaTime;
	public int m_delaCount;
	
	public float m_liftTime;
	public float m_offsetX;

	private int count;
	private int tmp;

	private int[] randomI;
	private int randomJ;
	private float length;
	
	private Quaternion initPlayerRotate;

	protected override void initData() {
		base.initData();
		// Starting at -1 makes the first frame spawn one wave with i = -1. Later waves follow at
		// each multiple of m_delaTime.
		count = -1;
		tmp = 0;

		randomI = SkillHelper.RandomRange(0, 6);
		randomJ = 0;
		float f = Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointRight - m_vec3ScreenPointLeft);
		// The width is split evenly; a width of 12 over 6 slots gives length 2.
		length = f / randomI.Length;

		initPlayerRotate = m_playerTransform.rotation;
		Vector3 normal = m_playerTransform.forward;
		normal.y = 0;
		// Setting y to 0 removes any pitch, so the player faces level along its former heading.
		m_playerTransform.rotation = Quaternion.LookRotation(normal.normalized, Vector3.up);
	}

	protected override void UpdateSkill() {
		tmp = (int)(m_FdurtionTimeSelf / m_delaTime);
		if (tmp > count) {
			for (int i = count; i < tmp; i++) {
				for (int j = 0; j < m_delaCount; j++) {
					var obj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
					// Only the wave whose index equals (int)(m_FdurationTime / m_delaTime) gets
					// hit-fly.
					SkillCollider.initSkillBase(obj, this, m_isHitFly?(int)(m_FdurationTime/m_delaTime) == i:false, userIsPKAI);
					obj.transform.SetParent(m_transformParent);
					obj.transform.localScale = Vector3.one;
					var vec3 = m_playerTransform.position + m_playerTransform.right * Random.Range(-m_offsetX, m_offsetX) - m_camera.transform.right * Vector3.Dot(m_camera.transform.right, m_playerTransform.position) + m_camera.transform.right * (Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointLeft) + Random.Range(( randomI[randomJ]) * length, (randomI[randomJ] + 1) * length));
					obj.transform.position = vec3;
					SkillHelper.DestroyObjectDelay(obj, m_liftTime);
					
					// After six draws (randomJ 0 to 5) a new array is drawn and randomJ starts
					// again at 0.
					if (randomJ < 5) {
						randomJ++;
					} else {
						randomI = SkillHelper.RandomRange(0, 6);
						randomJ = 0;
					}
				}
			}
			count = tmp;
		}
	}

	protected override void UpdateSkillEnd()
	{
		m_playerTransform.rotation = initPlayerRotate;
	}
}
