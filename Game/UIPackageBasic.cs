using UnityEngine;

/// <summary>
/// A gift pack panel (UIPackageLucky, UIPackageRole, ...): init gives it its pack (a PackageConfigUI
/// by pay id), its panel name and what to tell when it goes; its buy button buys the pack through
/// the pack's pay config, and the panel closes, telling the callback whether the pack was bought.
/// </summary>
public class UIPackageBasic : MonoBehaviour
{
    protected PackageConfigUI m_config;
    private PayPosCustom m_payPos;
    private string m_name;
    private CallBack_Void_B m_callback;

    public void init(PayPosCustom payPos, int payId, string name, CallBack_Void_B callback)
    {
        m_payPos = payPos;
        m_name = name;
        m_callback = callback;
        m_config = GameHelper.getDataByItemID(PackageManager.instance, payId) as PackageConfigUI;
    }

    public void OnClickBuy()
    {
        GameHelper.dealPay(m_config, DealReason.BUY, m_payPos, isOK =>
        {
            if (isOK)
                Close(true);
        });
    }

    public void OnClose()
    {
        Close(false);
    }

    private void Close(bool isBought)
    {
        GameHelper.HidePanelPoor(UIManager.instance, m_name);
        if (m_callback != null)
            m_callback(isBought);
    }
}
