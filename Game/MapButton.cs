using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button of the level details panel (ModelLevelMapShowPanel) that opens what the shown role has
/// of one kind (m_type: its weapon, its wing, the pet, or the role itself for its skills): it shows
/// that item's picture and level. With no pet in use the pet button shows no level.
/// </summary>
public class MapButton : MonoBehaviour
{
    public PayPosCustom m_type;
    public Image m_icon;
    public Text m_textLevel;

    /// <summary>
    /// Shows the button for the role at showIndex (1-based, RoleManager's).
    /// </summary>
    public void Init(int showIndex)
    {
        RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
        IPayData data;
        switch (m_type)
        {
            case PayPosCustom.TYPE_GetWeaponUI:
                data = EquipmentManage.instance.getEquipmentByItemID(role.getCurWeaponItemID());
                break;
            case PayPosCustom.TYPE_GetWingUI:
                data = WingManger.instance.getWingAttrsByItemIDByIndex(showIndex);
                break;
            case PayPosCustom.TYPE_GetPetUI:
                data = GameHelper.getDataCurrent(PetManger.instance);
                break;
            default:
                data = role;
                break;
        }
        m_textLevel.gameObject.SetActive(data != null && data.isGet());
        if (data == null)
            return;
        GameHelper.SetSpriteCustom(m_icon, data.Iitem.spriteName);
        m_textLevel.text = "Lv." + GameHelper.getLevel(data);
    }
}
