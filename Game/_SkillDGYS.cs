/*
 * Moves the player through the waypoints in m_listData, one entry at a time. initData resets each
 * entry's timer and caches the facing. The first UpdateSkill spawns the "_1" collider object on
 * the player. initDataCustom then sets the target, direction and speed for the current index. Each
 * frame steps toward that target, and when the entry's time runs out the player snaps to it and
 * the next entry is started. UpdateSkillEnd puts the player back at the start point.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDGYS : SkillBase
{
    public List<SkillDGYSData> m_listData;

    private Vector3 m_vec3Direction; //速度方向

    private Vector3 m_vec3Final; //最终位置

    private float m_speed; //速度大小

    private bool m_isLeft;

    private int m_index = 0;

    private bool m_isTime0;

    private bool m_isTime1;

    public float m_lifeTime1;

    private SkillCollider m_skillCollider;


    protected override void initData()
    {
        for (int i = 0; i < m_listData.Count; i++)
        {
            m_listData[i].isShow = false;
            m_listData[i].timeSelf = 0;
        }
        m_index = 0;
        m_isLeft = SkillHelper.isLeft(m_playerTransform);
        m_isTime1 = m_isTime0 = false;
        // Every move therefore begins from the midpoint of the two screen points. The waypoints
        // are still measured from m_vec3PlayerPointStart.
        m_playerTransform.position = (m_vec3ScreenPointLeft + m_vec3ScreenPointRight) / 2;
    }

    public void initDataCustom()
    {
        // This is set before the bounds check. Once m_index passes the last entry, the flag turns
        // false again, so it is true only while the final entry runs.
        m_skillCollider.IsLastTrigger = m_index == m_listData.Count - 1;
        if(m_index >= m_listData.Count)
            return;
        Vector3 right = m_playerTransform.right;
        Vector3 up = m_playerTransform.up;
        Vector3 forward = m_playerTransform.forward;
        Vector3 offset = m_listData[m_index].offset;
        if (m_isLeft)
            offset.z = -offset.z;
        // The offset is expressed in the player's own axes. For example, (0,1,2) while facing left
        // becomes up*1 + forward*(-2).
        offset = right * offset.x + up * offset.y + forward * offset.z; //关键代码
        m_vec3Final = m_vec3PlayerPointStart + offset;
        offset = m_vec3Final - m_playerTransform.position;
        m_vec3Direction = offset.normalized; //关键代码
        // The speed covers the distance in the entry's time, so 3 units over 0.1 s gives 30
        // units/s. Max keeps a zero or negative time from dividing by zero.
        m_speed = offset.magnitude / Mathf.Max(0.0001f, m_listData[m_index].time);
        if (userIsPKAI)
        {
            if (m_isGame)
            {
                PKAIControl.Instance.aiAction.SetState(AIActionState.SkillNext, m_index);
            }
                
        }
        else
        {
            SetStateSkillNext(PlayerAction.ActionState.SkillNext, m_index);
        }


        if (m_listData[m_index].isEffect)
        {
            GameObject obj = SkillHelper.InstanceObject(getStringName(m_type) + m_listData[m_index].effectName);
            SkillCollider.initSkillBase(obj, this, false,userIsPKAI);
            obj.transform.SetParent(m_transformParent);
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = m_playerTransform.rotation;
            obj.transform.position = m_playerTransform.position;
            if (SkillHelper.isLeft(m_playerTransform))
            {
                obj.transform.localScale = new Vector3(1, 1, -1);
            }
            else {
                obj.transform.localScale = Vector3.one;
            }
       
            
            SkillHelper.DestroyObjectDelay(obj, m_listData[m_index].effectLifeTime);
        }
    }

    protected override void UpdateSkillEnd()
    {
        m_playerTransform.position = m_vec3PlayerPointStart;
    }

    protected override void UpdateSkill()
    {
        if (!m_isTime0)
        {
            m_isTime0 = true;
            GameObject iconObj = SkillHelper.InstanceObject(getStringName(m_type) + "_1");
            m_skillCollider = iconObj.GetComponent<SkillCollider>();
            SkillCollider.initSkillBase(iconObj, this, m_isHitFly ,userIsPKAI);
            // It is parented to the player so the collider follows every waypoint move.
            iconObj.transform.SetParent(m_playerTransform);
            iconObj.transform.localRotation = Quaternion.identity;
            iconObj.transform.localPosition = Vector3.zero;
            SkillHelper.DestroyObjectDelay(iconObj, m_lifeTime1);

        }

        // This runs after the "_1" object is created, because initDataCustom writes to
        // m_skillCollider.
        if (!m_isTime1)
        {
            m_isTime1 = true;
            initDataCustom();
        }

        if (m_index < m_listData.Count)
        {
            m_listData[m_index].timeSelf += Time.deltaTime;
            if (m_listData[m_index].timeSelf < m_listData[m_index].time)
            {
                Vector3 curPos = m_playerTransform.position + m_vec3Direction * m_speed * Time.deltaTime;

                // A non-positive dot product means this step would reach or pass the target, so
                // the position is clamped to it.
                if (Vector3.Dot(m_vec3Final - curPos, m_vec3Direction) <= 0)
                {
                    m_playerTransform.position = m_vec3Final;
                }
                else
                {
                    m_playerTransform.position = curPos;
                }
            }
            else
            {
                // Snapping removes frame-timing drift before the next direction is computed from
                // the current position.
                m_playerTransform.position = m_vec3Final;
                m_index++;
                initDataCustom();
            }
        }
       
    }
}


[System.Serializable]
public class SkillDGYSData
{
    [HideInInspector]
    public bool isShow;
    public Vector3 offset;
    /// <summary>
    /// This is how long the move to this entry's offset lasts, and it is the divisor for the speed.
    /// </summary>
    public float time = 0.1f;
    /// <summary>
    /// This is the elapsed time within this entry. initData resets it and UpdateSkill adds to it.
    /// </summary>
    [HideInInspector]
    public float timeSelf;

    public bool isEffect = false;
    public string effectName;
    public float effectLifeTime;
}
