/*
 * Runs two independent parts. The first is a single "_3" object, created on the first update, that
 * starts moving toward an offset target once the elapsed delay plus duration reaches m_delay3. The
 * second is a rain of "_1" projectiles spawned in waves every m_delaTime seconds, spread across
 * the screen width. A callback given to each projectile spawns a "_2" effect at its position and
 * schedules both objects for destruction. UpdateSkillDelay and UpdateSkill both drive the "_3"
 * part, so it can launch in either phase; m_isTime3Start keeps it to one launch.
 */
using UnityEngine;

public class SkillJY : SkillBase {

	public float m_delaTime;
	public float m_delaCount;
	
	public float m_offsetX;
	public float m_offsetZ;
	public float m_height;
	
	public float m_lifeTime1;
	public float m_lifeTime2;
	public float m_speed;
	public float m_speedAdd;


	public Vector3 m_offsetStart3 = Vector3.zero;

	public Vector3 m_offsetFinal3 = new Vector3(0, 3, 3);
	public float m_lifeTime3 = 2;
	public float m_delay3 = 1;
	public float m_speed3 = 1;
	public float m_speedAdd3;
	
	private int count;
	private int tmp;

	private int[] randomI;
	private int randomJ;
	private float length;
	
	private bool m_isTime3;

	private bool m_isTime3Start;

	private GameObject m_objectTmp3;

	private Vector3 m_vec3Offset3;
	
	protected override void initData() {
		// Starting at -1 makes the first frame (tmp 0) spawn one wave with i = -1. Later waves
		// follow at each multiple of m_delaTime.
		count = -1;
		tmp = 0;

		randomI = SkillHelper.RandomRange(0, 7);
		randomJ = 0;
		// f is the screen width measured along the camera's right axis.
		float f = Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointRight - m_vec3ScreenPointLeft);
		// The width is split into randomI.Length slots slightly wider than f / randomI.Length. For
		// f 12 and 7 slots, tmp1 is 2 and length is (12 + 2) / 7 = 2.
		float tmp1 = f / (randomI.Length - 1);
		length = (f + tmp1) / randomI.Length;
		
		m_isTime3Start = m_isTime3 = false;
	}
	void UpdateSkill3()
	{
		if (!m_isTime3) {
			m_isTime3 = true;
			m_objectTmp3 = SkillHelper.InstanceObject(getStringName(m_type) + "_3");
			SkillCollider.initSkillBase(m_objectTmp3, this, false, userIsPKAI);
			m_objectTmp3.transform.SetParent(m_transformParent);
			m_objectTmp3.transform.localScale = Vector3.one;
			// The start offset is applied along the player's own right, up and forward axes.
			m_objectTmp3.transform.position = m_vec3PlayerPointStart + m_playerTransform.right * m_offsetStart3.x + m_playerTransform.up * m_offsetStart3.y + m_playerTransform.forward * m_offsetStart3.z;
			if (SkillHelper.isLeft(m_playerTransform))
			{
				// This forward value only feeds LookRotation on the next line. That line replaces
				// the rotation with the offset direction taken relative to the player's rotation.
				// Facing left negates z both here and in the target point m_vec3Offset3.
				m_objectTmp3.transform.forward = new Vector3(m_offsetFinal3.x, m_offsetFinal3.y, -m_offsetFinal3.z);
				m_objectTmp3.transform.rotation = m_playerTransform.rotation * Quaternion.LookRotation(m_objectTmp3.transform.forward);
				m_vec3Offset3 = m_objectTmp3.transform.position + m_playerTransform.right * m_offsetFinal3.x + m_playerTransform.up * m_offsetFinal3.y - m_playerTransform.forward * m_offsetFinal3.z;
			}
			else
			{
				m_objectTmp3.transform.forward = new Vector3(m_offsetFinal3.x, m_offsetFinal3.y, m_offsetFinal3.z);
				m_objectTmp3.transform.rotation = m_playerTransform.rotation * Quaternion.LookRotation(m_objectTmp3.transform.forward);
				m_vec3Offset3 = m_objectTmp3.transform.position + m_playerTransform.right * m_offsetFinal3.x + m_playerTransform.up * m_offsetFinal3.y + m_playerTransform.forward * m_offsetFinal3.z;
			}
		}
	}
	protected override void UpdateSkillDelay()
	{
		UpdateSkill3();
		// Only delay time is counted here. UpdateSkill adds duration time to it, so m_delay3 is
		// measured from the start of the delay phase across both phases.
		if (!m_isTime3Start && m_FdelaySkillSelf >= m_delay3)
		{
			m_isTime3Start = true;
			SkillCollider skillcollider = m_objectTmp3.GetComponent<SkillCollider>();
			skillcollider.initSkill(m_speed3, m_speedAdd3, m_vec3Offset3,null);
			SkillHelper.DestroyObjectDelay(m_objectTmp3, m_lifeTime3);
		}
	}

	protected override void UpdateSkill() {
		UpdateSkill3();
		if (!m_isTime3Start && m_FdurtionTimeSelf + m_FdelaySkillSelf >= m_delay3)
		{
			m_isTime3Start = true;
			SkillCollider skillcollider = m_objectTmp3.GetComponent<SkillCollider>();
			skillcollider.initSkill(m_speed3, m_speedAdd3, m_vec3Offset3,null);
			SkillHelper.DestroyObjectDelay(m_objectTmp3, m_lifeTime3);
		}
		// tmp is the index of the wave due by now. Each index between count and tmp is spawned
		// once, so a long frame spawns every missed wave.
		tmp = (int)(m_FdurtionTimeSelf / m_delaTime);
		if (tmp > count) {
			for (int i = count; i < tmp; i++) {
				for (int j = 0; j < m_delaCount; j++) {
					var obj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
					// Hit-fly is given only to the wave whose index equals (int)(m_FdurationTime /
					// m_delaTime). With a duration of 3 and m_delaTime 0.5, that is wave 6.
					SkillCollider.initSkillBase(obj, this, m_isHitFly?(int)(m_FdurationTime/m_delaTime) == i:false, userIsPKAI);
					obj.transform.SetParent(m_transformParent);
					obj.transform.localScale = Vector3.one;
					// Keeps the player's position apart from its component along the camera's
					// right axis. That component is replaced by the left screen edge plus a random
					// point inside slot randomI[randomJ]; with length 2, slot 3 gives 6 to 8 from
					// the edge. A random sideways jitter of up to m_offsetX along the player's
					// right is also added.
					var vec3 = m_playerTransform.position + m_playerTransform.right * UnityEngine.Random.Range(-m_offsetX, m_offsetX) - m_camera.transform.right * Vector3.Dot(m_camera.transform.right, m_playerTransform.position) + m_camera.transform.right * (Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointLeft) + UnityEngine.Random.Range((randomI[randomJ]) * length, (randomI[randomJ] + 1) * length));
					if (SkillHelper.isLeft(m_playerTransform))
					{
						// Facing left moves the target back by one slot length and flips the sign
						// of the m_offsetZ start offset.
						vec3 -= m_playerTransform.forward * length;
						obj.transform.position = vec3 + m_playerTransform.up * m_height + m_playerTransform.forward * m_offsetZ;
					}
					else
					{
						obj.transform.position = vec3 + m_playerTransform.up * m_height - m_playerTransform.forward * m_offsetZ;
					}

					// Captured per iteration so the callback later sees this wave's value. It
					// marks the last wave of this frame's batch, which is a different test from
					// the one at spawn.
					bool isLastWave = tmp - 1 == i;
					obj.GetComponent<SkillCollider>().initSkill(m_speed, m_speedAdd, vec3, delegate() {
							GameObject tmpObj = SkillHelper.InstanceObject(getStringName(m_type) + "_2");
							SkillCollider.initSkillBase(tmpObj, this, m_isHitFly?isLastWave:false, userIsPKAI);
							tmpObj.transform.SetParent(m_transformParent);
							tmpObj.transform.localScale = Vector3.one;
							tmpObj.transform.position = obj.transform.position;
							SkillHelper.DestroyObjectDelay(tmpObj, m_lifeTime2);
							SkillHelper.DestroyObjectDelay(obj, m_lifeTime1);
						});

					// randomJ steps through indices 0 to 6. After that a new array is drawn and
					// the walk starts again.
					if (randomJ < 6) {
						randomJ++;
					} else {
						randomI = SkillHelper.RandomRange(0, 7);
						randomJ = 0;
					}
				}
				
			}
			count = tmp;
		}
	}
}
