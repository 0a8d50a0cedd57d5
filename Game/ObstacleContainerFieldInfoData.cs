/*
 * Holds the saved record of one obstacle container, which ObstacleGroup.CreateObstacleGroup turns
 * into an ObstacleContainer object with a BoxCollider, copying the ids onto the container and the
 * rest into an ObstacleContainerFieldInfo.
 */
using UnityEngine;

/// <summary>
/// An obstacle container of an obstacle plan in the level data (ObstacleGroupData.obstacleContainerList): its id, the
/// enemy field and wave it goes with, where it stands, its box and how it is set going and moves between two points.
/// </summary>
public class ObstacleContainerFieldInfoData : IDataSerializable
{
    [DataSerializable]
    public int containerId;

    [DataSerializable]
    public int enemyFieldId;

    /// <summary>
    /// Its key here is enemyContainerId, while the obstacle record stores its own under
    /// enemyContainerID; the two keys are not interchangeable.
    /// </summary>
    [DataSerializable]
    public int enemyContainerId;

    [DataSerializable]
    public Vector3 localPosition;

    /// <summary>
    /// A new record starts with no rotation and unit scale, not with an all-zero quaternion or zero
    /// scale.
    /// </summary>
    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;

    [DataSerializable]
    public Vector3 localScale = Vector3.one;

    [DataSerializable]
    public Vector3 center;

    [DataSerializable]
    public Vector3 size;

    [DataSerializable]
    public ActiveType activeType;

    [DataSerializable]
    public float activeDistance;

    [DataSerializable]
    public bool openDistanceMode;

    [DataSerializable]
    public float moveSpeed;

    [DataSerializable]
    public Vector3 PointB;

    [DataSerializable]
    public float rotationSmooth;

    [DataSerializable]
    public bool isLoop;

    [DataSerializable]
    public bool isRestart;

    /// <summary>
    /// Each field goes by ref under its own key; the keys, not the field names, are what the stored
    /// data is matched on, so a renamed field must keep its key.
    /// </summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("containerId", ref containerId);
        dataSerializer.Serialize("enemyFieldId", ref enemyFieldId);
        dataSerializer.Serialize("enemyContainerId", ref enemyContainerId);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("center", ref center);
        dataSerializer.Serialize("size", ref size);
        dataSerializer.Serialize("activeType", ref activeType);
        dataSerializer.Serialize("activeDistance", ref activeDistance);
        dataSerializer.Serialize("openDistanceMode", ref openDistanceMode);
        dataSerializer.Serialize("moveSpeed", ref moveSpeed);
        dataSerializer.Serialize("PointB", ref PointB);
        dataSerializer.Serialize("rotationSmooth", ref rotationSmooth);
        dataSerializer.Serialize("isLoop", ref isLoop);
        dataSerializer.Serialize("isRestart", ref isRestart);
    }
}
