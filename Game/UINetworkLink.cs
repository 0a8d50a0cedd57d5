/// <summary>
/// The network notice shown off iOS once the game has loaded (LoadingGameUI): the game plays best
/// online; its button closes it.
/// </summary>
public class UINetworkLink : UnityEngine.MonoBehaviour
{
    public const string c_name = "UINetworkLink";

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }
}
