/// <summary>
/// GameEvent with no payload, identified solely by the Name string passed to the base constructor.
/// </summary>
public class CharacterFlyByItemEvent : GameEvent
{
	public const string Name = "CHARACTER_USE_FLY_EVT";
	
	public CharacterFlyByItemEvent() : base(Name)
	{
	}
}
