/*
 * Serializable data for one level: a price, two float bonuses and a boat model.
 */
using UnityEngine;
[System.Serializable]
public class LevelDates 
{
	public int Price;
	public float  GoldAdd;
	
	public float  IntegrationAdd;
	public GameObject BoatMod;
	
}
