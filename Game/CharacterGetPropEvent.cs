/*
 * GameEvent carrying the PlayerControl that got a prop, its PropSpawnType, an item id and a
 * duration. The constructor takes itemID before duration, the reverse of the field order.
 */
using UnityEngine;

public class CharacterGetPropEvent : GameEvent
{
	public const string Name = "CHARACTER_GET_PROP_EVT";
	public PlayerControl playerCtrl;
	public PropSpawnType propType;
	public float duration;
    public int itemID;

	public CharacterGetPropEvent(PlayerControl playerCtrl, PropSpawnType propType, int itemID,float duration) : base(Name)
	{
        this.playerCtrl = playerCtrl;
		this.propType = propType;
        this.itemID = itemID;
		this.duration = duration;
	}
}
