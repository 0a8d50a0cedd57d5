using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The revive offer when the player falls in a level (view Resources/UI/PushUI.prefab, through
/// UIManager): reviving costs m_cost diamonds and the run goes on (without them a tip says so and the
/// offer stays); giving up runs the callback, which ends the run.
/// </summary>
public class PushUI : MonoBehaviour
{
    public const string Name = "PushUI";

    public Text m_textTip;
    public Text m_textCost;
    public int m_cost = 10;

    CallBack_Void m_onGiveUp;

    public static void Show(CallBack_Void onGiveUp)
    {
        PushUI panel = UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500).GetComponent<PushUI>();
        panel.m_onGiveUp = onGiveUp;
        panel.m_textTip.text = WordConfigUI.RESURRECTUI_RESURRECT_TIP;
        panel.m_textCost.text = panel.m_cost.ToString();
    }

    public void OnClickRevive()
    {
        if (!ItemManager.instance.UseItem(ItemID.DIAMOND, m_cost))
        {
            UIManager.instance.showAlertTip("钻石不足!");
            return;
        }
        GameHelper.HidePanelPoor(UIManager.instance, Name);
        PlayerControl.Instance.Resurrection();
    }

    public void OnClickGiveUp()
    {
        GameHelper.HidePanelPoor(UIManager.instance, Name);
        if (m_onGiveUp != null)
            m_onGiveUp();
    }
}
