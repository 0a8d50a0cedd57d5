/*
 * Keeps a protected NPC's hp and defence as editable fields, passes them with its transform to
 * LevelModelManager on creation, and copies the transform and stats to and from
 * ProtectedNpcControlData.
 */
using UnityEngine;

public class ProtectedNpcControl : MonoBehaviour
{
    public int hp;
    public int defend;

    public void OnCreate()
    {
        LevelModelManager.Instance.OnCreateProtectedNpc(transform, hp, defend);
    }

    public ProtectedNpcControlData Serialize()
    {
        return new ProtectedNpcControlData()
        {
            localPosition = transform.localPosition,
            localRotation = transform.localRotation,
            localScale = transform.localScale,
            hp = hp,
            defend = defend
        };
    }

    public void Deserialize(ProtectedNpcControlData data)
    {
        // Local values are restored, so placement depends on the current parent.
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        transform.localScale = data.localScale;
        hp = data.hp;
        defend = data.defend;
    }
}
