/*
 * A MonoBehaviour component that stores only an integer id.
 */
using UnityEngine;

public class CameraAdjustTool : MonoBehaviour
{
    public int id;
}
