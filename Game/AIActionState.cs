/// <summary>
/// The states of the PK opponent's actions (PKAIAction), the counterparts of PlayerAction.ActionState.
/// </summary>
public enum AIActionState
{
    None,
    Stand,
    Run,
    Attack,
    Skill,
    SkillBQ,
    SkillNext,
    Hurt,
    Dead,
    CG,
    Bounce,
    Fall,
    EndSkill,
    Push,
    SpecialAttack,
    DefendMoveBack,
    Roll,
    HurtFlyUp,
    HurtFlyFall,
    HurtFlyStand,
    RiseUp,
    PKStart,
    PKFinishStart,
    PKFinishRush,
    PKFinishAction,
    PKFinishHurt,
    PKDead,
    PKWin,
}
