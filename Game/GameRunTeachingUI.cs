using UnityEngine;

/// <summary>
/// The level tutorial's prompts on the in-run panel (GameRunUI.m_teachUI): the steps in order, each
/// shown alone while TutorialManager runs it.
/// </summary>
public class GameRunTeachingUI : MonoBehaviour
{
    /// <summary>
    /// The kinds of tutorial step. 基础 (the basic fight) and 进阶第一击 (the first combo) are the Attacks
    /// step under the names Enemy and PlayerAction read.
    /// </summary>
    public enum TypeTeaching
    {
        Attack,
        Attacks,
        基础 = Attacks,
        Common,
        Defend,
        Jump,
        Left,
        Right,
        Roll,
        Skill,
        战斗加血,
        进阶第一击 = Attacks,
    }

    public GameRunTeaching[] m_listTeaching;

    void Awake()
    {
        Hide();
    }

    public void ShowTeching(GameRunTeaching teaching)
    {
        Hide();
        teaching.gameObject.SetActive(true);
    }

    public void Hide()
    {
        foreach (GameRunTeaching teaching in m_listTeaching)
            teaching.gameObject.SetActive(false);
    }
}
