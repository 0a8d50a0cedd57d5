/// <summary>
/// Serializable spline description holding point positions, a duration value and a close flag.
/// </summary>
[System.Serializable]
public class CameraSplineData 
{
	public UnityEngine.Vector3[] points;
	public float duration;
	public bool close;
}
