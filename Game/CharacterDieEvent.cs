/// <summary>
/// GameEvent with no payload; listeners tell it apart only by its Name constant.
/// </summary>
public class CharacterDieEvent : GameEvent
{
	public const string Name = "CHARACTER_DIE_EVT";
	
	public CharacterDieEvent() : base(Name)
	{
	}
}
