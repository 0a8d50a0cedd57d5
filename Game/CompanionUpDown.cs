using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The power change of the companion panel: the power before and how much it went up (or down,
/// on the down object).
/// </summary>
public class CompanionUpDown : MonoBehaviour
{
    public Text m_textFrom;
    public Text m_textChange;

    public void init(int from, int change)
    {
        m_textFrom.text = from.ToString();
        m_textChange.text = change.ToString();
    }
}
