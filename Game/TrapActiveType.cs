/// <summary>
/// What makes a TrapControl create its trap: the player coming within its distance, or entering its
/// trigger box (stored as an int in TrapControlData).
/// </summary>
public enum TrapActiveType
{
    距离,
    触发器,
}
