using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PK fight's result (view Resources/UI/PKResultPanel.prefab, through UIManager): won or lost, with
/// the player's PK points and rank, which the result changes (ChallengeManager.AddResult); its button
/// leaves for the menu.
/// </summary>
public class PKResultPanel : MonoBehaviour
{
    public const string Name = "PKResultPanel";

    public GameObject m_objectWin;
    public GameObject m_objectLose;
    public Text m_textPoint;
    public Text m_textRank;

    public static void Show()
    {
        // The winner's pose shows the panel again every 4 s: the result counts when it first shows.
        GameObject shown = UIManager.instance.GetPanel(Name);
        bool counted = shown != null && shown.activeSelf;
        PKResultPanel panel = UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500).GetComponent<PKResultPanel>();
        bool win = PlayerControl.Instance.hasWin;
        if (!counted)
            ChallengeManager.AddResult(win);
        panel.m_objectWin.SetActive(win);
        panel.m_objectLose.SetActive(!win);
        panel.m_textPoint.text = ChallengeManager.PlayerPoint.ToString();
        panel.m_textRank.text = ChallengeManager.UserRank.ToString();
    }

    public void OnClickBack()
    {
        GameHelper.HidePanelPoor(UIManager.instance, Name);
        ModelLevelUIController.ModelLevelImpl.OnGameOver(0);
    }
}
