using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A critical hit's number flying up on the in-run panel (made by GameRunTipsUI from its template);
/// it goes after its time.
/// </summary>
public class GameRunCrit : MonoBehaviour
{
    public Text m_text;

    public void init(int number, GameObject template, float time)
    {
        m_text.text = number.ToString();
        GameHelper.DestroyObject(gameObject, template, time);
    }
}
