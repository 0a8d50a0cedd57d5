/*
 * GameEvent with no payload, identified only by the Name constant handed to the base.
 */
using UnityEngine;

public class CharacterResurrectionEvent : GameEvent
{
	public const string Name = "CHARACTER_RESURRECTION_EVT";
	
	public CharacterResurrectionEvent() : base(Name)
	{
	}
}
