/*
 * Returns a pooled effect object after a countdown that advances only while its linked skill
 * reports running. On return it moves the object under the PoorManage host and deactivates it,
 * which lets PoorManage.InstanceObject hand it out again. It then fires a one-shot callback and,
 * when the skill's m_isGame is set, removes the object from the skill.
 */
using UnityEngine;
using System.Collections;

public class PoorHelper : MonoBehaviour
{
    [HideInInspector]
    SkillBase m_skillbase;

    [HideInInspector]
    //控制虚幻粒子循环延迟的倒数结束，自动回收
    public float m_delay;

    CallBack_Void m_callback;
    public string m_stringSource = null;

    bool m_isRun { get { return m_skillbase.m_isRun; } }

    public void SetSkillBase(SkillBase skill) {
        m_skillbase = skill;
    }

    /// <summary>
    /// 延迟回收该特效物体
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="callback">回调，执行在回收后</param>
    public void DestroyDelay(float delay,CallBack_Void callback)
    {
        // A new call replaces any pending callback.
        m_callback = callback;
        m_delay = delay;
        if (delay <= 0)
        {
            DestroyDelay2();
        }
        else
        {
            // Stopping by name cancels an earlier countdown, so a repeated call restarts the timer
            // instead of running two timers.
            StopCoroutine("DestroyDelay1");
            StartCoroutine("DestroyDelay1", delay);
        }
    }
    IEnumerator DestroyDelay1(float delay)
    {
        do
        {
            // A missing skill reference is logged by object name, and the countdown then
            // advances as if the skill were running.
            if (m_skillbase == null) { 
                Debug.LogError(name);
            }
            // A paused skill freezes the timer. For example, a delay of 2 with the run flag off
            // for 1 second finishes after about 3 seconds.
            if (m_skillbase == null || m_isRun)
                delay -= Time.deltaTime;
            yield return null;
        } while (delay > 0);

        DestroyDelay2();
    }
    void DestroyDelay2()
    {
        if (gameObject.activeInHierarchy) 
            transform.SetParent(PoorManage.instance.transform);//归入隐形物体树

        gameObject.SetActive(false);//不仅仅是隐藏，更加是为了recyleEffect方式的能再次引用
        if (m_callback != null)
        {
            m_callback();
            m_callback = null;
        }
        if (m_skillbase != null && m_skillbase.m_isGame) {
            SkillBase.removeObjectSkill(gameObject);
        }
    }
}
