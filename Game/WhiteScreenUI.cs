/******************************************************
 * 覆盖界面最上层的界面，用于在有特殊效果时黑屏
******************************************************/
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class WhiteScreenUI : MonoBehaviour {
    public const string c_name = "WhiteScreenUI";
    private static WhiteScreenUI s_instance;

    public DOTweenAnimation m_animationBlackView;
    /// <summary>
    /// The first callback runs midway through the animation and is cleared after use. The second
    /// runs at the end.
    /// </summary>
    private CallBack_Void m_callbackBlackViewAni;
    private CallBack_Void m_callbackBlackEnd;

    public static WhiteScreenUI instance
    {
        get { return s_instance; }
    }

    private void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// Opens the panel, then starts the animation through the static instance set in Awake.
    /// </summary>
    public static void Show(CallBack_Void callback1, CallBack_Void callback2)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, WhiteScreenUI.c_name);
        instance.OnEnablef(callback1, callback2);
    }

    private void OnEnablef(CallBack_Void callback1, CallBack_Void callback2)
    {
        ShowBlackViewAni(callback1, callback2);
    }

    public void ShowBlackViewAni(CallBack_Void callback1, CallBack_Void callback2)
    {
        m_animationBlackView.gameObject.SetActive(true);
        // Rewinding before restarting makes each run begin from the animation's start state.
        m_animationBlackView.DORewind();
        m_animationBlackView.DORestart();
        m_callbackBlackViewAni = callback1;
        m_callbackBlackEnd = callback2;
        // Started by name so that StopCoroutine can target it by the same name.
        StartCoroutine("coroutine_balckViewAni");
    }

    private IEnumerator coroutine_balckViewAni()
    {
        // Waits the delay plus half of duration times loops. Example: delay 0.2, duration 0.5 and
        // loops 2 give 0.7 s before callback1, then another 0.5 s before callback2.
        yield return new WaitForSeconds(m_animationBlackView.delay
            + m_animationBlackView.duration * m_animationBlackView.loops / 2.0f);
        if (m_callbackBlackViewAni != null)
        {
            m_callbackBlackViewAni();
            m_callbackBlackViewAni = null;
        }
        yield return  new WaitForSeconds(m_animationBlackView.duration
            * m_animationBlackView.loops / 2.0f);
        if (m_callbackBlackEnd != null)
            m_callbackBlackEnd();
        // After the end callback, the animated view is hidden and the panel is closed.
        m_animationBlackView.gameObject.SetActive(false);
        
        close();
        StopCoroutine("coroutine_balckViewAni");
    }

    public void close()
    {
        UIManager.instance.HidePanel(WhiteScreenUI.c_name);
    }
}
