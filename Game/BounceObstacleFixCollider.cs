/*
 * Empty component with no fields or behaviour of its own.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BounceObstacleFixCollider : MonoBehaviour
{
}
