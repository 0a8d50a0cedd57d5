using UnityEngine;

/// <summary>
/// The loading panel of a PK fight (PanelNames.PKLoadingPanelName), shown while the fight's scene loads.
/// </summary>
public class PKLoadingPanel : MonoBehaviour
{
    /// <summary>
    /// The fight is loaded: the panel goes.
    /// </summary>
    public static void LoadFinish()
    {
        GameHelper.HidePanelPoor(UIManager.instance, PanelNames.PKLoadingPanelName);
    }
}
