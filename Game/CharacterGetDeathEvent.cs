/*
 * GameEvent carrying the DeathType given to its constructor, sent under its Name constant.
 */
using UnityEngine;

public class CharacterGetDeathEvent : GameEvent
{
	public const string Name = "CHARACTER_GET_DEATH_EVT";
	public DeathType deathType;

	public CharacterGetDeathEvent(DeathType _deathType) : base(Name)
	{
		deathType = _deathType;
	}
}
