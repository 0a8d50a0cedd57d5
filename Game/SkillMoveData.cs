using System;
using UnityEngine;

/// <summary>
/// One stop of a moving skill (SkillLLBD): after time seconds the enemies near point are hurt, then
/// the skill waits delay seconds before the next stop.
/// </summary>
[Serializable]
public class SkillMoveData
{
    public float time;
    public float delay;
    public Transform point;
}
