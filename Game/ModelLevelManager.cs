/*
 * Loads level definitions from the ModelLevelData config into a dictionary keyed by level ID, and
 * answers queries about the level selected in curLevelID. Entry checks, end-of-game settlement and
 * reward granting all read that selected level's entry, so CurLevelID must be set to a loaded ID
 * before they are called. Progress and star counts come from ModelLevelCompleteManager, stamina
 * from PhysicalSystem, inventory from ItemManager and VIP level from VIPManager. A config update
 * callback rebuilds the dictionary from scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class ModelLevelManager : MonoBehaviour
{

	const string  FILE_NAME = "ModelLevelData";

    #region 测试
    [ContextMenu("测试")]
    public void Test()
    {
		// Turns on debug mode, after which CheckCanGame skips the unlock and stamina checks
		// entirely.
		isDebug = true;
    }
    #endregion

    /// <summary>
    /// 为了提前看关卡
    /// </summary>
    int OPEN_MORE_LEVEL = 3;
    [ContextMenu("显示全部关卡")]
    public void ShowAllLevel()
    {
        OPEN_MORE_LEVEL = m_dictMessages.Count;
    }

    #region 参数

	bool isDebug = false;
    private int curLevelID;

	/// <summary>
	/// Filled only by LoadConfig, and each entry's key is that message's levelID.
	/// </summary>
	private Dictionary<int ,ModelLevelMessage> m_dictMessages = new Dictionary<int, ModelLevelMessage>();

	/// <summary>
	/// Stamina needed to enter a level; CheckCanGame checks this amount and, when asked, deducts
	/// it.
	/// </summary>
	public int costPhyForLevel = 8;

    #endregion

    #region 属性
	public int getLevelNumber()
	{
		return m_dictMessages.Count;
	}
	public Dictionary<int ,ModelLevelMessage> getModelLevelMessageDic()
	{
		return m_dictMessages;
	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException when curLevelID was never loaded, and the
	/// same holds for every method here that reads the current level.
	/// </summary>
	public ModelLevelMessage getModelLevelMessage()
	{
		return m_dictMessages [curLevelID];


	}

	public ModelLevelMessage getModelLevelMessage(int level)
	{
		return m_dictMessages [level];


	}
    #endregion
    #region get 方法组

    /// <summary>
    /// 得到当前关关卡显示模型数据
    /// 包括开始菜单界面，结束奖励界面
    /// </summary>
	public ModelLevelShowMessage getLevelShowMessage()
	{
		return new ModelLevelShowMessage(m_dictMessages[curLevelID], getLevelStarNumer(curLevelID), getPlayerVipLevel()); 
	}

    /// <summary>
    /// 得到要进行的游戏模型数据
    /// </summary>
    public ModelLevelGameMessage getModelLevelGameMessage()
    {
        return new ModelLevelGameMessage(m_dictMessages[curLevelID]); 
    }
    #endregion
    #region get账号关卡数据方法组
	public EnterGameResult CheckCanGame(bool usePhysic)
    {

		// The debug path records the current level in GameDataManager and succeeds without any
		// item checks; the normal path below does not write CUR_LEVEL.
		if( isDebug)
		{
			GameDataManager.setVal(G_DataType.CUR_LEVEL , curLevelID );
			return EnterGameResult.Success;
		}


		// The Open_Level count acts as the number of cleared levels: entering level 5 needs at
		// least 4, so level 1 is always open.
		if( ItemManager.instance.GetItem(ItemID.Open_Level).Count < curLevelID-1)
		{
			return EnterGameResult.Last_Level_Not_Complete;
		}
		
		// Stamina is checked before any is spent, so with usePhysic false this only reports
		// whether entry is affordable.
		if (ItemManager.instance.GetItem(ItemID.Physical).Count < costPhyForLevel)
			return EnterGameResult.Lock_Physical;

		if(usePhysic)
		{
			// If UseItem fails after the check above, the result is still reported as too little
			// stamina.
			if(!ItemManager.instance.UseItem(ItemID.Physical,costPhyForLevel))
			{
				return EnterGameResult.Lock_Physical;
			}
		}
		return EnterGameResult.Success;
    }

    public int getNextChanllegeLevel()
    {
        return  ModelLevelCompleteManager.instance.NextChallengeLevel();
    }
    #endregion
    #region 结算
    public ChallengeFailedResultMessage challengeFailed(int resultNum)
    {
        return new  ChallengeFailedResultMessage(m_dictMessages[curLevelID] ,resultNum);
    }


    public bool isChallegeFail(int resultNum)
    {
        int starNum = m_dictMessages[curLevelID].getResultStarNums();
        return starNum == m_dictMessages[curLevelID].getStarCondition().Length ? true : false;
    }

    public GameOverMessage gameOverAndGetReward(int resultNum,bool isSuccess,bool isGetReward)
    {
        ModelLevelMessage modelLvMsg = m_dictMessages[curLevelID];
        int starNum = modelLvMsg.getResultStarNums();
		GameOverMessage gameOverShowMessage = new GameOverMessage (modelLvMsg, starNum, getPlayerVipLevel (),getLevelStarNumer(curLevelID));
        //成功的关卡。开启关卡
		if( modelLvMsg.isNormal &&  isSuccess  )
		{
			ModelLevelCompleteManager.instance.UpdateMessage(resultNum ,starNum , gameOverShowMessage , false , false);
		}

        // Stores in PlayerPrefs under level_award whether the finished level was non-normal (1) or
        // normal (0).
        if (!modelLvMsg.isNormal)
        {
            PlayerPrefs.SetInt("level_award" , 1);
        }
        else
        {
            PlayerPrefs.SetInt("level_award", 0);
        }

	  return gameOverShowMessage;
    }
    #endregion
    #region 领奖方法组
    /// <summary>
    /// 领取VIP奖励。
    /// </summary>
	public void getVIPModelLevelReward ()
	{
		// VIP rewards are granted only for a VIP level above zero, using the reward list for that
		// level.
		if (getPlayerVipLevel () > 0) {
			getRewardByItems (m_dictMessages [curLevelID].getVIPRewardByVIPLevel (getPlayerVipLevel ()));
		}
	}
    #endregion


	#region 客户端本地计算方法组

	public int getAllStarNumbers()
	{
		return ModelLevelCompleteManager.instance.GetAllStarNumber();
	}

	#endregion

	#region 体力管理方法组
	public int getPhysicalNumber()
	{
		return PhysicalSystem.instance.getPhysicalPoint ();
	}

	public int getMaxPhysicalNumber()
	{
		return PhysicalSystem.instance.getPhysicalLimit ();
	}

	public string getRemainTimeForRecoverPhysicalString()
	{
		// Splits the remaining seconds into minutes and zero-padded seconds, so 125 gives "2:05".
		return (PhysicalSystem.instance.getPhysicalRecoverRemainTime () / 60).ToString ("D1") + ":" + (PhysicalSystem.instance.getPhysicalRecoverRemainTime () % 60).ToString ("D2");
	}

	public int getRemainTimeForRecoverPhysicalInt()
	{
		return PhysicalSystem.instance.getPhysicalRecoverRemainTime ();

	}

	public bool buyPhysical(int point)
	{
		return PhysicalSystem.instance.buyPhysicalByPoint (point);
	}

	public bool buyPermanent()
	{
		return PhysicalSystem.instance.buyPermanent ();
	}

	public bool isPermanent()
	{
		return PhysicalSystem.instance.isPermanent();
	}
	#endregion

	#region 初始化， 加载方法组

	public void Initialize()
	{
		LoadConfig ();
	}

    public void LoadConfig()
    {

        // Clearing first lets the update callback call this again without duplicate keys;
        // Dictionary.Add still throws if the config itself repeats a levelID.
        m_dictMessages.Clear();
        ModelLevelConfig.getInstance();
        List<ModelLevelMessage> list = new List<ModelLevelMessage> ();

		bool isloadLocal = FileUtil.loadConfig (FILE_NAME, ref list,OnCfgUpdateResult,false);
        if (list != null && list.Count > 0)
        {
            foreach (ModelLevelMessage eachData in list)
            {
                // Each entry is parsed before it is stored, so stored messages are ready for the
                // getters.
                eachData.analyzeData();
                m_dictMessages.Add(eachData.levelID, eachData);
            }
			// Completion data is initialised only when at least one level loaded.
			ModelLevelCompleteManager.instance.Init ();
        }
    }

    /// <summary>
    /// Passed to FileUtil.loadConfig as the update callback, and reloads only when the updated
    /// config is this file.
    /// </summary>
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == FILE_NAME)
        {
            LoadConfig();
        }
    }

	#endregion

	#region 其他方法组

    private int getLevelStarNumer(int level)
    {
        return ModelLevelCompleteManager.instance.GetStarNum(level);
    }

    /// <summary>
    /// 发放物品奖励
    /// </summary>
    public void getRewardByItems(List<Item> items)
    {
        foreach(Item item in items){
            // Each item's count is passed through CalcRewardResult and truncated to int; the
            // logged amount and the added amount use the same calculation.
            HowinLog.Log("Get item：" + item.spriteName + "\t" + (int)ModelLevelUIController.ModelLevelImpl.CalcRewardResult(item.Count)); 
            ItemManager.instance.AddItem(item.itemId, (int)ModelLevelUIController.ModelLevelImpl.CalcRewardResult(item.Count));
        }
        // The reward sound plays once after the loop, even for an empty list.
        ModelLevelUIController.ModelLevelImpl.PlayMusic(PlayMusicID.获得奖励);
    }

    #endregion

    public int getPlayerVipLevel()
    {
        return VIPManager.getVipLevel();
    }



	private static ModelLevelManager _instance;

	public int CurLevelID 
	{
		get
		{
			return curLevelID;
		}
		set
		{
			curLevelID=value;
		}
	}

	private void OnDisable()
	{
		
	}

	private ModelLevelManager()
	{
	}

	public static ModelLevelManager instance
	{
		get
		{
			// Finds the scene's component on first use and caches it; while none exists,
			// FindObjectOfType returns null and the search repeats on each access.
			if(_instance==null)
			{
				_instance=GameObject.FindObjectOfType(typeof(ModelLevelManager)) as ModelLevelManager;
			}
			return _instance;
		}
	}

    public int getLevelCount()
    {
        return m_dictMessages.Count - 3;
    }
}
