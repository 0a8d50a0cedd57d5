using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quick buy dialog: a title, a text, the item's icon, a buy button and a cancel button (shown
/// when it has a text) or the close; the callback is told whether the player chose to buy. The
/// dialog stays until Hide.
/// </summary>
public class UIQuickToBuyView : MonoBehaviour
{
    public const string c_name = "UIQuickToBuyView";
    private static UIQuickToBuyView s_instance;

    public Text m_textTitle;
    public Text m_textContent;
    public Image m_icon;
    public Text m_textOk;
    public Text m_textCancel;
    public GameObject m_buttonCancel;

    private Action<bool> m_callback;

    void Awake()
    {
        s_instance = this;
    }

    public static void Show(string title, string text, string icon, string ok, string cancel, Action<bool> callback)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
        UIQuickToBuyView view = s_instance;
        view.m_callback = callback;
        view.m_textTitle.text = title;
        view.m_textContent.text = text;
        GameHelper.SetSpriteCustom(view.m_icon, icon);
        view.m_textOk.text = ok;
        view.m_textCancel.text = cancel;
        view.m_buttonCancel.SetActive(!string.IsNullOrEmpty(cancel));
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }

    public void OnClickBuy()
    {
        m_callback(true);
    }

    /// <summary>
    /// The cancel or close button.
    /// </summary>
    public void OnClickCancel()
    {
        m_callback(false);
    }
}
