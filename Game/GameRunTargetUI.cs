using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level target on the in-run panel (GameRunUI.m_targetUI): how many of the level's targets are done.
/// </summary>
public class GameRunTargetUI : MonoBehaviour
{
    public Text m_textTarget;

    public void SetTarget(int count)
    {
        m_textTarget.text = count.ToString();
    }
}
