/// <summary>
/// GameEvent carrying a pet animator event type and one int parameter that defaults to 0.
/// </summary>
public class PetAnimatorEvent : GameEvent
{
    public const string Name = "Pet_Animator_Evt";

    public PetAnimatorEventType eventType;
    public int param = 0;

    public PetAnimatorEvent(PetAnimatorEventType type, int _param = 0)
        : base(Name)
    {
        eventType = type;
        param = _param;
    }
}
