/*
 * Relays a click on one skill slot to the SkillUI singleton: Awake binds a multicast callback that
 * receives m_index plus a refresh callback, and OnClick fires both, then plays the small video.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    public int m_index;
    
    private CallBack_SkillSelect s_CallBack;
    private CallBack_Skill_Pay s_CallBack_Pay;
    
    private void Awake()
    {
        s_CallBack = SkillUI.instance.RefreshButtonsStatus;
        s_CallBack += SkillUI.instance.SetLevelTextColor;

        s_CallBack_Pay = SkillUI.instance.RefreshButtons;
    }

    public void OnClick()
    {
        if (s_CallBack != null)
            s_CallBack(m_index);

        if (s_CallBack_Pay != null)
            s_CallBack_Pay();

        SkillUI.instance.PlaySmallVideo();
    }
}
