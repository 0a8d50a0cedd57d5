/*
 * Plays a single cutscene strike on the first update. A projectile spawned m_height above the
 * start point travels back to it while a first camera rig runs with the regular camera disabled.
 * On arrival, the callback schedules removal of the first rig and spawns an impact effect and a
 * second rig. The regular and audience cameras come back only when that second rig is destroyed.
 */
using UnityEngine;

/// <summary>
/// 影裂天镜.
/// </summary>
public class SkillYSTJ : SkillBase
{
    private bool m_isTime0;
    public float m_height;
    public float m_speed;
    public float m_speedAdd;
    public float m_lifeTime1;
    public float m_lifeTime2;
    public float m_lifeTimeCamera1;
    public float m_lifeTimeCamera2;

    protected override void initData()
    {
        m_isTime0 = false;
        if (CameraFollow.Instance != null)
            CameraFollow.Instance.HideAudienceCamera();
    }

	protected override void UpdateSkill()
	{
		if (!m_isTime0)
		{
			m_isTime0 = true;
			GameObject obj = SkillHelper.InstanceObject (getStringName (m_type) + "_1");
			SkillCollider.initSkillBase (obj, this, m_isHitFly, userIsPKAI);
			obj.transform.SetParent (m_transformParent);
			obj.transform.position = m_vec3PlayerPointStart + m_playerTransform.up * m_height;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = m_playerTransform.rotation;	


			GameObject obj1 = SkillHelper.InstanceObject (getStringName (m_type) + "_camera_1");
			setCameraEnabled (false);
			SkillCollider.initSkillBase (obj1, this, m_isHitFly, userIsPKAI);
			obj1.transform.SetParent (m_transformParent);
			obj1.transform.position = m_vec3PlayerPointStart;
			obj1.transform.localScale = Vector3.one;
			obj1.transform.localRotation = m_playerTransform.rotation;	

			// The projectile's target is the start point itself, so it travels straight along the
			// player's up axis.
			SkillCollider sc = obj.GetComponent<SkillCollider> ();
			sc.initSkill (m_speed, m_speedAdd, m_vec3PlayerPointStart, delegate () {
				// obj1 still holds the first rig here. It is reassigned below, and the lambda
				// shares the variable, so every later read gets the second rig.
				SkillHelper.DestroyObjectDelay (obj1, m_lifeTimeCamera1);

				GameObject obj2 = SkillHelper.InstanceObject (getStringName (m_type) + "_2");
				SkillCollider.initSkillBase (obj2, this, m_isHitFly, userIsPKAI);
				obj2.transform.SetParent (m_transformParent);
				obj2.transform.localRotation = m_playerTransform.rotation;
				obj2.transform.localScale = Vector3.one;
				obj2.transform.position = obj.transform.position;
				SkillHelper.DestroyObjectDelay (obj2, m_lifeTime2);	

				obj1 = SkillHelper.InstanceObject (getStringName (m_type) + "_camera_2");
				SkillCollider.initSkillBase (obj1, this, m_isHitFly, userIsPKAI);
				obj1.transform.SetParent (m_transformParent);
				obj1.transform.localRotation = m_playerTransform.rotation;
				obj1.transform.localScale = Vector3.one;
				// Places the second rig at this component's own position, not the player's.
				obj1.transform.position = transform.position;
				SkillHelper.DestroyObjectDelay (obj1, m_lifeTimeCamera2, delegate() {
					setCameraEnabled (true);
					if(CameraFollow.Instance != null)
						CameraFollow.Instance.ShowAudienceCamera();
				});

				SkillHelper.DestroyObjectDelay (obj, m_lifeTime1);
			});


		}

	}
}
