/*
 * Opens the wing package panel, sets the buy button's caption from the package's purchase state
 * and plays the wing music.
 */
using System;
using MissionSystem;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using EventReason = EventSenderDPlus.EventReason;
using Object = System.Object;

public class UIPackageWing : UIPackageBasic
{
    public const string c_name = "UIPackageWing";
    public static UIPackageWing instance;

    public Text BtnText;


    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.init(payPos, (int) PayID.package_wing, c_name, callback);

        // The 'as' cast yields null if the stored data is not a PackageConfigUI, and the isGet
        // call would then fail.
        PackageConfigUI config = GameHelper.getDataByItemID(PackageManager.instance, (int) PayID.package_wing) as PackageConfigUI;
        if (config.isGet())
        {
            instance.BtnText.text = "已购买";
        }
        else
        {
            // For packages not yet bought, the caption depends on whether the payment SDK flags
            // the user as special.
            if (PaymentManager.instance.paymentSdk.IsSpecialUser)
                instance.BtnText.text = "立即购买";
            else
                instance.BtnText.text = "超级觉醒";
        }
        MusicManager.instance.PlayPackageWing();
    }
}
