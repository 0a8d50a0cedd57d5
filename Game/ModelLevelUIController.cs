using System;
using UnityEngine;

/// <summary>
/// The level module's way into the game's interface: the level code (ModelLevelManager,
/// UIGameResult, StoryManager, UI_CurrencyPanel) has ModelLevelImpl play its sounds, show and hide
/// the panels it does not own (by name, through UIManager), lay out the result buttons and leave
/// the result screen.
/// </summary>
public static class ModelLevelUIController
{
    public static ModelLevelUI ModelLevelImpl = new ModelLevelUI();

    public class ModelLevelUI
    {
        public const string c_gameRunName = "GameRunUI";
        public const string c_failureName = "UIGameResultFailure";
        public const string c_storyName = "UISpeak";
        /// <summary>The scene of a run (scene 0 loads, scene 1 holds the menus).</summary>
        public const int c_levelScene = 2;

        public void PlayWinMusic()
        {
            MusicManager.PlayOneShotUI("Win", false, 0);
        }

        public void PlayFailMusic()
        {
            MusicManager.PlayOneShotUI("Fail", false, 0);
        }

        public void PlayMusic(PlayMusicID id)
        {
            MusicManager.PlayOneShotUI(id.ToString(), false, 0);
        }

        public void HideGameRun()
        {
            GameHelper.HidePanelPoor(UIManager.instance, c_gameRunName);
        }

        /// <summary>
        /// The loss: the run's interface goes and the failure panel shows.
        /// </summary>
        public void ShowGameResultFailure(bool isSuccess, GameOverMessage message)
        {
            HideGameRun();
            GameHelper.ShowPanelPoor(UIManager.instance, c_failureName);
        }

        public void SendGameOverLog(bool isSuccess)
        {
            AldeniaManager.instance.logSender.SendPageLog(true, isSuccess ? "胜利界面" : "失败界面", "", "");
        }

        public void tresureInit(GameObject treasure)
        {
            treasure.SetActive(true);
        }

        /// <summary>
        /// Opens the treasure and then runs onOpened.
        /// </summary>
        public void treasureOpen(GameObject treasure, Action onOpened, bool isAnimation, bool hasReward)
        {
            treasure.SetActive(true);
            if (onOpened != null)
                onOpened();
        }

        /// <summary>
        /// Shows the gift pack at scale; a scale of 0 or less hides it.
        /// </summary>
        public void showPackage(GameObject package, float scale)
        {
            package.SetActive(scale > 0);
            if (scale > 0)
                package.transform.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// The upgrade button offers upgradeName (hidden when there is none); the menu button sits
        /// at menuStart beside it, or at menuOne alone.
        /// </summary>
        public void RefreshResultButton(ButtonPayConfig menu, ButtonPayConfig upgrade, Vector3 menuStart, Vector3 menuOne, string upgradeName)
        {
            upgrade.init(-1, () => true, upgradeName, "");
            menu.init(-1, () => true, "菜单", "");
            menu.transform.localPosition = upgrade.gameObject.activeSelf ? menuStart : menuOne;
        }

        /// <summary>
        /// Leaves the result for the main scene, where the map (toMap 1) or the menu shows.
        /// </summary>
        public void OnGameOver(int toMap)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            if (toMap == 1)
                LevelMapUI.Show();
            else
                UIMain.Show(false, true, 0, true);
        }

        /// <summary>
        /// Enters the level chosen on the map (ModelLevelManager.CurLevelID): it must be open and
        /// its stamina is spent, then the level scene loads; else a tip says why not and the map (hidden by the
        /// level's details as they start) shows again.
        /// </summary>
        public void EnterModelLevel()
        {
            switch (ModelLevelManager.instance.CheckCanGame(true))
            {
                case EnterGameResult.Success:
                    GameDataManager.setVal(G_DataType.LEVEL_WEAPON, EquipmentManage.instance.getCurWeaponNumber());
                    UnityEngine.SceneManagement.SceneManager.LoadScene(c_levelScene);
                    break;
                case EnterGameResult.Lock_Physical:
                    UIManager.instance.showAlertTip("体力不足!");
                    LevelMapUI.Show();
                    break;
                default:
                    UIManager.instance.showAlertTip("该关卡尚未开启!");
                    LevelMapUI.Show();
                    break;
            }
        }

        /// <summary>
        /// Starts the endless run (the ship's start): the level scene, with no level check or stamina.
        /// </summary>
        public void EndEndless()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(c_levelScene);
        }

        /// <summary>
        /// A level of the map (a normal level) goes back to the map.
        /// </summary>
        public bool IsBackMap()
        {
            return ModelLevelManager.instance.getModelLevelMessage().isNormal;
        }

        /// <summary>
        /// The hero is made stronger in the main menu: the result is left for it.
        /// </summary>
        public void UpdatePlayer(bool isBack)
        {
            OnGameOver(0);
        }

        public void ShowResultUnlockUpgrade(int index)
        {
            OnGameOver(0);
        }

        public void ShowStoryPanel(StoryClass story)
        {
            GameHelper.ShowPanelPoor(UIManager.instance, c_storyName);
        }

        /// <summary>
        /// What a reward of count comes to; no bonus applies.
        /// </summary>
        public float CalcRewardResult(int count)
        {
            return count;
        }

        public void PurchaseDiamond()
        {
            GameHelper.ShowPanelPoor(UIManager.instance, PanelNames.ChargePanel);
        }

        public void PurchaseCoin()
        {
            GameHelper.ShowPanelPoor(UIManager.instance, PanelNames.ShopPanel);
        }
    }
}
