/*
 * Holds the results shown after a level ends, copied from the arguments and from a
 * ModelLevelMessage whose analyzeData has already run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameOverMessage
{
	public int  starNumber;
	public int vipLevel;
	public int bestStarNum=0;
	public string[] starTarget;
	public List<Item> rewardItems;
	public List<Item>[] Star_Reward;
	public List<Item> VIP_Reward;
	public string showLevelName;

	public ModelLevelMessage Full_Message;

	public GameOverMessage(ModelLevelMessage message, int starNum,int vipLevel,int bestStarNum)
	{
		HowinLog.Log( "vipLevel=" , vipLevel);
		// A VIP level of 0 is treated as 1 so the first VIP tier is used, since
		// getVIPRewardByVIPLevel(0) would give an empty list; with no stars the VIP reward stays
		// empty.
		if (vipLevel == 0) {
			vipLevel++;
		}
		this.starNumber=starNum;
		this.vipLevel=vipLevel;
		this.bestStarNum=bestStarNum;
		this.starTarget=message.getTargetsDescription();
		this.rewardItems=message.getLevelCompleteReward();

		this.Star_Reward=message.getStarReward();

		this.VIP_Reward = starNum>0 ? message.getVIPRewardByVIPLevel(vipLevel) :new List<Item>();

		this.Full_Message=message;

		showLevelName = VIPManager.getMessage (-1).vipName;
	}
}
