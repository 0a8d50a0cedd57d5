using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PK's main panel: the player's PK name and rank and the role chosen for the PK
/// (ChallengeManager). While it leads, the menus are in the PK mode. Its back goes to the main menu.
/// </summary>
public class PKGameMainPanel : MonoBehaviour
{
    public const string c_name = "PKGameMainPanel";
    public static PKGameMainPanel instance;

    public UIModelHelper m_model;
    public Text m_textNickName;
    public Text m_textRank;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the panel with the role at roleIndex (0-based); isMusic starts the menu music.
    /// </summary>
    public static void Show(bool isMusic, int roleIndex)
    {
        GameDataManager.SetCurrentGameMode(Constant.GAMEMODE_PK);
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        if (isMusic)
            MusicManager.instance.PlayMenuBGM();
        instance.m_textNickName.text = ChallengeManager.NickName;
        instance.m_textRank.text = ChallengeManager.UserRank.ToString();
        instance.m_model.init(RoleManager.instance.getRoleAttrsByItemIDByIndex(roleIndex + 1).Iitem);
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        UIMain.Show(false, true, 0, true);
    }
}
