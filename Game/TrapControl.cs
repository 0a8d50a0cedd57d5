/*
 * Scene marker that spawns a pooled trap and hands itself over as that trap's settings. With the
 * distance mode the trap spawns when the player comes within activeDis along z. With the trigger
 * mode it spawns when a Player-tagged collider enters the marker's trigger. Either way, isEnabled
 * allows one spawn per enable. Serialize and Deserialize move the settings and pose to and from
 * TrapControlData, and Deserialize builds the trigger box for the trigger mode.
 */
using UnityEngine;

/// <summary>
/// 拖拽场景内的陷阱之后根据gizmos上的方块碰撞器创建陷阱.
/// </summary>
public class TrapControl : MonoBehaviour {

    /// <summary>
    /// 陷阱的ID
    /// </summary>
    public int trapId;
    /// <summary>
    /// 陷阱的触发方式
    /// </summary>
    public TrapActiveType activeType;
    /// <summary>
    /// 陷阱的提前创建距离
    /// </summary>
    public float activeDis;
    /// <summary>
    /// 陷阱的伤害值
    /// </summary>
    public int attack;
    /// <summary>
    /// 陷阱在攻击时的时间间隔
    /// </summary>
    public float interval;
    /// <summary>
    /// 陷阱运动物体的速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 陷阱运动物体的角度
    /// </summary>
    public float angle;
    /// <summary>
    /// 陷阱运动物体的加速度
    /// </summary>
    public float accelerate;
    /// <summary>
    /// 陷阱运动物体的总时间
    /// </summary>
    public float totalTime;
    /// <summary>
    /// 陷阱运动物体的掉落时间数组
    /// </summary>
    public float[] dropTimes;

    /// <summary>
    /// 是否生效的标记
    /// </summary>
    bool isEnabled = false;

    private void OnEnable()
    {
        // Resets when the marker is enabled again, so a reused marker can spawn its trap once
        // more.
        isEnabled = false;
    }

    /// <summary>
    /// 延时生成陷阱
    /// </summary>
    private void LateUpdate()
    {
        if (!isEnabled && activeType == TrapActiveType.距离)
        {
            // Uses only the z gap. With the trap at z 100, the player at 70 and activeDis 30, the
            // trap spawns; it also spawns once the player is past, because the gap is then
            // negative.
            if (transform.position.z - PlayerControl.Instance.trans.position.z <= activeDis)
            {
                CreateTrap();
            }
        }
    }
    /// <summary>
    /// 碰到玩家就生成陷阱
    /// </summary>
    /// <param name="collider"></param>
    void OnTriggerEnter(Collider collider)
    {
        // Does not check activeType; any Player-tagged collider entering a trigger on this object
        // spawns the trap.
        if (!isEnabled && collider.CompareTag("Player"))
        {
            CreateTrap();
        }
    }

    /// <summary>
    /// 向对象池中获取一个陷阱
    /// 并进行初始化
    /// </summary>
    public void CreateTrap()
    {
        // Set before the pool lookup, so a missing trap id logs its error once instead of every
        // frame.
        isEnabled = true;
        GameObject go = SpawnManager.Instance.GetSpawnObject(SpawnType.陷阱, trapId);
        if (go == null) Debug.LogError("陷阱" + trapId + "不存在");
        else
        {
            // Parents with an identity local pose, so the trap takes the marker's position,
            // rotation and scale.
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            TrapBase trapBase = go.GetComponent<TrapBase>();
            // Runs after SetActive(true), so the trap's Awake, which records values that Init
            // relies on, has already run.
            trapBase.InitData(this);
        }
    }

    /// <summary>
    /// 序列化为TrapControlData
    /// </summary>
    /// <returns></returns>
    public TrapControlData Serialize()
    {
        TrapControlData trapControlData = new TrapControlData();
        trapControlData.localPosition = transform.localPosition;
        trapControlData.localRotation = transform.localRotation;
        trapControlData.localScale = transform.localScale;
        if (activeType == TrapActiveType.触发器)
        {
            //陷阱的触发器类型只能是触发器
            BoxCollider boxCollider = GetComponent<BoxCollider>();
            // Only the trigger mode stores box data, and it needs a BoxCollider on this object.
            trapControlData.colliderCenter = boxCollider.center;
            trapControlData.colliderSize = boxCollider.size;

        }
        else
        {
            //陷阱的触发器类型只能是距离
            trapControlData.activeDis = activeDis;
            //能距离激活的陷阱没有碰撞器
        }
        trapControlData.trapId = trapId;
        trapControlData.activeType = (int)activeType;
        trapControlData.attack = attack;
        trapControlData.interval = interval;
        trapControlData.speed = speed;
        trapControlData.angle = angle;
        trapControlData.accelerate = accelerate;
        trapControlData.totalTime = totalTime;
        if (dropTimes != null)
        {
            trapControlData.dropTimes = new float[dropTimes.Length];
            for (int i = 0; i < dropTimes.Length; i++)
            {
                trapControlData.dropTimes[i] = dropTimes[i];
            }
        }
        else
        {
            trapControlData.dropTimes = new float[0];
        }
        trapControlData.dropTimes = dropTimes;
        return trapControlData;
    }

    /// <summary>
    /// 从TrapControlData反序列化
    /// </summary>
    /// <param name="data"></param>
    public void Deserialize(TrapControlData data)
    {
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        transform.localScale = data.localScale;
        //设置层级
        HowinMonoUtil.SetLayer(gameObject, LayerMask.NameToLayer("Obstacle"));
        trapId = data.trapId;
        activeType = (TrapActiveType)data.activeType;
        if (activeType == TrapActiveType.触发器)
        {
            BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
            boxCollider.center = data.colliderCenter;
            boxCollider.size = data.colliderSize;
            // Marked as a trigger so OnTriggerEnter fires instead of a solid collision.
            boxCollider.isTrigger = true;
        }
        else
        {
            activeDis = data.activeDis;
        }
        attack = data.attack;
        interval = data.interval;
        speed = data.speed;
        angle = data.angle;
        accelerate = data.accelerate;
        totalTime = data.totalTime;
        // Copies the array so the marker does not share it with data; a null list becomes an empty
        // array, so dropTimes is never null after this.
        if (data.dropTimes != null)
        {
            dropTimes = new float[data.dropTimes.Length];
            for (int i = 0; i < dropTimes.Length; i++)
            {
                dropTimes[i] = data.dropTimes[i];
            }
        }
        else
        {
            dropTimes = new float[0];
        }
    }
}
