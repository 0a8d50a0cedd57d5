// The menus as the start brings them up: the loading screen (scene 0) loads scene 1 and opens the cover; the
// menu's screens, popups and widgets run on it. Purchases answer unpaid.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts by registering the scenes
    /// and loading scene 0, the loading screen.
    /// </summary>
    public MenuTests()
    {
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
    }

    /// <summary>
    /// Runs the engine until the cover's singleton exists and is active in the hierarchy, and fails
    /// the test if the limit of 300 passes first.
    /// </summary>
    static void OpenCover()
    {
        Assert.True(StandInEngine.RunUntil(() => SelectModelUI.s_instance != null && SelectModelUI.s_instance.gameObject.activeInHierarchy, 300));
    }

    [Fact]
    public void TheLoadingScreenFillsItsBarThenLoadsTheMenusAndOpensTheCover()
    {
        LoadingGameUI loading = Object.FindObjectOfType<LoadingGameUI>();
        // After one second the bar is about half full, and the label shows the matching whole
        // percent, 49 to 51.
        StandInEngine.RunSeconds(1f);
        Assert.InRange(loading.slider.value, 0.45f, 0.55f);
        Assert.Matches("^(49|50|51)%$", loading.m_percent.text);
        OpenCover();
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        // Unity's == treats a destroyed object as null, so this checks that the loading screen was
        // destroyed; Assert.Null would still see the live reference.
        Assert.True(loading == null);
        // The UI interface in use is the rowing game's one, and the preview scene starts inactive.
        Assert.IsType<RowingUIGameInterface>(LTUIInterface.instance.mInf);
        Assert.False(PreviewScenes.instance.gameObject.activeSelf);
    }

    [Fact]
    public void TheCoverLeadsToTheMainMenuWithTheRoleAndItsPet()
    {
        OpenCover();
        // The setup gives item 31 and sets LEVEL_PET to 0 before starting; the main menu then
        // shows the first player model in the first showcase slot and a model in the second.
        ItemManager.instance.AddItem(31, 1);
        GameDataManager.setVal(G_DataType.LEVEL_PET, 0);
        SelectModelUI.s_instance.OnClickStart();
        Assert.True(UIMain.instance.gameObject.activeSelf);
        Assert.StartsWith("Player_1", UIModelShow.instance.m_model0.getModel().name);
        Assert.NotNull(UIModelShow.instance.m_model1.getModel());
    }

    [Fact]
    public void TheLevelDetailsShowALevelRefuseALockedOneAndStartAnOpenOne()
    {
        OpenCover();
        int built = 0;
        // Scene 2 is registered with a builder that counts its loads, so a refused start shows up
        // as a count still at zero.
        StandInEngine.RegisterScene(2, "Game", () => built++);
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(2);
        // One second lets the details panel fill in the level number and its model.
        StandInEngine.RunSeconds(1f);
        ModelLevelMapShowPanel panel = ModelLevelMapShowPanel.instance;
        Assert.Contains("2", panel.m_tileLevel.text);
        Assert.NotNull(panel.m_model.getModel());
        // Level 2 is locked, so starting shows the locked-level alert and builds nothing.
        panel.callback_startGame();
        Assert.Equal("该关卡尚未开启!", UIManager.instance.lastAlertTip);
        Assert.Equal(0, built);

        // The stored alert is cleared so that a later alert cannot be confused with the one just
        // checked.
        UIManager.instance.lastAlertTip = "";
        LevelMapUI.instance.OnClickLevel(1);
        StandInEngine.RunSeconds(1f);
        // Level 1 is open: one frame later the game scene has been built once and stamina stands
        // at 22.
        panel.callback_startGame();
        StandInEngine.RunFrame();
        Assert.Equal(1, built);
        Assert.Equal(22, PhysicalSystem.instance.getPhysicalPoint());
    }

    [Fact]
    public void AnEntryRefusedForTooLittleStaminaShowsTheMapAgain()
    {
        OpenCover();
        // Spending 25 stamina leaves too little to enter level 1, so the start is refused with an
        // alert, the map comes back and the details panel is hidden.
        ItemManager.instance.UseItem(ItemID.Physical, 25);
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(1);
        StandInEngine.RunSeconds(1f);
        ModelLevelMapShowPanel.instance.callback_startGame();
        Assert.Equal("体力不足!", UIManager.instance.lastAlertTip);
        Assert.True(LevelMapUI.instance.gameObject.activeSelf);
        Assert.False(ModelLevelMapShowPanel.instance.gameObject.activeSelf);
    }

    [Fact]
    public void TheShowcaseShowsARoleAWeaponAndAPet()
    {
        OpenCover();
        UIModelHelper helper = UIModelShow.instance.m_model0;
        // Items 101, 203 and 32 give a role, a weapon and a pet model in turn, with 101 as the
        // second player model; a null item clears the slot, which the Unity null comparison
        // checks.
        helper.init(ItemManager.instance.GetItem(101));
        Assert.StartsWith("Player_2", helper.getModel().name);
        helper.init(ItemManager.instance.GetItem(203));
        Assert.NotNull(helper.getModel());
        helper.init(ItemManager.instance.GetItem(32));
        Assert.NotNull(helper.getModel());
        helper.init(null);
        Assert.True(helper.getModel() == null);
    }

    [Fact]
    public void TheInRunOverlayShowsNumbersAndFlashesRed()
    {
        // The overlay prefab is loaded from Resources without opening the menus, and one frame
        // lets its components start.
        GameObject view = Object.Instantiate(Resources.Load<GameObject>("UI/GameRunUI"));
        StandInEngine.RunFrame();
        GameRunTipsUI tips = view.GetComponentInChildren<GameRunTipsUI>();
        // A negative count shows as is and a positive one gets a plus sign; each becomes a new
        // text under the parent transform, read in child order.
        tips.ShowNumberEnemy(-3, Vector3.zero);
        tips.ShowNumberEnemy(5, Vector3.zero);
        Assert.Equal(new[] { "-3", "+5" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(tips.m_transformParent.GetComponentsInChildren<GameRunEnemyText>(), t => t.m_text.text)));
        tips.ShowRedImage();
        Assert.True(tips.m_objecRed.activeSelf);
        // The red flash hides again once its delay, m_Fdela, plus a tenth of a second has passed.
        StandInEngine.RunSeconds(tips.m_Fdela + 0.1f);
        Assert.False(tips.m_objecRed.activeSelf);
    }

    [Fact]
    public void TheSkillTableHoldsTheRolesSkillsAndASkillUnlocksAndUpgrades()
    {
        OpenCover();
        // Role 100's second skill is of type 2 and shares its item object with the item table.
        // Unlocking makes it owned, upgrading with 2 sets its item to level 2, and the fight-add
        // text appears.
        SkillConfig skill = SkillManager.instance.getSkillAttrsBySkillID(RoleManager.instance.getRoleAttr(100).skillInfoIds[1]);
        Assert.Equal(2, skill.skillType);
        Assert.Same(skill.Iitem, SkillManager.instance.getItembyItemID(skill.itemID));
        Assert.False(skill.isGet());
        skill.dealSuccess(DealReason.Unlock, 1);
        Assert.True(skill.isGet());
        skill.dealSuccess(DealReason.Upgrade, 2);
        Assert.Equal(2, ItemManager.instance.GetItem(skill.itemID).Level);
        Assert.True(FightAddManger.instance.m_textAdd.gameObject.activeSelf);
    }

    [Fact]
    public void TheSkillPanelOpensFromTheLevelDetailsAndPreviewsTheChosenSkill()
    {
        OpenCover();
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(1);
        ModelLevelMapShowPanel.instance.OnClickSkill();
        // Half a second lets the skill panel show its first skill while the preview spawns one
        // role model and an object named after that skill.
        StandInEngine.RunSeconds(0.5f);
        Assert.Equal("激光炮", SkillUI.instance.m_textName.text);
        PreviewScenes preview = PreviewScenes.instance;
        Assert.True(preview.gameObject.activeSelf);
        Assert.Single(preview.m_transformContainerRole.GetComponentsInChildren<PlayerModelController>());
        Assert.Contains(Object.FindObjectsOfType<SkillBase>(), skill => skill.name.StartsWith("Skill_激光炮"));
        // Pressing the second skill button changes the name and spawns that skill's object.
        SkillUI.instance.m_listButton[1].GetComponent<SkillButton>().OnClick();
        StandInEngine.RunSeconds(0.5f);
        Assert.Equal("暴风雪", SkillUI.instance.m_textName.text);
        Assert.Contains(Object.FindObjectsOfType<SkillBase>(), skill => skill.name.StartsWith("Skill_暴风雪"));
    }

    [Fact]
    public void TheSkillPanelPreviewsAnotherRoleBrowsedTo()
    {
        OpenCover();
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(1);
        // Browsing to the next role before opening the skills makes the preview hold the second
        // player model.
        ModelLevelMapShowPanel.instance.OnClickNextModel();
        ModelLevelMapShowPanel.instance.OnClickSkill(); // threw in PreviewScenes.RefreshModelRole: role 2 had a blank model
        Assert.StartsWith("Player_2", PreviewScenes.instance.m_transformContainerRole.GetComponentInChildren<PlayerModelController>().name);
    }

    // Turning down the offer to buy the role browsed to in the level details shows an owned role instead.
    [Fact]
    public void DecliningToBuyTheBrowsedRoleShowsAnOwnedOne()
    {
        OpenCover();
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(1);
        StandInEngine.RunSeconds(1f);
        ModelLevelMapShowPanel panel = ModelLevelMapShowPanel.instance;
        // With this pay position, starting with the browsed role opens the quick-buy view;
        // cancelling it must put the first player model back on the panel.
        panel.m_ShowCustom = PayPosCustom.TYPE_GetRoleUI;
        panel.OnClickNextModel();
        Assert.StartsWith("Player_2", panel.m_model.getModel().name);
        panel.OnClickStartGame();
        Object.FindObjectOfType<UIQuickToBuyView>().OnClickCancel();
        Assert.StartsWith("Player_1", panel.m_model.getModel().name);
    }

    // Every role's skills play in the skill panel's preview (元气弹 and 陨石天降 threw where the menus have no camera box).
    [Fact]
    public void EveryRolesSkillsPlayInTheSkillPanelsPreview()
    {
        OpenCover();
        // The captured log lines are cleared so the final check sees only what these previews
        // write.
        Debug.lines.Clear();
        // Roles are walked from index 1 to the role count inclusive, three skills each. Each
        // kind's name must be a prefix of "Skill/" plus a spawned skill object's name, so the wait
        // ends once that skill's object exists; two seconds then let it play.
        for (int showIndex = 1; showIndex <= RoleManager.instance.getRoleCount(); showIndex++)
            for (int index = 0; index < 3; index++)
            {
                RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
                SkillUI.Show(role.itemID, null, index, PayPosCustom.TYPE_GetNull);
                string kind = SkillBase.getStringName((SkillManage.TypeSkill)SkillManager.instance.getSkillAttrsBySkillID(role.skillInfoIds[index]).skillType);
                Assert.True(StandInEngine.RunUntil(() => System.Array.Exists(Object.FindObjectsOfType<SkillBase>(), skill => ("Skill/" + skill.name).StartsWith(kind)), 300), kind);
                StandInEngine.RunSeconds(2f);
            }
        // No logged line may start with "Exception" across all the previews.
        Assert.DoesNotContain(Debug.lines, line => line.StartsWith("Exception"));
    }

    [Fact]
    public void ThePayButtonsShowTheirPricesInCoinsAndMoney()
    {
        OpenCover();
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(1);
        ModelLevelMapShowPanel.instance.OnClickSkill();
        ButtonPayConfig button = SkillUI.instance.m_buttonPay;
        // The skill unlock price shows in coins, X2000 with the gold icon, and the money part is
        // hidden; the pet opened next shows only a money price, 12$.
        Assert.Equal("解锁", button.m_labelButton.text);
        Assert.True(button.m_objectPay.activeSelf);
        Assert.Equal("X2000", button.m_labelPay.text);
        Assert.Equal("icon_gold", button.m_spritePay.sprite.name);
        Assert.False(button.m_objectRMB.activeSelf);
        SkillUI.instance.OnClose();
        ModelLevelMapShowPanel.instance.OnClickPet(); // a pet the player has not got: bought with money
        button = UIManager.instance.GetPanel(CustomPassUI.c_name).GetComponent<CustomPassUI>().m_buttonPay;
        Assert.False(button.m_objectPay.activeSelf);
        Assert.True(button.m_objectRMB.activeSelf);
        Assert.Equal("12$", button.m_labelRMB.text);
    }

    [Fact]
    public void AnUnaffordableUpgradeOpensTheShortageDialogWhoseMoneyOfferGoesUnpaid()
    {
        OpenCover();
        LevelMapUI.Show();
        LevelMapUI.instance.OnClickLevel(1);
        ModelLevelMapShowPanel.instance.OnClickWeapon();
        // Paying for the weapon upgrade without coins opens the shortage dialog, which offers 600
        // coins for 6$. Accepting leads to an unpaid purchase, so coins stay at 0 and equipment
        // 200 stays at level 1.
        UIManager.instance.GetPanel(CustomPassUI.c_name).GetComponent<CustomPassUI>().OnClickPay();
        UIUniversalView view = UIManager.instance.GetPanel("UIUniversalView").GetComponent<UIUniversalView>();
        Assert.True(view.gameObject.activeSelf);
        Assert.Equal("金币不足，是否花费6$购买\n600金币", view.m_textContent.text);
        view.OnClickOk();
        Assert.False(view.gameObject.activeSelf);
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.Equal(1, GameHelper.getLevel(EquipmentManage.instance.getEquipmentByItemID(200)));
    }

    [Fact]
    public void AGiftPackClosesUnboughtAndTheVideoPopupGrantsNothingWithoutAVideo()
    {
        OpenCover();
        bool? bought = null;
        // Buying leaves the callback unset because the purchase goes unpaid; only closing answers,
        // with false, and the pack is hidden.
        UIPackageRole.Show(PayPosCustom.TYPE_GetRoleUI, b => bought = b);
        UIPackageRole.instance.OnClickBuy();
        Assert.Null(bought);
        UIPackageRole.instance.OnClose();
        Assert.False(bought);
        Assert.False(UIManager.instance.GetPanel(UIPackageRole.c_name).activeSelf);

        int diamonds = ItemManager.instance.GetItem(ItemID.DIAMOND).Count;
        // No video is shown, so five frames later the diamond count is unchanged and the popup is
        // still open.
        UIPackageVideo.Show(PayPosCustom.TYPE_GetRoleUI);
        UIPackageVideo.instance.OnClickVideo();
        StandInEngine.RunFrames(5);
        Assert.Equal(diamonds, ItemManager.instance.GetItem(ItemID.DIAMOND).Count);
        Assert.True(UIManager.instance.GetPanel(UIPackageVideo.c_name).activeSelf);
    }

    [Fact]
    public void TheShortageDialogOffersToBuyAndClosingSaysNo()
    {
        OpenCover();
        var results = new List<bool>();
        // The first request, 100 against a cost of 10, answers true at once. The second, with 0
        // and an empty string, has added nothing by the check. The third, 0 against 60, opens the
        // shortage dialog.
        new CostCurrencyListener().OnCost(100, ItemID.DIAMOND, 10, "x", results.Add);
        new CostCurrencyListener().OnCost(0, ItemID.DIAMOND, 10, "", results.Add);
        Assert.Equal(new[] { true }, results);
        new CostCurrencyListener().OnCost(0, ItemID.DIAMOND, 60, "x", results.Add);
        UIUniversalView view = UIManager.instance.GetPanel("UIUniversalView").GetComponent<UIUniversalView>();
        Assert.Contains("不足", view.m_textContent.text);
        view.OnClickCancel(); // the free diamonds' video: none is shown, nothing is given
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.DIAMOND).Count);
        // Closing the dialog is what answers the third request, with false.
        view.OnClickClose();
        Assert.Equal(new[] { true, false }, results);
    }

    [Fact]
    public void TheShipBrowserPagesAndAnOwnedShipUpgradesFromTheShipBalance()
    {
        OpenCover();
        // With ship 1300 owned and 10000 in the ship-upgrade balance, the upgrade reached after
        // paging forward and back takes the ship to level 2 and spends part of that balance.
        ItemManager.instance.AddItem(1300, 1);
        UIShip.Show();
        UIShip.instance.OnClickNextShip();
        UIShip.instance.OnClickPreviousShip();
        UIShip.instance.OnClickUnlockUpgrade();
        GameDataManager.addVal(G_DataType.ShipUpgrade, 10000);
        UIManager.instance.GetPanel("UIShipUpgrade").GetComponent<UIShipUpgrade>().OnClickUpgrade();
        Assert.Equal(2, ItemManager.instance.GetItem(1300).Level);
        Assert.True(GameDataManager.getVali(G_DataType.ShipUpgrade) < 10000);
    }

    [Fact]
    public void TheShipUnlockAndTheVipBuyButtonsShowTheirPrices()
    {
        OpenCover();
        UIShip.Show();
        // With no ship added, the unlock button shows X2000, and the VIP screen's single purchase
        // shows 6$.
        Assert.True(UIShip.instance.m_buttonUnlock.gameObject.activeSelf);
        Assert.Equal("X2000", UIShip.instance.m_buttonUnlock.m_labelPay.text);
        UIVIP.Show(PayPosCustom.TYPE_GetRoleUI);
        ButtonPayConfig vip = UIManager.instance.GetPanel("UIVIP").GetComponent<UIVIP>().m_buttonOne;
        Assert.True(vip.gameObject.activeSelf);
        Assert.Equal("6$", vip.m_labelRMB.text);
    }

    [Fact]
    public void TheCompanionBrowserUpgradesAnOwnedCompanionWithCoins()
    {
        OpenCover();
        // Companions 700 to 702 are each added and set to level 1, with 10000 coins to pay. The
        // browser's upgrade takes 700 to level 2, and the upgrade panel for index 1 takes the same
        // companion to 3, so index 1 is item 700.
        for (int id = 700; id <= 702; id++) { ItemManager.instance.AddItem(id, 1); ItemManager.instance.UpgradeItemTo(id, 1); }
        ItemManager.instance.AddItem(ItemID.Coin, 10000);
        SelectModelUI.s_instance.OnClickStart();
        UICompanionMain.Show(); // every companion owned: it opens on the first
        UICompanionMain.instance.OnClickUpgrade();
        Assert.Equal(2, ItemManager.instance.GetItem(700).Level);
        UICompanionUpgrade.Show(CompanionManager.instance.getCompanionByIndex(1));
        UICompanionUpgrade.instance.OnClickUpgrade();
        Assert.Equal(3, ItemManager.instance.GetItem(700).Level);
    }

    [Fact]
    public void TheVipScreenLeavesAnUnpaidPlayerWithoutVip()
    {
        OpenCover();
        UIVIP.Show(PayPosCustom.TYPE_GetRoleUI);
        // After two seconds, an unpaid purchase has left the player without VIP and day 1's gift
        // uncollected.
        UIManager.instance.GetPanel("UIVIP").GetComponent<UIVIP>().OnClickButtonOne();
        StandInEngine.RunSeconds(2f);
        Assert.False(VIPManager.isVip());
        Assert.False(VIPManager.isTodayHasCollected(1));
    }

    [Fact]
    public void APaidVipScreenPurchaseMakesTheVipAndGivesTheDailyGift()
    {
        OpenCover();
        UIVIP.Show(PayPosCustom.TYPE_GetRoleUI);
        // The purchase flag is static, so the finally clears it even if the click throws, which
        // keeps purchases unpaid in other tests.
        StoreKitBinding.testPurchaseSucceeds = true;
        try { UIManager.instance.GetPanel("UIVIP").GetComponent<UIVIP>().OnClickButtonOne(); }
        finally { StoreKitBinding.testPurchaseSucceeds = false; }
        StandInEngine.RunSeconds(2f);
        // The paid purchase makes the player a VIP and marks day 1's gift as collected.
        Assert.True(VIPManager.isVip()); // was bought as DealReason.VIP, which the VIP row refused
        Assert.True(VIPManager.isTodayHasCollected(1));
    }

    [Fact]
    public void ClosingThePrivacyNoticeSavesItsFlagAndTicksTheCover()
    {
        OpenCover();
        // The legal toggle starts off; closing the notice saves HasShowUserPolicy as 1 in
        // PlayerPrefs and turns the toggle on.
        Assert.False(SelectModelUI.s_instance.m_toggleLegal.isOn);
        UserPolicyPanel.Show();
        UIManager.instance.GetPanel("UserPolicyPanel").GetComponent<UserPolicyPanel>().OnClose();
        Assert.Equal(1, PlayerPrefs.GetInt("HasShowUserPolicy", 0));
        Assert.True(SelectModelUI.s_instance.m_toggleLegal.isOn);
    }

    [Fact]
    public void ThePkSignUpRefusesEmptyAndLongNamesAndSavesAGoodOne()
    {
        OpenCover();
        LoginPlayerInfoPanel.Show();
        LoginPlayerInfoPanel panel = UIManager.instance.GetPanel(LoginPlayerInfoPanel.c_name).GetComponent<LoginPlayerInfoPanel>();
        // An empty name is refused with an alert, and a ten-character name is refused without
        // registering. A two-character name registers, is saved as the nickname and opens the PK
        // main panel.
        panel.nickNameInputField.text = "";
        panel.OnComfirmClick();
        Assert.Equal("昵称不能为空!", UIManager.instance.lastAlertTip);
        panel.nickNameInputField.text = "0123456789";
        panel.OnComfirmClick();
        Assert.False(ChallengeManager.IsRegistered);
        panel.nickNameInputField.text = "小明";
        panel.OnComfirmClick();
        Assert.True(ChallengeManager.IsRegistered);
        Assert.Equal("小明", ChallengeManager.NickName);
        Assert.True(PKGameMainPanel.instance.gameObject.activeSelf);
    }

    [Fact]
    public void TheLeaderboardRerollsItsScoresOnceADay()
    {
        // Each call builds a new UserInfoManager, so scores kept across calls come from state
        // outside any one object.
        System.Func<int[]> scores = () => System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(
            new GameObject("users").AddComponent<UserInfoManager>().GetUserInfoList(), u => u.UserScore));
        int[] first = scores();
        // On the first day the top score lies between 320 and 349, and the fourth between 0 and
        // 24.
        Assert.InRange(first[0], 320, 349); // the first day's cap is 30
        Assert.InRange(first[3], 0, 24);
        Assert.Equal(first, scores()); // the same day: kept
        // Moving the login day back by one makes the next call a new day: the scores are rolled
        // again within 320 to 379, and the login count rises to 2.
        ChallengeManager.LoginTime = TimeManager.getTodayOfYear() - 1;
        Assert.InRange(scores()[0], 320, 379); // the next day: rolled again with a cap of 60
        Assert.Equal(2, ChallengeManager.LoginGameTimes);
    }

    [Fact]
    public void TheWhiteFlashCallsItsHalfwayAndEndCallbacksThenHides()
    {
        OpenCover();
        var calls = new List<string>();
        // Both callbacks run, halfway first and then at the end, within the limit of 300, and the
        // flash is hidden afterward.
        WhiteScreenUI.Show(() => calls.Add("half"), () => calls.Add("end"));
        Assert.True(StandInEngine.RunUntil(() => calls.Count == 2, 300));
        Assert.Equal(new[] { "half", "end" }, calls);
        Assert.False(WhiteScreenUI.instance.gameObject.activeSelf);
    }
}
