/*
 * Copies a level message's display and grading fields into a plain holder with its own
 * star-condition array.
 */
using UnityEngine;

public class ModelLevelGameMessage  
{
	public string iconSpriteName;
	public int[] starConditions;
	public string targetID;
	public string unit;
	public string gameRewardTweenIconSpriteName;
	public float minNumber;
	public int levelType;
	/// <summary>
	/// Reads getStarCondition, so analyzeData must already have run on message.
	/// </summary>
	public ModelLevelGameMessage(ModelLevelMessage message)
	{
		// The conditions go into a new array, so later writes to the message's array do not show
		// here.
		this.starConditions=new int[message.getStarCondition().Length];
		System.Array.Copy(message.getStarCondition(), this.starConditions, this.starConditions.Length);
		this.iconSpriteName=message.iconSpriteName;
		this.targetID=message.levelTargetID;
		this.unit=message.Unit;
		this.gameRewardTweenIconSpriteName=message.gameTweenIconSprite;
		// The int minNumber widens to float here.
		this.minNumber=message.minNumber;
		this.levelType = message.levelType;
	}

	
}
