using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level map: a node per level (level 1 first); a node's level details pop out of it
/// (ModelLevelMapShowPanel), the map's stars hidden meanwhile. Its back goes to the main menu.
/// </summary>
public class LevelMapUI : MonoBehaviour
{
    public const string c_name = "LevelMapUI";
    public static LevelMapUI instance;

    public List<Transform> m_listLevel;
    public GameObject m_objectStars;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        instance.setStarVisible(true);
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }

    public void setStarVisible(bool isVisible)
    {
        m_objectStars.SetActive(isVisible);
    }

    /// <summary>
    /// The node of level: the level is chosen and its details show.
    /// </summary>
    public void OnClickLevel(int level)
    {
        ModelLevelManager.instance.CurLevelID = level;
        ModelLevelMapShowPanel.Show(m_listLevel[level - 1].localPosition, level);
    }

    public void OnClose()
    {
        Hide();
        UIMain.Show(false, true, 0, true);
    }
}
