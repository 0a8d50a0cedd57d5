using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A question to the player with yes and no: the panel closes and the callback is told the answer.
/// </summary>
public class NoticeUI : MonoBehaviour
{
    public const string c_name = "NoticeUI";
    private static NoticeUI s_instance;

    public Text m_textContent;

    private Action<bool> m_callback;

    void Awake()
    {
        s_instance = this;
    }

    public static void Show(string text, Action<bool> callback)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
        s_instance.m_textContent.text = text;
        s_instance.m_callback = callback;
    }

    public void OnClickYes()
    {
        Answer(true);
    }

    public void OnClickNo()
    {
        Answer(false);
    }

    private void Answer(bool result)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        if (m_callback != null)
            m_callback(result);
    }
}
