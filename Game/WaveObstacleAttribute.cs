/*
 * Bobs a transform vertically by evaluating an animation curve each frame and adding the result to
 * its starting local height.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WaveObstacleAttribute
{

	public AnimationCurve WaterClip;
	public float swing = 0.5f;
	
	private Vector3 TempPos;
	private Transform Self;
	
	private Keyframe[] ks;

	public void Init(Transform tr)
	{
		Self = tr;
		TempPos = Self.localPosition;
	}

	public void Update()
	{
		// Adding world x and z to the curve time offsets the phase by position, so neighbouring
		// objects do not bob in step.
		Self.localPosition = new Vector3(
			Self.localPosition.x,
			WaterClip.Evaluate(Time.time + (Self.position.z + Self.position.x )) + TempPos.y ,
			Self.localPosition.z);
	}
	
	[ContextMenu("GetCurve")]
	public void GetCurve()
	{
		ks = new Keyframe[5];
		for (int i = 0;i < ks.Length;i++)
			ks[i] = new Keyframe(i * 0.25f, Mathf.Sin(Mathf.PI / 2 * i) * 0.5f);
		
		WaterClip = new AnimationCurve(ks);
		
		WaterClip.preWrapMode = WrapMode.PingPong;
		WaterClip.postWrapMode = WrapMode.PingPong;

		WaterClip.RemoveKey (2);
	}
}
