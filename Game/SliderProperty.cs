using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One property row of a comparison panel (PayTwiceAttribute): its name, a bar of the current value
/// and one of the next level's against the maximum, and the current value with the gain.
/// </summary>
public class SliderProperty : MonoBehaviour
{
    public Text m_textName;
    public Slider m_sliderCur;
    public Slider m_sliderNext;
    public Text m_textValue;

    /// <summary>
    /// Shows the row (or hides it when show is false) with cur and next out of max.
    /// </summary>
    public void Init(bool show, string name, int cur, int next, int max)
    {
        gameObject.SetActive(show);
        if (!show)
            return;
        m_textName.text = name;
        m_sliderCur.value = max > 0 ? (float)cur / max : 0;
        m_sliderNext.value = max > 0 ? (float)next / max : 0;
        m_textValue.text = next > cur ? cur + "+" + (next - cur) : cur.ToString();
    }
}
