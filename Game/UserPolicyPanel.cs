/*
 * Shows a user policy panel from a panel pool and opens the privacy and legal pages, as browser
 * URLs in the editor or through the native jump API on devices. Closing it records in PlayerPrefs
 * that the policy was shown, refreshes the model selection screen's legal toggle, then hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UserAgent;
using CommLib;

public class UserPolicyPanel : MonoBehaviour
{
    #region Panel
    const string Name = "UserPolicyPanel";
    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, Name, 0);
    }
    #endregion

    #region method
    public void OnClickPolicyDetail()
    {
        if (Application.isEditor)
        {
            string url = "http://policy.example/privacy_protection.html";
            Application.OpenURL(url);
        }
        else
        {
            UserJumpAPI.jumpUserprivacyPage();
        }
    }

    public void OnClicklegalProvisions()
    {
        if (Application.isEditor)
        {
            string url = "http://policy.example/user_privacy.html";
            Application.OpenURL(url);
        }
        else
        {
            UserJumpAPI.jumpUserServerPage();
        }

    }

    public void OnClose()
    {
        PlayerPrefs.SetInt("HasShowUserPolicy", 1);
        // This dereferences SelectModelUI.s_instance, so that screen must exist whenever this
        // panel is closed.
        SelectModelUI.s_instance.RefreshLegalToogle();
        GameHelper.HidePanelPoor(UIManager.instance, Name, false);
    }

    public void OnclickExit()
    {
        // Exiting the game goes through the SDK instance rather than through the panel pool.
        SDKManager.instance.sdkInstance.ExitGame();
    }

    #endregion

}
