using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rage points of a level run (GameRunUI.m_energyUI): what a killed enemy or a rage prop gives,
/// up to m_maxEnergy, shown as a bar and a count; each gain also shows its number where it came from.
/// </summary>
public class GameRunEnergyUI : MonoBehaviour
{
    public Slider m_sliderEnergy;
    public Text m_textEnergy;
    public int m_maxEnergy = 100;
    public int m_energy;

    /// <summary>
    /// Adds from min to max points (at random); screenPos is where they came from on the screen.
    /// </summary>
    public void AddEnergyPoint(int min, int max, Vector3 screenPos)
    {
        int add = Random.Range(min, max + 1);
        m_energy = Mathf.Min(m_energy + add, m_maxEnergy);
        m_sliderEnergy.value = (float)m_energy / m_maxEnergy;
        m_textEnergy.text = m_energy.ToString();
        GameRunUI.instance.m_tipsUI.ShowNumberFlying(add, screenPos);
    }
}
