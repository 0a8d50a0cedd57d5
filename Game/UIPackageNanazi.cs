/*
 * Opens the package panel for the swords pay ID through the shared base. On one channel, Show
 * returns early and nothing is displayed.
 */
using EventReason = EventSenderDPlus.EventReason;
using Object = System.Object;

public class UIPackageNanazi : UIPackageBasic
{
    private const string c_name = "UIPackageNanazi";
    private static UIPackageNanazi instance;

    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callbackClose = null)
    {
        if (GameDataManager.getCurrentChannel() == GameChannel.N3G_AWXY_HUAWEI)
            return;
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0); //华为平台不弹
        instance.init(payPos, (int) PayID.package_swords, c_name, callbackClose);
    }
}
