/// <summary>
/// GameEvent carrying a magnet duration that defaults to 10 when constructed without an argument.
/// </summary>
public class CharacterUseMagnetEvent : GameEvent
{
	public const string Name = "CHARACTER_US_MANET_EVT";
	public float duration;
	
	public CharacterUseMagnetEvent(float duration = 10f) : base(Name)
	{
		this.duration = duration;
	}
}
