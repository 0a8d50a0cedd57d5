using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown to a time of day shown as hours:minutes:seconds (or in format, given the three);
/// at the end onEnd runs once.
/// </summary>
public class UITimer : MonoBehaviour
{
    public Text m_text;

    private CallBack_Void m_onEnd;
    private string m_format;
    private DateTime m_end;
    private bool m_running = false;

    public void init(CallBack_Void onEnd, string format, DateTime end)
    {
        m_onEnd = onEnd;
        m_format = format ?? "{0:D2}:{1:D2}:{2:D2}";
        m_end = end;
        m_running = true;
        Refresh();
    }

    void Update()
    {
        if (m_running)
            Refresh();
    }

    private void Refresh()
    {
        TimeSpan left = m_end - DateTime.Now;
        if (left < TimeSpan.Zero)
            left = TimeSpan.Zero;
        m_text.text = string.Format(m_format, (int)left.TotalHours, left.Minutes, left.Seconds);
        if (left == TimeSpan.Zero)
        {
            m_running = false;
            if (m_onEnd != null)
                m_onEnd();
        }
    }
}
