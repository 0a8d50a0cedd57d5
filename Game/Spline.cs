using UnityEngine;

/// <summary>
/// The spline an editor road carries beside its Ground (RoadModelGenerator removes it with the built road).
/// </summary>
public class Spline : MonoBehaviour
{
}
