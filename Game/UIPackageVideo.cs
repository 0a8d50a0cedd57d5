/*
 * Opens a panel that offers a video reward and records the pay position passed to Show. Clicking
 * logs a pay intent and requests a video ad, and a successful view closes the panel, adds 10
 * diamonds and shows a tip. Cancel also closes the panel.
 */
using System;
using EventReason = EventSenderDPlus.EventReason;
using Object = System.Object;

public class UIPackageVideo : IptvPanel
{
    public const string c_name = "UIPackageVideo";
    public static UIPackageVideo instance;
private PayPosCustom m_payPos;
    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.m_payPos = payPos;
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    public override void Cancel()
    {
        OnClose();
    }

    public void OnClickVideo()
    {    
        LogSender.SaveIntentPayInfo(PayReason.DRAW_VIDEO,9999, -1, -1, m_payPos, "");
        GameHelper.ShowDomobVideo(DomobVideoPosType.Domob_Ad_Package, new Action(OnVideoSuccess));
    }

    /// <summary>
    /// Runs as the ad's success callback, so the diamonds are granted only after a completed view.
    /// </summary>
    private void OnVideoSuccess()
    {
        OnClose();
        ItemManager.instance.AddItem(ItemID.item_diamond, 10);
        UIManager.instance.showAlertTip("获得10钻石");
    }
}
