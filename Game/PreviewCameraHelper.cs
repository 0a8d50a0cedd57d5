using UnityEngine;

/// <summary>
/// Marks a camera of a skill shown in the preview scene (SkillCollider adds it).
/// </summary>
public class PreviewCameraHelper : MonoBehaviour
{
}
