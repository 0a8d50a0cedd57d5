/*
 * GameEvent with no payload, identified only by its Name constant.
 */
using UnityEngine;

public class ModelLevelCompleteEvent : GameEvent
{
	public const string Name = "MODEL_LEVEL_COMPLETE_EVT";
	
	public ModelLevelCompleteEvent() : base(Name)
	{
		
	}
}
