// Payment, VIP and the SDKs as scene 0 sets them up: the pay button, VIP purchases (unpaid unless the test sets
// the billing stand-in to pay), the iOS billing, the publisher SDK's start and the logs it sends.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a fresh instance, so scene 0 is loaded anew before every fact. Purchases stay
/// unpaid unless StoreKitBinding.testPurchaseSucceeds is set. That flag is static, so every test
/// that sets it clears it again in a finally block, keeping it from reaching later tests.
/// </summary>
public class PayTests : EngineTest
{
    public PayTests()
    {
        // Scene 0 must be registered and loaded, then run for a frame, before the tests use
        // UIManager, AldeniaManager or the other managers it sets up.
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
        StandInEngine.RunFrame();
    }

    /// <summary>
    /// Gives a bare ButtonPayConfig its button caption, price, price icon and money labels as new
    /// components, so the tests can read back what init writes into them.
    /// </summary>
    static ButtonPayConfig NewButton()
    {
        var button = new GameObject("button").AddComponent<ButtonPayConfig>();
        button.m_labelButton = new GameObject("label").AddComponent<Text>();
        button.m_labelPay = new GameObject("pay").AddComponent<Text>();
        button.m_spritePay = new GameObject("paySprite").AddComponent<Image>();
        button.m_labelRMB = new GameObject("rmb").AddComponent<Text>();
        return button;
    }

    [Fact]
    public void ThePayButtonShowsItsPriceAndCaption()
    {
        ButtonPayConfig button = NewButton();
        bool canBuy = true;

        // Item 1002 with the Upgrade type is priced in gold: the price label reads X500 with the
        // gold icon, and the caption shows because canBuy answers true.
        button.init(1002, () => canBuy, "升级", "已满级", TypeButtonPay.Upgrade);
        Assert.Equal("X500", button.m_labelPay.text);
        Assert.Equal("icon_gold", button.m_spritePay.sprite.name);
        Assert.Equal("升级", button.m_labelButton.text);

        // Item 1001 is priced in money, so its price goes to the money label as "12$"; isBuy
        // follows the condition passed in.
        button.init(1001, () => canBuy, "购买");
        Assert.Equal("12$", button.m_labelRMB.text);
        Assert.True(button.isBuy());

        canBuy = false;
        button.Refresh(); // no caption for "cannot buy": the button hides
        Assert.False(button.gameObject.activeSelf);
        // Given a caption for "cannot buy", the same refusal shows the button again with that
        // caption instead of hiding it.
        button.init(1002, () => canBuy, "升级", "已满级", TypeButtonPay.Upgrade);
        Assert.Equal("已满级", button.m_labelButton.text);
        Assert.True(button.gameObject.activeSelf);
    }

    [Fact]
    public void TheVipPanelBuysTheFirstLevelOnlyWhenPaid()
    {
        VIPPurchaseUI.Show("SilverVIP");
        GameObject panel = UIManager.instance.GetPanel(VIPPurchaseUI.Name);
        Assert.Contains("SilverVIP", VIPPurchaseUI.instance.message.text);

        // An unpaid purchase leaves the panel open and grants no VIP.
        VIPPurchaseUI.instance.OnClickPurchaseVIPButton();
        Assert.True(panel.activeSelf);
        Assert.False(VIPManager.isVip());

        StoreKitBinding.testPurchaseSucceeds = true;
        // With a paid purchase the panel closes, VIP level 1 is granted and the success alert is
        // raised.
        try { VIPPurchaseUI.instance.OnClickPurchaseVIPButton(); }
        finally { StoreKitBinding.testPurchaseSucceeds = false; }
        Assert.False(panel.activeSelf);
        Assert.Equal(1, VIPManager.getVipLevel());
        Assert.StartsWith("Congratulations!Upgrade VIP success!", UIManager.instance.lastAlertTip);
    }

    [Fact]
    public void TheVipPayManagerUpgradesOnlyWhenPaid()
    {
        var results = new List<bool>();
        // Asking for level 2 unpaid answers false through the callback and raises the failure
        // alert.
        VIPPayManager.Pay1(2, ok => results.Add(ok));
        Assert.Equal("Buy VIP failed！", UIManager.instance.lastAlertTip);

        string message = null;
        StoreKitBinding.testPurchaseSucceeds = true;
        // The second, paid call answers true. It reaches level 2 and fills the VIP info string,
        // which the callback reads at that moment, and it records the intent-pay log line.
        try { VIPPayManager.Pay1(2, ok => { results.Add(ok); message = VIPPayManager.m_vipInfoString; }); }
        finally { StoreKitBinding.testPurchaseSucceeds = false; }
        Assert.Equal(new[] { false, true }, results);
        Assert.Equal(2, VIPManager.getVipLevel());
        Assert.Contains("GoldVIP", message);
        Assert.Equal("VIP_BUY,1000,2,-1,2,", LogSender.s_intentPayInfo);
    }

    [Fact]
    public void AnIosPurchaseAndARestoreAnswerUnpaid()
    {
        var failures = new List<string>();
        // The flag is not set, so the StoreKit purchase reports the error "unpaid" and never calls
        // the success callback.
        IOSPaymentManager.instance.startPurchaseByStoreKit(1, error => failures.Add(error), (ok, id, product) => failures.Add("paid"));
        Assert.Equal(new[] { "unpaid" }, failures);

        var restored = new List<string>();
        // A restore answers with ok false and id -1.
        IOSPaymentManager.instance.restoreCompletedTransactions((ok, id, product) => restored.Add(ok + "," + id));
        Assert.Equal(new[] { "False,-1" }, restored);
    }

    [Fact]
    public void TheBillingStartsThePublisherSdkWhoseLogsGoToTheLogSdk()
    {
        AldeniaManager aldenia = AldeniaManager.instance;
        Assert.NotNull(aldenia.logSender);
        Assert.IsType<UILib.EmptyGameDataInf>(aldenia.mUIInf);

        aldenia.logSender.sent.Clear(); // the loading screen's steps went first
        // Each debug log passes through the publisher SDK's log sender and is recorded there as a
        // "debug:" line, in the order sent.
        VIPDebugLog.SendButtonLog(VIPButtonID.VIP领取按钮);
        ModelLeveLDebugLog.SendPageLog(ModelLevelPageID.关卡结算界面);
        Assert.Equal(new[] { "debug:False,19,", "debug:True,0," }, aldenia.logSender.sent);

        bool answered = false;
        IOSLogSDKManager.Instance.SendLog(LogSender.LOG_CLICK, reply => answered = true);
        Assert.False(answered); // off the device the log SDK sends nothing and never answers
    }

    [Fact]
    public void APriceOfMoreThanTwoDigitsKeepsItsDigits()
    {
        // With Chinese prices on, only "12元" is turned into words. "128" and "0.5" are returned
        // unchanged, and the 1005 button shows "128$" with all its digits.
        PriceManager.Instance.IsChinesePrice = true;
        Assert.Equal("128", PriceManager.GetChinesePrice("128"));
        Assert.Equal("0.5", PriceManager.GetChinesePrice("0.5"));
        Assert.Equal("十二", PriceManager.GetChinesePrice("12元"));
        ButtonPayConfig button = NewButton();
        button.init(1005, () => true, "超级进化");
        Assert.Equal("128$", button.m_labelRMB.text);
    }

    [Fact]
    public void ADealIsPaidInCoinsDiamondsOrMoneyAndGivesOnlyWhenPaid()
    {
        RoleAttr role = RoleManager.instance.getRoleAttrsByItemID(100);
        var results = new List<bool>();
        // The role has too few coins for this upgrade, so this deal answers the first false in
        // results.
        GameHelper.dealPay(role, DealReason.Upgrade, PayPosCustom.TYPE_GetRoleUI, ok => results.Add(ok));
        UIManager.instance.GetPanel("UIUniversalView").GetComponent<UIUniversalView>().OnClickClose(); // too few coins: the shortage dialog, closed
        ItemManager.instance.AddItem(ItemID.Coin, 600);
        // After 600 coins are added, the upgrade costs 500: 600 - 500 leaves 100 coins and level
        // 2.
        GameHelper.dealPay(role, DealReason.UPGRADE, PayPosCustom.TYPE_GetRoleUI, ok => results.Add(ok));
        Assert.Equal(2, GameHelper.getLevel(role));
        Assert.Equal(100, ItemManager.instance.GetItem(ItemID.Coin).Count);

        ItemManager.instance.AddItem(ItemID.DIAMOND, 100);
        // 100 diamonds pay for the quick upgrade, which takes the role to level 30.
        GameHelper.dealPay(role, DealReason.QuickUpgrade, (int)PayPosCustom.TYPE_GetRoleUI, ok => results.Add(ok));
        Assert.Equal(30, GameHelper.getLevel(role));

        RoleAttr locked = RoleManager.instance.getRoleAttrsByItemID(101);
        // Both the buy and the unlock of locked role 101 answer false and leave it unowned, giving
        // the final false, true, true, false, false.
        GameHelper.dealPay(locked, DealReason.BUY, PayPosCustom.TYPE_GetRoleUI, ok => results.Add(ok));
        GameHelper.dealPay(locked, DealReason.Unlock, PayPosCustom.TYPE_GetRoleUI, -1, 1, ok => results.Add(ok));
        Assert.False(locked.isGet());
        Assert.Equal(new[] { false, true, true, false, false }, results);
    }

    [Fact]
    public void AShortfallPaidThroughTheShortageDialogBuysThePackThenTakesThePrice()
    {
        RoleAttr role = RoleManager.instance.getRoleAttrsByItemID(100);
        // 100 coins is short of the 500 the upgrade costs, so dealPay opens the shortage dialog
        // rather than paying.
        ItemManager.instance.AddItem(ItemID.Coin, 100);
        bool paid = false;
        GameHelper.dealPay(role, DealReason.Upgrade, PayPosCustom.TYPE_GetRoleUI, ok => paid = ok);
        StoreKitBinding.testPurchaseSucceeds = true;
        // With the purchase paid, the dialog's OK buys the coin pack first and only then takes the
        // upgrade's price.
        try { UIManager.instance.GetPanel("UIUniversalView").GetComponent<UIUniversalView>().OnClickOk(); }
        finally { StoreKitBinding.testPurchaseSucceeds = false; }
        Assert.True(paid);
        Assert.Equal(2, GameHelper.getLevel(role));
        Assert.Equal(200, ItemManager.instance.GetItem(ItemID.Coin).Count); // 100 + the 600 pack - 500
    }

    [Fact]
    public void AShopPurchaseAddsTheItemOnlyWhenPaid()
    {
        var results = new List<string>();
        // The unpaid call answers False with the item as its integer id and the count. The paid
        // call answers True and is the only one that adds the 600 coins.
        PaymentManager.instance.StartBuyItem(PayCodes.PAY_SHOP, (int)ItemID.Coin, 600, (ok, item, count) => results.Add(ok + "," + item + "," + count));
        StoreKitBinding.testPurchaseSucceeds = true;
        try { PaymentManager.instance.StartBuyItem(PayCodes.PAY_SHOP, (int)ItemID.Coin, 600, (ok, item, count) => results.Add(ok + "," + item + "," + count)); }
        finally { StoreKitBinding.testPurchaseSucceeds = false; }
        Assert.Equal(new[] { "False,2,600", "True,2,600" }, results);
        Assert.Equal(600, ItemManager.instance.GetItem(ItemID.Coin).Count);
        Assert.False(PaymentManager.instance.paymentSdk.IsSpecialUser);
    }

    [Fact]
    public void NoAdIsShownSoAVideoNeverRewards()
    {
        bool rewarded = false;
        // No ad of type 1 is available, so the video never calls its reward callback.
        Assert.False(GameHelper.HasAdType(1));
        GameHelper.ShowDomobVideo(DomobVideoPosType.MainSprited, () => rewarded = true);
        Assert.False(rewarded);
    }
}
