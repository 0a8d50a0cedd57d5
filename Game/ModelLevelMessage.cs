/*
 * Config row for one level, plus the data derived from it and the saved progress. analyzeData must
 * run once after loading; it builds the star thresholds and the star and VIP reward tiers that the
 * later getters and star calculations index into. Status, stars and the success and failure counts
 * are not held in the object but in PlayerUtils, under keys ending in levelID. Drop items and
 * companion IDs are parsed on first request and cached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ModelLevelMessage : IComparable
{
	
	public int levelID;
	public int levelType;
	public string levelTargetID;
	public string iconSpriteName;
	public string targetDescription;
	public string description;
	public int physicalConsumption;
	public int open_need_starNum;
	public string Unit;
	public string Gift_Package_Reward_Str;
	public int completeType;
	public int limitTime;
	public int minNumber;
	public int completeCircle;
	public float targetValue;
	public string gameTweenIconSprite;
	public string companionIDs;
	public string dropItem;

    /// <summary>
    /// Level ID ranges: below 500 is normal, 500 to 599 is encouragement, and 501 among those is
    /// the endless run.
    /// </summary>
    public bool isNormal
    {
        get
        {
            return levelID < 500;
        }
    }

    public bool isEncouragement
    {
        get
        {
            return levelID >= 500 && levelID < 600;
        }
    }
	public bool isRunEndless{
		get{
			return levelID == 501;
		}
	}

	public int cameraID;

	public int cameraColorID;

	[System.NonSerialized]
	List<int> _companionIDs;

	[System.NonSerialized]
	List<DropItem> _dropItem;

	/// <summary>
	/// Parses dropItem as '#'-separated 'itemId_count_probability' triples; e.g. "3_10_50" gives
	/// CloneItem(3, 10) with probality 50. The list is built once and then shared, so later changes
	/// to dropItem aren't seen.
	/// </summary>
	public List<DropItem>  getDropItems()
	{
	 
		if (_dropItem == null) {
			_dropItem = new List<DropItem> ();
			if (!string.IsNullOrEmpty (dropItem)) {
				string[] items  =  dropItem.Split ('#');
				foreach( string eacharray in items)
				{
				
					string[] eachs  = eacharray.Split('_');
					DropItem di = new DropItem() ;
					di.item = ItemManager.instance.CloneItem( int.Parse(eachs[0]), int.Parse(eachs[1]));
					di.probality =  int.Parse(eachs[2]);
					_dropItem.Add(di);
				}
			}
		}

		return _dropItem;
	}

	/// <summary>
	/// IDs are '_'-separated; unparseable entries are logged and skipped. The result is cached like
	/// getDropItems.
	/// </summary>
	public List<int> getCompanionIDs()
	{
		if (_companionIDs == null) {
			_companionIDs = new List<int> ();
			if (!string.IsNullOrEmpty (companionIDs)) {
				string[] idTexts = companionIDs.Split ('_');
				foreach(string idText in idTexts)
				{
					int id;
					if(int.TryParse(idText , out id))
					{
						_companionIDs.Add(id);
					}
					else
					{
						HowinLog.Error("companionIDs :初始化失败");
					}

				}
			}
		}
		return _companionIDs;
	}

	public LevelStatue mStatue
	{
		get
		{
			return (LevelStatue)PlayerUtils.GetInt("game_level_statue_" + levelID);
		}
		set
		{
			PlayerUtils.Save("game_level_statue_" + levelID, (int)value);
		}
	}

	public int star
	{
		get
		{
			return PlayerUtils.GetInt("game_level_start_" + levelID);
		}
		set
		{
			PlayerUtils.Save("game_level_start_" + levelID, value);
		}
	}

	public int successTimes
	{
		get
		{
			return PlayerUtils.GetInt("level_success_" + levelID);
		}
		set
		{
			PlayerUtils.Save("level_success_" + levelID, value);
		}
	}

	public int failedTimes
	{
		get
		{
			return PlayerUtils.GetInt("level_failed_" + levelID);
		}
		set
		{
			PlayerUtils.Save("level_failed_" + levelID, value);
		}
	}


	[System.NonSerialized]
	private List<Item>[] _Star_Reward;

	[System.NonSerialized]
	private List<Item> _Gift_Package_Reward;

	[System.NonSerialized]
	private List<Item>[] _VIP_Reward;

	[System.NonSerialized]
	private int[] _Star_Condition;

	[System.NonSerialized]
	private Dictionary<Item,int> _Level_Reward;

	[System.NonSerialized]
	private int numberOfCoundGameOver;

    /// <summary>
    /// 关卡描述文本
    /// </summary>
    public string finishDescription = "";
	public string mapIconSprite = "";
	public string mapIconLock = "";
	public string mapCurIcon = "";
	public string Star_Condition_Str = "";
	public string Star_Reward_Str = "";
	public string level_reward_items_Str = "";
	public string level_reward_probability_Str = "";
	public string VIP_Reward_Str = "";
	public int expSuccess = 100;
	public int expFailed = 20;
	public int expRepeat = 70;
	public int gameSpeakID = -1;


	/// <summary>
	/// Rebuilds the arrays on each call. Star_Condition_Str is '#'-separated integers, e.g.
	/// "30#20#10" gives [30,20,10]; an empty or non-numeric part throws FormatException. Only an
	/// empty _Level_Reward is created here.
	/// </summary>
	public void analyzeData()
	{
		this._Star_Reward= ModelLevelUtil.ChangeStringToItemListArray(Star_Reward_Str);

		this._VIP_Reward = ModelLevelUtil.ChangeStringToItemListArray(VIP_Reward_Str);

		getCompanionIDs ();
		
		#region 处理 Star_Condition_Str

		//处理 Star_Condition_Str

		string[] strings= Star_Condition_Str.Split('#');
		this._Star_Condition= new int[strings.Length];

		for (int i = 0; i < this._Star_Condition.Length; i++) {

			this._Star_Condition[i] = int.Parse (strings [i]);

		}

		#endregion
		
		this._Level_Reward =new Dictionary<Item, int> ();
	}
	
	/// <summary>
	/// Level type 10 uses completeCircle. Otherwise falling thresholds return the third value and
	/// rising ones the first: [30,20,10] gives 10, and [10,20,30] also gives 10.
	/// </summary>
	public int getFinishGameNumber()
	{
        if (levelType == 10)
            return completeCircle;

		if( _Star_Condition[0] > _Star_Condition[1])
		{
			return _Star_Condition[2];
		}
		else
		{
			return _Star_Condition[0];
		}
	}

	public int getStartCondition(int star)
	{
		return _Star_Condition[star-1];
	}

    public int getLimitTime()
    {
        return limitTime;
    }



	public List<Item>[] getStarReward()
	{
		return _Star_Reward;
	}

	public List<Item> getGiftPackageReward()
	{
		return _Gift_Package_Reward;
	}

	public Dictionary<Item,int> getLevelReward()
	{
		return _Level_Reward;
	}

    public int[] getStarCondition()
    {
        return _Star_Condition;
    }

	/// <summary>
	/// The level is 1-based and clamped to the tier count: with 3 tiers, level 5 gives tier 3, and
	/// 0 or below gives a new empty list. The stored tier list itself is returned.
	/// </summary>
	public List<Item> getVIPRewardByVIPLevel(int level)
	{
		level= level> _VIP_Reward.Length ?_VIP_Reward.Length:level;

		return level <= 0 ? new List<Item>() : _VIP_Reward[level-1];
	}

	public List<Item>[] getVIPReward()
	{
		return _VIP_Reward;
	}

	/// <summary>
	/// 获取特定完成状态下的结果，返回结果应该展示"最多/最少 XX" （XX）等条件作为标题
	/// </summary>
	public string getTargetDescription(int starNum)
	{
		// Clamped to 0..Length-1 and used as a 0-based index. With [30,20,10] and "Collect X", 1
		// gives "Collect 20" and 5 gives "Collect 10"; every X is replaced.
		starNum=starNum<=0?0:(starNum>=_Star_Condition.Length?_Star_Condition.Length-1:starNum);
		return targetDescription.Replace("X",_Star_Condition[starNum].ToString());
	}

	public string[] getTargetsDescription()
	{
		// One entry per threshold, the number followed by Unit, e.g. 20 with Unit "s" gives "20s".
		string[] targets=new string[_Star_Condition.Length];
		for(int i=0;i<_Star_Condition.Length;i++)
		{
			targets[i]=getTargetSimpleMode(_Star_Condition[i]);
		}
		return targets;
	}
	

	public List<string> getLevelRewardSpriteNames()
	{
		List<string> spriteNames=new List<string>();
		foreach (KeyValuePair<Item,int> kvp in _Level_Reward)
		{
			spriteNames.Add(kvp.Key.spriteName);
		}
		return spriteNames;
	}


	/// <summary>
	/// 计算分数
	/// </summary>
	/// <param name="score">当前要计分的分数.</param>
	/// <returns></returns>
	public int getResultStarNum(int score)
	{

		if(score<=0)
		{
			return 0;
		}
			number = score;
		// Falling thresholds mean lower is better: the most stars n with score ≤ threshold n wins.
		// With [30,20,10], 15 gives 2 and 35 gives 0. Rising ones need score ≥ threshold, so
		// [10,20,30] with 25 gives 2.
		bool isMax=_Star_Condition[0]>_Star_Condition[1];
		if(isMax)
		{
		int starNumber=_Star_Condition.Length;
		for(;starNumber>0;starNumber--)
		{
			if(score<=_Star_Condition[starNumber-1])
			{
					return starNumber;
			}
		}
		return 0;
		}
		else
		{
			int starNumber=_Star_Condition.Length;
			for(;starNumber>0;starNumber--)
			{
				if(score>=_Star_Condition[starNumber-1])
					return starNumber;
			}
			return 0;
		}
	}

    /// <summary>
    /// Rates BASIC_SCORE against LEVEL_TARGET: a ratio up to 0.3 gives 1 star, up to 0.5 gives 2,
    /// and above that 3. E.g. 40 of 100 gives 2 stars. A target of 0 or less also falls to 3.
    /// </summary>
    public int getResultStarNums()
    {

        int target = GameDataManager.getVali(G_DataType.LEVEL_TARGET);
        int basic = GameDataManager.getVali(G_DataType.BASIC_SCORE);

        if (basic <= 0)
            return 0;

        double score = (double)basic / (double)target;

        if (score > 0 && score <= 0.3)
        {
            return 1;
        }
        else if (score > 0.3 && score <= 0.5)
        {
            return 2;
        }
        else
        {
            return 3;
        }

    }

	/// <summary>
	/// 关卡完成后有概率获得随机物品的更新机制
	/// </summary>
	/// <returns>The level complete reward.</returns>
	public List<Item> getLevelCompleteReward()
	{
		List<Item> items=new List<Item>();
		foreach (KeyValuePair<Item,int> kvp in _Level_Reward)
        {
			if(ModelLevelUtil.Probability(kvp.Value))
			{
				items.Add(kvp.Key);
			}
        }
		return items;
	}

	
    public int number;
	
	private string getTargetSimpleMode(int target)
    { 
         return  target + Unit;
		 
    }

	public int CompareTo(object obj)
	{
		ModelLevelMessage message=obj as ModelLevelMessage;
		if(message==null)
			throw new System.ArgumentException("obj");
		return this.levelID.CompareTo(message.levelID);
	}
}
