/*
 * Holds one polyline point's settings, namely its local position, the speed of the segment leaving
 * it and the activation rule that can pause motion there, and copies them to and from
 * BrokenLinePointData field by field, storing the activation enum as an int.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BrokenLinePointInfo
{
	public Vector3 point;
	public BrokenLineActiveType activeType;
	public float speed;
	public int fieldId;
	public int enemyContainerID;
	public float activeTime;
	public int activeEnemyID;
	public float enemyHpRate;
	
	public void Deserialize(BrokenLinePointData data){
		point = data.point;
		activeType = (BrokenLineActiveType)data.activeType;
		speed = data.speed;
		fieldId = data.fieldId;
		enemyContainerID = data.enemyContainerID;
		activeTime = data.activeTime;
		activeEnemyID = data.activeEnemyID;
		enemyHpRate = data.enemyHpRate;
	}

	public BrokenLinePointData Serialize(){
		BrokenLinePointData data = new BrokenLinePointData ();
		data.point = point;
		data.activeType = (int)activeType;
		data.speed = speed;
		data.fieldId = fieldId;
		data.enemyContainerID = enemyContainerID;
		data.activeTime = activeTime;
		data.activeEnemyID = activeEnemyID;
		data.enemyHpRate = enemyHpRate;
		return data;
	}
}
