/// <summary>
/// What sets a moving obstacle or container going: the player's distance, a time into its field, a
/// trigger box, an enemy's HP rate, an enemy's condition, the field's enemies all dead, or the player
/// reaching its origin.
/// </summary>
public enum ActiveType
{
    距离激活,
    时间激活,
    触发器激活,
    怪物血量激活,
    怪物条件激活,
    怪物死光激活,
    原点激活,
}
