using UnityEngine;

/// <summary>
/// The PK tutorial's prompts (PKGameRunPanel.m_teachUI), in step order: the welcome (0), attack (1),
/// defend (2) and the end (3). One shows at a time; closing it (OnClickClose) runs its callback.
/// </summary>
public class PKTeachingUI : MonoBehaviour
{
    public GameObject[] m_listTeaching;

    CallBack_Void m_callBack;

    public void WelcomeToGame()
    {
        ShowTeaching(0, null);
    }

    public void ShowTeaching(int step, CallBack_Void callBack)
    {
        init();
        m_callBack = callBack;
        m_listTeaching[step].SetActive(true);
    }

    /// <summary>
    /// Hides every prompt.
    /// </summary>
    public void init()
    {
        foreach (GameObject teaching in m_listTeaching)
            teaching.SetActive(false);
    }

    public void OnClickClose()
    {
        init();
        CallBack_Void callBack = m_callBack;
        m_callBack = null;
        if (callBack != null)
            callBack();
    }
}
