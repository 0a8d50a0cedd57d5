/// <summary>
/// The companions' gift pack panel (UICompanionMain's pack button); the pack table has no
/// companions' pack, so the panel only shows; its close tells the callback nothing was bought.
/// </summary>
public class UIPackageCompanion : UnityEngine.MonoBehaviour
{
    public const string c_name = "UIPackageCompanion";
    private static UIPackageCompanion s_instance;

    private CallBack_Void_B m_callback;

    void Awake()
    {
        s_instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        s_instance.m_callback = callback;
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        if (m_callback != null)
            m_callback(false);
    }
}
