using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's rage in a PK fight (PKGameRunPanel.m_energyUI), 0 to 100, as a bar and a number.
/// </summary>
public class PKEnergyUI : MonoBehaviour
{
    public Slider m_sliderEnergy;
    public Text m_textEnergy;

    public void SetEnegyPoint(float point)
    {
        m_sliderEnergy.value = point / 100f;
        m_textEnergy.text = ((int)point).ToString();
    }
}
