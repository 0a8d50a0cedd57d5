/*
 * Assembly-internal GameEvent carrying a SpecialGameType and one optional int parameter that
 * defaults to 0.
 */
using UnityEngine;

internal class SpecialGameEvent : GameEvent
{
	public const string Name = "SPECIAL_GAME_EVT";

	public SpecialGameType eventType;
	public int param = 0;
	
	public SpecialGameEvent(SpecialGameType type, int _param = 0) : base(Name)
	{
		eventType = type;
		param = _param;
	}
}
