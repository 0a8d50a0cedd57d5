using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A buff's text shown on the in-run panel (made by GameRunTipsUI from its template); it goes after m_time.
/// </summary>
public class GameRunBuff : MonoBehaviour
{
    public Text m_text;
    public float m_time = 1.5f;

    public void init(string info, GameObject template)
    {
        m_text.text = info;
        GameHelper.DestroyObject(gameObject, template, m_time);
    }
}
