/*
 * Carries camera adjustment values in a GameEvent sent under one Name string. Each constructor
 * fills only some fields and leaves the rest at zero.
 */
using UnityEngine;

public class ChangeCameraAttriEvent : GameEvent
{
	public const string Name = "CHANGE_CAMERA_ATTRI_EVT";
	public float shiftAngle;
	public Vector3 delta;
	public float heightMulti;
	public float distanceMulti;
    public float lookHeight;

	public ChangeCameraAttriEvent(float shiftAngle, Vector3 delta) : base(Name)
	{
		this.shiftAngle = shiftAngle;
		this.delta = delta;
	}
    /// <summary>
    /// With this constructor, delta stays Vector3.zero and lookHeight is 0 when it is omitted.
    /// </summary>
    public ChangeCameraAttriEvent(float shiftAngle, float heightMulti, float distanceMulti, float lookHeight = 0)
        : base(Name)
    {
        this.shiftAngle = shiftAngle;
        this.heightMulti = heightMulti;
        this.distanceMulti = distanceMulti;
        this.lookHeight = lookHeight;
    }
}
