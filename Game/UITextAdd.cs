/*
 * Counts a displayed integer toward a target over about m_duration seconds. init stores the target
 * and a rate per second. Refresh then restarts a coroutine that moves m_numberTemp each frame by
 * the rate times the real time elapsed. Each step writes the value to the Text and/or the UINumber
 * and re-initialises effects on the children. When the next step would reach or pass the target,
 * the value snaps to it. If a DOTweenAnimation is set, init also replays it and hides the object
 * when it finishes.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加速显示数值
/// </summary>
public class UITextAdd : MonoBehaviour
{
    public Text m_text;
    public UINumber m_textNumber;

    private int addNumber = 1;
    private int m_number;
    private int m_numberTemp = 0;
    /// <summary>
    /// 显示到最终数值的时长
    /// </summary>
    public float m_duration = 1;
    public bool m_isFromZero = false;

    private CallBack_Void m_callBack;

    public DOTweenAnimation m_doTween;
    public void init(int number,CallBack_Void callBack=null)
    {
        m_callBack = callBack;
        if (m_isFromZero)
        {
            // Without m_isFromZero the count carries on from the last value shown, though OnEnable
            // resets it to 0 anyway.
            m_numberTemp = 0;
        }

        // Example: counting from 0 to 500 with m_duration 1 gives a rate of 500 per second. A
        // downward count or a small gap floors the rate at 1, so a drop moves by 1 per frame.
        addNumber = Mathf.Max((int)((number - m_numberTemp) / m_duration), 1);
        m_number = number;
        Refresh();
        if (m_doTween == null) return;
        m_doTween.DORestart();
        m_doTween.tween.OnComplete(() =>
        {
            m_doTween.DOPause();
            HowinLog.Log("OnComplete");
            gameObject.SetActive(false);
        });
    }
    private void RefreshText(CallBack_Void callBack = null)
    {
        if(m_text != null)
        {
            m_text.text = m_numberTemp.ToString();
        }
        if(m_textNumber != null)
        {
            m_textNumber.init(m_numberTemp.ToString(), callBack);
        }
    }
    DateTime m_time;
    private void Refresh()
    {
        // Resetting the clock keeps the first frame's elapsed time from being measured from an
        // earlier run.
        m_time = DateTime.Now;
        // Stopping by name first means only one counting coroutine is ever running.
        StopCoroutine("coroutine_time");
        StartCoroutine("coroutine_time");
    }

    public void OnEnable()
    {
        // Every enable starts the display from 0.
        m_numberTemp = 0;
    }
    public void OnDisable()
    {
        StopCoroutine("coroutine_time");
    }
    IEnumerator coroutine_time()
    {
        while (m_number != m_numberTemp)
        {
            DateTime now = DateTime.Now;
            TimeSpan dis = now - m_time;
            m_time = now;
            // Example: a rate of 500 and a 0.016 s frame give a step of 8. A step is always at
            // least 1.
            int step = Mathf.Max(1, (int)(addNumber * dis.TotalSeconds));

            if (m_numberTemp < m_number)
            {
                if (m_numberTemp + step < m_number)
                {
                    m_numberTemp += step;
                }
                else//m_numberTemp + step >= m_number
                {
                    // Breaking here avoids overshooting; the assignment after the loop lands
                    // exactly on the target.
                    break;
                }
            }
            else if (m_numberTemp > m_number)
            {
                if (m_numberTemp - step > m_number)
                {
                    m_numberTemp -= step;
                }
                else//m_numberTemp - step <= m_number
                {
                    break;
                }
            }
            RefreshText(SetUIDotween);

            yield return null;
        }
        m_numberTemp = m_number;
        RefreshText(SetUIDotween);
    }

    private void SetUIDotween()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            UIDotweenEffectBase uid = transform.GetChild(i).GetComponent<UIDotweenEffectBase>();
            if (uid != null) uid.Init();
        }
    }

}
