/*
 * GameEvent with no payload, told apart only by the Name constant passed to the base.
 */
using UnityEngine;

public class CharacterCleanObstacleEvent : GameEvent
{
	public const string Name = "CHARACTER_INVINCIBLE_EVT";
	
	public CharacterCleanObstacleEvent() : base(Name)
	{
	}
}
