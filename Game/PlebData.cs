/*
 * Holds the settings for one pleb placement: its transform, trigger conditions, speed, animation,
 * spline path, prop drops and spawn lists. Serialize passes every one of these fields to a
 * DataSerializer under a string key. SetData copies that same set of fields from another instance.
 * Howin inspector attributes mark groups of fields, each running from a BoxStart attribute to a
 * BoxEnd attribute.
 */
using Howin;
using System;
using UnityEngine;

[Serializable]
public class PlebData : IDataSerializable
{
    /// <summary>
    /// Each field is passed by ref with a key equal to its name, so the serializer can read or
    /// assign it in place. Changing a key string changes the name the value is stored under.
    /// </summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        //Inspector隐藏
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);

        dataSerializer.Serialize("plebId", ref plebId);
        dataSerializer.Serialize("runState", ref runState);
        dataSerializer.Serialize("isHitNpc", ref isHitNpc);
        dataSerializer.Serialize("isHitPlayer", ref isHitPlayer);
        dataSerializer.Serialize("hitDistance", ref hitDistance);
        dataSerializer.Serialize("isOut", ref isOut);
        dataSerializer.Serialize("isIn", ref isIn);

        dataSerializer.Serialize("isChangeSpeed", ref isChangeSpeed);
        dataSerializer.Serialize("speedScale", ref speedScale);

        dataSerializer.Serialize("isPlayAnim", ref isPlayAnim);
        dataSerializer.Serialize("animName", ref animName);

        dataSerializer.Serialize("isSpline", ref isSpline);
        dataSerializer.Serialize("points", ref points);
        dataSerializer.Serialize("splineTime", ref splineTime);

        dataSerializer.Serialize("isDropProp", ref isDropProp);
        dataSerializer.Serialize("dropPropId", ref dropPropId);
        dataSerializer.Serialize("dropPropDelayTime", ref dropPropDelayTime);
        dataSerializer.Serialize("dropPropGapTime", ref dropPropGapTime);
        dataSerializer.Serialize("dropPropCountTotal", ref dropPropCountTotal);

        dataSerializer.Serialize("isSelfProp", ref isSelfProp);
        // This array overload takes a factory so the serializer can create a PlebDataPickupVO for
        // each element. The other fields are value types, strings or plain arrays and are passed
        // without one.
        dataSerializer.Serialize("selfSpawnDataList", ref selfSpawnDataList, DefaultDataSerializableFactory<PlebDataPickupVO>.Instance);
        dataSerializer.Serialize("selfSpawnId", ref selfSpawnId);

        dataSerializer.Serialize("isHitSpawn", ref isHitSpawn);
        dataSerializer.Serialize("hitSpawnIdList", ref hitSpawnIdList);

    }

    /// <summary>
    /// Value fields and strings are assigned directly, and so are the points and dropPropId arrays.
    /// selfSpawnDataList and hitSpawnIdList are rebuilt as new arrays owned by this instance.
    /// </summary>
    public void SetData(PlebData other)
    {
        localPosition = other.localPosition;
        localRotation = other.localRotation;
        localScale = other.localScale;
        plebId = other.plebId;
        runState = other.runState;
        isHitNpc = other.isHitNpc;
        isHitPlayer = other.isHitPlayer;
        hitDistance = other.hitDistance;
        isIn = other.isIn;
        isOut = other.isOut;

        isChangeSpeed = other.isChangeSpeed;
        speedScale = other.speedScale;

        isPlayAnim = other.isPlayAnim;
        animName = other.animName;

        isSpline = other.isSpline;
        // points is assigned by reference, so both instances share one array afterward, and an
        // element changed through either is seen by the other.
        points = other.points;
        splineTime = other.splineTime;

        isDropProp = other.isDropProp;
        // dropPropId is also shared by reference; it has no initializer, so a null here stays
        // null.
        dropPropId = other.dropPropId;
        dropPropDelayTime = other.dropPropDelayTime;
        dropPropGapTime = other.dropPropGapTime;
        dropPropCountTotal = other.dropPropCountTotal;

        isSelfProp = other.isSelfProp;
        // Throws NullReferenceException if other.selfSpawnDataList or any of its elements is null.
        // Each entry goes through the copy constructor, so no PlebDataPickupVO object is shared
        // with other. An empty source gives an empty copy.
        selfSpawnDataList = new PlebDataPickupVO[other.selfSpawnDataList.Length];
        for (int i = 0; i < selfSpawnDataList.Length; i++)
        {
            selfSpawnDataList[i] = new PlebDataPickupVO(other.selfSpawnDataList[i]);
        }
        selfSpawnId = other.selfSpawnId;

        isHitSpawn = other.isHitSpawn;
        // A null other.hitSpawnIdList throws here; an empty one gives an empty copy.
        hitSpawnIdList = new int[other.hitSpawnIdList.Length];
        for (int i = 0; i < hitSpawnIdList.Length; i++)
        {
            hitSpawnIdList[i] = other.hitSpawnIdList[i];
        }
    }

    //Inspector隐藏
    [HowinInspectorHide, DataSerializable]
    public Vector3 localPosition;
    [HowinInspectorHide, DataSerializable]
    public Quaternion localRotation;
    [HowinInspectorHide, DataSerializable]
    public Vector3 localScale;

    /// <summary>
    /// plebId starts at 1 and opens the first group, which runState closes. Every later group opens
    /// on a bool field and closes on the last field belonging to it.
    /// </summary>
    [HowinInspectorLabel("NPC ID"), HowinInspectorTag("NPC"), HowinInspectorBoxStart(true), DataSerializable]
    public int plebId = 1;
    [HowinInspectorLabel("行走状态"), HowinInspectorBoxEnd]
    public PlebRunState runState = PlebRunState.正常行走;

    [HowinInspectorLabel("NPC触发"), HowinInspectorTag("触发"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isHitNpc;
    [HowinInspectorLabel("玩家触发"), DataSerializable]
    public bool isHitPlayer;
    [HowinInspectorLabel("触发距离"), HowinInspectorBoxEnd, DataSerializable]
    public float hitDistance = 10;

    [HowinInspectorLabel("是否离开"), HowinInspectorTag("状态"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isOut;
    [HowinInspectorLabel("是否进入"), HowinInspectorBoxEnd, DataSerializable]
    public bool isIn;

    [HowinInspectorLabel("是否改变速度"), HowinInspectorTag("速度"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isChangeSpeed = false;
    [HowinInspectorLabel("相对于玩家的速度"), HowinInspectorBoxEnd, DataSerializable]
    public float speedScale = 1;

    [HowinInspectorLabel("是否播放动画"), HowinInspectorTag("动画"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isPlayAnim = false;
    [HowinInspectorLabel("动画名字"), HowinInspectorBoxEnd, DataSerializable]
    public string animName = "";

    [HowinInspectorLabel("是否走引导线"), HowinInspectorTag("引导线"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isSpline = false;
    /// <summary>
    /// Starts as an empty array rather than null, so reading points.Length works before any data is
    /// loaded.
    /// </summary>
    [DataSerializable]
    public Vector3[] points = new Vector3[0];
    [HowinInspectorLabel("引导线时间"), HowinInspectorBoxEnd, DataSerializable]
    public float splineTime = 2;

    [HowinInspectorLabel("是否掉落物品"), HowinInspectorTag("掉落物品"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isDropProp = false;
    [HowinInspectorLabel("掉落物品ID")]
    [DataSerializable]
    public int[] dropPropId;
    [HowinInspectorLabel("掉落物品延时时间")]
    [DataSerializable]
    public float dropPropDelayTime;
    [HowinInspectorLabel("掉落物品间隔时间")]
    [DataSerializable]
    public float dropPropGapTime;
    [HowinInspectorLabel("掉落物品总量"), HowinInspectorBoxEnd]
    [DataSerializable]
    public float dropPropCountTotal;

    [HowinInspectorLabel("是否改变自身道具属性"), HowinInspectorTag("自身道具"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isSelfProp = false;
    /// <summary>
    /// Starts empty, like hitSpawnIdList, so SetData can read Length from a freshly constructed
    /// source without throwing.
    /// </summary>
    [DataSerializable(visible = false, factory = typeof(PlebDataPickupVOFactory))]
    public PlebDataPickupVO[] selfSpawnDataList = new PlebDataPickupVO[0];
    [HowinInspectorLabel("自身道具ID"), HowinInspectorBoxEnd, DataSerializable]
    public int selfSpawnId = 1;

    [HowinInspectorLabel("是否改变可收集道具"), HowinInspectorTag("可收集道具"), HowinInspectorBoxStart(false), DataSerializable]
    public bool isHitSpawn = false;
    [DataSerializable]
    public int[] hitSpawnIdList = new int[0];
    [HowinInspectorBoxEnd]
    public bool isHitSpawnTest;
}
