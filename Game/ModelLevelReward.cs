/*
 * A level's bonus reward. init parses RewardItem, '#'-separated 'itemId_count' pairs, into cloned
 * Items. getReward then marks the reward claimed in saved data, adds each item and shows one alert
 * listing them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelLevelReward  { 

	public int LevelID;

	public string RewardItem = "2_500#1_20";



	List<Item> _listItem;


    public void init()
    {
        _listItem = new List<Item>();

        string[] items =  RewardItem.Split('#');

        foreach (string eacharray in items)
        {

            string[] eachs = eacharray.Split('_');
            _listItem.Add( ItemManager.instance.CloneItem(  int.Parse(eachs[0]), int.Parse(eachs[1])));


        }

    }


	/// <summary>
	/// 表示倍激励 是否获得奖励
	/// </summary>
	public bool isGet {
		get {
			return PlayerUtils.GetInt ("Model_level_Reward__" + LevelID) == 1;
		}
		set {
			PlayerUtils.Save("Model_level_Reward__" + LevelID,value?1:0);
		}
	}



    public List<Item> listItem
    {
		get { return _listItem; }
    }

    /// <summary>
    /// init must run first, otherwise listItem is null and the loop throws; isGet is saved before
    /// any item is added.
    /// </summary>
    public void getReward()
    {
        isGet = true;
        string msg = "Congratulations!You get:";

        foreach (Item item in listItem)
        {
            ItemManager.instance.AddItem(item.itemId, item.Count);

            msg +=  item.name + "X" + item.Count + "\n";
        }
        UIManager.instance.showAlertTip(msg);

    }

}
