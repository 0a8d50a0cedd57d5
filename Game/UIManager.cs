using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panels of the interface, by name: a panel is made once from its view
/// (Resources/UI/&lt;name&gt;.prefab) under this object, then shown and hidden again; its depth is
/// its local z. Alert tips are written to the log, the last one kept.
/// </summary>
public class UIManager : MonoBehaviour
{
    public const string c_panelPath = "UI/";

    public static UIManager instance;

    private Dictionary<string, GameObject> m_dictPanel = new Dictionary<string, GameObject>();

    /// <summary>The last alert tip shown.</summary>
    public string lastAlertTip = "";

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The panel name; null while it has not been made.
    /// </summary>
    public GameObject GetPanel(string name)
    {
        GameObject panel;
        if (m_dictPanel.TryGetValue(name, out panel) && panel != null)
            return panel;
        return null;
    }

    /// <summary>
    /// Shows the panel name at depth z, making it from its view the first time.
    /// </summary>
    public GameObject ShowPanel(string name, int z)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
        {
            panel = Instantiate(Resources.Load<GameObject>(c_panelPath + name), transform);
            panel.name = name;
            m_dictPanel[name] = panel;
        }
        Vector3 pos = panel.transform.localPosition;
        panel.transform.localPosition = new Vector3(pos.x, pos.y, z);
        panel.SetActive(true);
        return panel;
    }

    /// <summary>
    /// Hides the panel name, or destroys it when isDestroy (it is made again at its next show).
    /// </summary>
    public void HidePanel(string name, bool isDestroy = false)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
            return;
        if (isDestroy)
        {
            m_dictPanel.Remove(name);
            Destroy(panel);
        }
        else
        {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// The depth of the frontmost shown panel; 0 when none is shown.
    /// </summary>
    public int GetTopPanelZ()
    {
        int top = 0;
        foreach (GameObject panel in m_dictPanel.Values)
        {
            if (panel != null && panel.activeSelf)
                top = Mathf.Max(top, (int)panel.transform.localPosition.z);
        }
        return top;
    }

    public void showAlertTip(string tip)
    {
        lastAlertTip = tip;
        Debug.Log("[tip] " + tip);
    }
}
