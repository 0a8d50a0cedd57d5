/*
 * Data for a level's preview screen, copied in the constructor from a ModelLevelMessage that has
 * run analyzeData.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelLevelShowMessage
{
	public int id;
	public string[] starTargets;
	public int starNumber;
	public string target;
	public List<string> probablyRewardSpriteName;
	public List<Item>[] Star_Reward;
	public string levelTargetId;
	public List<Item> vipReward;
	public int physicalPoint;
	public ModelLevelMessage Full_Message;

	public ModelLevelShowMessage(ModelLevelMessage message, int starNum, int vipLevel)
	{
		this.id=message.levelID;
		this.starTargets=message.getTargetsDescription();
		this.starNumber=starNum;
		// getTargetDescription clamps starNum, so any value is accepted.
		this.target=message.getTargetDescription(starNum);
		this.probablyRewardSpriteName=message.getLevelRewardSpriteNames();
		this.Star_Reward=message.getStarReward();
		this.levelTargetId=message.levelTargetID;
		// vipLevel is 0-based here against the method's 1-based level, so 0 selects the first
		// tier.
		this.vipReward=message.getVIPRewardByVIPLevel(vipLevel+1);
		this.physicalPoint=message.physicalConsumption;
		this.Full_Message=message;
	}
}
