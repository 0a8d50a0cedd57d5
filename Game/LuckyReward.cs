/*
 * A configured reward: init turns reward, '#'-separated 'itemId,count' pairs (the default gives
 * two), into cloned Items in listItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyReward   {

	public int ID = 10;
	public string reward  = "1,100#200,300";
	public List<Item>   listItem = new List<Item>();

	public void init()
	{
		string[] ss = reward.Split ('#');
		foreach (string each in ss) 
		{
			string [] items = each.Split(',');

			listItem.Add(ItemManager.instance.CloneItem(int.Parse( items[0]) , int.Parse(items[1])));
		}
	}


}
