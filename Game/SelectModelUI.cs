using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cover, shown once the game has loaded (LoadingGameUI): its start goes on to the main menu.
/// Its effects hide while a page shows over it (ShowEffect); its legal toggle shows whether the
/// player has seen the privacy notice (UserPolicyPanel).
/// </summary>
public class SelectModelUI : MonoBehaviour
{
    public const string c_name = "SelectModelUI";
    public static SelectModelUI s_instance;

    public GameObject m_objectEffect;
    public Toggle m_toggleLegal;

    void Awake()
    {
        s_instance = this;
    }

    public static void Show()
    {
        HowinLog.Log(c_name);
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        s_instance.RefreshLegalToogle();
    }

    public static void ShowEffect(bool isShow)
    {
        if (s_instance != null)
            s_instance.m_objectEffect.SetActive(isShow);
    }

    public void RefreshLegalToogle()
    {
        m_toggleLegal.isOn = PlayerPrefs.GetInt("HasShowUserPolicy", 0) == 1;
    }

    public void OnClickStart()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        UIMain.Show(false, true, 0, true);
    }
}
