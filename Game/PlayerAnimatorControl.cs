using UnityEngine;

/// <summary>
/// 角色动作控制模块: each play starts the state of that name (the names PlayerAction, PKAIAction
/// and the model controllers check); a weapon, skill or variant number goes into the state's name
/// or into the weaponId parameter.
/// </summary>
public class PlayerAnimatorControl : AnimatorControl
{
    public void playStand()
    {
        Play("Stand");
    }

    public void playRun()
    {
        Play("Run");
    }

    public void playBackRun()
    {
        Play("防御后退");
    }

    /// <summary>
    /// attackId counts the combo's hits from 0, so hit 0 of any attack config plays Attack1.
    /// </summary>
    public void playAttack(int cfgId, int attackId)
    {
        SetInteger("attackCfgId", cfgId);
        Play("Attack" + (attackId + 1));
    }

    public void playSpecialAttack(int weaponId)
    {
        Play("SpecialAttack" + weaponId);
    }

    /// <summary>
    /// hurtId 0 is the flinch (Hurt1), any other the knock-back (Hurt2).
    /// </summary>
    public void playHurt(int hurtId)
    {
        Play(hurtId == 0 ? "Hurt1" : "Hurt2");
    }

    public void playDefendHurt()
    {
        Play("防御中受击");
    }

    public void playDead()
    {
        Play("Dead");
    }

    public void playSkill(int skillId)
    {
        Play("Skill" + skillId);
    }

    public void playSkillBQ()
    {
        Play("SkillBQ");
    }

    public void playSkillNext(int index)
    {
        Play("SkillNext" + index);
    }

    public void playResurrection()
    {
        Play("Resurrection");
    }

    public void playSuccess()
    {
        Play("Success");
    }

    public void playSelectRoleAni(int weaponId)
    {
        Play("Weapon" + weaponId + "Selected");
    }

    public void playWakeUp(int weaponId)
    {
        SetInteger("weaponId", weaponId);
        Play("WakeUp");
    }

    public void playSwing(int weaponId)
    {
        SetInteger("weaponId", weaponId);
        Play("WeaponSwing");
    }

    public void playCG(int cgId)
    {
        Play("CG" + cgId);
    }

    public void playFall()
    {
        Play("Fall");
    }

    public void playFallGround()
    {
        Play("FallGround");
    }

    public void playBounce()
    {
        Play("Bounce");
    }

    /// <summary>
    /// The state is spelled WingLeveUp, as the model controllers wait for it.
    /// </summary>
    public void playWingLevelUp(int weaponId)
    {
        SetInteger("weaponId", weaponId);
        Play("WingLeveUp");
    }

    public void playFail()
    {
        Play("Fail");
    }

    public void playPush()
    {
        Play("Push");
    }

    /// <summary>
    /// rollDir 1 rolls forward, any other backward.
    /// </summary>
    public void playPKRoll(int rollDir)
    {
        Play(rollDir == 1 ? "PK前进翻滚" : "PK后进翻滚");
    }

    public void playHurtFlyUp()
    {
        Play("PK受伤浮空");
    }

    public void playHurtFlyFall()
    {
        Play("PK受伤浮空下落");
    }

    public void playHurtFlyStand()
    {
        Play("PK受伤浮空落地起身");
    }

    public void playPKStart()
    {
        Play("PK开场");
    }

    public void playPKWin()
    {
        Play("PK胜利");
    }

    /// <summary>
    /// variant 0 falls dead on the ground, 1 after a finishing move.
    /// </summary>
    public void playPKDeadGround(int variant)
    {
        Play("PK倒地死亡" + (variant + 1));
    }

    public void PlayPKFinishStart()
    {
        Play("PK终结技试探");
    }

    public void PlayPKFinishRush()
    {
        Play("PK终结技冲刺");
    }

    public void PlayPKFinishAction()
    {
        Play("PK终结技施展");
    }

    public void PlayPKFinishHurt(int hurtId)
    {
        SetInteger("hurtId", hurtId);
        Play("PK终结技受伤");
    }
}
