using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level run's interface (view Resources/UI/GameRunUI.prefab, made and shown through UIManager):
/// the player's blood bar, the combo count, the attack and defence buffs with their time left, the
/// level's countdown, the "go" arrow, the black fade between roads, the wave warning, the ad prop
/// buttons and the level-end offer; and its parts: flying tips (m_tipsUI), tutorial prompts
/// (m_teachUI), the level target (m_targetUI), the rage points (m_energyUI) and the hit enemy's blood
/// bar (m_enemyUI). It is drawn by its own camera (UICamera).
/// </summary>
public class GameRunUI : MonoBehaviour
{
    /// <summary>
    /// The buffs, each shown by its icon; 攻击 and 防御 are the same buffs under the names PushCamera uses.
    /// </summary>
    public enum TypeBuff
    {
        ATTACK,
        DEFENSE,
        攻击 = ATTACK,
        防御 = DEFENSE,
    }

    public const string Name = "GameRunUI";

    public static GameRunUI instance;

    public GameRunTipsUI m_tipsUI;
    public GameRunTeachingUI m_teachUI;
    public GameRunTargetUI m_targetUI;
    public GameRunEnergyUI m_energyUI;
    public GameRunEnemyUI m_enemyUI;
    public Camera m_uiCamera;

    /// <summary>The parts shown while playing (hidden while a push camera shows an item).</summary>
    public GameObject[] m_listObjectMain;
    public Slider m_sliderBlood;
    public Text m_textBlood;
    public Text m_textCombo;
    public float m_comboTime = 2f;
    /// <summary>Per buff (TypeBuff order): its icon, the time left as the icon's fill, the bonus.</summary>
    public GameObject[] m_listBuff;
    public Image[] m_listBuffTime;
    public Text[] m_listBuffAdd;
    public Text m_textCountDown;
    public GameObject m_objectGo;
    public GameObject m_objectBlack;
    public float m_blackTime = 0.5f;
    public GameObject m_objectWarning;
    public GameObject m_objectBossWarning;
    public float m_warningTime = 2f;
    public GameObject m_objectPropButtons;
    public GameObject m_objectLevelEndPush;

    CallBack_Void m_blackCallBack;
    CallBack_Void m_warningCallBack;
    Action<bool> m_levelEndPushCallBack;

    public static Camera UICamera
    {
        get { return instance.m_uiCamera; }
    }

    void Awake()
    {
        instance = this;
        ResetTransient();
        m_textCountDown.gameObject.SetActive(false);
        m_objectBlack.SetActive(false);
        m_objectWarning.SetActive(false);
        m_objectBossWarning.SetActive(false);
        m_objectPropButtons.SetActive(false);
        m_objectLevelEndPush.SetActive(false);
    }

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, Name);
        instance.OnPlayerDropBlood(0);
    }

    /// <summary>
    /// Makes the panel (hidden) while the run loads, so its parts are there before the run starts.
    /// </summary>
    public static void initBufferPool()
    {
        if (UIManager.instance.GetPanel(Name) != null)
            return;
        GameHelper.ShowPanelPoor(UIManager.instance, Name);
        GameHelper.HidePanelPoor(UIManager.instance, Name);
    }

    /// <summary>
    /// The passive skill the companions bring: the first carried companion's skill, 0 with none.
    /// </summary>
    public static int getPassiveSkillID()
    {
        foreach (int itemID in CompanionManager.instance.getCurrentItemIDs())
        {
            CompanionConfig companion = itemID > 0 ? CompanionManager.instance.getCompanionByItemID(itemID) : null;
            if (companion != null)
                return companion.skillID;
        }
        return 0;
    }

    /// <summary>
    /// The enemies' blood and attack against their table values (server parameters in percent, 100 by default).
    /// </summary>
    public static float getCoefficientEnemyBlood()
    {
        return GameHelper.GetIntParamNet("enemyBloodPercent", 100) / 100f;
    }

    public static float getCoefficientEnemyAttack()
    {
        return GameHelper.GetIntParamNet("enemyAttackPercent", 100) / 100f;
    }

    /// <summary>
    /// Shows the player's blood as it is now; a loss (damage above 0) also flashes the screen red.
    /// </summary>
    public void OnPlayerDropBlood(int damage)
    {
        Healthy healthy = PlayerControl.Instance.shipsContrl.healthy;
        m_sliderBlood.value = healthy.HPPercent();
        m_textBlood.text = healthy.HealthyValue + "/" + healthy.maxHP;
        if (damage > 0)
            m_tipsUI.ShowRedImage();
    }

    /// <summary>
    /// The time within which hits count toward one combo.
    /// </summary>
    public float getComboTime()
    {
        return m_comboTime;
    }

    public void ShowCombo(int count)
    {
        m_textCombo.text = count.ToString();
        m_textCombo.gameObject.SetActive(true);
        CancelInvoke("invoke_hideCombo");
        Invoke("invoke_hideCombo", m_comboTime);
    }

    void invoke_hideCombo()
    {
        m_textCombo.gameObject.SetActive(false);
    }

    /// <summary>
    /// The buff's icon with the part of its time left (0 hides it) and its bonus.
    /// </summary>
    public void ShowBuff(TypeBuff type, float timeLeft, float add)
    {
        int i = (int)type;
        m_listBuff[i].SetActive(timeLeft > 0);
        m_listBuffTime[i].fillAmount = timeLeft;
        m_listBuffAdd[i].text = "+" + add;
    }

    /// <summary>
    /// Hides everything while a push camera shows an item.
    /// </summary>
    public void HideAllUI()
    {
        foreach (GameObject part in m_listObjectMain)
            part.SetActive(false);
        m_targetUI.gameObject.SetActive(false);
        ResetTransient();
    }

    /// <summary>
    /// Back to play after a push camera: the playing parts show again, the target stays as it is.
    /// </summary>
    public void initExceptTarget()
    {
        foreach (GameObject part in m_listObjectMain)
            part.SetActive(true);
        ResetTransient();
    }

    void ResetTransient()
    {
        m_textCombo.gameObject.SetActive(false);
        foreach (GameObject buff in m_listBuff)
            buff.SetActive(false);
        m_objectGo.SetActive(false);
    }

    public void ShowPropButtons()
    {
        m_objectPropButtons.SetActive(true);
    }

    /// <summary>
    /// A prop button's tap: the skill of that id is used and released, as the game answers the
    /// buttons (UIInterface.UseRoleSkill); only a skill the player owns is cast.
    /// </summary>
    public void OnClickSkill(int skillID)
    {
        LTUIInterface.instance.mInf.UseRoleSkill(skillID, true);
    }

    /// <summary>
    /// The screen goes black for m_blackTime; the callback runs behind it, then the screen clears.
    /// </summary>
    public void ShowBlackViewAni(CallBack_Void callBack)
    {
        m_blackCallBack = callBack;
        m_objectBlack.SetActive(true);
        Invoke("invoke_black", m_blackTime);
    }

    void invoke_black()
    {
        m_objectBlack.SetActive(false);
        if (m_blackCallBack != null)
            m_blackCallBack();
    }

    public void PlayGoAnimation()
    {
        m_objectGo.SetActive(true);
    }

    public void EndGoAnimation()
    {
        m_objectGo.SetActive(false);
    }

    /// <summary>
    /// The wave (or boss) warning shows for m_warningTime, then the callback runs.
    /// </summary>
    public void PlayWaringAniTip(CallBack_Void callBack, bool hasBoss)
    {
        m_warningCallBack = callBack;
        (hasBoss ? m_objectBossWarning : m_objectWarning).SetActive(true);
        Invoke("invoke_warning", m_warningTime);
    }

    void invoke_warning()
    {
        m_objectWarning.SetActive(false);
        m_objectBossWarning.SetActive(false);
        if (m_warningCallBack != null)
            m_warningCallBack();
    }

    /// <summary>
    /// The offer at the level's end; the player's answer (OnClickLevelEndPush) goes to the callback.
    /// </summary>
    public void ShowLevelEndPush(Action<bool> callBack)
    {
        m_levelEndPushCallBack = callBack;
        m_objectLevelEndPush.SetActive(true);
    }

    public void OnClickLevelEndPush(bool isPush)
    {
        m_objectLevelEndPush.SetActive(false);
        if (m_levelEndPushCallBack != null)
            m_levelEndPushCallBack(isPush);
    }

    public void ShowTargetPanel(bool show)
    {
        m_targetUI.gameObject.SetActive(show);
    }

    /// <summary>
    /// The seconds left of a timed level.
    /// </summary>
    public void ShowCountDown(int seconds)
    {
        m_textCountDown.gameObject.SetActive(true);
        m_textCountDown.text = seconds.ToString();
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// An enemy's lost blood shown where it was hit (uiPos, on the screen); the player's place is not needed.
    /// </summary>
    public void MonsterFlyToBlood(Vector3 uiPos, int lostBlood, Vector3 playerViewPos)
    {
        m_tipsUI.ShowNumberEnemy(-lostBlood, uiPos);
    }
}
