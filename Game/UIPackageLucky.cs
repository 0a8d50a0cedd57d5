/*
 * Opens the lucky package panel through the shared package base and then writes its gold and
 * diamond reward counts into two labels.
 */
using UnityEngine.UI;
using EventReason = EventSenderDPlus.EventReason;
using Object = System.Object;

public class UIPackageLucky : UIPackageBasic
{
    public const string c_name = "UIPackageLucky";
    private static UIPackageLucky instance;
    public Text m_gold;
    public Text m_diamond;

    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.init(payPos, (int) PayID.package_lucky, c_name, callback);
        
        instance.InitAward();
    }

    private void InitAward()
    {
        // m_config is set by init, so InitAward must run after it. The gift count array needs at
        // least three entries, with index 1 for gold and index 2 for diamonds.
        m_gold.text = "金币X" + m_config.getGiftItemCount()[1];
        m_diamond.text = "钻石X"+ m_config.getGiftItemCount()[2];
    }
}
