/*
 * Exposes pet actions as named Animator triggers through the AnimatorControl base.
 */
using UnityEngine;

/// <summary>
/// 宠物动作控制模块
/// </summary>
public class PetAnimatorControl : AnimatorControl
{
    public void playRun()
    {
        SetTrigger("IsRun");
    }

    public void playAttack()
    {
        SetTrigger("IsAttack");
    }

    public void playStand()
    {
        SetTrigger("IsStand");
    }

    public void playSelect(int selectId)
    {
        SetTrigger("IsSelect");
        // The stored selectId is one more than the argument, so index 0 becomes 1.
        SetInteger("selectId", selectId + 1);
    }

    public void playLevelUp()
    {
        SetTrigger("IsLevelUp");
    }

    public void playPreviews()
    {
        SetTrigger("IsPreviews");
    }

}
