/*
 * Weapon detail panel. InitMsg fills in the name, the level text and the attack and fighting
 * values, with bars scaled against the weapon's maxima. It also toggles the upgrade and evolution
 * sections and sets up both pay buttons for the given EquipmentConfig. That config is kept in
 * m_equipment, which every click handler reads, so InitMsg must run before any click. Purchases go
 * through GameHelper.dealPay with a DealReason chosen by level: a plain upgrade, an evolution at
 * evolutionStep1Lv, or a super evolution at evolutionStep2Lv.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器信息
/// </summary>
public class WeaponMsg : MonoBehaviour
{
    /// <summary>
    /// 武器信息
    /// </summary>
    private EquipmentConfig m_equipment;

    /// <summary>
    /// 名字
    /// </summary>
    public Text m_weaponName;
    /// <summary>
    /// 等级
    /// </summary>
    public Text m_lv;

    /// <summary>
    /// 战斗力
    /// </summary>
    public Text m_fight;
    /// <summary>
    /// 攻击力
    /// </summary>
    public Text m_attack;

    /// <summary>
    /// 当前攻击
    /// </summary>
    public Slider m_curAttackValue;
    /// <summary>
    /// 升级攻击
    /// </summary>
    public Slider m_nextAttackValue;
    /// <summary>
    /// 当前战斗力
    /// </summary>
    public Slider m_curFightValue;
    /// <summary>
    /// 升级战斗力
    /// </summary>
    public Slider m_nextFightValue;

    /// <summary>
    /// 升级界面
    /// </summary>
    public GameObject m_objectupgrade;

    /// <summary>
    /// 进阶界面
    /// </summary>
    public GameObject m_objectEvolution;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public ButtonPayConfig m_buttonlUpgrade;

    /// <summary>
    /// 进阶按钮
    /// </summary>
    public ButtonPayConfig m_buttonEvolution;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public string m_strUpgrade;
    /// <summary>
    /// 升级按钮
    /// </summary>
    public string m_strUpgradeMax;
    /// <summary>
    /// 进阶按钮
    /// </summary>
    public string m_strEvolution;
    /// <summary>
    /// 特级进阶按钮
    /// </summary>
    public string m_strSupEvolution;

    //已携带标记
    public Image m_alreadyCarry;

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="config"></param>
    public void InitMsg(EquipmentConfig config, int showIndex)
    {
        RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
        // The carry marker shows only when the role at showIndex has this weapon's item equipped.
        m_alreadyCarry.enabled = roleAttr.getCurWeaponItemID() == config.itemID;

        m_equipment = config;
        m_weaponName.text = config.Iitem.name;
        int evolutionPayConfigID;
        // When equipmentID is divisible by 3, the full level range is shown and the
        // super-evolution price is used; otherwise the range is shown one lower and the evolution
        // price is used.
        if (config.equipmentID % 3 == 0)
        {
            m_lv.text = GameHelper.getLevel(config) + "/" + config.getMaxLevel();
            evolutionPayConfigID = m_equipment.getPayConfigIDSuperEvolution();
        }
        else
        {
            // Example with a max level of 6: level 4 reads 4/5, and at the max level of 6 it reads
            // 5/5.
            m_lv.text = ((GameHelper.isMaxLevel(config)) ? GameHelper.getLevel(config) - 1 : GameHelper.getLevel(config)) + "/" + (config.getMaxLevel() - 1);
            evolutionPayConfigID = m_equipment.getPayConfigIDEvolution();
        }

        //升级攻击
        int attack = config.getAttackDataByLevel(GameHelper.getLevel(config));
        // The next-level values drive the preview bars next to the current ones.
        int attackNext = config.getAttackDataByLevel(GameHelper.getLevel(config) + 1);
        //武器的最大攻击
        int attackMax = config.attackMax;

        //战斗力
        int fight = config.getFightingValueDataByLevel(GameHelper.getLevel(config));
        int fightNext = config.getFightingValueDataByLevel(GameHelper.getLevel(config) + 1);
        //武器的最大战斗力
        int fightMax = config.fightMax;

        //显示
        m_attack.text = attack.ToString();
        m_fight.text = fight.ToString();

        // Each bar is a fraction of the weapon's maximum. Example: attack 40 with attackMax 200
        // gives 0.2. The float cast keeps integer division from rounding it to 0.
        m_curAttackValue.value = (float)attack / attackMax;
        m_nextAttackValue.value = (float)attackNext / attackMax;
        m_curFightValue.value = (float)fight / fightMax;
        m_nextFightValue.value = (float)fightNext / fightMax;

        //若已获得武器，则显示此
        m_objectupgrade.SetActive(m_equipment.isGet());
        //若有显示进阶
        m_objectEvolution.SetActive(!GameHelper.isMaxLevel(m_equipment));


        //设置升级按钮的文字
        string btnStr = GameHelper.getLevel(m_equipment) == m_equipment.evolutionStep1Lv ||
            GameHelper.getLevel(m_equipment) == m_equipment.evolutionStep2Lv ? m_strEvolution : m_strUpgrade;
        // The upgrade price comes from the current level; the button is enabled only for an owned
        // weapon below max level, and at either breakthrough level it is labelled as an evolution.
        m_buttonlUpgrade.init(m_equipment.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_equipment)), () =>
        {
            return m_equipment.isGet() && !GameHelper.isMaxLevel(m_equipment);
        }, btnStr, "", TypeButtonPay.Upgrade, GameHelper.getLevel(m_equipment));

        // The evolution button is optional; without it, InitMsg stops here.
        if (m_buttonEvolution == null) return;

        // This button is enabled only while the weapon is not yet owned, and it always carries the
        // super-evolution label.
        m_buttonEvolution.init(evolutionPayConfigID, () =>
        {
            return !m_equipment.isGet();
        }, m_strSupEvolution, "", TypeButtonPay.Evolution, GameHelper.getLevel(m_equipment));
    }

    public void OnClickUpgrade()
    {
        //若未满级
        if (m_equipment.getMaxLevel() > m_equipment.Iitem.Level)
        {
            //若是突破点
            if (GameHelper.getLevel(m_equipment) == m_equipment.evolutionStep1Lv)
            {
                // At the first breakthrough level the upgrade is sold as an evolution, priced by
                // this level's pay config, with the cap raised to getEvolutionMaxLevel.
                GameHelper.dealPay(m_equipment, DealReason.Evolution, PayPosCustom.WeaponPanel, m_equipment.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_equipment)), m_equipment.getEvolutionMaxLevel());
            }
            else if (GameHelper.getLevel(m_equipment) == m_equipment.evolutionStep2Lv)
            {
                // At the second breakthrough level it is sold as a super evolution, with the cap
                // raised to getSuperEvolutionMaxLevel.
                GameHelper.dealPay(m_equipment, DealReason.SuperEvolution, PayPosCustom.WeaponPanel, m_equipment.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_equipment)), m_equipment.getSuperEvolutionMaxLevel());
            }
            else
            {
                //升级
                GameHelper.dealPay(m_equipment, DealReason.UpgradeWeapon, PayPosCustom.WeaponPanel);
            }
            UnityEngine.Debug.LogError(GameHelper.getLevel(m_equipment));
        }
        else
        {
            // At max level the click only shows a tip and no payment starts.
            UIManager.instance.showAlertTip("武器已满级!");
        }
    }

    /// <summary>
    /// Records the selected role index for tracking, then pays for an evolution with its own pay
    /// config and level cap.
    /// </summary>
    public void OnClickEvolution()
    {
        //热云升级埋点
        MissionOrderCensor.instance.RecordForCharge1 = string.Format("{0}_{1}", 1, ChallengeManager.SelectRoleIndex);
        //进阶
        GameHelper.dealPay(m_equipment, DealReason.Evolution, PayPosCustom.WeaponPanel, m_equipment.getPayConfigIDEvolution(), m_equipment.getEvolutionMaxLevel());
        UnityEngine.Debug.LogError(GameHelper.getLevel(m_equipment));
    }

    /// <summary>
    /// Unlike OnClickEvolution, this calls dealPay with no explicit pay config or level cap.
    /// </summary>
    public void OnClickSuperEvolution()
    {
        //超进阶
        //热云升级埋点
        MissionOrderCensor.instance.RecordForCharge2 = string.Format("{0}_{1}", 1, ChallengeManager.SelectRoleIndex);
        GameHelper.dealPay(m_equipment, DealReason.SuperEvolution, PayPosCustom.WeaponPanel);
        UnityEngine.Debug.LogError(GameHelper.getLevel(m_equipment));
    }

    /// <summary>
    /// These two handlers act only when PackageConfigUI.s_isBigButton is set; otherwise the click
    /// does nothing.
    /// </summary>
    public void OnClickBigBuyCheckEvolution()
    {
        if (PackageConfigUI.s_isBigButton)
        {
            GameHelper.dealPay(m_equipment, DealReason.Evolution, PayPosCustom.WeaponPanel, m_equipment.getPayConfigIDEvolution(), m_equipment.getEvolutionMaxLevel());
        }
    }

    public void OnClickBigBuyCheckSuperEvolution()
    {
        if (PackageConfigUI.s_isBigButton)
        {
            GameHelper.dealPay(m_equipment, DealReason.SuperEvolution, PayPosCustom.WeaponPanel);
        }
    }
}
