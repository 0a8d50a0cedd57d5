/*
 * Runs a repeating two-phase timer kept in PlayerPrefs: a 150-second waiting phase, then a
 * 300-second ready phase, then waiting again. Each call reads the stored phase start and flips the
 * phase once if its time is up. It then writes the remaining time or a ready text to the label.
 * The lazily created singleton holds no timer state of its own.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class ShipTimeSystem{
    private static ShipTimeSystem s_instance = null;
    private float m_showTime = 0;

    #region 储存数值
    /// <summary>
    /// Phase start as DateTime ticks in string form. An empty value means the timer has not
    /// started.
    /// </summary>
    string m_lastTime {
        get{
            return PlayerPrefs.GetString ("shipTime", "");
        }

        set{
            PlayerPrefs.SetString ("shipTime", value);
        }
    }

    /// <summary>
    /// Stored as 1 for the ready phase and 0 for waiting.
    /// </summary>
    bool m_isReady {
        get {
            return PlayerPrefs.GetInt("shipTime0",0) == 1;
        }
        set {
            PlayerPrefs.SetInt("shipTime0",value == true ? 1 : 0);
        }
    }
    #endregion
    public static ShipTimeSystem instance {
        get {
            if (s_instance == null) {
                s_instance = new ShipTimeSystem();
            }
            return s_instance;
        }
    }

    public void showAllTime(Text label){
        if (m_lastTime == "") {
            m_lastTime = DateTime.Now.Ticks.ToString();
            m_isReady = false;
        }
        DateTime lastTime = new DateTime (long.Parse(m_lastTime));
        // A stored start later than now restarts the waiting phase.
        if ((lastTime - DateTime.Now).TotalSeconds > 0) {
            m_lastTime = DateTime.Now.Ticks.ToString();
            m_isReady = false;
        }

        int m_showInt = 0;
        if (m_isReady) {
            
            // The phase flips at most once per call and restarts from now. For example, after 200
            // s of waiting it becomes ready and shows 05:00.
            if((DateTime.Now - lastTime).TotalSeconds >= 300){
                m_lastTime = DateTime.Now.Ticks.ToString();
                m_isReady = false;
            }
        } else {

            if((DateTime.Now - lastTime).TotalSeconds >= 150){
                m_lastTime = DateTime.Now.Ticks.ToString();
                m_isReady = true;
            }
        }

        if (m_isReady) {
            m_showInt = 300 - (int)(DateTime.Now - new DateTime (long.Parse(m_lastTime))).TotalSeconds;
        } else {
            m_showInt = 150 - (int)(DateTime.Now - new DateTime (long.Parse(m_lastTime))).TotalSeconds;
        }
        // Splits seconds into minutes and seconds: 125 shows "02:05".
        label.text = string.Format(@"{0:D2}:{1:D2}", m_showInt / 60, m_showInt % 60);
    }

    /// <summary>
    /// Same phase logic without the future-start check. Returns true while in the ready phase.
    /// </summary>
    public bool showReadyTime(Text label){
        if (m_lastTime == "") {
            m_lastTime = DateTime.Now.Ticks.ToString();
            m_isReady = false;
        }
        DateTime lastTime = new DateTime (long.Parse(m_lastTime));


        if (m_isReady) {
            if((DateTime.Now - lastTime).TotalSeconds >= 300){
                m_lastTime = DateTime.Now.Ticks.ToString();
                m_isReady = false;
            }
        } else {

            if((DateTime.Now - lastTime).TotalSeconds >= 150){
                m_lastTime = DateTime.Now.Ticks.ToString();
                m_isReady = true;
            }
        }


        int m_showInt;
        if (m_isReady) {
            label.text = "可领取";
        } else {
            m_showInt = 150 - (int)(DateTime.Now - new DateTime (long.Parse(m_lastTime))).TotalSeconds;
            label.text = string.Format(@"{0:D2}:{1:D2}", m_showInt / 60, m_showInt % 60);
        }
        return m_isReady;
    }
}
