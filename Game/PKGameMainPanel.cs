using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PK's main panel: the player's PK name, rank and points and the role chosen for the PK
/// (ChallengeManager). While it leads, the menus are in the PK mode. Its back goes to the main menu.
/// </summary>
public class PKGameMainPanel : MonoBehaviour
{
    public const string c_name = "PKGameMainPanel";
    // The PK fight's scene.
    const int c_pkScene = 3;
    // The opponent's base values: the player's own (Healthy's base blood, attack, crit chance and multiple).
    const int c_baseBlood = 1000;
    const int c_baseAttack = 10;
    const float c_critRate = 0.1f;
    const float c_critMultiple = 2f;
    public static PKGameMainPanel instance;

    public UIModelHelper m_model;
    public Text m_textNickName;
    public Text m_textRank;
    public Text m_textPoint;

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
        instance.m_textPoint.text = ChallengeManager.PlayerPoint.ToString();
        instance.m_model.init(RoleManager.instance.getRoleAttrsByItemIDByIndex(roleIndex + 1).Iitem);
    }

    /// <summary>
    /// The fight's start: the opponent met (ChallengeManager.EnemyRank) takes the PK role chosen with its
    /// first weapon and no wing, golden skin or pet (the fight gives it its rank's tuning); its values are
    /// saved where the fight reads them (DataSaveManger), then the fight's scene loads.
    /// </summary>
    public void OnClickStart()
    {
        int roleIndex = ChallengeManager.SelectRoleIndex;
        EquipmentConfig weapon = EquipmentManage.instance.getEquipmentByItemID(RoleManager.instance.getRoleAttr(roleIndex).weaponID);
        DataSaveManger data = DataSaveManger.instance;
        data.SetVal(GameData_Type.PKAIID, roleIndex);
        data.SetVal(GameData_Type.PKAIWeaponID, 0);
        data.SetVal(GameData_Type.PKAIHasWing, 0);
        data.SetVal(GameData_Type.PKAIColour, 0);
        data.SetVal(GameData_Type.PKAIEquipPetID, -1);
        data.SetVal(GameData_Type.PKAIBlood, c_baseBlood);
        data.SetVal(GameData_Type.PKAttack, c_baseAttack + weapon.getAttackDataByLevel(weapon.minLevel));
        data.SetVal(GameData_Type.PKDefend, 0);
        data.SetValf(GameData_Type.PKCritRate, c_critRate);
        data.SetValf(GameData_Type.PKCritValue, c_critMultiple);
        GameDataManager.setVal(G_DataType.LEVEL_WEAPON, EquipmentManage.instance.getCurWeaponNumber());
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        PKGameRunPanel.initBufferPool();
        UnityEngine.SceneManagement.SceneManager.LoadScene(c_pkScene);
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        UIMain.Show(false, true, 0, true);
    }
}
