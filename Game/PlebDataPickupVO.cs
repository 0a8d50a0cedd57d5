/*
 * Holds one pickup entry, a type and a count, as kept in PlebData.selfSpawnDataList. Serialize
 * passes both fields by key, and SetData copies them.
 */
using Howin;
using System;
using UnityEngine;

[Serializable]
public class PlebDataPickupVO : IDataSerializable
{
    [HowinInspectorLabel("道具类型")]
    public PlebDataPickupType type = PlebDataPickupType.积分;
    [HowinInspectorLabel("道具数量")]
    public int num;

    public PlebDataPickupVO()
    {

    }

    /// <summary>
    /// PlebData.SetData uses this to copy entries; other must not be null.
    /// </summary>
    public PlebDataPickupVO(PlebDataPickupVO other)
    {
        SetData(other);
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("type", ref type);
        dataSerializer.Serialize("num", ref num);
    }

    public void SetData(PlebDataPickupVO other)
    {
        this.type = other.type;
        this.num = other.num;
    }
}
