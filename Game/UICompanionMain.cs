/*
 * Drives the companion panel. It browses companions by a 1-based index that wraps at both ends and
 * shows the selected one's card, model, skill, properties and pay buttons. It also manages the
 * carried slots held in CompanionManager, where -1 marks an empty slot. Show opens the panel and
 * calls init, which picks a starting companion; every action then goes through Refresh, which
 * rebuilds the views from m_config. m_IlastFighting holds the fighting value from the last
 * refresh, so showUpDownAnimator must run before Refresh to display a change, and item events
 * trigger partial refreshes while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UICompanionMain : MonoBehaviour
{
    public const string c_name = "UICompanionMain";
    /// <summary>
    /// Set by Awake; Show reads it right after opening the panel, so the panel object must already
    /// have awoken.
    /// </summary>
    public static UICompanionMain instance;

    public List<GameObject> m_listObjectUnlock;
    public List<GameObject> m_listObjectUpgrade;
    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlock;
    public string m_stringUnlockMax;
    public ButtonPayConfig m_buttonUpgrade;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;
    public ButtonPayConfig m_buttonQuickUpgrade;
    public string m_stringQuickUpgrade;
    public string m_stringQuickUpgradeMax;
    public ButtonPayConfig m_buttonCarry;
    public string m_stringCarry;
    public string m_stringCarrryNot;
    public Vector3 m_vec3CarryMax;
    public Vector3 m_vec3CarryMin;
    public UIPositionPoint m_positionPoint;
    public List<UICompanionBottomButton> m_listCompanionButton;
    public UINumber m_number;

    /// <summary>
    /// 1-based position of the shown companion; RefreshNode converts it to 0-based, and
    /// Previous/Next wrap it between 1 and getCount().
    /// </summary>
    private int m_index;
    /// <summary>
    /// Looked up again from CompanionManager on every access, so it always follows m_index.
    /// </summary>
    private CompanionConfig m_config
    {
        get { return CompanionManager.instance.getCompanionByIndex(m_index); }
    }

    /// <summary>
    /// Companion shown before the last Previous/Next step, displayed on m_cardPrevious.
    /// </summary>
    private CompanionConfig _configPrevious;
    private CompanionConfig m_configPrevious
    {
        get
        {
            // On first read it falls back to the current companion, so the previous card matches
            // the main card until the first step.
            if (_configPrevious == null)
            {
                _configPrevious = m_config;
            }
            return _configPrevious;
        }
        // The setter ignores the assigned value and stores the current m_config; OnClickPrevious
        // and OnClickNext call it before changing m_index, so it records the companion being left.
        set { _configPrevious = m_config; }
    }

    public List<Text> m_listTextProperty;
    public List<Text> m_listTextPropertyName;

    private UIModelShow m_model
    {
        get { return UIModelShow.instance; }
    }

    public UICompanionCard m_card;
    public UICompanionCard m_cardPrevious;
    public Text m_textName;
    public Text m_textInfo;
    public List<Animator> m_listAnimator;

    public CompanionUpDown m_up;
    public CompanionUpDown m_down;
    public Animator m_animatorNumber;
    /// <summary>
    /// Fighting value taken by the last initFighting; showUpDownAnimator measures the change
    /// against it.
    /// </summary>
    private int m_IlastFighting;

    public TweenPop m_tweenSkill;
    public TweenPosition m_tweenposition;

    public void Awake()
    {
        instance = this;
        // Routes the two touch callbacks to stepping back and forward through the companions.
        GameHelper.addTouchListener(this, OnClickPrevious, OnClickNext);
    }

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        // OnEnablef runs before init so the number animator is stopped before the first refresh.
        instance.OnEnablef();
        instance.init();
    }


    private void initFighting()
    {
        m_IlastFighting = CompanionManager.instance.getCurrentFighting();
    }

    private void init()
    {
        // Starts on a random companion among those available to unlock; with none available it
        // starts at index 1.
        List<IPayData> list = GameHelper.getListAvailableUnlock(CompanionManager.instance);
        if (list.Count > 0)
        {
            m_index = (list[UnityEngine.Random.Range(0, list.Count)] as CompanionConfig).index;
        }
        else
            m_index = 1;
        // Both fighting-change indicators start hidden until showUpDownAnimator turns one on.
        m_down.gameObject.SetActive(false);
        m_up.gameObject.SetActive(false);
        initFighting();
        Refresh(true);
    }

    public void OnClose()
    {
        OnDisablef();
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIMain.Show(false, true, 0, true);
    }

    /// <summary>
    /// Rebuilds the views in a fixed order. RefreshFighting inside resets m_IlastFighting to the
    /// current value, so callers run showUpDownAnimator first. With isAnimator true the animators
    /// are replayed and RefreshInfo is not run here; isLocked and isModel false let event handlers
    /// leave the lock animation and the model as they are.
    /// </summary>
    private void Refresh(bool isAnimator = false, bool isFighting = true, bool isLocked = true, bool isModel = true)
    {
        RefreshButtonPay();
        RefreshNode();
        RefreshCompanionButton();
        RefreshCarry();
        RefreshCard();
        RefreshSkill();
        RefreshFighting();
        if (isAnimator)
        {
            RefreshAnimator();
        }
        else
        {
            RefreshInfo();
        }
        if(isModel)
            RefreshModel();
        if (isLocked)
        {
            RefreshLock();
        }

        RefreshButtonTween();
        RefreshMax();

    }

    public GameObject m_objectMax;

    private void RefreshMax()
    {
        // Shown only once the companion is at max level.
        m_objectMax.SetActive(GameHelper.isMaxLevel(m_config));
    }

    public Animator m_animatorLock;

    private void RefreshLock()
    {
        // An unowned companion shows the lock with its close trigger; OnItemCountChangeEvent plays
        // open on the same animator.
        if (!m_config.isGet())
        {
            m_animatorLock.gameObject.SetActive(true);
            m_animatorLock.SetTrigger("close");
        }
        else
        {
            m_animatorLock.gameObject.SetActive(false);
        }
    }

    public List<DOTweenAnimation> m_listTweenAnimationButton;
    private void RefreshButtonTween()
    {
        // Collects the empty slots (-1), restarts the tween of one picked at random and rewinds
        // the rest, pairing tween i with slot i. Example: slots [5, -1, -1] give candidates 1 and
        // 2. With no empty slot no tween is touched.
        List<int> list = CompanionManager.instance.ICurrentIDs;
        List<int> counts = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == -1)
            {
                counts.Add(i);
            }
        }
        if (counts.Count > 0)
        {
            int value = counts[UnityEngine.Random.Range(0, counts.Count)] ;
            for (int i = 0; i < m_listTweenAnimationButton.Count; i++)
            {
                if (value == i)
                {
                    m_listTweenAnimationButton[i].DORestart();
                }
                else
                {
                    m_listTweenAnimationButton[i].DORewind();
                }
            }
        }
    }

    private void RefreshModel()
    {
        m_model.init(m_config.Iitem, null, false);
    }

    public Image m_imageSkill;
    public Text m_textSkill;

    public void RefreshSkill()
    {
        SkillV2 skillV2 = SkillConfigManager.getSkill(m_config.skillID);
        GameHelper.SetSpriteCustom(m_imageSkill, skillV2.Iitem.spriteName);
        m_textSkill.text = skillV2.Iitem.name;
    }

    public void RefreshFighting()
    {
        // Resets the baseline so the next showUpDownAnimator compares against the value displayed
        // here.
        initFighting();
        m_number.init(CompanionManager.instance.getCurrentFighting().ToString(), null);
    }

    private void RefreshAnimator()
    {
        foreach (Animator animator in m_listAnimator)
        {
            animator.Play(0);
        }
        m_tweenSkill.init();
        m_tweenposition.init();
    }

    private void RefreshCard()
    {
        // Main card gets the current companion and the secondary card the previous one, told apart
        // by the bool flag.
        m_card.init(m_index, true);
        m_cardPrevious.init(m_configPrevious.index, false);
    }

    public void RefreshInfo()
    {
        // Unlock objects show for an unowned companion, upgrade objects for an owned one;
        // properties are filled only when owned.
        bool isGet = m_config.isGet();
        foreach (GameObject objec in m_listObjectUnlock)
        {
            objec.SetActive(!isGet);
        }
        foreach (GameObject objec in m_listObjectUpgrade)
        {
            objec.SetActive(isGet);
        }

        RefreshItem();
        if (isGet)
        {
            RefreshProperty();
        }
    }

    private void RefreshItem()
    {
        m_textInfo.text = m_config.Iitem.description;
        m_textName.text = m_config.Iitem.name;
    }

    private void RefreshProperty()
    {
        // Rows 0 and 1 take the two properties at the current level; descList[0] gives the name
        // and descList[1] the value.
        m_listTextPropertyName[0].text = AdditionManager.instance.GetAddition(m_config.getPropertyDataByLevel(m_config.Iitem.Level, 0)).descList[0];
        m_listTextProperty[0].text = AdditionManager.instance.GetAddition(m_config.getPropertyDataByLevel(m_config.Iitem.Level, 0)).descList[1];
        m_listTextPropertyName[1].text = AdditionManager.instance.GetAddition(m_config.getPropertyDataByLevel(m_config.Iitem.Level, 1)).descList[0];
        m_listTextProperty[1].text = AdditionManager.instance.GetAddition(m_config.getPropertyDataByLevel(m_config.Iitem.Level, 1)).descList[1];

        // Entries 2 and 3 preview the next level's values and are hidden at max. Example: level 4
        // of max 5 shows the level-5 values; at level 5 they are hidden.
        if (m_config.Iitem.Level < m_config.getMaxLevel())
        {
            m_listTextProperty[2].gameObject.SetActive(true);
            m_listTextProperty[3].gameObject.SetActive(true);
            m_listTextProperty[2].text = AdditionManager.instance.GetAddition(m_config.getPropertyDataByLevel(m_config.Iitem.Level+1, 0)).descList[1];
            m_listTextProperty[3].text = AdditionManager.instance.GetAddition(m_config.getPropertyDataByLevel(m_config.Iitem.Level +1 , 1)).descList[1];
        }
        else
        {
            m_listTextProperty[2].gameObject.SetActive(false);
            m_listTextProperty[3].gameObject.SetActive(false);
        }
    }

    private void RefreshCarry()
    {
        if (m_config.isGet())
        {
            // The carry button's state follows whether this companion sits in a carried slot;
            // m_vec3CarryMax is used at max level and m_vec3CarryMin below it.
            m_buttonCarry.init(null, () => CompanionManager.instance.isCurrentItemID(m_config.itemID), m_stringCarrryNot,
                m_stringCarry);
            if (GameHelper.isMaxLevel(m_config))
            {
                m_buttonCarry.transform.localPosition = m_vec3CarryMax;
            }
            else
            {
                m_buttonCarry.transform.localPosition = m_vec3CarryMin;
            }
            
        }
        else
        {
            // An unowned companion cannot be carried, so the button is hidden.
            m_buttonCarry.gameObject.SetActive(false);
        }
    }

    private void RefreshCompanionButton()
    {
        // Expects the ID list to have at least as many entries as there are slot buttons.
        List<int> list = CompanionManager.instance.getCurrentItemIDs();
        for (int i = 0; i < m_listCompanionButton.Count; i++)
        {
            m_listCompanionButton[i].init(list[i]);
        }
    }

    private void RefreshNode()
    {
        // The position dots take a 0-based index.
        m_positionPoint.init(m_index - 1, getCount());
    }

    private int getCount()
    {
        return CompanionManager.instance.getCount();
    }

    private void RefreshButtonPay()
    {
        if (m_config.isGet())
        {
            // The upgrade button prices the current level and gets the remaining level count, e.g.
            // max 10 at level 7 gives 3. All three buttons switch to their max text once
            // isMaxLevel holds; the unlock button has no pay config here.
            m_buttonUpgrade.init(m_config.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_config)),
                () => { return !GameHelper.isMaxLevel(m_config); }, m_stringUpgrade, m_stringUpgradeMax,
                TypeButtonPay.NUMBER,
                m_config.getMaxLevel() - GameHelper.getLevel(m_config));

            m_buttonQuickUpgrade.init(m_config.getPayConfigIDQuickUpgrade(),
                () => { return !GameHelper.isMaxLevel(m_config); }, m_stringQuickUpgrade, m_stringQuickUpgradeMax);

            m_buttonUnlock.init(null, () => { return !GameHelper.isMaxLevel(m_config); }, null,
                m_stringUnlockMax);
        }
        else
        {
            // Unowned: only the unlock button remains, bound to the unlock pay config and enabled
            // while the companion is not owned.
            m_buttonQuickUpgrade.gameObject.SetActive(false);
            m_buttonUnlock.init(m_config.getPayConfigIDUnlock(), () => { return !m_config.isGet(); }, m_stringUnlock);
            m_buttonUpgrade.gameObject.SetActive(false);
        }
    }

    public void OnClickCompanionButton(int index)
    {
        // An empty slot gets the shown companion if it is owned and not already carried; an
        // unowned companion first goes through a confirm dialog and a payment. A filled slot
        // instead switches the view to its companion.
        List<int> list = CompanionManager.instance.getCurrentItemIDs();
        if (list[index] == -1)
        {
            if (m_config.isGet())
            {
                if (!CompanionManager.instance.isCurrentItemID(m_config.itemID))
                {
                    CompanionManager.instance.setCurrentItemIDByIndex(index, m_config.itemID);
                    Refresh(false);
                }
            }
            else
            {
                UIUniversalView.Show("解锁伙伴", "是否解锁该伙伴", m_config.Iitem.spriteName, "是", "否", (type) =>
                {
                    // Choice 0 is the confirm button; any other choice just closes the dialog.
                    if (type == 0)
                    {
                        if (!m_config.isGet())
                        {
                            GameHelper.dealPay(m_config, DealReason.BUY, PayPosCustom.COMPANION, (isOK) =>
                            {
                                // After a successful payment the companion goes into the tapped
                                // slot unless already carried, and the dialog closes; on failure
                                // the dialog stays open.
                                if (isOK)
                                {
                                    if (!CompanionManager.instance.isCurrentItemID(m_config.itemID))
                                    {
                                        CompanionManager.instance.setCurrentItemIDByIndex(index, m_config.itemID);
                                        Refresh(false);
                                    }
                                    UIUniversalView.Hide();
                                }
                            });
                        }
                    }
                    else
                    {
                        UIUniversalView.Hide();
                    }
                });
            }
        }
        else
        {
            CompanionConfig config = CompanionManager.instance.getCompanionByItemID(list[index]);
            // Tapping the slot of the companion already shown does nothing.
            if (config.index != m_index)
            {
                m_index = config.index;
                Refresh(true);
            }
        }
    }

    public void OnClickUnlock()
    {
        // No refresh is done here; OnItemCountChangeEvent and OnItemUpgradeEvent react to item
        // changes of the shown companion.
        if (!m_config.isGet())
        {
            GameHelper.dealPay(m_config, DealReason.BUY, PayPosCustom.COMPANION);
        }
    }

    public void OnClickUpgrade()
    {
        // Upgrade and quick upgrade both require ownership and a level below max before paying.
        if (m_config.isGet() && m_config.Iitem.Level < m_config.getMaxLevel())
        {
            GameHelper.dealPay(m_config, DealReason.UPGRADE, PayPosCustom.COMPANION);
        }
    }

    public void OnClickQuickUpgrade()
    {
        if (m_config.isGet() && m_config.Iitem.Level < m_config.getMaxLevel())
        {
            GameHelper.dealPay(m_config, DealReason.QUICKUPGRADE, PayPosCustom.COMPANION);
        }
    }

    public void OnClickPrevious()
    {
        m_configPrevious = m_config;
        // Wraps from the first companion to the last, e.g. index 1 with 6 companions becomes 6.
        if (m_index <= 1)
        {
            m_index = getCount();
        }
        else
        {
            m_index--;
        }
        Refresh(true);
    }

    public void OnClickPackage()
    {
        UIPackageCompanion.Show(PayPosCustom.COMPANION, null);
        AldeniaManager.instance.logSender.SendPageLog(false, "伙伴界面", "防卫队按钮", "");
    }

    public void OnClickCarry()
    {
        if (m_config.isGet())
        {
            // Removes this companion from the slot that holds it. If it is in no slot, the first
            // empty slot is filled.
            List<int> list = CompanionManager.instance.ICurrentIDs;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == m_config.itemID)
                {
                    list[i] = -1;
                    CompanionManager.instance.ICurrentIDs = list;
                    // showUpDownAnimator runs before Refresh, which resets the fighting baseline.
                    showUpDownAnimator();
                    Refresh(isFighting: false);
                    return;
                }
                else if (list[i] == -1 && !list.Contains(m_config.itemID))
                {
                    // A slot is filled only once the companion is known to be in no slot, so an
                    // empty slot before the one holding it is passed over and the loop later
                    // clears that slot instead.
                    list[i] = m_config.itemID;
                    CompanionManager.instance.ICurrentIDs = list;
                    showUpDownAnimator();
                    Refresh(isFighting: false);
                    return;
                }
            }
            // Reached only when every slot is filled and none holds this companion: slot 2 is
            // replaced, so the list needs at least three entries.
            list[2] = m_config.itemID;
            CompanionManager.instance.ICurrentIDs = list;
            showUpDownAnimator();
            Refresh(isFighting: false);
        }
    }

    public void OnClickNext()
    {
        m_configPrevious = m_config;
        // Wraps from the last companion back to 1.
        if (m_index >= getCount())
        {
            m_index = 1;
        }
        else
        {
            m_index++;
        }
        Refresh(true);
    }

    private void showUpDownAnimator()
    {
        // A drop from the last refresh shows the down indicator and a rise the up indicator, each
        // given the old value and the difference, e.g. 1200 to 1500 shows up with 300. Equal
        // values change nothing. The number animator is enabled here because OnEnablef disabled
        // it.
        int lastCount = m_IlastFighting;
        int curCount = CompanionManager.instance.getCurrentFighting();
        if (lastCount > curCount)
        {
            m_up.gameObject.SetActive(false);
            m_down.gameObject.SetActive(true);
            m_down.init(lastCount, Mathf.Abs(lastCount - curCount));
            m_animatorNumber.enabled = true;
            m_animatorNumber.Play(0);
        }
        else if (lastCount < curCount)
        {
            m_down.gameObject.SetActive(false);
            m_up.gameObject.SetActive(true);
            m_up.init(lastCount, Mathf.Abs(lastCount - curCount));
            m_animatorNumber.enabled = true;
            m_animatorNumber.Play(0);
        }
    }

    public void RefreshAnimtor(GameObject obj)
    {
        obj.SetActive(false);
    }

    public void OnEnablef()
    {
        // Keeps the number animation from playing until showUpDownAnimator enables it.
        m_animatorNumber.enabled = false;
    }

    public void OnDestroy()
    {
       
    }

    public void OnEnable()
    {
        // Added while enabled and removed in OnDisable, so each handler is registered once per
        // enable.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

    public void OnDisablef()
    {
        
    }
    private void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        if(!GameHelper.isOnEnable(this))
            return;
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        // A count change of the shown companion's item plays the lock's open trigger.
        if ((int)e.itemId == m_config.itemID)
        {
            m_animatorLock.gameObject.SetActive(true);
            m_animatorLock.SetTrigger("open");
        }
    }

    public void RefreshCompanionBattle()
    {
        // Returns if the shown companion is already carried; otherwise it is placed in slot 2 only
        // when that slot is empty.
        List<int> list = CompanionManager.instance.ICurrentIDs;
        foreach (int i in list)
        {
            if (i == m_config.itemID)
                return;
        }


        if (list[2] == -1)
        {
            list[2] = m_config.itemID;
            CompanionManager.instance.ICurrentIDs = list;
            showUpDownAnimator();

            // Lock animation and model are left untouched.
            Refresh(isFighting: false,isLocked: false,isModel: false);
        }
    }

    private void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        if(!GameHelper.isOnEnable(this))
            return;
        ItemUpgradeEvent e = (ItemUpgradeEvent) evt;
        // Only upgrades of the shown companion count; the change indicator is shown before Refresh
        // resets the baseline.
        if (e.itemId == m_config.itemID)
        {
            showUpDownAnimator();
            Refresh(isFighting: false, isLocked: false, isModel: false);
        }

    }
}
