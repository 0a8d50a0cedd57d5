/*
 * Stationary launcher that fires a bullet every data.interval seconds, counting only time while
 * any of its renderers is inside the main camera's view.
 */
using UnityEngine;

/// <summary>
/// 静态发射器类型的陷阱
/// </summary>
public class TrapStaticShoot : TrapBase
{

    TrapStaticShootData data;
    /// <summary>
    /// 子弹实体
    /// </summary>
    public GameObject bulletPrefab;
    /// <summary>
    /// 发射点
    /// </summary>
    public Transform shootPoint;
    /// <summary>
    /// 子弹的初速度
    /// </summary>
    public float shootOffset;
    /// <summary>
    /// 当前发射时间，发射后清0
    /// </summary>
    float curTime;

    protected override TrapDataBase GetTrapData()
    {
        data = new TrapStaticShootData();
        return data;
    }

    protected override void Init()
    {
        curTime = 0;
    }

    protected override void OnUpdate()
    {
        // The timer only advances while visible, so off-screen time does not count toward the next
        // shot.
        if (CheckTrapVisibleInCamera())
        {
            curTime += Time.deltaTime;
            if (curTime >= data.interval)
            {
                // Resets to zero rather than subtracting the interval, so any leftover time is
                // dropped; with interval 2, shots come after about every 2 s of visible time.
                curTime = 0;
                CreateBullet();
            }
        }
    }
    /// <summary>
    /// 创建子弹
    /// </summary>
    void CreateBullet()
    {
        // Without a prefab the timer still resets but nothing is fired.
        if (bulletPrefab)
        {
            GameObject go = Object.Instantiate(bulletPrefab);
            go.transform.position = shootPoint.position;
            go.SetActive(true);
            TrapBullet trapBullet = go.GetComponent<TrapBullet>();
            trapBullet.Init(shootOffset, data.attack, hurtType);
            if (MusicManager.instance) MusicManager.instance.PlayTrapAudio(MusicManager.Trap.Shoot);
        }
    }
}
