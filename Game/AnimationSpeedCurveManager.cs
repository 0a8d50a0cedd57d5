/*
 * Shares an array of animation curves through a static instance assigned in Awake.
 */
using UnityEngine;

public class AnimationSpeedCurveManager : MonoBehaviour
{
	public static AnimationSpeedCurveManager instance;

	public AnimationCurve[] curves;

	void Awake()
	{
		instance = this;
	}
}
