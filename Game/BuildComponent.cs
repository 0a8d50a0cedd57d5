/*
 * Moves an obstacle once the player comes close enough along the player's facing direction: it
 * slides toward an offset endpoint, spins about one of its own axes, or stays still, and can also
 * release a paused animation clip. Update checks the player each frame until activation, calls
 * Init once to fix the direction and endpoint, then runs the chosen motion. OnEnable and OnDisable
 * reset the trigger and animation so a re-enabled object arms again.
 */
using UnityEngine;

public class BuildComponent : MonoBehaviour
{
    public enum MoveType
    {
        两点移动 = 0,
        旋转 = 1,
        静止 = 2,
    }

    public enum RotateType
    {
        X轴 = 0,
        Y轴 = 1,
        Z轴 = 2,
    }

    public enum AnimType
    {
        无 = 0,
        暂停后播放一次 = 1,
    }

    private Transform trans;    // 物体的Transform

    private Transform playerTrans;  //玩家的对象

    public MoveType moveType = MoveType.两点移动;   // 模式的移动方式
    public RotateType rotateType = RotateType.X轴;  // 模式的翻转方式
    public AnimType animType = AnimType.无;     // 模式的动画播放方式    

    /// <summary>
    /// For 两点移动 this is the offset from the activation position to the endpoint; 旋转 does not read
    /// it.
    /// </summary>
    public Vector3 target;  // 移动和旋转的值
    /// <summary>
    /// Units per second for 两点移动, radians per second for 旋转 because UpdateRotation converts it to
    /// degrees.
    /// </summary>
    public float speed;     // 移动和旋转的速度
    public float acceration;    // 两点移动的加速度
    public float activeDis; // 与玩家的距离

    //动画组件
    public Animation anim;
    public ObstacleAnimClip animClip;

    private bool showEffect;          // 是否激活特效
    private bool isMoveEnd;          // 移动是否结束
    private bool isPlayAnim;        // 是否播放动画

    private Vector3 direction;  // 变化的方向
    private float startSpeed;    // 两点移动初始速度
    /// <summary>
    /// Despite the name, this holds the endpoint of the move: the position at activation plus
    /// target.
    /// </summary>
    private Vector3 startPos;   // 两点移动的起始点		

    void Awake()
    {
        trans = this.transform;
    }

    void OnEnable()
    {
        InitAnim();
    }

    private void OnDisable()
    {
        // Clearing these arms the proximity trigger and the motion again for the next enable; the
        // position is not restored.
        showEffect = false;
        isMoveEnd = false;
    }

    private void InitAnim()
    {
        if (animType == AnimType.暂停后播放一次)
        {
            if (anim != null && !animClip.name.Equals(""))
            {
                anim[animClip.name].time = 0;
                // Speed 0 holds the clip on its first frame until UpdateAnim sets the real speed
                // after activation.
                anim[animClip.name].speed = 0;
                anim.Play(animClip.name);
            }
        }
        isPlayAnim = false;
    }

    /// <summary>
    /// Runs once per activation, so the direction and endpoint stay fixed from the transform at
    /// that moment.
    /// </summary>
    private void Init()
    {
        if (moveType == MoveType.两点移动)
        {
            direction = target.normalized;
            startSpeed = speed;
            startPos = trans.position + target;
        }
        else if (moveType == MoveType.旋转)
        {
            switch (rotateType)
            {
                case RotateType.X轴:
                    direction = trans.right;
                    break;
                case RotateType.Y轴:
                    direction = trans.up;
                    break;
                case RotateType.Z轴:
                    direction = trans.forward;
                    break;
            }
        }
    }

    void Update()
    {
        // The dot product is the obstacle's distance ahead along the player's facing; any value at
        // or below activeDis activates it, including an obstacle behind the player.
        if (!showEffect)
        {
            if (playerTrans == null)
            {
                playerTrans = PlayerControl.Instance.trans;
            }
            //判断玩家对障碍物的方向
            //点乘结果为正 方向相同
            if (Vector3.Dot(playerTrans.forward, trans.position - playerTrans.position) <= activeDis)
            {
                showEffect = true;
                Init();
            }
        }
        else
        {
            // Only UpdateMoveTowards sets isMoveEnd, so rotation and 静止 keep updating as long as
            // the object is enabled.
            if (!isMoveEnd)
            {
                switch (moveType)
                {
                    case MoveType.两点移动:
                        UpdateMoveTowards();
                        break;
                    case MoveType.旋转:
                        UpdateRotation();
                        break;
                }
                UpdateAnim();
            }
        }
    }

    void UpdateAnim()
    {
        if (animType == AnimType.暂停后播放一次)
        {
            // isPlayAnim limits playback to once per enable, because OnEnable resets it through
            // InitAnim.
            if (!isPlayAnim)
            {
                isPlayAnim = true;
                if (anim != null && !animClip.name.Equals(""))
                {
                    anim[animClip.name].speed = animClip.speed;
                    anim[animClip.name].wrapMode = WrapMode.Once;
                    anim.Play(animClip.name);
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        if (moveType == MoveType.两点移动)
        {
            Color temp = Gizmos.color;
            Gizmos.color = Color.yellow;
            // After activation the planned path is drawn from the fixed points; before activation
            // it follows the current position.
            if (showEffect)
            {
                Gizmos.DrawLine(startPos - target, startPos);
            }
            else
            {
                Gizmos.DrawLine(transform.position, transform.position + target);
            }
            Gizmos.color = temp;
        }
    }

    private void UpdateMoveTowards()
    {
        float steps = 0.0f;

        // acceration值为0时，表示匀速移动
        if (acceration == 0.0f)
        {
            steps = startSpeed * Time.deltaTime;
        }
        else
        {
            // This frame's distance is v*dt + a*dt²/2, and then the speed is advanced; for
            // example, speed 2, acceration 4 and dt 0.5 give steps 1.5 and a new speed of 4.
            steps = startSpeed * Time.deltaTime + acceration * Mathf.Pow(Time.deltaTime, 2) / 2.0f;
            startSpeed += acceration * Time.deltaTime;
        }
        Vector3 targetPos = trans.position + direction * steps;
        // A non-positive dot means the next position reaches or passes the endpoint, so the object
        // snaps there and stops instead of overshooting.
        if (Vector3.Dot(direction, startPos - targetPos) <= 0.0f)
        {
            trans.position = startPos;
            isMoveEnd = true;
        }
        else
        {
            trans.position = targetPos;
        }
    }

    private void UpdateRotation()
    {
        // Rotates in world space about the axis captured in Init; for example, speed π gives 180
        // degrees per second.
        trans.Rotate(direction, speed * Mathf.Rad2Deg * Time.deltaTime, Space.World);
    }

    public void Serialize(BuildComponentInfo info)
    {
        // Enums are stored as ints. Deserialize casts them back and does not call Init, so new
        // values take effect at the next activation.
        info.moveType = (int)moveType;
        info.rotateType = (int)rotateType;
        info.animType = (int)animType;
        info.target = target;
        info.speed = speed;
        info.acceration = acceration;
        info.activeDis = activeDis;
        info.animClip = animClip;
    }

    public void Deserialize(BuildComponentInfo info)
    {
        moveType = (MoveType)info.moveType;
        rotateType = (RotateType)info.rotateType;
        animType = (AnimType)info.animType;
        target = info.target;
        speed = info.speed;
        acceration = info.acceration;
        activeDis = info.activeDis;
        animClip = info.animClip;
    }
}
