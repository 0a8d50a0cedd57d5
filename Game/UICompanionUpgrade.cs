/*
 * Shows one payable item's upgrade view: current and next-level property values, the
 * companion-only star counts and skill, the model, and the unlock and upgrade buttons. Show stores
 * the item, the close flag, the special flag and a callback, then runs Refresh, which rebuilds
 * every part from m_payData. Upgrade payments go through GameHelper.dealPay with the
 * COMPANION_LEVEL position. An ItemUpgradeEvent for the same item triggers a full refresh while
 * the panel is enabled, and OnClose hides the panel and tells the callback whether the item is
 * owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICompanionUpgrade : MonoBehaviour
{
    private const string c_name = "UICompanionUpgrade";
    public static UICompanionUpgrade instance;

    /// <summary>
    /// Set only by init; every refresh and handler reads it, so Show must run first.
    /// </summary>
    private IPayData _payData;

    private IPayData m_payData
    {
        get { return _payData; }
    }

    public UIModelHelper m_model;

    public UILevelStar m_bloodCurrecent;
    public UILevelStar m_bloodNext;
    public List<Text> m_listPropertyUpgrade;

    public Image m_imageSkill;
    public Text m_textSkill;
    public Image m_imageSkillItem;

    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlock;
    public string m_stringeUnlockSpecial;
    public string m_stringUnlockSpecialUnlock = "立即购买";
    public string m_stringUnlockMax;

    public ButtonPayConfig m_buttonUpgrade;
    public string m_stringUpgrade;
    public ButtonPayConfig m_buttonQuickUpgrade;
    public string m_stringQuickUpgrade;
    public List<GameObject> m_listUpgrade;
    public List<GameObject> m_listUpgradeMax;

    private CallBack_Void_B m_callback;
    public GameObject m_objectSpecail;
    public GameObject m_objectSpecailNot;

    public void Awake()
    {
        instance = this;
    }

    private bool m_autoClose;
    /// <summary>
    /// When set, the unlock button uses the special text and the special objects replace the normal
    /// ones.
    /// </summary>
    private bool m_isSpecial;

    public static void Show(IPayData payData, bool close = false, CallBack_Void_B callback = null,bool isSpecial = false)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name,0);
        instance.init(payData, close,callback,isSpecial);
    }

    private void init(IPayData payData, bool close, CallBack_Void_B callback,bool isSpecial)
    {
        // Fields are set before Refresh because every refresh step reads them.
        _payData = payData;
        m_autoClose = close;
        m_isSpecial = isSpecial;
        m_callback = callback;
        Refresh();
    }

    private void Refresh()
    {
        RefreshSkillName();
        RefreshPropertyStarNumber();
        RefreshButton();
        RefreshPropertyVisible();
        RefreshModel();
        RefreshProperty();
        RefreshSpecail();
    }

    private void RefreshSpecail()
    {
        m_objectSpecail.SetActive(m_isSpecial);
        m_objectSpecailNot.SetActive(!m_isSpecial);
        m_imageSkillItem.gameObject.SetActive(!m_isSpecial);
    }

    private void RefreshModel()
    {
        m_model.init(m_payData.Iitem,false,false);
    }

    private void RefreshPropertyVisible()
    {
        // An owned item shows the upgrade widgets below max and the max widgets at or above it; an
        // unowned item always uses the max layout.
        if (m_payData.isGet())
        {
            foreach (GameObject gameObject in m_listUpgrade)
            {
                gameObject.SetActive(m_payData.Iitem.Level < m_payData.getMaxLevel());
            }
            foreach (GameObject gameObject in m_listUpgradeMax)
            {
                gameObject.SetActive(m_payData.Iitem.Level >= m_payData.getMaxLevel());
            }
        }
        else
        {
            foreach (GameObject gameObject in m_listUpgrade)
            {
                gameObject.SetActive(false);
            }
            foreach (GameObject gameObject in m_listUpgradeMax)
            {
                gameObject.SetActive(true);
            }
        }
    }

    private void RefreshButton()
    {
        if (m_payData.isGet())
        {
            // The upgrade button gets the remaining level count, e.g. max 5 at level 2 gives 3;
            // all three buttons are enabled only below max, and the unlock button has no pay
            // config here.
            m_buttonUpgrade.init(m_payData.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_payData)),
                () => { return m_payData.Iitem.Level < m_payData.getMaxLevel(); }, m_stringUpgrade, null,
                TypeButtonPay.NUMBER,
                m_payData.getMaxLevel() - m_payData.Iitem.Level);

            m_buttonQuickUpgrade.init(m_payData.getPayConfigIDQuickUpgrade(),
                () => { return m_payData.Iitem.Level < m_payData.getMaxLevel(); }, m_stringQuickUpgrade, null);
            
            m_buttonUnlock.init(null, () => { return m_payData.Iitem.Level < m_payData.getMaxLevel(); }, null,
                m_stringUnlockMax);
 
        }
        else
        {
            m_buttonUpgrade.gameObject.SetActive(false);
            m_buttonQuickUpgrade.gameObject.SetActive(false);

            // A special item can be bought only when PackageConfigUI.s_isShowSpecialText is set;
            // otherwise its unlock button gets no pay config and a predicate returning false. A
            // normal item always gets the unlock pay config, with the second text chosen by the
            // same flag.
            if (m_isSpecial)
            {
                if (PackageConfigUI.s_isShowSpecialText)
                {
                    m_buttonUnlock.init(m_payData.getPayConfigIDUnlock(), () => { return true; }, m_stringeUnlockSpecial,
                        m_stringeUnlockSpecial);
                }
                else
                {
                    m_buttonUnlock.init(null, () => { return false; }, m_stringeUnlockSpecial,
                        m_stringeUnlockSpecial);
                }
            }
            else
            {
                m_buttonUnlock.init(m_payData.getPayConfigIDUnlock(), () => { return true; }, m_stringUnlock,
                    PackageConfigUI.s_isShowSpecialText ? m_stringUnlockSpecialUnlock : m_stringeUnlockSpecial);
            }
        }
    }

    private void RefreshSkillName()
    {
        // Only companions have a skill; for other items the skill widgets keep their previous
        // content.
        CompanionConfig config = m_payData as CompanionConfig;
        if (config != null)
        {
            SkillV2 skillV2 = SkillConfigManager.getSkill(config.skillID);
            GameHelper.SetSpriteCustom(m_imageSkill, skillV2.skillName);
            GameHelper.SetSpriteCustom(m_imageSkillItem, skillV2.Iitem.spriteName);
            m_textSkill.text = skillV2.Iitem.description;
        }
    }

    private void RefreshProperty()
    {
        // m_payData must implement IPropertyData, otherwise config is null and the first lookup
        // throws. Entries 0-3 hold name and value of the two properties at the current level,
        // entries 4-7 those at the next level.
        IPropertyData config = m_payData as IPropertyData;
        AdditionItem addition = AdditionManager.instance.GetAddition(config.getPropertyDataByLevel(GameHelper.getLevel(m_payData), 0));
        m_listPropertyUpgrade[0].text = addition.descList[0];
        m_listPropertyUpgrade[1].text = addition.descList[1];
        addition = AdditionManager.instance.GetAddition(config.getPropertyDataByLevel(GameHelper.getLevel(m_payData), 1));
        m_listPropertyUpgrade[2].text = addition.descList[0];
        m_listPropertyUpgrade[3].text = addition.descList[1];
        // The next-level rows are toggled through the parents of entries 4 and 6 and stay hidden
        // at max level.
        if (!GameHelper.isMaxLevel(m_payData))
        {
            m_listPropertyUpgrade[4].transform.parent.gameObject.SetActive(true);
            m_listPropertyUpgrade[6].transform.parent.gameObject.SetActive(true);
            addition = AdditionManager.instance.GetAddition(config.getPropertyDataByLevel(GameHelper.getLevel(m_payData) + 1, 0));
            m_listPropertyUpgrade[4].text = addition.descList[0];
            m_listPropertyUpgrade[5].text = addition.descList[1];
            addition = AdditionManager.instance.GetAddition(config.getPropertyDataByLevel(GameHelper.getLevel(m_payData) + 1, 1));
            m_listPropertyUpgrade[6].text = addition.descList[0];
            m_listPropertyUpgrade[7].text = addition.descList[1];
        }
        else
        {
            m_listPropertyUpgrade[4].transform.parent.gameObject.SetActive(false);
            m_listPropertyUpgrade[6].transform.parent.gameObject.SetActive(false);
        }
    }

    private void RefreshPropertyStarNumber()
    {
        CompanionConfig config = m_payData as CompanionConfig;
        if (config != null)
        {
            // The current star count is always shown; the next-level count only below max, e.g.
            // level 3 of max 3 hides m_bloodNext.
            m_bloodCurrecent.init(config.getStarNumberByLevel(m_payData.Iitem.Level));
            if (m_payData.Iitem.Level < m_payData.getMaxLevel())
            {
                m_bloodNext.gameObject.SetActive(true);
                m_bloodNext.init(config.getStarNumberByLevel(m_payData.Iitem.Level + 1));
            }
            else
            {
                m_bloodNext.gameObject.SetActive(false);
            }
        }
    }

    public void OnClose()
    {
        close();
        if (m_callback != null)
        {
            // The callback receives whether the item is owned at the moment the panel closes.
            m_callback(m_payData.isGet());
        }
    }

    private void close()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name,false);
    }

    public void OnClickUpgrade()
    {
        if (m_payData.isGet())
        {
            if (m_payData.Iitem.Level < m_payData.getMaxLevel())
            {
                GameHelper.dealPay(m_payData, DealReason.UPGRADE, PayPosCustom.COMPANION_LEVEL);
            }
        }
    }

    public void OnClickUnlock()
    {
        if (!m_payData.isGet())
        {
        }
    }

    public void OnClickQuickUpgrade()
    {
        if (m_payData.isGet() && m_payData.Iitem.Level < m_payData.getMaxLevel())
        {
            GameHelper.dealPay(m_payData, DealReason.QUICKUPGRADE, PayPosCustom.COMPANION_LEVEL);
        }
    }

    public void OnEnable()
    {
        // Listens only while enabled, and the handler also checks isOnEnable.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    private void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this))
            return;
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        // Matches by the item's itemId and reruns the full Refresh.
        if (e.itemId == m_payData.Iitem.itemId)
        {
            Refresh();
        }
    }
}
