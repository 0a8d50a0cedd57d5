using UnityEngine;

/// <summary>
/// A push point of an obstacle plan (ObstacleGroupBase.pushPoints); the code uses only its type.
/// </summary>
public class PushPoint : MonoBehaviour
{
}
