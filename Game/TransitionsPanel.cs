using System.Collections;
using UnityEngine;

/// <summary>
/// A transition over the interface: shown, it lasts m_duration, then runs callBack once (what the
/// screen under it does next, e.g. UIModelHelper's select animation) and hides itself.
/// </summary>
public class TransitionsPanel : MonoBehaviour
{
    public const string c_name = "TransitionsPanel";
    public static TransitionsPanel instance;

    public float m_duration = 0.5f;
    public CallBack_Void callBack;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1);
        instance.StartCoroutine(instance.Play());
    }

    private IEnumerator Play()
    {
        yield return new WaitForSeconds(m_duration);
        CallBack_Void call = callBack;
        callBack = null;
        if (call != null)
            call();
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }
}
