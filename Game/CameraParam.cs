/*
 * Holds one set of follow-camera values: distance, height, shift, field of view, far clip plane
 * and target position, each with a damping rate. Callers fill it and hand it to CameraFollow, or
 * copy another set into it with Clone.
 */
using UnityEngine;

public class CameraParam
{
	public float distance = 0f;
	public float height = 0f;
	public float shift = 0f;

	public float distanceDamping = 0f;
	public float shiftDamping = 0f;
	public float heightDamping = 0f;

	public float fileOfView = 0;
	public float farClipPlane = 0;
	public Vector3 targetPos = Vector3.zero;
	public float targetPosDamping = 0f;
	public float fieldOfViewDamping = 0f;
	public float farDamping = 0f;

    /// <summary>
    /// Copies every field from param into this instance and returns nothing. A null param throws
    /// NullReferenceException at the first read.
    /// </summary>
    public void Clone(CameraParam param)
    {
        this.distance = param.distance;
        this.height = param.height;
        this.shift = param.shift;
        this.distanceDamping = param.distanceDamping;
        this.shiftDamping = param.shiftDamping;
        this.heightDamping = param.heightDamping;
        this.fileOfView = param.fileOfView;
        this.farClipPlane = param.farClipPlane;
        this.targetPos = param.targetPos;
        this.targetPosDamping = param.targetPosDamping;
        this.fieldOfViewDamping = param.fieldOfViewDamping;
        this.farDamping = param.farDamping;
    }
}
