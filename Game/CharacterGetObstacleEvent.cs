/*
 * GameEvent carrying the obstacle component as an untyped object, the PlayerControl involved and
 * an int type code. Listeners must cast obstacleComp themselves.
 */
using UnityEngine;

public class CharacterGetObstacleEvent : GameEvent
{
	public const string Name = "CHARACTER_GET_OBSTACLE_EVT";
	public object obstacleComp;
    public PlayerControl playerControl;
	public int type;
	public CharacterGetObstacleEvent(object obstacleComp,PlayerControl playerControl ,  int type) : base(Name)
	{
		this.obstacleComp = obstacleComp;
        this.playerControl = playerControl;
		this.type = type;
	}
}
