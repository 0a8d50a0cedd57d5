using UnityEngine;

/// <summary>
/// The purchase panel of one item the level details panel shows (its weapon, wing or pet): the
/// item's properties now and at the next level (PayTwiceAttribute) and its buy or upgrade button.
/// Closed, it runs its callback.
/// </summary>
public class CustomPassUI : MonoBehaviour
{
    public const string c_name = "CustomPassUI";
    private static CustomPassUI s_instance;

    public PayTwiceAttribute m_attribute;
    public ButtonPayConfig m_buttonPay;
    public string m_stringUnlock;
    public string m_stringUpgrade;
    public string m_stringMax;

    private IPayData m_data;
    private PayPosCustom m_show;
    private PayPosCustom m_payPos;
    private CallBack_Void m_callback;

    void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// Shows data as what show names (TYPE_GetWeaponUI, TYPE_GetWingUI or TYPE_GetPetUI) in front
    /// of parent's panel; its purchases are made at payPos.
    /// </summary>
    public static void Show(PayPosCustom show, IPayData data, PayPosCustom payPos, CallBack_Void callback, Transform parent)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, (int)parent.localPosition.z + 1);
        s_instance.m_data = data;
        s_instance.m_show = show;
        s_instance.m_payPos = payPos;
        s_instance.m_callback = callback;
        s_instance.Refresh();
    }

    private void Refresh()
    {
        switch (m_show)
        {
            case PayPosCustom.TYPE_GetWeaponUI:
                m_attribute.Init(m_data, PayPosCustom.EquipmentID);
                break;
            case PayPosCustom.TYPE_GetWingUI:
                m_attribute.Init(m_data, PayPosCustom.WingID);
                break;
            default:
                m_attribute.Init(m_data, PayPosCustom.PetID);
                break;
        }
        if (m_data.isGet())
            m_buttonPay.init(m_data.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_data)), () => !GameHelper.isMaxLevel(m_data), m_stringUpgrade, m_stringMax);
        else
            m_buttonPay.init(m_data.getPayConfigIDUnlock(), () => true, m_stringUnlock);
    }

    /// <summary>
    /// Buys the item, or upgrades it once owned.
    /// </summary>
    public void OnClickPay()
    {
        if (m_data.isGet() && GameHelper.isMaxLevel(m_data))
            return;
        GameHelper.dealPay(m_data, m_data.isGet() ? DealReason.Upgrade : DealReason.Unlock, m_payPos, isOK =>
        {
            if (isOK)
                Refresh();
        });
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        if (m_callback != null)
            m_callback();
    }
}
