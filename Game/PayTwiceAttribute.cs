/*
 * Fills a purchase-panel stat card for one item: an icon, a name, a level text and three stat
 * sliders, each showing current, next-level and maximum values. Init stores the item data and its
 * category and then calls LoadModel. LoadModel writes a generic level text and switches on the
 * category to one of four Refresh methods, each of which reads values through GameHelper.getLevel
 * and the config's per-level getters. For equipment, LoadModel first picks which weapon config to
 * show from the role's weapon ID, and RefreshWeaponAttrInfo then rewrites the level text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PayTwiceAttribute : MonoBehaviour
{
    public UIModelHelper m_mode;
    private Dictionary<string, GameObject> m_dicModel = new Dictionary<string, GameObject>();

    public Text m_labelName;

    public Text m_level;

    public Image m_image;

    /// <summary>
    /// Every Refresh method indexes entries 0 to 2, so at least three sliders must be assigned.
    /// </summary>
    public List<SliderProperty> m_sliderProper;
    private GameObject m_model;
    private PayPosCustom m_showCustom;
    private IPayData m_ipaData;
    public Image m_icon;
    /// <summary>
    /// Slider captions: weapons read indices 0 and 1, while pets, wings and golden skins read
    /// indices 0 to 2 (skins reuse m_wingName).
    /// </summary>
    public List<string> m_weaponName;
    public List<string> m_petName;
    public List<string> m_wingName;
    public Text m_weaponTip;
    void Awake()
    {
        m_dicModel.Clear();
    }

    /// <summary>
    /// paydata must also implement IItemData, because the log line casts it directly and an
    /// InvalidCastException would follow. showCustom must match paydata's real type, or the 'as'
    /// cast in LoadModel yields null and the Refresh call fails.
    /// </summary>
    public void Init(IPayData paydata, PayPosCustom showCustom)
    {
        m_showCustom = showCustom;
        m_ipaData = paydata;
        LoadModel();
        HowinLog.Log("itemId==" + ((IItemData) paydata).Iitem.itemId);
    }

    void LoadModel()
    {
        // This text stays for pets, wings and skins. The equipment branch overwrites it inside
        // RefreshWeaponAttrInfo.
        m_level.text = string.Format("{0}/{1}", GameHelper.getLevel(m_ipaData), m_ipaData.getMaxLevel());
        m_weaponTip.gameObject.SetActive(false);
        switch (m_showCustom)
        {
            case PayPosCustom.EquipmentID:
                EquipmentConfig equip = m_ipaData as EquipmentConfig;
                // The tip is shown only when the validate UI is off and the weapon step level is
                // below 3; otherwise it stays hidden from the line above.
                if (!DataController.instance.UseValidateUI())
                    m_weaponTip.gameObject.SetActive(equip.getWeaponStepLv() < 3);
                RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex(equip.index);
                // If the owned item is exactly two IDs past the role's weapon, it is shown as is;
                // otherwise the next ID is shown. For example, with role.weaponID 100, itemID 102
                // shows 102 and itemID 101 also shows 102.
                int weaponId = equip.itemID == role.weaponID + 2 ? equip.itemID : equip.itemID + 1;
                EquipmentConfig weapon = EquipmentManage.instance.getEquipmentByItemID(weaponId);
                RefreshWeaponAttrInfo(weapon, role);
                break;
            case PayPosCustom.PetID:
                PetAnimalConfigs petConfig = m_ipaData as PetAnimalConfigs;
                RefreshPetAttrInfo(petConfig);
                break;
            case PayPosCustom.WingID:
                WingConfig wingConfig = m_ipaData as WingConfig;
                RefreshWingAttrInfo(wingConfig);
                var item = ItemManager.instance.GetItem(wingConfig.WingModeID);
                break;
            case PayPosCustom.GoldenSkinID:
                GoldenSkinConfig skinConfig = m_ipaData as GoldenSkinConfig;
                RefreshSkingAttrInfo(skinConfig);
                break;
        }
    }

    public void RefreshWeaponAttrInfo(EquipmentConfig weapon, RoleAttr role)
    {
        GameHelper.SetSpriteCustom(m_icon, weapon.smallLogo);
        m_labelName.text = weapon.Iitem.name;
        // IDs divisible by 3 show the full level range. Others show one less for the maximum, and
        // pull the level down by one at max. With a max of 10, level 10 reads "9/9" and level 5
        // reads "5/9".
        if (weapon.equipmentID % 3 == 0)
        {
            m_level.text = string.Format("{0}/{1}", GameHelper.getLevel(weapon), weapon.getMaxLevel());
        }
        else
        {
            int level = GameHelper.isMaxLevel(weapon) ? GameHelper.getLevel(weapon) - 1 : GameHelper.getLevel(weapon);

            m_level.text = string.Format("{0}/{1}", level, weapon.getMaxLevel() - 1);
        }

        int curAttack = weapon.getAttackDataByLevel(GameHelper.getLevel(weapon));
        int nextAttack = weapon.getAttackDataByLevel(GameHelper.getLevel(weapon) + 1);
        int attackMax = weapon.attackMax;
        // Fight power comes only from attack: the other two inputs to CalculatePowerAddition are
        // zero.
        int curFight = DataController.instance.CalculatePowerAddition(0, curAttack, 0);
        int nextFight = DataController.instance.CalculatePowerAddition(0, nextAttack, 0);
        int fightMax = weapon.fightMax;

        m_sliderProper[1].Init(true, m_weaponName[1], curAttack, nextAttack, attackMax);
        m_sliderProper[0].Init(true, m_weaponName[0], curFight, nextFight, fightMax);
        // The weapon view uses two stats, so the third slider is switched off through the false
        // flag.
        m_sliderProper[2].Init(false, "", 0, 0, 0);
    }

    public void RefreshWingAttrInfo(WingConfig wing)
    {
        GameHelper.SetSpriteCustom(m_icon, wing.WingIcon);
        // The name comes from m_ipaData rather than the wing argument; from LoadModel these are
        // the same object.
        m_labelName.text = ((IItemData) m_ipaData).Iitem.name;

        int curBlood = wing.getBloodDataByLevel(GameHelper.getLevel(wing));
        int nextBlood = wing.getBloodDataByLevel(GameHelper.getLevel(wing) + 1);
        int bloodMax = wing.bloodMax;
        int curAttack = wing.getAttackDataByLevel(GameHelper.getLevel(wing));
        int nextAttack = wing.getAttackDataByLevel(GameHelper.getLevel(wing) + 1);
        int attackMax = wing.attackMax;
        int curDefense = wing.getDefenseDataByLevel(GameHelper.getLevel(wing));
        int nextDefense = wing.getDefenseDataByLevel(GameHelper.getLevel(wing) + 1);
        int defenseMax = wing.defenseMax;
        m_sliderProper[0].Init(true, m_wingName[0], curBlood, nextBlood, bloodMax);

        m_sliderProper[1].Init(true, m_wingName[1], curAttack, nextAttack, attackMax);

        m_sliderProper[2].Init(true, m_wingName[2], curDefense, nextDefense, defenseMax);
    }

    public void RefreshSkingAttrInfo(GoldenSkinConfig skin)
    {
        GameHelper.SetSpriteCustom(m_icon, skin.SkinIcon);
        m_labelName.text = ((IItemData)m_ipaData).Iitem.name;

        int curBlood = skin.getBloodDataByLevel(GameHelper.getLevel(skin));
        int nextBlood = skin.getBloodDataByLevel(GameHelper.getLevel(skin) + 1);
        int bloodMax = skin.bloodMax;

        int curAttack = skin.getAttackDataByLevel(GameHelper.getLevel(skin));
        int nextAttack = skin.getAttackDataByLevel(GameHelper.getLevel(skin) + 1);
        int attackMax = skin.attackMax;

        int curDefense = skin.getDefenseDataByLevel(GameHelper.getLevel(skin));
        int nextDefense = skin.getDefenseDataByLevel(GameHelper.getLevel(skin) + 1);
        int defenseMax = skin.defenseMax;

        m_sliderProper[0].Init(true, m_wingName[0], curBlood, nextBlood, bloodMax);

        m_sliderProper[1].Init(true, m_wingName[1], curAttack, nextAttack, attackMax);

        m_sliderProper[2].Init(true, m_wingName[2], curDefense, nextDefense, defenseMax);
    }

    public void RefreshPetAttrInfo(PetAnimalConfigs pet)
    {
        GameHelper.SetSpriteCustom(m_icon, pet.petIcon);
        m_labelName.text = ((IItemData) m_ipaData).Iitem.name;

        // The speed values are truncated by the int cast, so for example 1.8 displays as 1.
        int curSpeed = (int) pet.getAttackSpeedShowByLevel(GameHelper.getLevel(pet));
        int nextSpeed = (int) pet.getAttackSpeedShowByLevel(GameHelper.getLevel(pet) + 1);
        int speedMax = (int) pet.AttackSpeedMax();

        int curAttack = pet.getAttackDataByLevel(GameHelper.getLevel(pet));
        int nextAttack = pet.getAttackDataByLevel(GameHelper.getLevel(pet) + 1);
        int attackMax = pet.attackMax;

        int curSkill = pet.getSkillPowerDataByLevel(GameHelper.getLevel(pet));
        int nextSkill = pet.getSkillPowerDataByLevel(GameHelper.getLevel(pet) + 1);
        int skillMax = pet.skillPowerMax;
        // Pet slider order is attack, speed, skill, unlike the blood, attack, defense order used
        // for wings and skins.
        m_sliderProper[0].Init(true, m_petName[0], curAttack, nextAttack, attackMax);

        m_sliderProper[1].Init(true, m_petName[1], curSpeed, nextSpeed, speedMax);

        m_sliderProper[2].Init(true, m_petName[2], curSkill, nextSkill, skillMax);
    }

    void destroyModel()
    {
        if (m_model != null)
        {
            Destroy(m_model);
        }
    }

    /// <summary>
    /// Destroys the held model object, if any, whenever the card is disabled.
    /// </summary>
    void OnDisable()
    {
        destroyModel();
    }
}
