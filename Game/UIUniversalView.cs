using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The common dialog: a title, a text, an icon and up to two buttons. The callback is told the
/// button pressed: 0 the first (ok), 1 the second (cancel, shown when it has a text), 2 the close;
/// the dialog stays until Hide.
/// </summary>
public class UIUniversalView : MonoBehaviour
{
    public const string c_name = "UIUniversalView";
    private static UIUniversalView s_instance;

    public Text m_textTitle;
    public Text m_textContent;
    public Image m_icon;
    public Text m_textOk;
    public Text m_textCancel;
    public GameObject m_buttonCancel;
    public GameObject m_objectVideo;
    public GameObject m_buttonClose;

    private Action<int> m_callback;

    void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// isOneButton leaves only the ok button, isHideClose hides the close button, isVideo marks the
    /// second button as a video's, z is the dialog's depth, isHideIcon hides the icon.
    /// </summary>
    public static void Show(string title, string text, string icon, string ok, string cancel, Action<int> callback,
        bool isOneButton = false, bool isHideClose = false, bool isVideo = false, int z = 0, bool isHideIcon = false)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, z);
        UIUniversalView view = s_instance;
        view.m_callback = callback;
        view.m_textTitle.text = title;
        view.m_textContent.text = text;
        view.m_icon.gameObject.SetActive(!isHideIcon);
        GameHelper.SetSpriteCustom(view.m_icon, icon);
        view.m_textOk.text = ok;
        view.m_textCancel.text = cancel;
        view.m_buttonCancel.SetActive(!isOneButton && !string.IsNullOrEmpty(cancel));
        view.m_objectVideo.SetActive(isVideo);
        view.m_buttonClose.SetActive(!isHideClose);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }

    public void OnClickOk()
    {
        m_callback(0);
    }

    public void OnClickCancel()
    {
        m_callback(1);
    }

    public void OnClickClose()
    {
        m_callback(2);
    }
}
