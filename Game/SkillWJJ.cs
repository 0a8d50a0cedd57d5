/*
 * Drops projectiles in waves spread across the screen's horizontal span. initData measures that
 * span along the camera's right axis, splits it into bands and levels the player's facing.
 * UpdateSkill spawns m_delaCount objects per elapsed m_delaTime, each sent toward a ground point
 * and spawning an impact effect on arrival. UpdateSkillEnd restores the saved player rotation; the
 * band index array, its cursor and the wave counter carry state between updates.
 */
using System;
using UnityEngine;

/// <summary>
/// 完嘉剑 .
/// </summary>
public class SkillWJJ : SkillBase
{
    public float m_delaTime;
    public float m_delaCount;
    public float m_offsetX;
    public float m_offsetZ;
    public float m_height;
    public float m_lifeTime1;
    public float m_lifeTime2;
    public float m_speed;
    public float m_speedAdd;
    private int count;
    private int tmp;
    private int[] randomI;
    private int randomJ;
    private float length;
    private Quaternion initPlayerRotate;
    /// <summary>
    /// Band width is the screen span divided by the index array's length: a span of 12 with six
    /// entries gives bands 2 wide. Zeroing forward.y before LookRotation keeps the yaw and drops
    /// any pitch or roll.
    /// </summary>
    protected override void initData()
    {
        // Starting at -1 makes the first update spawn one wave at once, since tmp is 0 there.
        count = -1;
        tmp = 0;
        randomI = SkillHelper.RandomRange(0, 6);
        randomJ = 0;
        var dis = Vector3.Dot (m_camera.transform.right, m_vec3ScreenPointRight-m_vec3ScreenPointLeft);
        length = dis / (randomI).Length;
        initPlayerRotate = m_playerTransform.rotation;
        var forward = m_playerTransform.forward;
        forward.y = 0;
        m_playerTransform.rotation = Quaternion.LookRotation(forward.normalized, Vector3.up);
    }
    protected override void UpdateSkill()
    {
        // Counts the waves due so far. With m_delaTime 0.5 and 1.2 s elapsed, tmp is 2; if count
        // was 0, waves 0 and 1 both spawn in this frame, so a slow frame catches up.
        tmp = (int)(m_FdurtionTimeSelf / m_delaTime);
        if(tmp > count)
        {
            for(int i = count; i < tmp; ++i)
            {
                for(int j = 0;j < m_delaCount; j++)
                {
                    GameObject obj = SkillHelper.InstanceObject (getStringName(m_type) + "_1");
                    SkillCollider.initSkillBase(obj, this, m_isHitFly?(int)(m_FdurationTime/m_delaTime) == i:false, userIsPKAI);
                    obj.transform.SetParent (m_transformParent);
                    obj.transform.localScale = Vector3.one;
                    // Replaces the player's coordinate along the camera's right axis with the
                    // screen's left edge plus a random offset inside the current band, and keeps a
                    // random lateral jitter. This is the target point, while the object itself
                    // starts m_height above it.
                    var point = m_playerTransform.position
                                +m_playerTransform.right * UnityEngine.Random.Range(-m_offsetX, m_offsetX)
                                -m_camera.transform.right * Vector3.Dot(m_camera.transform.right, m_playerTransform.position)
                                +m_camera.transform.right * (Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointLeft)
								                             +UnityEngine.Random.Range(randomI[randomJ]*length,(randomI[randomJ]+1)*length));
                    obj.transform.position = point + m_playerTransform.up *m_height + m_playerTransform.forward *UnityEngine.Random.Range(-m_offsetZ, m_offsetZ)
															;

                    // Only the last wave of this catch-up batch passes hit-fly to the impact
                    // effect.
                    bool impactHitFly = m_isHitFly ? i == tmp - 1 : false;
                    obj.GetComponent<SkillCollider>().initSkill(m_speed, m_speedAdd, point, 
                                                          delegate() {
                            GameObject obj1 = SkillHelper.InstanceObject (getStringName(m_type) + "_2");
                            SkillCollider.initSkillBase(obj1, this, impactHitFly, userIsPKAI);
                            obj1.transform.SetParent (m_transformParent);
                            obj1.transform.localRotation = m_playerTransform.rotation;
                            obj1.transform.localScale = Vector3.one;
                            obj1.transform.position = obj.transform.position;
                            SkillHelper.DestroyObjectDelay (obj1, m_lifeTime2);
                            SkillHelper.DestroyObjectDelay (obj, m_lifeTime1);
                    });

                    // After six spawns, a new index array is drawn and reading restarts at index
                    // 0.
                    if(randomJ < 5)
                        randomJ ++;
                    else
                    {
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
