/*
 * Singleton that links level results to saved progress. Unlocked levels follow the count of the
 * Open_Level item. Init opens level 1 if any are held, registers for item-count changes and marks
 * levels 1 through that count (capped at the level total) Open, and does so again whenever an
 * Open_Level change is dispatched. UpdateMessage saves a finished level's stars, raises the count
 * and pays star rewards, and the getters read ModelLevelManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Message=GameMessage.Message;

public class ModelLevelCompleteManager
{
	private const string COMPLETE_MESSAGE = "complete_message";


	private List<ModelLevelCompleteMessage> completeMessages;

	private static ModelLevelCompleteManager _instance;

	public void UpdateMessage(int score, int starNum,GameOverMessage messge, bool isTimeLimit = false, bool isOpenNext = false)
	{
		ModelLevelMessage modelLevelMsg=  ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID);
		// Stars never drop: a replay with fewer stars keeps the saved best.
		if ( modelLevelMsg.star < starNum)
		{
			modelLevelMsg.star =  starNum;
		}
		if( modelLevelMsg.star > 0 &&   modelLevelMsg.mStatue != LevelStatue.Open)
		{
			modelLevelMsg.mStatue = LevelStatue.Open;
		}
		int icount = ItemManager.instance.GetItem( ItemID.Open_Level).Count;
		HowinLog.Log(new object[]{"star", modelLevelMsg.star});
		// After a pass, the Open_Level count is raised to this level's ID if it is lower. Clearing
		// level 5 while holding 3 adds 2, so openLevel covers levels 1 to 5; a larger count is
		// left as is.
		if(starNum>0 && icount < modelLevelMsg.levelID)
		{
			ItemManager.instance.AddItem( ItemID.Open_Level ,modelLevelMsg.levelID - icount);
		}
		// Grants the Star_Reward tiers of the stars earned above the previous best (the message's
		// bestStarNum), so a replay pays only for new stars.
		for( int i = messge.bestStarNum ; i < starNum && i < messge.Star_Reward.Length ; ++i)
		{
			// The outer bound also stops at Star_Reward.Length, so stars past the configured tiers
			// pay nothing; e.g. best 1 and now 3 pays the tiers at indices 1 and 2.
			for( int j =0; j<messge.Star_Reward[i].Count; ++j)
			{
				ItemManager.instance.AddItem(messge.Star_Reward[i][j].itemId, messge.Star_Reward[i][j].Count);
			}
		}
	}

	public int GetStarNum(int level)
	{
		return ModelLevelManager.instance.getModelLevelMessage( level).star;
	}
	public string getMapIcon(int level)
	{
		return ModelLevelManager.instance.getModelLevelMessage( level).mapIconSprite;
	}
	public string getMapIconLock(int level)
	{
		return ModelLevelManager.instance.getModelLevelMessage( level).mapIconLock;
	}

	public string getMapCurIcon(int level)
	{
		return ModelLevelManager.instance.getModelLevelMessage( level).mapCurIcon;
	}


	public int getLevelCount()
	{
		return ModelLevelManager.instance.getLevelNumber();
	}


	public Dictionary<int, ModelLevelMessage> getLevelMessageDic()
	{
		return ModelLevelManager.instance.getModelLevelMessageDic();
	}

	/// <summary>
	/// Index of the first entry that can't be challenged, or the list's count when every entry can.
	/// </summary>
	public int NextChallengeLevel()
	{
		for(int i = 0 ; i < completeMessages.Count ;i++)
		{
			if(!completeMessages[i].CanChallenge)
			{
				return i;
			}
		}
		return completeMessages.Count;
	}

	public int GetAllStarNumber()
	{
        int num = 0;
		ModelLevelMessage model;
		int level =  ModelLevelManager.instance.getLevelCount();
		// Only unlocked levels count: with 20 levels and an Open_Level count of 4, the stars of
		// levels 1 to 4 are summed.
		level = Mathf.Min(level,  ItemManager.instance.GetItem( ItemID.Open_Level).Count );

		for(int i = 0 ; i < level ; i++)
		{
			model=  ModelLevelManager.instance.getModelLevelMessage(i+1);
            num += model.star;
		}
        return num;
	}


	public void Init()
	{
		Read ();
		//监听item count change 事件。 检查是否有开启关卡的
		GameEventDispatcher.addListener( "ItemCountChangeEvent",OnItemCountChangeEvent);

		// Applies the current count once at startup, since the listener only reacts to later
		// changes.
		openLevel ();
	}

	public void OnItemCountChangeEvent(object sender ,GameEvent evet)
	{
		ItemCountChangeEvent evt = (ItemCountChangeEvent)evet;
		if(evt.itemId == ItemID.Open_Level)
		{
			openLevel ();
		}

	}

	void openLevel ()
	{
		Item opLev = ItemManager.instance.GetItem (ItemID.Open_Level);
		int levelCount = ModelLevelManager.instance.getLevelCount ();
		levelCount = Mathf.Min (levelCount, opLev.Count);
		ModelLevelMessage  modelLevelMsg;
		for (int i = 0; i < levelCount; ++i) {
			modelLevelMsg = ModelLevelManager.instance.getModelLevelMessage (i + 1);
			modelLevelMsg.mStatue = LevelStatue.Open;
		}
	}

	void Read()
	{
		Item opLev = ItemManager.instance.GetItem (ItemID.Open_Level);
		if (opLev.Count > 0) {
			ModelLevelMessage  modelLevelMsg=  ModelLevelManager.instance.getModelLevelMessage(1);
			if( modelLevelMsg.mStatue != LevelStatue.Open)
			{
				modelLevelMsg.mStatue = LevelStatue.Open;
			}
		}
	}

	void Save()
	{

	}

	private ModelLevelCompleteManager()
	{
	}

	public static ModelLevelCompleteManager instance
	{
		get
		{
			if(_instance==null)
			{
				_instance=new ModelLevelCompleteManager();
			}
			return _instance;
		}
	}

}
