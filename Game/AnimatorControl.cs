using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives one Animator of a model: plays its states by name, sets its parameters, tells which
/// state plays and how far it is, and holds it still for a hit-stop (freeze) or while the game
/// pauses. Either hold keeps the speed the animator had, and it comes back when neither is on.
/// </summary>
public class AnimatorControl : MonoBehaviour
{
    public Animator animator;

    // The triggers set here, so that ClearAllTrigger can take them all back.
    List<string> triggers = new List<string>();
    bool isFreeze;
    bool isGamePause;
    float speedBeforeHold = 1f;

    /// <summary>
    /// ani is the animator to drive; null takes the first one on this object or under it.
    /// </summary>
    public void Init(Animator ani)
    {
        animator = ani != null ? ani : GetComponentInChildren<Animator>();
    }

    public void SetTrigger(string name)
    {
        if (!triggers.Contains(name))
            triggers.Add(name);
        animator.SetTrigger(name);
    }

    public void ClearAllTrigger()
    {
        for (int i = 0; i < triggers.Count; i++)
            animator.ResetTrigger(triggers[i]);
        triggers.Clear();
    }

    public void SetInteger(string name, int value)
    {
        animator.SetInteger(name, value);
    }

    public void SetFloat(string name, float value)
    {
        animator.SetFloat(name, value);
    }

    /// <summary>
    /// Plays the state from its start.
    /// </summary>
    public void Play(string stateName)
    {
        animator.Play(stateName, 0, 0f);
    }

    /// <summary>
    /// Whether the state playing (with next, the one the animator is blending to) is name.
    /// </summary>
    public bool IsName(string name, bool next = false)
    {
        return StateInfo(next).IsName(name);
    }

    public bool IsTag(string tag, bool next = false)
    {
        return StateInfo(next).IsTag(tag);
    }

    public bool HasState(string name)
    {
        return animator.HasState(0, Animator.StringToHash(name));
    }

    /// <summary>
    /// How far the state playing is: 0 at its start, 1 at its end.
    /// </summary>
    public float GetCurrentStateNormalTime()
    {
        return StateInfo(false).normalizedTime;
    }

    /// <summary>
    /// The seconds the state playing has run.
    /// </summary>
    public float GetCurrentStateTime()
    {
        AnimatorStateInfo info = StateInfo(false);
        return info.normalizedTime * info.length;
    }

    /// <summary>
    /// The length of the state playing, in seconds.
    /// </summary>
    public float GetCurrentStateTotalTime()
    {
        return StateInfo(false).length;
    }

    public float GetNextStateNormalTime()
    {
        return StateInfo(true).normalizedTime;
    }

    public float GetNextStateTotalTime()
    {
        return StateInfo(true).length;
    }

    /// <summary>
    /// Whether the state playing has reached its end.
    /// </summary>
    public bool CheckAnimatorLastStateFinished()
    {
        return StateInfo(false).normalizedTime >= 1f;
    }

    /// <summary>
    /// Puts the state playing at normalizedTime (0 its start, 1 its end).
    /// </summary>
    public void SetAnimAtTime(float normalizedTime)
    {
        animator.Play(StateInfo(false).fullPathHash, 0, normalizedTime);
    }

    public void FreezePauseAnimator()
    {
        Hold(ref isFreeze, true);
    }

    public void FreezeResumeAnimator()
    {
        Hold(ref isFreeze, false);
    }

    public void GamePauseAnimator()
    {
        Hold(ref isGamePause, true);
    }

    public void GameResumeAnimator()
    {
        Hold(ref isGamePause, false);
    }

    void Hold(ref bool hold, bool on)
    {
        if (hold == on)
            return;
        if (on && !isFreeze && !isGamePause)
            speedBeforeHold = animator.speed;
        hold = on;
        animator.speed = isFreeze || isGamePause ? 0f : speedBeforeHold;
    }

    AnimatorStateInfo StateInfo(bool next)
    {
        return next ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
    }
}
