/*
 * Runs a three-phase cutscene strike, with each phase timed from the skill start. On the first
 * update it spawns an opening effect and a cutscene camera rig and disables the regular camera. At
 * m_Ftime1 it spawns a projectile above the player, aimed down at them. At m_Ftime1 + m_Ftime2 it
 * restores the cameras and sends that projectile toward a point m_FinalZ along the player's
 * forward axis, and callback_show then spawns the landing effect; m_objectTmp carries the
 * projectile from the second phase to the third and into the callback.
 */
using UnityEngine;

/// <summary>
/// 影迁刀 .
/// </summary>
public class SkillYQD : SkillBase
{
    public float m_Ftime1;
    public float m_height;
    public float m_Ftime2;
    public float m_lifeTime1;
    public float m_lifeTime2;
    public float m_lifeTime3;
    public float m_lifeTimeCamera;
    public Vector3 m_cameraPositionLeft;
    public Vector3 m_cameraRotationLeft;
    public Vector3 m_cameraPositionRight;
    public Vector3 m_cameraRotationRight;

    public float m_speed;
    public float m_speedAdd;
    public float m_FinalZ;
    private GameObject m_objectTmp;
    private bool m_isTime0 = false;
    private bool m_isTime1 = false;
    private bool m_isTime2 = false;
    /// <summary>
    /// The audience camera stays hidden until the third phase shows it again.
    /// </summary>
    protected override void initData()
    {
        m_isTime0 = m_isTime1 = m_isTime2 = false;

        if (CameraFollow.Instance != null)
            CameraFollow.Instance.HideAudienceCamera();
    }
    protected override void UpdateSkill()
    {
        if(!m_isTime0)
        {
            m_isTime0 = true;
            GameObject obj = SkillHelper.InstanceObject (getStringName(m_type) + "_1");
            SkillCollider.initSkillBase(obj, this, false, userIsPKAI);
            obj.transform.SetParent (m_transformParent);
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = m_playerTransform.rotation;
            obj.transform.position = m_playerTransform.position;
            SkillHelper.DestroyObjectDelay (obj, m_lifeTime1);

            obj = SkillHelper.InstanceObject (getStringName(m_type) + "_camera");
            setCameraEnabled(false);
            SkillCollider.initSkillBase(obj, this, false, userIsPKAI);
            obj.transform.SetParent (m_transformParent);
            obj.transform.localScale = Vector3.one;
            obj.transform.rotation = m_playerTransform.rotation;
            // Turns the rig to face backward when the player's x scale is negative.
            if(m_playerTransform.localScale.x < 0)
            {
                obj.transform.forward = -obj.transform.forward;             
            }
            obj.transform.position = m_playerTransform.position;
            // When the rig is destroyed after m_lifeTimeCamera, this callback re-enables the
            // regular camera.
            SkillHelper.DestroyObjectDelay (obj, m_lifeTimeCamera, delegate() {
                setCameraEnabled(true);
            });

            Camera camera = obj.GetComponentInChildren <Camera> ();
            camera.enabled = true;
            // Camera offsets are chosen by SkillHelper.isLeft, a different test from the x-scale
            // check above.
            if(SkillHelper.isLeft(m_playerTransform))
            {
                camera.transform.localPosition = m_cameraPositionLeft;
                camera.transform.localRotation = Quaternion.Euler (m_cameraRotationLeft);
            }
            else
            {
                camera.transform.localPosition = m_cameraPositionRight;
                camera.transform.localRotation = Quaternion.Euler (m_cameraRotationRight);
            }
            SkillHelper.DestroyObjectDelay (obj, m_lifeTimeCamera);
        }

        // With m_Ftime1 0.3 and m_Ftime2 0.5, the projectile appears at 0.3 s and launches at 0.8
        // s. If a single update crosses both thresholds, this block runs first, so m_objectTmp is
        // set before the next block reads it.
        if (!m_isTime1 && m_FdurtionTimeSelf >= m_Ftime1) {
            m_isTime1 = true;
            m_objectTmp = SkillHelper.InstanceObject (getStringName (m_type) + "_2");
            SkillCollider.initSkillBase (m_objectTmp, this, m_isHitFly, userIsPKAI);
            m_objectTmp.transform.SetParent (m_transformParent);
            m_objectTmp.transform.position = m_playerTransform.position + m_playerTransform.up * m_height;
            m_objectTmp.transform.forward = m_playerTransform.position - m_objectTmp.transform.position;
            m_objectTmp.transform.localScale = Vector3.one;
        }
        if (!m_isTime2 && m_FdurtionTimeSelf >= m_Ftime2 + m_Ftime1) {
            m_isTime2 = true;       

            setCameraEnabled(true);
            if (CameraFollow.Instance != null)
                CameraFollow.Instance.ShowAudienceCamera();
            SkillCollider sc = m_objectTmp.GetComponentInChildren<SkillCollider>();
            if(SkillHelper.isLeft(m_playerTransform))
            {
                // On the left side the target lies m_FinalZ behind the player; otherwise it lies
                // ahead.
                sc.initSkill(m_speed, m_speedAdd, m_playerTransform.position-m_playerTransform.forward*m_FinalZ, callback_show);
            }
            else
            {
                sc.initSkill(m_speed, m_speedAdd, m_playerTransform.position+m_playerTransform.forward*m_FinalZ, callback_show);
            }
        }
    }

    /// <summary>
    /// Places the landing effect at the projectile's arrival point and keeps the projectile itself
    /// for m_lifeTime2 more.
    /// </summary>
    private void callback_show()
    {
        GameObject obj1 = SkillHelper.InstanceObject (SkillManage.getStringName(m_type) + "_3");
        SkillCollider.initSkillBase(obj1, this, false, userIsPKAI);
        obj1.transform.SetParent (m_transformParent);
        obj1.transform.localRotation = m_playerTransform.rotation;
        obj1.transform.localScale = Vector3.one;
        obj1.transform.position = m_objectTmp.transform.position;
        SkillHelper.DestroyObjectDelay (obj1, m_lifeTime3);
        SkillHelper.DestroyObjectDelay (m_objectTmp, m_lifeTime2);
    }
}
