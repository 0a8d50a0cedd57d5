/*
 * Serializable player data: an ID, two int totals and an int array of levels.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[System.Serializable]
public class PlayerGameDates
{
	public int Integration;
	
	public  int Glod;
	public int  PlayerID;
	public int[] Levels;
	
}
