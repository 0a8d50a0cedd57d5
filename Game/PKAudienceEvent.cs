/// <summary>
/// Game event carrying one of two audience motions, dispatched under the fixed name
/// PKAudienceEvent.
/// </summary>
public class PKAudienceEvent : GameEvent {
	public const string name = "PKAudienceEvent";
	public enum AudienceMotion{
		欢呼,
		失望
	}

	public PKAudienceEvent.AudienceMotion motion;  
	public PKAudienceEvent(PKAudienceEvent.AudienceMotion motion) : base(name){
		this.motion = motion;
	}
}
