/******************************************************
 * 主界面的人物展示
******************************************************/
using UnityEngine;
using DG.Tweening;

public class UIModelShow : MonoBehaviour {
    public static UIModelShow s_instance;
    public const string c_name = "UIModelShow";
    public UIModelHelper m_model0;
    public UIModelHelper m_model1;
    /// <summary>
    /// The two pet offsets are applied only when a pet item is given, before the tag may override
    /// model0's position.
    /// </summary>
    public Vector3 m_offset0;
    public Vector3 m_offset1;
    public Vector3 m_offsetTouch0;
    public Vector3 m_offsetTouch1;
    public Vector3 m_offsetEquipment;
    public Vector3 m_offsetBackpack;
    /// <summary>
    /// Moved by initPosition for the role, wing, pet and skin tags, and for the pay UI case.
    /// </summary>
    public GameObject m_objDizuo;
    public Vector3 m_roleDizuopos;
    public Vector3 m_wingDizuopos;
    public Vector3 m_petDizuopos;
    public Vector3 m_skinDizuopos;
    public Vector3 m_payDizuopos;

    public static UIModelShow instance {
        get { return s_instance; }
    }

    public void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// Opens the panel through UIManager, then calls init(null, null), which clears both models and
    /// skips positioning. This relies on s_instance having been set by Awake.
    /// </summary>
    public static void Show()
    {
        HowinLog.Log(c_name);
        GameHelper.ShowPanelPoor(UIManager.instance, UIModelShow.c_name);
        s_instance.init(null, null);
    }

    /// <summary>
    /// The pet offsets come first, and the tag switch may then override model0 or move only
    /// m_objDizuo. Example: tag "equipment" with a pet leaves model0 at m_offsetEquipment and
    /// model1 at m_offset1.
    /// </summary>
    private void initPosition(bool pet, bool touch, Item item)
    {
        if (pet)
        {
            m_model0.transform.localPosition = m_offset0;
            m_model1.transform.localPosition = m_offset1;
        }
        // item is always the role item, which init has already checked for null.
        switch (item.tag)
        {
            case "equipment":
                m_model0.transform.localPosition = m_offsetEquipment;
                break;
            case "backpack":
                m_model0.transform.localPosition = m_offsetBackpack;
                break;
            case "role":
                m_objDizuo.transform.localPosition = m_roleDizuopos;
                break;
            case "wing":
                m_objDizuo.transform.localPosition = m_wingDizuopos;
                break;
            case "pet":
                m_objDizuo.transform.localPosition = m_petDizuopos;
                break;
            case "skin":
                m_objDizuo.transform.localPosition = m_skinDizuopos;
                break;
            default:
                m_model0.transform.localPosition = Vector3.zero;
                break;
        }
        // Runs last, so in the pay UI case it overrides any m_objDizuo position chosen by tag.
        if (DataController.instance.DistinguishPayUI())
            m_objDizuo.transform.localPosition = m_payDizuopos;
    }

    /// <summary>
    /// A null roleItem clears both models and returns before touch or positioning. Otherwise both
    /// models load, and a null petItem is passed to model1 as it is.
    /// </summary>
    public void init(Item roleItem, Item petItem, bool isShowWeapon = false)
    {
        if (roleItem == null)
        {
            m_model0.init(null);
            m_model1.init(null);
            return;
        }
        m_model0.init(roleItem, false, isShowWeapon);
        m_model1.init(petItem);
        // touch needs a loaded role model, a pass from the touch-pet check on it, a pet item and a
        // roll above 50. Random.Range(0, 100) gives 0 to 99, so 49 of the 100 values pass.
        bool touch = m_model0.getModel() != null && LTUIInterface.instance.mInf.isTouchPetAvilable(m_model0.getModel()) && petItem != null && UnityEngine.Random.Range(0, 100) > 50;
        // Both models get the same flag, so role and pet pick their animations together.
        m_model0.RefreshAnimation(touch);
        m_model1.RefreshAnimation(touch);
        initPosition(petItem != null, touch, roleItem);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, UIModelShow.c_name);
    }

    /// <summary>
    /// These methods forward only to m_model0, the role model, and leave the pet model untouched.
    /// </summary>
    public void PlayRoleUpgradeEffect()
    {
        m_model0.PlayRoleUpgradeEffect();
    }

    public void PlayTreasureAnimation(CallBack_Void callback)
    {
        m_model0.PlayTreasureAnimation(callback);
    }

    public void playUpgradeAnimation()
    {
        m_model0.playUpgradeAnimation();
    }
}
