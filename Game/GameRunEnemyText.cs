using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number shown over an enemy on the in-run panel (made by GameRunTipsUI); it goes after m_time.
/// </summary>
public class GameRunEnemyText : MonoBehaviour
{
    public Text m_text;
    public float m_time = 1f;

    public void init(string text)
    {
        m_text.text = text;
        Invoke("invoke_destroy", m_time);
    }

    void invoke_destroy()
    {
        GetComponentInParent<GameRunTipsUI>().DestroyEnemy(transform);
    }
}
