/******************************************************
 * 主界面底部的按钮
******************************************************/
using UnityEngine;

public class UIMainBottomButton : MonoBehaviour {
	public UnityEngine.UI.Image m_spriteItem;
	public Sprite m_spriteNameUnequiped;
	public Sprite m_spriteNameEquiped;
	public UnityEngine.UI.Button m_button;
	/// <summary>
	/// Set once from the callback passed to init. Refresh, RefreshInfo and getData all read it, so
	/// init must run before them, or getData returns null.
	/// </summary>
	private UIMainBottomButtonData m_data = null;
	public GameObject m_objectNormalUpgrade;
	public GameObject m_objectFlag;                 // “已选择”标识
	public GameObject m_objectUpgrade;

    /// <summary>
    /// Takes the data from the callback, hides the selected marker, then redraws. Refresh may turn
    /// the marker back on for the Equiped type.
    /// </summary>
    public void init(Callback_UIMainBottomButtonDta_V callback)
    {
        m_data = callback();
        m_objectFlag.SetActive(false);
        Refresh();
    }

    /// <summary>
    /// Only isPower shows the upgrade marker; isDefault, isMoney and any other reason hide it. A
    /// later init hides it again, because Refresh always turns it off.
    /// </summary>
    public void setFlags(DealReason type)
    {
        switch (type)
        {
            case DealReason.isPower:
                m_objectUpgrade.SetActive(true);
                break;
            case DealReason.isDefault:
                m_objectUpgrade.SetActive(false);
                break;
            case DealReason.isMoney:
            default:
                m_objectUpgrade.SetActive(false);
		        break;
	    }
    }

    public UIMainBottomButtonData getData()
    {
        return m_data;
    }

    private void Refresh()
    {
        // Equiped gets the equipped sprite and the selected marker. Upgrade and any unlisted type
        // show the normal-upgrade object. Every case hides m_objectUpgrade and leaves it to
        // setFlags.
        switch (m_data.type)
        {
            case UIMainBottomButtonType.Equiped:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameEquiped);
                m_objectNormalUpgrade.SetActive(false);
                m_objectFlag.SetActive(true);
                m_objectUpgrade.SetActive(false);
                break;
            case UIMainBottomButtonType.Unequiped:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);
                m_objectNormalUpgrade.SetActive(false);
                m_objectUpgrade.SetActive(false);
                m_objectFlag.SetActive(false);
                break;
            case UIMainBottomButtonType.Upgrade:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);
                m_objectFlag.SetActive(false);
                m_objectNormalUpgrade.SetActive(true);
                m_objectUpgrade.SetActive(false);
                break;
            default:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);
                m_objectFlag.SetActive(false);
                m_objectNormalUpgrade.SetActive(true);
                m_objectUpgrade.SetActive(false);
                break;
        }
        RefreshInfo();
    }

    private void RefreshInfo()
    {
        // With no item, the icon is hidden and nothing else is looked up.
        if (m_data.item == null)
        {
            m_spriteItem.gameObject.SetActive(false);
            return;
        }

        m_spriteItem.gameObject.SetActive(true);
        // Companion items show their head icon, and any other item falls back to the sprite name
        // on its Iitem.
        CompanionConfig companion = m_data.item as CompanionConfig;
        if (companion != null)
        {
            GameHelper.SetSpriteCustom(m_spriteItem, companion.headIcon);
        }
        else
        {
            GameHelper.SetSpriteCustom(m_spriteItem, m_data.item.Iitem.spriteName);
        }
    }
}
