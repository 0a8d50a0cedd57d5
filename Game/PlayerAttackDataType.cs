/// <summary>
/// Which attack data an attack plays: a combo step, the special attack or the PK finisher's wind-up.
/// </summary>
public enum PlayerAttackDataType
{
    普通攻击,
    特殊攻击,
    终结技起手,
}
