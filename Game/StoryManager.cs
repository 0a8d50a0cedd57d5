/*
 * Loads story rows and shows the matching dialogue either when a level is cleared (position 1) or
 * when it is entered (position 2). Saved per-kind level markers stop a story from popping up
 * twice. An optional callback is kept until DoCallBack runs it once.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so it stays null until this component has woken.
	/// </summary>
	public static StoryManager instance;
	
	public StoryClass[] storys;
	public List<StoryConfig> scs;

    //剧情结束回调函数
    public delegate void AfterStory();
    private AfterStory OnStoryFinished;

    void Awake()
    {
        instance = this;
    }
	
	/// <summary>
	/// Each marker is stored through PlayerUtils under its own key and reads as 0 when it has never
	/// been saved.
	/// </summary>
	public int LastStoryFrontLevel 
    {
        get
        {
            return PlayerUtils.GetInt("LastStoryFrontLevel",0);
        }
        set
        {
            PlayerUtils.Save("LastStoryFrontLevel", value);
        }
    }
    public int LastStoryBeginLevel
    {
        get
        {
            return PlayerUtils.GetInt("LastStoryBeginLevel", 0);
        }
        set
        {
            PlayerUtils.Save("LastStoryBeginLevel", value);
        }
    }
    public int LastStorySpecialLevel
    {
        get
        {
            return PlayerUtils.GetInt("LastStorySpecialLevel", 0);
        }
        set
        {
            PlayerUtils.Save("LastStorySpecialLevel", value);
        }
    }

	public void Initialize()
	{
		List<StoryConfig>  sc = new List<StoryConfig>();
        // OnCfgUpdateResult, passed to the loader, calls Initialize again for "StoryConfig", which
        // rebuilds scs and storys from scratch.
        FileUtil.loadConfig<List<StoryConfig>>("StoryConfig", ref sc, OnCfgUpdateResult);

		scs = sc;
		storys = new StoryClass[sc.Count];
		for (int i = 0; i < sc.Count; i++)
		{
			storys[i] = new StoryClass(sc[i]);
		}
	}
    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "StoryConfig")
        {
            Initialize();
        }
    }

	/// <summary>
	/// Linear search that returns the first match, or null if there is none. It throws if called
	/// before Initialize has set storys.
	/// </summary>
	public StoryClass GetStory(int levelId,int position)
	{
		for (int i = 0; i < storys.Length; i++)
		{
			if(storys[i].levelId == levelId && storys[i].storyPosition == position)
				return  storys[i];
		}
		return null;
	}

    /// <summary> 显示剧情的对话框(通关时显示) </summary>
    public void ShowStoryPanel()
    {
        int curLevel = ModelLevelManager.instance.CurLevelID;
        StoryClass sc = instance.GetStory(curLevel, 1);
        // Only a level higher than the saved marker shows its story. With a marker of 5, clearing
        // level 3 shows nothing.
        if(sc != null && curLevel > LastStoryFrontLevel)
        {
            LastStoryFrontLevel = curLevel; //防止多次弹出剧情
            ModelLevelUIController.ModelLevelImpl.ShowStoryPanel(sc);
        }
    }
    
    /// <summary> 显示剧情的对话框(进入关卡时显示) </summary>
    public bool IsShowStoryPanelBegin( AfterStory _callBack = null)
    {
        // The callback is stored even when false is returned, and it replaces any earlier one.
        OnStoryFinished = _callBack;

        int curLevel = ModelLevelManager.instance.CurLevelID;
        StoryClass sc = instance.GetStory(curLevel, 2);
        if (sc != null && curLevel > LastStoryBeginLevel)
        {
            LastStoryBeginLevel = curLevel; //防止多次弹出剧情
            ModelLevelUIController.ModelLevelImpl.ShowStoryPanel(sc);
            return true;
        }
        else return false;
    }

    /// <summary> 外部调用的发放奖励接口(剧情结束快关界面时调用) </summary>
    public void DoCallBack()
    {
        if (OnStoryFinished != null)
        {
            OnStoryFinished();
            // Cleared after running, so each registered callback fires at most once.
            OnStoryFinished = null;
        }
    }

    /// <summary>
    /// Resets all three markers and then shows the clear-time story for the current level.
    /// </summary>
    [ContextMenu("测试剧情对话")]
    public void TestStoryContent()
    {
        LastStoryFrontLevel = 0;
        LastStoryBeginLevel = 0;
        LastStorySpecialLevel = 0;
        ShowStoryPanel();
    }

}
