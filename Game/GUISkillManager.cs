/*
 * Draws a fixed grid of IMGUI buttons, each of which asks the shared SkillManage instance to use
 * the skill type matching its label. A separate button calls SkillBase.ClearSkill instead. Setting
 * isShowGUI to false hides the whole panel.
 */
using UnityEngine;

/// <summary>
/// 遣散GUI测试组件
/// </summary>
public class GUISkillManager : MonoBehaviour
{
    /// <summary>
    /// When false, OnGUI returns before any button is drawn, so no skill can be triggered from this
    /// panel.
    /// </summary>
    public bool isShowGUI = true;

    /// <summary>
    /// Unity may call OnGUI several times per frame, once per GUI event, but GUI.Button returns
    /// true only for the event of the click, so one click calls UseSkill once.
    /// </summary>
    public void OnGUI()
    {
        //遣散控制台
        if (!isShowGUI)
        { 
            return;
        }

        // Each cell is 100 by 50, with x = column × 100 and y = row × 50. The first row holds
        // eight buttons at x 0 to 700, so the sixth sits at x = 500.
        if (GUI.Button(new Rect(0, 0, 100, 50),"火龙卷"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.火龙卷);
        }
        if (GUI.Button(new Rect(100, 0, 100, 50), "雷霆万钧"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.雷霆万钧);
        }

        if (GUI.Button(new Rect(200, 0, 100, 50), "万剑诀"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.万剑诀);
        }
        if (GUI.Button(new Rect(300, 0, 100, 50), "元气弹"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.元气弹);
        }
        if (GUI.Button(new Rect(400, 0, 100, 50), "雪饮刀"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.雪饮刀);
        }
        if (GUI.Button(new Rect(500, 0, 100, 50), "龙卷风"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.龙卷风);
        }
        if (GUI.Button(new Rect(600, 0, 100, 50), "飓风"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.飓风);
        }
        if (GUI.Button(new Rect(700, 0, 100, 50), "电光一闪"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.电光一闪);
        }

        // The second row repeats the same eight columns at y = 50.
        if (GUI.Button(new Rect(0, 50, 100, 50), "陨石天降"))
        {
                SkillManage.instance.UseSkill(SkillManage.TypeSkill.陨石天降);
        }
        if (GUI.Button(new Rect(100, 50, 100, 50), "激光炮"))
        {
                SkillManage.instance.UseSkill(SkillManage.TypeSkill.激光炮);
        }
        if (GUI.Button(new Rect(200, 50, 100, 50), "毒弹"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.毒弹);
        }
        if (GUI.Button(new Rect(300, 50, 100, 50), "暴风雪"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.暴风雪);
        }
        if (GUI.Button(new Rect(400, 50, 100, 50), "箭雨"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.箭雨);
        }
        if (GUI.Button(new Rect(500, 50, 100, 50), "大海无量"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.大海无量);
        }
        if (GUI.Button(new Rect(600, 50, 100, 50), "龙卷风移动"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.龙卷风移动);
        }
        if (GUI.Button(new Rect(700, 50, 100, 50), "未命名技能"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.未命名技能);
        }
        // The third row, at y = 100, has only this single button in column 0.
        if (GUI.Button(new Rect(0, 100, 100, 50), "龙卷风群"))
        {
            SkillManage.instance.UseSkill(SkillManage.TypeSkill.龙卷风群);
        }
        
        // Placed at y = 200, leaving the y = 150 row empty, this button stops skills through
        // SkillBase.ClearSkill rather than calling UseSkill.
        if (GUI.Button(new Rect(0, 200, 100, 50), "结束技能"))
        {
            SkillBase.ClearSkill();
        }
    }

}
