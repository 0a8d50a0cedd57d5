using DG.Tweening;
using UnityEngine;

/// <summary>
/// The main menu: the role in use and its pet stand on it (UIModelShow); it leads to the level map
/// and to the PK (through the PK sign-up while the player has no PK profile).
/// </summary>
public class UIMain : MonoBehaviour
{
    public const string c_name = "UIMain";
    public static UIMain instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the menu at depth z: isAnimation plays its entrance tweens again, isMusic starts the
    /// menu music, isShowModel puts the role in use and its pet on it.
    /// </summary>
    public static void Show(bool isAnimation, bool isMusic, int z, bool isShowModel)
    {
        GameDataManager.SetCurrentGameMode(0);
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, z);
        if (isAnimation)
        {
            foreach (DOTweenAnimation animation in instance.GetComponentsInChildren<DOTweenAnimation>())
                animation.DORestart();
        }
        if (isMusic)
            MusicManager.instance.PlayMenuBGM();
        if (isShowModel)
        {
            UIModelShow.Show();
            IPayData pet = GameHelper.getDataCurrent(PetManger.instance);
            UIModelShow.instance.init(GameHelper.getDataCurrent(RoleManager.instance).Iitem, pet == null ? null : pet.Iitem);
        }
    }

    /// <summary>
    /// Goes on (call) when the role in use is owned and its model is here; else a tip says why not.
    /// </summary>
    public void checkRoleAvailable(CallBack_Void call)
    {
        IPayData role = GameHelper.getDataCurrent(RoleManager.instance);
        if (!role.isGet())
            UIManager.instance.showAlertTip("当前角色未购买!");
        else if (!GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ROLE).HasModel(role.Iitem.itemId))
            UIManager.instance.showAlertTip(role.Iitem.name + "还未到场!");
        else
            call();
    }

    public void OnClickLevelMap()
    {
        Hide();
        LevelMapUI.Show();
    }

    public void OnClickPK()
    {
        Hide();
        if (ChallengeManager.IsRegistered)
            PKGameMainPanel.Show(true, ChallengeManager.SelectRoleIndex);
        else
            LoginPlayerInfoPanel.Show();
    }

    private static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        UIModelShow.Hide();
    }
}
