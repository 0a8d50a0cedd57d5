/// <summary>
/// GameEvent carrying a player animator event type and two optional int parameters, both 0 when
/// omitted, as in the Run and Stand dispatches.
/// </summary>
public class PlayerAnimatorEvent : GameEvent
{
    public const string Name = "Player_Animator_Evt";

    public PlayerAnimatorEventType eventType;
    public int param1 = 0;
    public int param2 = 0;

    public PlayerAnimatorEvent(PlayerAnimatorEventType type, int _param1 = 0, int _param2 = 0)
        : base(Name)
    {
        eventType = type;
        param1 = _param1;
        param2 = _param2;
    }
}
