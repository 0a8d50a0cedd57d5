/*
 * Base for scene traps. TrapControl calls InitData, which makes the subclass create its own data
 * object, fills that object from the TrapControl, and then runs the subclass Init. After that,
 * OnUpdate runs every frame but only while the game state is Running. Subclasses share the hurt
 * type, the damage path and a frustum visibility check.
 */
using UnityEngine;

public abstract class TrapBase : MonoBehaviour
{

    /// <summary>
    /// 碰撞ID
    /// </summary>
    public HurtType hurtType;
    /// <summary>
    /// 陷阱自身的渲染器
    /// </summary>
    Renderer[] renderers;
    /// <summary>
    /// 陷阱自身的数据
    /// </summary>
    TrapDataBase trapDataBase;

    /// <summary>
    /// 获取对应的陷阱数据：根据构造方法返回各自的陷阱数据
    /// </summary>
    /// <returns></returns>
    protected abstract TrapDataBase GetTrapData();

    /// <summary>
    /// 扩展方法
    /// </summary>
    protected abstract void Init();

    /// <summary>
    /// 扩展方法
    /// </summary>
    protected abstract void OnUpdate();

    /// <summary>
    /// 根据陷阱适配器初始化自己的陷阱数据
    /// </summary>
    /// <param name="trapControl"></param>
    public void InitData(TrapControl trapControl)
    {
        trapDataBase = GetTrapData();
        // GetTrapData has stored the same object in the subclass's own typed field, so filling it
        // here is what the subclass later reads.
        trapDataBase.Deserilize(trapControl);
        Init();
    }

    /// <summary>
    /// 触发UI一次受击效果，并使玩家滞后一会
    /// </summary>
    public void TriggerEnterEvent()
    {
        // Reads the attack value filled by InitData, so this is only valid after initialisation.
        PlayerControl.Instance.OnHurt(transform, hurtType, trapDataBase.attack);
    }

    /// <summary>
    /// 统一管理update
    /// </summary>
    void Update()
    {
        if (Master.GameState == GameState.Running)
        {
            OnUpdate();
        }
    }

    protected bool CheckTrapVisibleInCamera()
    {
        // Cached on first call and includes inactive renderers, so renderers switched on later are
        // still checked through activeSelf.
        if (renderers == null) renderers = GetComponentsInChildren<Renderer>(true);
        Plane[] planes = null;
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].gameObject.activeSelf)
            {
                // Frustum planes are computed once per call, and only if at least one renderer is
                // active.
                if (planes == null) planes = GeometryUtility.CalculateFrustumPlanes(CameraFollow.Instance.cam[0]);
                if (GeometryUtility.TestPlanesAABB(planes, renderers[i].bounds))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
