/*
 * Aircraft trap that flies forward at data.speed for data.totalTime. It drops a new bomb shell at
 * each scheduled time in data.dropTimes, then returns itself to the spawn pool.
 */
using UnityEngine;

/// <summary>
/// 飞机轰炸类型的陷阱
/// </summary>
public class TrapPlaneDropBomb : TrapBase
{

    /// <summary>
    /// 投掷点
    /// </summary>
    public Transform dropPoint;
    /// <summary>
    /// 实弹的预设
    /// </summary>
    public GameObject bombPrefab;

    TrapPlaneDropBombData data;
    /// <summary>
    /// 初始投掷点
    /// </summary>
    Vector3 m_originalPos;
    /// <summary>
    /// 当前的时间
    /// </summary>
    float curTime;
    /// <summary>
    /// 当前的子弹数量
    /// </summary>
    int bombIndex;

    protected override TrapDataBase GetTrapData()
    {
        data = new TrapPlaneDropBombData();
        return data;
    }

    protected override void Init()
    {
        // Drop positions are computed from this start point, not from the current drop point, so
        // each bomb lands where the drop point was at its scheduled time.
        m_originalPos = dropPoint.position;
        curTime = 0;
        bombIndex = 0;
    }

    protected override void OnUpdate()
    {
        if (curTime < data.totalTime)
        {
            curTime += Time.deltaTime;
            transform.position += transform.forward * data.speed * Time.deltaTime;

            // dropTimes must be ascending: the loop stops at the first time still ahead, bombIndex
            // skips those already dropped, and several bombs can drop in one frame.
            for (int i = bombIndex; i < data.dropTimes.Length; i++)
            {
                if (curTime >= data.dropTimes[i])
                {
                    // With speed 10 and a drop time of 1.5 the bomb appears 15 units forward of
                    // the start. The lateness curTime - dropTime is passed on to the shell.
                    CreateBombShell(m_originalPos + transform.forward * data.speed * data.dropTimes[i], curTime - data.dropTimes[i]);
                    bombIndex++;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            //消失
            SpawnManager.Instance.PutbackSpawnObject(gameObject);
        }
    }

    void CreateBombShell(Vector3 position, float deltaTime)
    {
        GameObject go = Object.Instantiate(bombPrefab);
        go.transform.position = position;
        go.SetActive(true);
        TrapBombShell trapBombShell = go.GetComponent<TrapBombShell>();
        // Passes the shell's height above the player along with damage, lateness and hurt type.
        trapBombShell.Init(data.attack, position.y - PlayerControl.Instance.trans.position.y, deltaTime, hurtType);
        if (MusicManager.instance) MusicManager.instance.PlayTrapAudio(MusicManager.Trap.Bomb);
    }
}
