using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PK fight's interface (view Resources/UI/PKGameRunPanel.prefab, through UIManager): both sides'
/// blood bars with the last damage each took, the fight's clock (paused while a finisher or the tutorial
/// runs), the roll's cool-down, the ad prop buttons, the rage bar (m_energyUI) and the PK tutorial's
/// prompts (m_teachUI).
/// </summary>
public class PKGameRunPanel : MonoBehaviour
{
    public const string Name = "PKGameRunPanel";

    public static PKGameRunPanel instance;

    public PKEnergyUI m_energyUI;
    public PKTeachingUI m_teachUI;

    /// <summary>The wait after the panel shows before the fight starts.</summary>
    public float delayAttackTime = 1f;
    public float m_comboTime = 2f;
    public float m_fightTime = 99f;
    public Slider m_sliderPlayerBlood;
    public Text m_textPlayerDamage;
    public Slider m_sliderAIBlood;
    public Text m_textAIDamage;
    public Text m_textCountDown;
    public Image m_imageRollCD;
    public GameObject m_objectPropButtons;

    float m_timeLeft;
    bool m_isCounting;

    void Awake()
    {
        instance = this;
        m_objectPropButtons.SetActive(false);
        m_teachUI.init();
    }

    /// <summary>
    /// Shows the panel for a new fight: full clock, both bars as they are.
    /// </summary>
    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, Name);
        instance.m_timeLeft = instance.m_fightTime;
        instance.m_isCounting = true;
        instance.m_textCountDown.text = Mathf.CeilToInt(instance.m_timeLeft).ToString();
        instance.OnPlayerDropBlood(0);
        instance.OnAIDropBlood(0);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, Name);
    }

    /// <summary>
    /// Makes the panel (hidden) while the fight loads.
    /// </summary>
    public static void initBufferPool()
    {
        if (UIManager.instance.GetPanel(Name) != null)
            return;
        GameHelper.ShowPanelPoor(UIManager.instance, Name);
        GameHelper.HidePanelPoor(UIManager.instance, Name);
    }

    public void PauseCountDown()
    {
        m_isCounting = false;
    }

    public void ContinueCountDown()
    {
        m_isCounting = true;
    }

    /// <summary>
    /// Whether this fight is the PK tutorial's.
    /// </summary>
    public bool IsTutorialChallenge()
    {
        return TutorialManager.instance.IsTutorial;
    }

    public float getComboTime()
    {
        return m_comboTime;
    }

    /// <summary>
    /// The roll's cool-down left of its whole.
    /// </summary>
    public void SetRollCDTime(float time, float totalTime)
    {
        m_imageRollCD.fillAmount = totalTime > 0 ? time / totalTime : 0;
    }

    public void OnPlayerDropBlood(int damage)
    {
        m_sliderPlayerBlood.value = PlayerControl.Instance.shipsContrl.healthy.HPPercent();
        if (damage > 0)
            m_textPlayerDamage.text = "-" + damage;
    }

    public void OnAIDropBlood(int damage)
    {
        PKAIControl ai = PKAIControl.Instance;
        m_sliderAIBlood.value = ai.maxHP > 0 ? (float)ai.curHP / ai.maxHP : 0;
        if (damage > 0)
            m_textAIDamage.text = "-" + damage;
    }

    public void ShowPropButtons()
    {
        m_objectPropButtons.SetActive(true);
    }

    void Update()
    {
        if (m_isCounting && m_timeLeft > 0 && Master.GameState == GameState.Running)
        {
            m_timeLeft = Mathf.Max(0, m_timeLeft - Time.deltaTime);
            m_textCountDown.text = Mathf.CeilToInt(m_timeLeft).ToString();
        }
    }
}
