/*
 * Serializable plain data holding two endpoint vectors, a speed, a minimum distance, a rotation
 * smoothing factor and local transform values, with defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleMotorAttribute {
	public Vector3 PointA = new Vector3(0, 0, 2);
	public Vector3 PointB = new Vector3(0, 0, -2);
	public float Speed = 3.0f;
	public float MinDis = 0.2f;
	public float RoationSmooth = 5;
	public Vector3 localPosition;
	public Vector3 pointA;
	public Vector3 pointB;

	public Vector3 localScale = Vector3.one;
	public Quaternion localRotation = Quaternion.identity;
}
