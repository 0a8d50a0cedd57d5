/// <summary>
/// The notice to China Unicom card users, shown once the game has loaded (LoadingGameUI); its
/// button closes it.
/// </summary>
public class CUUserPanel : UnityEngine.MonoBehaviour
{
    public const string c_name = "CUUserPanel";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }
}
