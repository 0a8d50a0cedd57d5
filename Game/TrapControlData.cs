/*
 * Holds one trap control's record in the level data: its transform, trigger box and activation
 * distance, the pooled trap id, and the settings of every trap kind. Serialize passes each field
 * through DataSerializer by reference under a key equal to its name.
 */
using UnityEngine;

/// <summary>
/// A TrapControl in the level data: its pose, its trigger box (trigger type) or distance, the pooled
/// trap it creates (trapId) and that trap's settings.
/// </summary>
public class TrapControlData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public Vector3 colliderCenter;

    [DataSerializable]
    public Vector3 colliderSize;

    /// <summary>
    /// Used when activeType is 距离; colliderCenter and colliderSize apply when it is 触发器.
    /// </summary>
    [DataSerializable]
    public float activeDis;

    [DataSerializable]
    public int trapId;

    /// <summary>
    /// A TrapActiveType, stored as an int.
    /// </summary>
    [DataSerializable]
    public int activeType;

    /// <summary>
    /// Every trap kind reads attack. The shooting trap reads interval, the pendulum reads speed,
    /// angle and accelerate, the rotating trap reads speed, and the plane reads speed, totalTime
    /// and dropTimes.
    /// </summary>
    [DataSerializable]
    public int attack;

    [DataSerializable]
    public float interval;

    [DataSerializable]
    public float speed;

    [DataSerializable]
    public float angle;

    [DataSerializable]
    public float accelerate;

    [DataSerializable]
    public float totalTime;

    /// <summary>
    /// May be null here; the plane's data swaps a null for an empty array.
    /// </summary>
    [DataSerializable]
    public float[] dropTimes;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("colliderCenter", ref colliderCenter);
        dataSerializer.Serialize("colliderSize", ref colliderSize);
        dataSerializer.Serialize("activeDis", ref activeDis);
        dataSerializer.Serialize("trapId", ref trapId);
        dataSerializer.Serialize("activeType", ref activeType);
        dataSerializer.Serialize("attack", ref attack);
        dataSerializer.Serialize("interval", ref interval);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("angle", ref angle);
        dataSerializer.Serialize("accelerate", ref accelerate);
        dataSerializer.Serialize("totalTime", ref totalTime);
        dataSerializer.Serialize("dropTimes", ref dropTimes);
    }
}
