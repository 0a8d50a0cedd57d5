/*
 * GameEvent carrying a duration value that has no default, so every sender supplies one.
 */
using UnityEngine;

public class CharacterGrowUpEvent : GameEvent
{
	public const string Name = "CHARACTER_GROW_UP_EVT";
	public float duration;
	
	public CharacterGrowUpEvent(float duration) : base(Name)
	{
		this.duration = duration;
	}
}
