/*
 * Holds one recorded set of camera parameters as plain public fields and exchanges them with a
 * DataSerializer under string keys. Serialize is its only method, and it passes every field by
 * ref, so the serializer can read the current value and can also assign a loaded one back. The
 * fields fall into groups: a local transform, follow settings (distance, height, shift angle and
 * their dampings), timing and restore flags, a collider center and radius, and lens and target
 * values with their own dampings.
 */
using UnityEngine;

public class CameraParameterRecorderData : IDataSerializable
{
    #region public serialzable

    [DataSerializable]
    public string name;
    
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public int type;

    [DataSerializable]
    public bool isOnce;

    [DataSerializable]
    public bool playerStop;
    
    [DataSerializable]
    public float distance;

    [DataSerializable]
    public float height;

    [DataSerializable]
    public float shiftAngle;

    [DataSerializable]
    public float distanceDamping;

    [DataSerializable]
    public float heightDamping;
    

    [DataSerializable]
    public float shiftDamping;

    [DataSerializable]
    public bool isFollowTarget;

    [DataSerializable]
    public bool isLerpDamping;

    [DataSerializable]
    public float lerpDamping;

    [DataSerializable]
    public bool isAutoReset;

    [DataSerializable]
    public float duration;

    [DataSerializable]
    public bool isAutoRotate;

    [DataSerializable]
    public bool restorePreParam;

    [DataSerializable]
    public Vector3 colliderCenter;
    
    [DataSerializable]
    public float colliderRadius;

    [DataSerializable]
    public float fileOfView;

    [DataSerializable]
    public float farClipPlane;

    [DataSerializable]
    public Vector3 targetPos;

    [DataSerializable]
    public Vector3 targetRot;

    [DataSerializable]
    public float targetPosDamping;

    [DataSerializable]
    public float targetRotDamping;

    [DataSerializable]
    public float fieldOfViewDamping;

    [DataSerializable]
    public float farDamping;

    [DataSerializable]
    public bool restoreDemping;

    [DataSerializable]
    public bool isAutoRestore;

    [DataSerializable]
    public float autoRestoreTime;

    #endregion

    #region IDataSerializable implementation

    /// <summary>
    /// Each key string is spelled exactly like its field, and the serializer sees only the key, so
    /// a field rename and its key have to be kept in step by hand. A new field needs its own call
    /// here, because this method does not look at the DataSerializable attributes.
    /// </summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("name", ref name);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);

        // type is a plain int, and nothing in this class limits which values it may hold.
        dataSerializer.Serialize("type", ref type);

        dataSerializer.Serialize("isOnce", ref isOnce);
        dataSerializer.Serialize("playerStop", ref playerStop);
        dataSerializer.Serialize("distance", ref distance);
        dataSerializer.Serialize("height", ref height);
        dataSerializer.Serialize("shiftAngle", ref shiftAngle);
        dataSerializer.Serialize("distanceDamping", ref distanceDamping);
        dataSerializer.Serialize("heightDamping", ref heightDamping);
        
        dataSerializer.Serialize("shiftDamping", ref shiftDamping);
        dataSerializer.Serialize("isFollowTarget", ref isFollowTarget);
        dataSerializer.Serialize("isLerpDamping", ref isLerpDamping);
        dataSerializer.Serialize("lerpDamping", ref lerpDamping);
        dataSerializer.Serialize("isAutoReset", ref isAutoReset);
        dataSerializer.Serialize("duration", ref duration);
        dataSerializer.Serialize("isAutoRotate", ref isAutoRotate);
        dataSerializer.Serialize("restorePreParam", ref restorePreParam);
        dataSerializer.Serialize("colliderCenter", ref colliderCenter);
        dataSerializer.Serialize("colliderRadius", ref colliderRadius);
        // The key keeps the field's spelling fileOfView, which differs from fieldOfViewDamping
        // further down; both keys must stay as written to match the same entries.
        dataSerializer.Serialize("fileOfView", ref fileOfView);
        dataSerializer.Serialize("farClipPlane", ref farClipPlane);
        dataSerializer.Serialize("targetPos", ref targetPos);
        dataSerializer.Serialize("targetRot", ref targetRot);
        dataSerializer.Serialize("targetPosDamping", ref targetPosDamping);
        dataSerializer.Serialize("targetRotDamping", ref targetRotDamping);
        dataSerializer.Serialize("fieldOfViewDamping", ref fieldOfViewDamping);
        dataSerializer.Serialize("farDamping", ref farDamping);
        // restoreDemping is a bool flag, unlike the float damping values around it.
        dataSerializer.Serialize("restoreDemping", ref restoreDemping);
        dataSerializer.Serialize("isAutoRestore", ref isAutoRestore);
        dataSerializer.Serialize("autoRestoreTime", ref autoRestoreTime);
    }

    #endregion
}
