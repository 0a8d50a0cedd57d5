/*
 * Keeps the last-awakened instance reachable through a static property and, on UpFightValue, shows
 * the m_textAdd display with the given number.
 */
using UnityEngine;

public class FightAddManger : MonoBehaviour
{
    private static FightAddManger s_instance;
    public UITextAdd m_textAdd;

    public static FightAddManger instance {
        get { return s_instance; }
    }

    private void Awake()
    {
        s_instance = this;
    }

    public void UpFightValue(int number)
    {
        m_textAdd.gameObject.SetActive(true);
        m_textAdd.init(number, null);
    }
}
