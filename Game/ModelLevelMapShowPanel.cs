/*
 * Runs a level-detail panel that grows in with a scale-and-move tween and picks a random showcase
 * category: weapon, wing or role, plus golden role when golden skins are on. It then shows the
 * model, level and pay buttons for the entry at m_showIndex. Show opens the pooled panel, and init
 * sets the category, level message, packages and title. PlayAction then refreshes the content
 * halfway through the tween. The m_payAttr property resolves and caches the pay data for the
 * current category and index, and every refresh and click handler reads through it. Starting a
 * level runs checkRoleAvailable, then callback_startGame, then setGameDataToGame, which ends by
 * invoking the callback given to Show.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VIPSystem;

public class ModelLevelMapShowPanel : IptvPanel
{
    public const string Name = "ModelLevelShowPanel";
    /// <summary>
    /// Assigned in Awake. Show calls init through it right after ShowPanelPoor, so it must already
    /// be set by then.
    /// </summary>
    public static ModelLevelMapShowPanel _instance;


    [Tooltip("显示关卡")]
    public Text m_tileLevel;
    public string m_stringLevelFormat;

    [Tooltip("右侧模型")]
    public UIModelHelper m_model;
    [Tooltip("宠物模型")]
    public UIModelHelper m_modelPet;
    [Tooltip("模型等级")]
    public Text m_modelLevel;
    [Tooltip("模型名称")]
    public Text m_modelName;
    [Tooltip("未解锁物品")]
    public GameObject m_unlockObj;
    [Tooltip("升级物品")]
    public GameObject m_upgradeObj;

    [Tooltip("未解锁物品按钮数据")]
    public ButtonPayConfig m_buttonUnlock;
    [Tooltip("升级物品按钮数据")]
    public ButtonPayConfig m_buttonUpgrade;

    [Tooltip("皮肤未解锁拥有")]
    public GameObject m_unlockSkinObj;
    [Tooltip("皮肤解锁按钮")]
    public ButtonPayConfig m_buttonSkinUnlock;

    [Tooltip("已满级显示语句")]
    public string m_strMax;
    [Tooltip("升级字符串")]
    public string m_strUpGrade;
    [Tooltip("快速升级字符串")]
    public string m_strQuickUpGrade;
    [Tooltip("解锁字符串")]
    public string m_strUnlock;
    [Tooltip("进化字符串")]
    public string m_strEvolution;
    [Tooltip("超级进化字符串")]
    public string m_strSupEvolution;


    [Tooltip("整体的按钮数据")]
    public List<MapButton> m_mapBuuton;
    [Tooltip("展示点")]
    public PayPosCustom m_ShowCustom;
    PayPosCustom m_oldShowCustom;
    public ModelLevelShowMessage message;

    //显示礼包
    public List<GameObject> m_packageObj;
    /// <summary>
    /// True when the "showPackage" parameter is 0 or absent, because 0 is the default passed in.
    /// </summary>
    public bool s_isShowPackage
    {
        get { return GameHelper.GetIntParam("showPackage", 0) == 0; }
    }
    ModelLevelMessage levelInfo = null;

    [Tooltip("显示")]
    int m_showIndex = 1;
    /// <summary>
    /// Level number passed to Show. RefreshTitle and isEnableClick read it.
    /// </summary>
    int level = 0;

    //动画效果的物体
    public GameObject m_title;
    public Text m_textLab;
    /// <summary>
    /// Callback passed to Show. It runs near the end of setGameDataToGame, after the level data has
    /// been written.
    /// </summary>
    private CallBack_Void s_CallBack = null;

    //缩放物体，城堡地图使用
    public GameObject m_Panel;
    /// <summary>
    /// Tween length for PlayAction. The content refresh fires at half this time.
    /// </summary>
    public float m_durition;


    /// <summary>
    /// Reads m_payAttr on every access, so it follows any reload that property performs.
    /// </summary>
    Item m_payItem
    {
        get
        {
            return m_payAttr.Iitem;
        }
    }
    /// <summary>
    /// Remembers which weapon item ID _payAttr was built from, so equipping a different weapon
    /// forces a reload.
    /// </summary>
    int m_modelID = 1;
    IPayData _payAttr;

    /// <summary>
    /// Returns _payAttr and rebuilds it from the manager for m_ShowCustom when a reload condition
    /// is met. Weapon, wing, role and golden role also reload whenever m_ShowCustom differs from
    /// m_oldShowCustom. Pet and the default case reload when the cached object's showIndex no
    /// longer matches m_showIndex.
    /// </summary>
    IPayData m_payAttr
    {
        get
        {
            switch (m_ShowCustom)
            {
                case PayPosCustom.TYPE_GetWeaponUI:
                    {
                        // The weapon shown is the one equipped by the role at m_showIndex, not an
                        // index into the equipment list.
                        int modelID = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex).getCurWeaponItemID();
                        if (_payAttr == null || m_modelID != modelID || m_ShowCustom != m_oldShowCustom)
                        {
                            m_modelID = modelID;
                            _payAttr = EquipmentManage.instance.getEquipmentByItemID(modelID);
                        }
                    }
                    break;
                case PayPosCustom.TYPE_GetWingUI:
                    {
                        if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                        {
                            _payAttr = WingManger.instance.getWingAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
                case PayPosCustom.TYPE_GetPetUI:
                    {
                        if (_payAttr == null || (_payAttr as PetAnimalConfigs).showIndex != m_showIndex)
                        {
                            _payAttr = PetManger.instance.getPetAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
                case PayPosCustom.TYPE_GetRoleUI:
                    {
                        if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                        {
                            _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
                case PayPosCustom.TYPE_GetGoldenRoleUI:
                    {
                        if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                        {
                            _payAttr = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
                default:
                    {
                        if (_payAttr == null || (_payAttr as RoleAttr).showIndex != m_showIndex)
                        {
                            _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
                        }
                    }
                    break;
            }
            return _payAttr;
        }
    }


    private void Awake()
    {
        _instance = this;
    }

    public static ModelLevelMapShowPanel instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// v is the local position m_Panel starts from before it tweens to the centre.
    /// </summary>
    public static void Show(Vector3 v, int level, CallBack_Void callBack = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, Name, 0);
        instance.init(v, level, callBack);
    }

    void init(Vector3 v, int level, CallBack_Void callBack = null)
    {
        //随机展示物
        var arr = new List<PayPosCustom> {PayPosCustom.TYPE_GetWeaponUI, PayPosCustom.TYPE_GetWingUI, PayPosCustom.TYPE_GetRoleUI};
        // With golden skins enabled the pool holds four categories, so each has a 1 in 4 chance.
        // Otherwise each of the three has 1 in 3.
        if(GoldenSkinManger.s_isShowGoldSkin)
        {
            arr.Add(PayPosCustom.TYPE_GetGoldenRoleUI);
        }
        // The int overload of Random.Range excludes its upper bound, so the result is a valid
        // index from 0 to Count-1.
        m_ShowCustom = arr[UnityEngine.Random.Range(0, arr.Count)];
        
        this.s_CallBack = callBack;
        this.level = level;
        message = ModelLevelManager.instance.getLevelShowMessage();
        // message.id later becomes CURRENT_LEVEL_ID in setGameDataToGame.
        levelInfo = ModelLevelManager.instance.getModelLevelMessage(message.id);

        // Stars stay hidden while the panel is open. OnClose turns them back on.
        LevelMapUI.instance.setStarVisible(false);

        SetPackageShow();
        RefreshTitle(level);

        PlayAction(v);
    }

    void PlayAction(Vector3 v)
    {

        // The panel grows from its current scale to one while moving to the centre. OnDisablef
        // leaves the scale at zero, so the next open grows from nothing.
        m_Panel.transform.localPosition = v;
        Sequence mySq = DOTween.Sequence();
        Tweener myT1 = m_Panel.transform.DOScale(Vector3.one, m_durition);
        Tweener myT2 = m_Panel.transform.DOLocalMove(Vector3.zero, m_durition);

        mySq.Append(myT1);
        mySq.Join(myT2);
        // Refresh(true, true) runs RefreshInfor to pick m_showIndex for the chosen category, then
        // loads the model. For example, with m_durition at 0.4 it fires at 0.2 s.
        mySq.InsertCallback(m_durition / 2.0f, () =>
        {
            Refresh(true, true);
        });
        mySq.OnComplete(() =>
        {

        });
    }

    /// <summary>
    /// The last entry of m_packageObj is the swap package, and the others are alternatives. Outside
    /// operator mode one alternative is shown at random and the swap package is hidden. In operator
    /// mode only the swap package is shown. The list needs at least one entry.
    /// </summary>
    void SetPackageShow()
    {
        if (!GameHelper.isOperator)
        {
            // The exclusive upper bound keeps the last (swap) entry out of the pick. With 4
            // objects the index is 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, m_packageObj.Count - 1);

            for (int i = 0; i < m_packageObj.Count - 1; i++)
            {
                m_packageObj[i].SetActive(i == index);
                if (i == index)
                    SetShowAnimation(m_packageObj[i]);
            }

            //换礼包
            m_packageObj[m_packageObj.Count - 1].SetActive(false);
        }
        else
        {
            for (int i = 0; i < m_packageObj.Count - 1; i++)
            {
                m_packageObj[i].SetActive(false);
            }

            //换礼包
            m_packageObj[m_packageObj.Count - 1].SetActive(true);

            SetShowAnimation(m_packageObj[m_packageObj.Count - 1]);
        }
    }

    void SetShowAnimation(GameObject obj)
    {
        // Passing true also collects tweens on inactive children, so every animation restarts from
        // the beginning.
        var arr = obj.GetComponentsInChildren<DOTweenAnimation>(true);
        foreach (DOTweenAnimation pos in arr)
        {
            pos.DORestart();
        }
    }

    /// <summary>
    /// Pass true for isPlayAnimation only when m_showIndex should be re-picked from the category.
    /// The arrow and event paths pass false to keep the index they set. Button states are computed
    /// after the model so they read the same m_payAttr.
    /// </summary>
    void Refresh(bool isPlayAnimation, bool isModel = true)
    {
        if (isPlayAnimation)
            RefreshInfor();

        if (isModel)
            RepeatRefreshModel();

        SetProperInfor();
        RefreshBtns();
        DataController.instance.HidePushButtons(m_unlockObj, m_unlockSkinObj, m_upgradeObj);
    }

    public void RefreshBtns()
    {
        foreach (MapButton mapButton in m_mapBuuton)
        {
            // Each MapButton is re-initialised with the current index. The CustomPassUI close
            // callbacks also call this.
            mapButton.Init(m_showIndex);
        }
    }

    public void OnClickWeapon()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_武器按钮);

        // Builds weapon pay data fresh from the role's equipped weapon rather than using
        // m_payAttr, which may belong to another category.
        int modelID = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex).getCurWeaponItemID();
        IPayData payAttr = EquipmentManage.instance.getEquipmentByItemID(modelID);
        CustomPassUI.Show(PayPosCustom.TYPE_GetWeaponUI, payAttr, PayPosCustom.TYPE_GetNull, () =>
        {
            RefreshBtns();
        }, transform);
    }
    public void OnClickWarWing()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_战翅按钮);
        IPayData payAttr = WingManger.instance.getWingAttrsByItemIDByIndex(m_showIndex);
        CustomPassUI.Show(PayPosCustom.TYPE_GetWingUI, payAttr, PayPosCustom.TYPE_GetNull, () =>
        {
            RefreshBtns();
        }, transform);
    }

    public void OnClickPet()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_精灵按钮);

        IPayData payAttr;

        // Uses the current pet if one is set. Otherwise a random pet index from 1 to 5, because
        // Range(1, 6) excludes 6.
        if (!GameHelper.isEmptyCurrent(PetManger.instance))
        {
            payAttr = GameHelper.getDataCurrent(PetManger.instance);
        }
        else
        {
            int petIndex = UnityEngine.Random.Range(1, 6);
            payAttr = PetManger.instance.getPetAttrsByItemIDByIndex(petIndex);
        }

        CustomPassUI.Show(PayPosCustom.TYPE_GetPetUI, payAttr, PayPosCustom.TYPE_GetNull, () =>
        {
            RefreshBtns();
            // The pet model also reloads on close, since the current pet may have changed.
            RepeatRefreshModel();

        }, transform);
    }

    public void OnClickSkill()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_技能按钮);

        RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex);
        SkillUI.Show(roleAttr.itemID, null, -1, PayPosCustom.TYPE_GetNull);
    }

    /// <summary>
    /// Only logs the click.
    /// </summary>
    public void OnClickPackage()
    {
        DebugLog.SendButtonLog(PageID.关卡详情界面, ButtonID.关卡详情界面_右侧礼包入口);
    }

    /// <summary>
    /// Every category except pet takes the showIndex of the current role. Pet takes a random index
    /// from 1 to 5. Other values leave m_showIndex unchanged.
    /// </summary>
    void RefreshInfor()
    {
        switch (m_ShowCustom)
        {
            case PayPosCustom.TYPE_GetRoleUI:
                m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
                break;
            case PayPosCustom.TYPE_GetPetUI:
                m_showIndex = UnityEngine.Random.Range(1, 6);
                break;
            case PayPosCustom.TYPE_GetWeaponUI:
                m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
                break;
            case PayPosCustom.TYPE_GetWingUI:
                m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
                break;
            case PayPosCustom.TYPE_GetGoldenRoleUI:
                m_showIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
                break;
            default:
                break;
        }
    }
    void RepeatRefreshModel()
    {
        // For equipment the main model is the item named by the role's weaponModelID, initialised
        // with the third argument true. Any other tag shows the pay item itself.
        if (m_payAttr.Iitem.tag == "equipment")
        {
            int curItemID = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_showIndex).weaponModelID;
            Item curItem = ItemManager.instance.GetItem(curItemID);
            m_model.init(curItem, false, true);
        }
        else
        {
            m_model.init(m_payItem, false, false);
        }
        m_model.RefreshAnimation(true);


        // When the shown item is itself a pet, the pet slot is not refreshed.
        if (m_payAttr.Iitem.tag == "pet")
            return;

        Item curPetItem = null;
        if (!GameHelper.isEmptyCurrent(PetManger.instance))
        {
            IPayData payAttr = GameHelper.getDataCurrent(PetManger.instance);
            curPetItem = payAttr.Iitem;
        }
        // curPetItem stays null when no pet is current, and it is passed on as is.
        m_modelPet.init(curPetItem, false, false);
        m_modelPet.RefreshAnimation(true);
    }
    void SetProperInfor()
    {
        // Equipment shows the next equipment's name. The level shown depends on equipmentID % 3:
        // for ID 6 it is equip's own level. For ID 7 it is the next equipment's level, minus one
        // if that one is at max level.
        if (m_payItem.tag == "equipment")
        {
            EquipmentConfig equip = m_payAttr as EquipmentConfig;
            EquipmentConfig equipNext = EquipmentManage.instance.getNextEquipment(equip);
            m_modelName.text = equipNext.Iitem.name;
            if (equip.equipmentID % 3 == 0)
            {
                m_modelLevel.text = "等级:" + GameHelper.getLevel(equip).ToString();
            }
            else
            {
                int level = GameHelper.isMaxLevel(equipNext) ? GameHelper.getLevel(equipNext) - 1 : GameHelper.getLevel(equipNext);
                m_modelLevel.text = "等级:" + level;
            }
        }
        else
        {
            m_modelName.text = m_payItem.name;
            m_modelLevel.text = "等级:" + GameHelper.getLevel(m_payAttr).ToString();
        }
        if (m_payItem.tag == "role")
        {
            // Assumes m_payAttr is a RoleAttr whenever the item tag is "role".
            var skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex((m_payAttr as RoleAttr).showIndex);
            // The skin unlock group appears only when all three hold: the role is at max level,
            // the skin is not owned, and golden skins are enabled.
            m_unlockSkinObj.SetActive(GameHelper.isMaxLevel(m_payAttr as RoleAttr) && !skin.isGet() && GoldenSkinManger.s_isShowGoldSkin);
            m_buttonSkinUnlock.init(skin.getPayConfigIDUnlock(), () => !skin.isGet(), "超级进化", null, TypeButtonPay.BUTTON_TYPE_COIN, 0);
        }
        else
        {
            m_unlockSkinObj.SetActive(false);
        }
        // Unlock and upgrade groups are mutually exclusive, chosen by isGet.
        m_unlockObj.SetActive(!m_payAttr.isGet());
        m_upgradeObj.SetActive(m_payAttr.isGet());
        // The inspector value of m_strUnlock is replaced on every refresh. The label depends on
        // the tag: wing, skin, or anything else.
        m_strUnlock = m_payItem.tag == "wing" ? "觉醒" : "购买";
        if (m_payItem.tag == "skin")
            m_strUnlock = "超级进化";

        // The lambda reads the m_payAttr property when it is evaluated, so it always checks the
        // current pay data, not the data present at init.
        m_buttonUnlock.init(m_payAttr.getPayConfigIDUnlock(), () => !m_payAttr.isGet(), m_strUnlock, null, TypeButtonPay.BUTTON_TYPE_COIN, 0);

        string[] strs = SwitchArgs();

        // SwitchArgs stores the pay config ID as a string, which is parsed back here.
        int index = int.Parse(strs[0]);
        string str = strs[1];
        // The max-level text is null for a role when golden skins are on, and m_strMax otherwise.
        // The last argument is the levels left: max 10 at level 7 gives 3.
        m_buttonUpgrade.init(index, () => !GameHelper.isMaxLevel(m_payAttr), str,
                             m_payItem.tag == "role" ? GoldenSkinManger.s_isShowGoldSkin ? null : m_strMax : m_strMax,
                             TypeButtonPay.BUTTON_TYPE_DIAMOND, m_payAttr.getMaxLevel() - GameHelper.getLevel(m_payAttr));
    }

    /// <summary>
    /// Picks the upgrade tier by current level. With evolution max 5 and super evolution max 10,
    /// levels up to 4 give evolution, 5 to 9 give super evolution, and 10 or more give quick
    /// upgrade. m_payAttr must implement ICommonPay.
    /// </summary>
    string[] SwitchArgs()
    {
        ICommonPay payAttr = m_payAttr as ICommonPay;
        string[] strs = new string[2];

        if (GameHelper.getLevel(m_payAttr) <= payAttr.getEvolutionMaxLevel() - 1)
        {
            strs[0] = payAttr.getPayConfigIDEvolution().ToString();
            strs[1] = m_strEvolution;
        }
        else if (GameHelper.getLevel(m_payAttr) <= payAttr.getSuperEvolutionMaxLevel() - 1 &&
                GameHelper.getLevel(m_payAttr) > payAttr.getEvolutionMaxLevel() - 1)
        {
            strs[0] = payAttr.getPayConfigIDSuperEvolution().ToString();
            strs[1] = m_strSupEvolution;
        }
        else
        {
            strs[0] = m_payAttr.getPayConfigIDQuickUpgrade().ToString();
            strs[1] = m_strQuickUpGrade;
        }

        return strs;
    }

    public void OnClickPreviousModel()
    {
        int count = RoleManager.instance.getRoleCount();
        // Steps back through 1-based indices with wraparound, using the role count for every
        // category. With count 5, index 1 becomes ((1-2+5)%5)+1 = 5, and index 3 becomes 2.
        m_showIndex = ((m_showIndex - 2 + count) % count) + 1;
        MusicManager.instance.PlayChangePage();
        Refresh(false, true);
    }

    public void OnClickNextModel()
    {
        int count = RoleManager.instance.getRoleCount();
        // Steps forward with wraparound. With count 5, index 5 becomes (5%5)+1 = 1.
        m_showIndex = (m_showIndex % count) + 1;
        MusicManager.instance.PlayChangePage();
        Refresh(false, true);
    }


    public void OnClickSkinUnlock()
    {
        // Assumes the shown pay data is a RoleAttr, as the skin group is only shown for roles.
        var skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex((m_payAttr as RoleAttr).showIndex);
        if (!skin.isGet())
        {
            GameHelper.dealPay(skin, DealReason.BUY, PayPosCustom.TYPE_GetNull, null);
        }
    }


    public void OnClickUnlock()
    {
        if (!m_payAttr.isGet())
        {
            //do unlock
            GameHelper.dealPay(m_payAttr, DealReason.BUY, PayPosCustom.TYPE_GetNull, null);
        }
    }

    public void OnClickUpgrade()
    {
        // Does nothing unless the item's Count is above zero. The max check then compares
        // getMaxLevel with Item.Level.
        if (m_payItem.Count > 0)
        {
            if (m_payAttr.getMaxLevel() <= m_payItem.Level)
            {
                UIManager.instance.showAlertTip(m_payItem.name + "已满级!");
                return;
            }

            ICommonPay payAttr = m_payAttr as ICommonPay;
            // Uses the same tier boundaries as SwitchArgs, so the action matches the label on the
            // upgrade button. The evolution tiers also pass their tier's max level.
            if (GameHelper.getLevel(m_payAttr) <= payAttr.getEvolutionMaxLevel() - 1)
            {
                // do evolution
                GameHelper.dealPay(m_payAttr, DealReason.EVOLUTION, PayPosCustom.TYPE_GetNull, payAttr.getPayConfigIDEvolution(), payAttr.getEvolutionMaxLevel(), null);

            }
            else if (GameHelper.getLevel(m_payAttr) <= payAttr.getSuperEvolutionMaxLevel() - 1 &&
                     GameHelper.getLevel(m_payAttr) > payAttr.getEvolutionMaxLevel() - 1)
            {
                // do supper evolution
                GameHelper.dealPay(m_payAttr, DealReason.SUPER_EVOLUTION, PayPosCustom.TYPE_GetNull, payAttr.getPayConfigIDSuperEvolution(), payAttr.getSuperEvolutionMaxLevel(), null);
            }
            else
            {
                // do UPGRADE
                GameHelper.dealPay(m_payAttr, DealReason.UPGRADE, PayPosCustom.TYPE_GetNull, null);
            }
        }
    }

    #region 监听
    /// <summary>
    /// Ignored while the panel is disabled. When the showcase is equipment, or any skin item is
    /// upgraded, the model reloads. Otherwise a refresh happens only for the shown item, and the
    /// model is kept.
    /// </summary>
    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        if (!GameHelper.isOnEnable(this))
            return;
        ItemUpgradeEvent ite = evt as ItemUpgradeEvent;

        Item item = ItemManager.instance.GetItem(ite.itemId);

        if (m_payItem.tag == "equipment" || item.tag == "skin")
        {
            Refresh(false, true);
            m_model.PlayRoleUpgradeEffect();
            m_model.playUpgradeAnimation();
        }
        else if (ite.itemId == m_payItem.itemId)
        {
            Refresh(false, false);
            m_model.PlayRoleUpgradeEffect();
            m_model.playUpgradeAnimation();
        }
    }
    #endregion

    #region 按钮点击事件绑定

    //人物状态存储
    void SaveRoleUIData()
    {
        // Makes the shown role the current one and saves before the level starts.
        RoleManager.instance.ICurrentID = m_payAttr.Iitem.itemId;
        DataController.instance.SaveGameData(false);
    }

    /// <summary>
    /// Returns false and shows a notice only for a role whose model the model helper lacks.
    /// Non-role items always pass.
    /// </summary>
    bool CheckRoleModel(int mCurRoleID)
    {
        Item mCurItem = ItemManager.instance.GetItem(mCurRoleID);
        RoleAttr curRoleAttr = RoleManager.instance.getRoleAttr(mCurRoleID);
        if (mCurItem.tag == "role" && !GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ROLE).HasModel(curRoleAttr.itemID))
        {
            HowinLog.Error("提示下载人物");
            NoticeUI.Show(mCurItem.name + "还未到场，是否通知" + mCurItem.name + "参加?", OnConfirmDownloadRoleCallBack);
            return false;
        }

        return true;
    }

    void OnConfirmDownloadRoleCallBack(bool result)
    {
        if (result)
        { 
        }
    }

    public void OnClickStartGame()
    {
        HowinLog.Error("ModelLevelMapShowPanel0");
        checkRoleAvailable(callback_OnStartGame);
        HowinLog.Error("ModelLevelMapShowPanel10");
    }

    /// <summary>
    /// Non-role categories run call at once. Index 0 stops after logging. An unowned role opens a
    /// purchase prompt and call is not run on that path. An owned role must pass CheckRoleModel,
    /// and then it is saved before call runs.
    /// </summary>
    public void checkRoleAvailable(CallBack_Void call)
    {
        //选中的是人物
        //判断人物1.未购买2.下载资源
        if (m_ShowCustom != PayPosCustom.TYPE_GetRoleUI)
        {
            call();
            return;
        }

        #region 礼包免费领取
        if (m_showIndex == 0)
        {
            HowinLog.Log("人物大礼包");
            return;
        }
        #endregion

        if (!m_payAttr.isGet())
        {
            //如果未购买
            PayConfigItem pc = PayConfigManager.getPayConfig(m_payAttr.getPayConfigIDUnlock());
            // Real-money prices get their own prompt. Otherwise the coin price is offered first,
            // then the diamond price. When both are zero no prompt appears.
            if (GameHelper.isOnlyMoney(pc))
            {
                UIQuickToBuyView.Show("提 示", "当前角色未购买是否花费" + pc.priceInMoney + "元购买？",
                                      m_payAttr.Iitem.spriteName, "购 买", null, callback_buyRole);
            }
            else
            {
                Item item_caoyin = ItemManager.instance.GetItem(ItemID.CAOYIN);
                Item item_zuanshi = ItemManager.instance.GetItem(ItemID.DIAMOND);
                if (pc.priceInCoin != 0)
                {
                    UIQuickToBuyView.Show("提 示", "您当前角色未购买,是否立即花费" + pc.priceInCoin + item_caoyin.name + "购买?",
                                          m_payAttr.Iitem.spriteName, "好 的", null, callback_buyRole);
                    return;
                }
                else if (pc.priceInDiamond != 0)
                {
                    UIQuickToBuyView.Show("提 示", "您当前角色未购买,是否立即花费" + pc.priceInDiamond + item_zuanshi.name + "购买?",
                                          m_payAttr.Iitem.spriteName, "好 的", null, callback_buyRole);
                    return;
                }
            }
        }
        else
        {
            //如果是已经购买的
            //检查是否下载
            if (!CheckRoleModel(m_payItem.itemId))
            {
                return;
            }
            SaveRoleUIData();
            call();
        }
    }

    void callback_buyRole(bool isOK)
    {
        //在购买成功的情况下 跳出
        if (m_payAttr.isGet())
            return;

        if (isOK)
        {
            // The prompt is hidden only if the payment reports success.
            GameHelper.dealPay(m_payAttr, DealReason.BUY, PayPosCustom.TYPE_GetTestUI, (bool paid) =>
            {
                if (paid)
                    UIQuickToBuyView.Hide();
            });
        }
        else
        {

            // Declining switches the display to a random owned role.
            var rollAvaliable = GameHelper.getListAvailableIsGet(RoleManager.instance);
            m_showIndex = (rollAvaliable[UnityEngine.Random.Range(0, rollAvaliable.Count)] as RoleAttr).showIndex;

            // Passing false keeps the random pick of m_showIndex. isModel true reloads the model
            // for that role.
            Refresh(false, true);
            UIQuickToBuyView.Hide();
        }
    }

    void RefreshTitle(int level)
    {
        // Levels from 500 up hide the title and are always clickable, as isEnableClick shows.
        m_title.SetActive(level < 500);
        m_tileLevel.text = string.Format(m_stringLevelFormat, level);
        m_textLab.text = isEnableClick() ? "开始战斗" : "暂未开启";
    }


    void callback_OnStartGame()
    {
        //不再检索人物了
        callback_startGame();
    }

    bool isEnableClick()
    {
        // A level is open when the Open_Level item's count is at least level - 1. For example,
        // level 12 needs a count of 11.
        return ItemManager.instance.GetItem(ItemID.Open_Level).Count >= level - 1 ||
                                              level >= 500;
    }

    public void callback_startGame()
    {
        if (isEnableClick())
        {
            HowinLog.Error("ModelLevelMapShowPanel1");
            // The map is hidden and the panel closed before data is set. OnClose resets
            // m_showIndex, but message is left intact for setGameDataToGame.
            LevelMapUI.Hide();
            HowinLog.Error("ModelLevelMapShowPanel2");
            OnClose();
            HowinLog.Error("ModelLevelMapShowPanel3");
            setGameDataToGame();
            HowinLog.Error("ModelLevelMapShowPanel4");
        }
        else
        {
            UIManager.instance.showAlertTip("该关卡尚未开启!");
        }
    }

    void setGameDataToGame()
    {
        // MODEL_LEVEL_NUMBER is reset to 1 before the level is entered.
        GameDataManager.setVal(G_DataType.MODEL_LEVEL_NUMBER, 1);
        // The pet shown beside the role (m_modelPet) goes into the run.
        if (!GameHelper.isEmptyCurrent(PetManger.instance))
            PetManger.instance.setDataCurrent(GameHelper.getDataCurrent(PetManger.instance) as PetAnimalConfigs);
        HowinLog.Error("setGameDataToGame0");
        // CURRENT_LEVEL_ID is written only after this call returns, so code run inside it sees the
        // previous value.
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        HowinLog.Error("setGameDataToGame1");
        //设置当前关卡ID
        GameDataManager.setVal(G_DataType.CURRENT_LEVEL_ID, message.id);
        HowinLog.Error("setGameDataToGame2");
        if (s_CallBack != null)
            s_CallBack();
        HowinLog.Error("setGameDataToGame3");

        AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "开始冒险按钮", "");
        HowinLog.Error("setGameDataToGame4");
    }
    #endregion

    public void OnClose()
    {
        // Hides the pooled panel, resets its state, and shows the map stars again.
        GameHelper.HidePanelPoor(UIManager.instance, Name, false);
        OnDisablef();
        LevelMapUI.instance.setStarVisible(true);
    }

    public override void Cancel()
    {
        OnClose();
    }

    void OnDisablef()
    {
        // Index 0 makes checkRoleAvailable stop early until RefreshInfor picks a new index.
        // TYPE_None makes m_payAttr reload on the next access for any other category.
        m_showIndex = 0;
        m_oldShowCustom = PayPosCustom.TYPE_None;
        m_Panel.transform.localScale = Vector3.zero;
    }

    public void OnDestroy()
    {

    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Registered only while enabled and removed in OnDisable, so upgrade events reach the
        // panel only while it is shown.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    //游戏中有物品解锁或者升级或者替换物品 包括升级
    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }
}
