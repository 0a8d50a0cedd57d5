/*
 * Spawns an area effect that spans the visible screen width. On the first running frame it places
 * two effects, suffixes _1 and _2, midway between the screen edges that SkillBase computed, and
 * schedules their removal. Afterwards, each time the elapsed main-phase time passes another
 * m_delaTime step, it launches a wave of m_delaCount projectiles (_3). Each projectile starts
 * inside a horizontal slot taken from a shuffled order. Each projectile's callback places an
 * impact effect (_4). The fields count, randomI and randomJ carry the wave and slot position from
 * one frame to the next.
 */
using UnityEngine;

public class SkillBFX : SkillBase
{
    public float m_delaTime;

    /// <summary>
    /// Projectiles per wave. The loop compares an int counter against this float, so a value of 2.5
    /// gives three projectiles (k = 0, 1, 2).
    /// </summary>
    public float m_delaCount;

    public float m_offsetX;
    public float m_offsetZ;
    public float m_height;
    public float m_lifeTime1;
    public float m_lifeTime2;
    public float m_lifeTime3;
    public float m_lifeTime4;

    public float m_speed;
    public float m_speedAdd;

    public Vector3 m_vec3EffectPositionLeft;
    public Vector3 m_vec3EffectPositionRight;

    /// <summary>
    /// Index of the last wave already spawned. It starts at -1, so on the first frame tmp = 0 is
    /// still greater and one wave (i = -1) spawns at once.
    /// </summary>
    int count;

    int tmp;

    /// <summary>
    /// Order in which screen slots are used; randomJ is the position within that order.
    /// </summary>
    int[] randomI;

    int randomJ;

    /// <summary>
    /// Width of one slot along the camera's right axis, measured from the left screen edge.
    /// </summary>
    float length;

    bool m_isTime0;

    protected override void initData()
    {
        base.initData();

        count = -1;

        tmp = 0;

        randomI = SkillHelper.RandomRange(0, 7);

        randomJ = 0;

        // Screen width along the camera's right axis at the player's depth.
        float value = Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointRight - m_vec3ScreenPointLeft);

        float palce = value / (randomI.Length - 1);

        // Worked example: value 12 with seven entries gives palce 12 / 6 = 2 and length (12 + 2) /
        // 7 = 2. The result always equals value / (n - 1), so slot k spans k*2 to (k+1)*2.
        length = (value + palce) / randomI.Length;

        m_isTime0 = false;
    }

    protected override void UpdateSkill()
    {
        if (!m_isTime0)
        {
            // Keeps the _1 and _2 effects to a single spawn per run; initData resets the flag.
            m_isTime0 = true;

            var temp = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
            SkillCollider.initSkillBase(temp, this, false ,userIsPKAI);

            temp.transform.SetParent(m_transformParent);
            temp.transform.localScale = Vector3.one;
            temp.transform.localRotation = m_playerTransform.rotation;
            temp.transform.position = (m_vec3ScreenPointLeft + m_vec3ScreenPointRight) / 2;
            SkillHelper.DestroyObjectDelay(temp, m_lifeTime1);

            temp = SkillHelper.InstanceObject(getStringName(m_type) + "_2");
            SkillCollider.initSkillBase(temp, this, false ,userIsPKAI);
            temp.transform.SetParent(m_transformParent);
            temp.transform.position = (m_vec3ScreenPointRight + m_vec3ScreenPointLeft) / 2;
            if (SkillHelper.isLeft(m_playerTransform))
            {
                // The direction is built in the player's local frame and then turned by the
                // player's rotation on the next line. The sign of m_offsetZ flips between the two
                // sides.
                temp.transform.forward = -new Vector3(0,m_height,m_offsetZ);
                temp.transform.rotation = m_playerTransform.rotation * Quaternion.LookRotation(temp.transform.forward);
                temp.transform.GetChild(0).localPosition = m_vec3EffectPositionLeft;
            }
            else
            {
                temp.transform.forward = -new Vector3 (0,m_height,-m_offsetZ);
                temp.transform.rotation = m_playerTransform.rotation * Quaternion.LookRotation(temp.transform.forward);
                temp.transform.GetChild(0).localPosition = m_vec3EffectPositionRight;
            }
            SkillHelper.DestroyObjectDelay(temp, m_lifeTime2);
        }

        // Number of whole m_delaTime steps elapsed. For example, 1.2 s with m_delaTime 0.5 gives
        // 2.
        tmp = (int)(m_FdurtionTimeSelf / m_delaTime);

        //播放四波人民群众  3——7

        if (tmp > count)
        {
            // Spawns every wave passed since the last frame, so a long frame drops no waves. For
            // example, count 0 and tmp 3 spawn waves 0, 1 and 2.
            for (int i = count; i < tmp; i++)
            {
                for (int k = 0; k < m_delaCount; k++)
                {
                    var obj = SkillHelper.InstanceObject(getStringName(m_type) + "_3");
                    SkillCollider.initSkillBase(obj, this, m_isHitFly ? (int)(m_FdurationTime / m_delaTime) == i : false ,userIsPKAI);
                    obj.transform.SetParent(m_transformParent);
                    obj.transform.localScale = Vector3.one;

                    // Adds a random sideways offset of up to ±m_offsetX along the player's right.
                    // It then replaces the player's coordinate along the camera's right with the
                    // left edge's coordinate plus a random point inside the current slot.
                    Vector3 start = m_playerTransform.position + m_playerTransform.right * Random.Range(-m_offsetX, m_offsetX) - m_camera.transform.right * Vector3.Dot(m_camera.transform.right, m_playerTransform.position) + m_camera.transform.right * (Vector3.Dot(m_camera.transform.right, m_vec3ScreenPointLeft) + Random.Range(randomI[randomJ] * length, (randomI[randomJ] + 1) * length));
                    if (SkillHelper.isLeft(m_playerTransform))
                    {
                        // On the left-facing side, the start moves back by one slot length along
                        // forward, and the spawn offset uses +m_offsetZ instead of -m_offsetZ.
                        start -= m_playerTransform.forward * length;
                        obj.transform.position = start + m_playerTransform.up * m_height + m_playerTransform.forward*m_offsetZ;
                    }
                    else {
                        obj.transform.position = start + m_playerTransform.up * m_height - m_playerTransform.forward * m_offsetZ;
                    }

                    bool isLastWave = i == tmp - 1;
                    // The projectile gets speed, acceleration and the start point. When the
                    // callback runs, the impact is removed after m_lifeTime4 and the projectile
                    // after m_lifeTime3.
                    obj.GetComponent<SkillCollider>().initSkill(m_speed, m_speedAdd, start, delegate()
                    {
                        var temp = SkillHelper.InstanceObject(getStringName(m_type) + "_4");
                        // The impact knocks up only when spawned from the last wave of its batch;
                        // the wave check is taken per projectile, so each callback keeps its own wave.
                        SkillCollider.initSkillBase(temp, this, m_isHitFly ? isLastWave : false,userIsPKAI);

                        temp.transform.SetParent(m_transformParent);
                        temp.transform.localRotation = m_playerTransform.rotation;
                        temp.transform.localScale = Vector3.one;
                        temp.transform.position = obj.transform.position;
                        SkillHelper.DestroyObjectDelay(temp, m_lifeTime4);
                        SkillHelper.DestroyObjectDelay(obj, m_lifeTime3);
                    });
                    // Uses each of the seven positions once per shuffled order, then draws a fresh
                    // order.
                    if (randomJ < 6)
                    {
                        randomJ++;
                    }
                    else
                    {
                        randomI = SkillHelper.RandomRange(0, 7);
                        randomJ = 0;
                    }
                }
            }
            // Marks these waves as spawned so later frames only add new ones.
            count = tmp;
        }
    }
}
