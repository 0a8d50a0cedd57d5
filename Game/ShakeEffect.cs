/*
 * Jitters a target's local position randomly around its rest position for a set duration, with
 * jitter rate and strength each interpolated linearly from a start value to a finish value. A
 * ShowShakeEffect overload stores the parameters and restarts the coroutine, but it is ignored
 * while a shake runs unless isBreak is set. The coroutine's end, or HideShakeEffect, puts the
 * target back at rest. The rest position is captured once, on the first of Awake or OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShakeEffect : MonoBehaviour
{
    //使用参数
    private float m_shakeDuration = 0f;
    private float m_shakeRateStart = 0f;
    private float m_shakeRateFinish = 0f;
    private float m_shakeStrengthStart = 0f;
    private float m_shakeStrengthFinish = 0f;
    private float m_curTime = 0f;

    public Transform m_shakeTarget = null;

    public float m_shakeDurationDefault = 0.1f;
    public float m_shakeRateDefault = 90f;
    public float m_shakeStrenthDefault = 0.1f;

    //当前状态使用参数
    private Vector3 m_originalPos;
    private bool m_showEffect = false;
    private bool m_isInit = false;

    private bool m_isVec3 ;
    private Vector3 m_shakeStrengthVec3Start;
    private Vector3 m_shakeStrengthVec3Finish;

    public bool m_isGame = true;

    public void Awake()
    {
        init();
    }

    public void OnEnable()
    {
        init();
    }
    void init()
    {
        if (m_isInit)
            return;
        m_isInit = true;
        // Because of the m_isInit guard this is never refreshed, so a later change to the target's
        // rest position is not picked up.
        m_originalPos = m_shakeTarget.localPosition;
    }

    public void ShowShakeEffect()
    {
        
        // Start and finish take the same default, so rate and strength stay constant for the whole
        // shake.
        ShowShakeEffect(m_shakeDurationDefault, m_shakeRateDefault, m_shakeRateDefault, m_shakeStrenthDefault, m_shakeStrenthDefault, false);
    }

    public void ShowShakeEffect(float duration, float rate,float rateFinish,float strength, float strengthFinish, bool isBreak = false)
    {
        if (!m_showEffect || isBreak)
        {
            m_shakeDuration = duration;
            m_shakeRateStart = rate;
            m_shakeRateFinish = rateFinish;
            m_shakeStrengthStart = strength;
            m_shakeStrengthFinish = strengthFinish;

            m_isVec3 = false;

            StopCoroutine("coroutine_shake");
            StartCoroutine("coroutine_shake");
        }
    }

    /// <summary>
    /// 震动参数x,y,z
    /// </summary>
    public void ShowShakeEffect(float duration, float rate, float rateFinish, Vector3 strength, Vector3 strengthFinish, bool isBreak)
    {
        if (!m_showEffect || isBreak)
        {
            m_shakeDuration = duration;
            m_shakeRateStart = rate;
            m_shakeRateFinish = rateFinish;
            m_shakeStrengthVec3Start = strength;
            m_shakeStrengthVec3Finish = strengthFinish;

            m_isVec3 = true;

            StopCoroutine("coroutine_shake");
            StartCoroutine("coroutine_shake");
        }
    }

    public void HideShakeEffect()
    {
        if (m_showEffect)
        {
            m_showEffect = false;
            m_shakeTarget.localPosition = m_originalPos;
            StopCoroutine("coroutine_shake");
        }
    }

    IEnumerator coroutine_shake()
	{
        m_showEffect = true;
        m_curTime = 0;
        float oldTime = 0;
        float oldDelta = 0;
        float delta;
        while (m_curTime < m_shakeDuration)
        {
            if (m_isRun)
            {
                oldTime = m_curTime;
                m_curTime += Time.deltaTime;
                delta = getProgress(m_shakeRateStart, m_shakeRateFinish);
                // A new offset is picked once 1/rate seconds have passed since the last one. At 90
                // per second that is every 0.011 s, so at 60 frames per second every frame
                // jitters. A rate of zero picks none.
                if (delta != 0 && oldDelta + 1f / delta <= m_curTime)
                {
                    oldDelta = m_curTime;
                    if (m_isVec3)
                    {
                        Vector3 vect;
                        vect.x = getProgress(m_shakeStrengthVec3Start.x, m_shakeStrengthVec3Finish.x);
                        vect.y = getProgress(m_shakeStrengthVec3Start.y, m_shakeStrengthVec3Finish.y);
                        vect.z = getProgress(m_shakeStrengthVec3Start.z, m_shakeStrengthVec3Finish.z);
                        // Each axis gets an independent offset within plus or minus its own
                        // strength.
                        vect.x = Random.Range(-vect.x, vect.x);
                        vect.y = Random.Range(-vect.y, vect.y);
                        vect.z = Random.Range(-vect.z, vect.z);
                        m_shakeTarget.localPosition = m_originalPos + vect;
                    }
                    else
                    {
                        // The offset lies inside a sphere whose radius is the current strength,
                        // for example up to 0.1 units with the defaults.
                        m_shakeTarget.localPosition = m_originalPos + Random.insideUnitSphere * getProgress(m_shakeStrengthStart, m_shakeStrengthFinish);
                    }
                }
            }
			yield return null;
        }
        m_showEffect = false;
        m_shakeTarget.localPosition = m_originalPos;
	}

    float getProgress(float start, float final)
    {
        // Interpolates linearly by elapsed time; at half the duration, start 90 and finish 30 give
        // 60. The duration is floored at SkillHelper.s_minFloat so that a zero duration does not
        // divide by zero.
        return (final - start) * m_curTime / Mathf.Max(SkillHelper.s_minFloat, m_shakeDuration) + start;
    }

    bool m_isRun
    {
        get
        {
            return m_isGame ? (Master.GameState == GameState.Running) : true;
        }
    }

}
