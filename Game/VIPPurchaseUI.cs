/*
 * Panel asking a player without the privilege whether to buy VIP. Show raises the pooled panel and
 * fills its texts with the VIP name, and the purchase button pays for the player's VIP level,
 * hiding the panel on success. Show reaches the component through the static instance set in
 * Awake, so the panel must have awoken before ShowPage runs.
 */
using Howin.JM;
using UI;
using UnityEngine;
using UnityEngine.UI;


public class VIPPurchaseUI : MonoBehaviour
{

    public const string Name = "VIPPurchasePanel";

    /// <summary>
    /// 深度， depth<0则为自动[顶极]
    /// </summary>
    public static void Show(string vipName, int depth = -1)
    {
        // A negative depth puts the panel 500 above the current top panel; for example, a top
        // panel at 1000 gives 1500.
        if (depth < 0) depth = UIManager.instance.GetTopPanelZ() + 500;
        GameHelper.ShowPanelPoor(UIManager.instance, Name, depth);
        instance.ShowPage(vipName);
    }

    private void ShowPage(string vipName)
    {
        this.vipName = vipName;
        Flush();
    }

    private string vipName;
    public Text message;
    public Text labVipName;

    private void Flush()
    {
        message.text = "[77574D]You havent got privilege currently,\nwhether to upgrade to[-][D90303]" + vipName + "[-][77574D]?[-]";
        labVipName.text = vipName;
    }

    public void OnClickCloseButton()
    {
        GameHelper.HidePanelPoor(UIManager.instance, Name, false);
    }
    #region ---------------- 按钮事件 ----------------

    /// <summary>
    /// 购买/升级按钮
    /// </summary>
    public void OnClickPurchaseVIPButton()
    {
        // Passing -1 gives the message for the player's own level, or for level 1 when the player
        // has no VIP.
        VipMessage message = VIPManager.getMessage(-1);
        GameHelper.dealPay(message, DealReason.BUY, PayPosCustom.VIP购买页__, OnPayResult);
    }

    private void OnPayResult(bool isOK)
    {
        // On failure the panel stays open.
        if (isOK)
        {
            GameHelper.HidePanelPoor(UIManager.instance, Name, false);
        }
    }

    private void OnClose()
    {
        OnClickCloseButton();
    }


    #endregion



    private static VIPPurchaseUI _instance;
    private void Awake()
    {
        _instance = this;
    }

    public static VIPPurchaseUI instance
    {
        get
        {
            return _instance;
        }
    }


}
