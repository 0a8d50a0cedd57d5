using UnityEngine;

/// <summary>
/// The loss's screen (ModelLevelUI.c_failureName, view Resources/UI/UIGameResultFailure.prefab): the run is over
/// with nothing won; its button leaves the level for the map or the menu, as the win's result does.
/// </summary>
public class UIGameResultFailure : MonoBehaviour
{
    public void OnClickMap()
    {
        GameHelper.HidePanelPoor(UIManager.instance, ModelLevelUIController.ModelLevelUI.c_failureName);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(UIGameResult.s_isBackMap ? 1 : 0);
    }
}
