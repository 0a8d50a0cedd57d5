/// <summary>
/// GameEvent carrying a flight duration that defaults to 5 when no argument is given.
/// </summary>
public class CharacterFlyByPetEvent : GameEvent
{
	public const string Name = "CHARACTER_FLY_BY_PET_EVT";
	public float duration;
	public CharacterFlyByPetEvent(float duration = 5) : base(Name)
	{
		this.duration = duration;
	}
}
