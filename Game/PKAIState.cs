/// <summary>
/// What the PK opponent is doing (PKAIControl.SetState); each state sets an AIActionState.
/// </summary>
public enum PKAIState
{
    出场,
    站立,
    前移,
    防御后退,
    翻滚,
    普通攻击,
    特殊攻击,
    技能攻击,
    受伤,
    受伤浮空,
    死亡,
    胜利,
    PK终结技起手,
    PK终结技前冲,
    PK终结技施展,
    PK终结技受伤,
}
