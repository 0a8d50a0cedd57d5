/// <summary>
/// The fish panel (UIShip's fish button); its button closes it.
/// </summary>
public class UIFish : UnityEngine.MonoBehaviour
{
    public const string c_name = "UIFish";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }
}
