using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A role's skills: a button per skill (SkillButton, its icon by SkillButtonMsg) with the skill's
/// level, the chosen skill's name and text and its buy or upgrade button, and the chosen skill
/// played on the role in the preview scene.
/// </summary>
public class SkillUI : MonoBehaviour
{
    public const string c_name = "SkillUI";
    public static SkillUI instance;

    public List<SkillButtonMsg> m_listButton;
    public List<Text> m_listTextLevel;
    public Color m_colorSelected = Color.yellow;
    public Color m_colorNormal = Color.white;
    public Text m_textName;
    public Text m_textDescription;
    public ButtonPayConfig m_buttonPay;
    public string m_stringUnlock;
    public string m_stringUpgrade;
    public string m_stringMax;

    private RoleAttr m_role;
    private int m_index;
    private PayPosCustom m_payPos;
    private CallBack_Void m_callback;

    private SkillConfig getSkill(int index)
    {
        return SkillManager.instance.getSkillAttrsBySkillID(m_role.skillInfoIds[index]);
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the skills of the role roleItemID with the skill at index chosen (-1: the first);
    /// callback runs when the panel closes; payPos is where its purchases are made.
    /// </summary>
    public static void Show(int roleItemID, CallBack_Void callback, int index, PayPosCustom payPos)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
        instance.m_role = RoleManager.instance.getRoleAttr(roleItemID);
        instance.m_callback = callback;
        instance.m_payPos = payPos;
        index = Mathf.Max(0, index);
        instance.RefreshButtonsStatus(index);
        instance.SetLevelTextColor(index);
        instance.RefreshButtons();
        instance.PlaySmallVideo();
    }

    /// <summary>
    /// The skill at index is chosen: its name and text show.
    /// </summary>
    public void RefreshButtonsStatus(int index)
    {
        m_index = index;
        m_textName.text = getSkill(index).skillName;
        m_textDescription.text = getSkill(index).desc;
    }

    public void SetLevelTextColor(int index)
    {
        for (int i = 0; i < m_listTextLevel.Count; i++)
            m_listTextLevel[i].color = i == index ? m_colorSelected : m_colorNormal;
    }

    /// <summary>
    /// The skills' buttons and levels, and the chosen skill's buy (or upgrade) button.
    /// </summary>
    public void RefreshButtons()
    {
        for (int i = 0; i < m_listButton.Count; i++)
        {
            m_listButton[i].InitSkillInfor(m_role, getSkill(i));
            m_listTextLevel[i].text = GameHelper.getLevel(getSkill(i)).ToString();
        }
        SkillConfig skill = getSkill(m_index);
        if (skill.isGet())
            m_buttonPay.init(skill.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(skill)), () => !GameHelper.isMaxLevel(skill), m_stringUpgrade, m_stringMax);
        else
            m_buttonPay.init(skill.getPayConfigIDUnlock(), () => true, m_stringUnlock);
    }

    /// <summary>
    /// The chosen skill played by the role (its weapon and wing as the player has them) in the
    /// preview scene.
    /// </summary>
    public void PlaySmallVideo()
    {
        UIInterface inf = LTUIInterface.instance.mInf;
        if (inf == null)
            return;
        bool isWing = WingManger.instance.getWingAttrsByItemID(m_role.wingID).isGet();
        inf.PreviewScenes_initRoleSkill(m_role.showIndex - 1, m_role.getCurWeaponItemID() - m_role.weaponID + 1, isWing, getSkill(m_index).skillID, false);
        inf.PreviewScenes_Show(true);
    }

    /// <summary>
    /// Buys the chosen skill, or upgrades it once owned.
    /// </summary>
    public void OnClickPay()
    {
        SkillConfig skill = getSkill(m_index);
        if (skill.isGet() && GameHelper.isMaxLevel(skill))
            return;
        GameHelper.dealPay(skill, skill.isGet() ? DealReason.Upgrade : DealReason.Unlock, m_payPos, isOK =>
        {
            if (isOK)
                RefreshButtons();
        });
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        LTUIInterface.instance.PreviewScenes_Show(false);
        if (m_callback != null)
            m_callback();
    }
}
