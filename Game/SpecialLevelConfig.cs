/*
 * Holds one special-level config row. InitData must run first, because GetExtraRewards returns
 * rewardsList, which is null until InitData sets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialLevelConfig
{
    public int ChId;		
    public int LevelId;		
    public int ChCount;		
    public int MainRewardId;		
    public string ExtraRewards;
	private List<Item> rewardsList;
	
	public void InitData()
	{
		rewardsList = ConfigAnalyse.ChangeStringToItems(ExtraRewards);
	}
	public List<Item> GetExtraRewards()
	{
		return rewardsList;
	}
}
