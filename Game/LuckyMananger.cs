/*
 * Lazily built singleton that holds the LuckyReward entries from the LuckyAtts config, keyed by
 * ID, plus a saved current ID. setNextLuckReward advances that ID by one, and getCurLuckyReward
 * returns null once the ID has no entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyMananger : MonoBehaviour {

	static LuckyMananger s_instance;

	const string  c_fileNameLuck = "LuckyAtts";

	Dictionary<int, LuckyReward> m_dictLucky = new Dictionary<int, LuckyReward>();

	/// <summary>
	/// Read and written through PlayerUtils on every access, so the position persists instead of
	/// living in this object.
	/// </summary>
	int m_curRewardID  
	{
		get{ 
			return PlayerUtils.GetInt("luckyManager_cur");
		}
		set{
			PlayerUtils.Save("luckyManager_cur" , value);
		}
	}


	public static LuckyMananger instance {
		get{
			if(ReferenceEquals(s_instance, null))
			{
				s_instance  = new LuckyMananger();
				s_instance.init();
			}
			return s_instance;
		}
	}
	void init()
	{
		LoadConfig();
	}

	void LoadConfig()
	{
		// Clearing first means a repeat LoadConfig, such as the one the callback makes, rebuilds
		// the table; Dictionary.Add throws on an ID already present.
		m_dictLucky.Clear();
		List<LuckyReward> list = new List<LuckyReward>();
		FileUtil.loadConfig(c_fileNameLuck,ref list,(string path)=>
			{
				LoadConfig();
			},false);

		foreach (LuckyReward eachData in list) {
			eachData.init();
			m_dictLucky.Add(eachData.ID, eachData);
		}
	}

	public int getCount()
	{
		return m_dictLucky.Count;
	}
	public LuckyReward getLuckyRewardByID(int ID)
	{
		if (m_dictLucky.ContainsKey (ID)) {
			return m_dictLucky [ID];
		}
		return null;
	}

	public LuckyReward getCurLuckyReward()
	{
		if (m_dictLucky.ContainsKey (m_curRewardID)) {
			return m_dictLucky [m_curRewardID];
		}
		return null;
	}

	public void setNextLuckReward()
	{
		m_curRewardID++;
	}
}
