using UnityEngine;

/// <summary>
/// The player's fight values, on the ship. Health, attack and defence start from the base values
/// below; in the game the role's current weapon adds its attack, and the role's wing and golden
/// skin, when owned, add their blood, attack and defence, each at its item's level. Health is kept
/// in GameDataManager (G_MonkeyInfo_NowHp, the run's value; G_MonkeyInfo_Attribute1 its maximum),
/// where the player panel reads it. TempAttack and TempDefend are the props' buffs, in percent.
/// </summary>
public class Healthy : MonoBehaviour
{
    [HowinInspectorLabel("基础血量")]
    public int baseHP = 1000;
    [HowinInspectorLabel("基础攻击力")]
    public int baseAttack = 10;
    [HowinInspectorLabel("基础防御力")]
    public int baseDefend = 0;
    [HowinInspectorLabel("暴击概率")]
    public float critRate = 0.1f;
    [HowinInspectorLabel("暴击系数")]
    public float critMultiple = 2f;

    [HideInInspector]
    public int maxHP;
    [HideInInspector]
    public int TempAttack;
    [HideInInspector]
    public int TempDefend;
    [HideInInspector]
    public SkinnedMeshRenderer[] renders;

    int attack;
    int defendValue;

    /// <summary>
    /// Health at the start of a run: full, with no buff.
    /// </summary>
    public void Init()
    {
        InitAttribute();
        TempAttack = 0;
        TempDefend = 0;
        HealthyValue = maxHP;
    }

    /// <summary>
    /// Reads the values again from the role's equipment; health above the new maximum is cut to it.
    /// </summary>
    public void InitAttribute()
    {
        maxHP = baseHP;
        attack = baseAttack;
        defendValue = baseDefend;
        if (GameHelper.isGame)
        {
            RoleAttr role = RoleManager.instance.getRoleAttrsByItemID(RoleManager.instance.getCurRoleItemID());
            EquipmentConfig weapon = EquipmentManage.instance.getEquipmentByItemID(role.getCurWeaponItemID());
            attack += weapon.getAttackDataByLevel(GameHelper.getLevel(weapon));
            WingConfig wing = WingManger.instance.getWingAttrsByItemID(role.wingID);
            if (wing.isGet())
                add(wing.getBloodDataByLevel(GameHelper.getLevel(wing)), wing.getAttackDataByLevel(GameHelper.getLevel(wing)), wing.getDefenseDataByLevel(GameHelper.getLevel(wing)));
            GoldenSkinConfig skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(role.showIndex);
            if (skin.isGet())
                add(skin.getBloodDataByLevel(GameHelper.getLevel(skin)), skin.getAttackDataByLevel(GameHelper.getLevel(skin)), skin.getDefenseDataByLevel(GameHelper.getLevel(skin)));
        }
        GameDataManager.setVal(G_DataType.G_MonkeyInfo_Attribute1, maxHP);
        if (HealthyValue > maxHP)
            HealthyValue = maxHP;
    }

    void add(int blood, int attack, int defend)
    {
        maxHP += blood;
        this.attack += attack;
        defendValue += defend;
    }

    /// <summary>
    /// Writes above maxHP are kept as maxHP; the callers keep it from going below 0.
    /// </summary>
    public int HealthyValue
    {
        get { return GameDataManager.getVali(G_DataType.G_MonkeyInfo_NowHp, false); }
        set { GameDataManager.setVal(G_DataType.G_MonkeyInfo_NowHp, Mathf.Min(value, maxHP)); }
    }

    public float HPPercent()
    {
        return (float)HealthyValue / maxHP;
    }

    /// <summary>
    /// The defence taken off each hit in a run.
    /// </summary>
    public int defend
    {
        get { return (int)(defendValue * (1 + TempDefend / 100f)); }
    }

    /// <summary>
    /// The share of a PK hit that gets through: defence 0 lets all of it through, and more defence
    /// less (the same rule as the PK opponent's, with GameControl's PKDefendTransValue).
    /// </summary>
    public float PK_HurtPercent
    {
        get { return 1f - Mathf.Sqrt(defend / GameControl.instance.PKDefendTransValue); }
    }

    public int GetAttack()
    {
        return (int)(attack * (1 + TempAttack / 100f));
    }

    /// <summary>
    /// attack, or critMultiple times it on a crit (chance critRate).
    /// </summary>
    public float GetAttackValue(float attack, bool needShake, out bool isCrit)
    {
        isCrit = Random.Range(0f, 1f) < critRate;
        return isCrit ? Crit(attack * critMultiple, needShake) : attack;
    }

    /// <summary>
    /// The skill's damage at its level with the attack buff, or its crit multiple of that on a
    /// crit (the skill's own chance).
    /// </summary>
    public float GetSkillAttackValue(SkillConfig skill, bool needShake, out bool isCrit)
    {
        float value = skill.hurtValue * (1 + TempAttack / 100f);
        isCrit = Random.Range(0f, 1f) < skill.crit;
        return isCrit ? Crit(value * skill.critMultiple, needShake) : value;
    }

    /// <summary>
    /// A crit may shake the camera.
    /// </summary>
    float Crit(float value, bool needShake)
    {
        if (needShake && CameraFollow.Instance.critSmoothShakeId > 0)
            CameraFollow.Instance.ShowSmoothCameraShake(CameraFollow.Instance.critSmoothShakeId);
        return value;
    }

    /// <summary>
    /// Takes the ship's skinned renderers again (the pet is made anew on resurrection).
    /// </summary>
    public void RefreshRenderers()
    {
        renders = GetComponentsInChildren<SkinnedMeshRenderer>();
    }

    /// <summary>
    /// Back to full health.
    /// </summary>
    public void Resurrection()
    {
        HealthyValue = maxHP;
    }
}
