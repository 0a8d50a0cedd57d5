/*
 * Runs one enemy field: a trigger zone along the z axis that spawns its enemy waves in order once
 * the player walks past its origin, then tracks when each wave ends. Init resets state and spawns
 * wave 0's ActivityType.场触发 enemies, while Update first waits for the player and for any
 * unfinished CG obstacles, then activates the field. After that Update counts down each wave's
 * interval and spawns time-ordered enemies, capped by maxEnemyCount when isLimitCount is set. When
 * everything is dead it advances waveCounter, and it reports elapsed time and wave ends to the
 * obstacle lists. Serialize and Deserialize turn the layout to and from EnemyFieldData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EnemyField : MonoBehaviour
{
    public Transform start;
    public Transform end;
    public bool isBossRange;
    public Transform bossLeft;
    public Transform bossRight;
    /// <summary>
    /// Waves in play order; Serialize sorts them by containerID, and an index here is the wave
    /// number that waveCounter walks through.
    /// </summary>
    private EnemyContainer[] enemyWaves;

    private ProtectedNpcControl protectedNpcCtrl;
    
    private int id;
    /// <summary>
    /// False until the player first reaches the field; Update's spawning branch runs only once it
    /// is true.
    /// </summary>
    private bool showEnemy;
    /// <summary>
    /// Seconds elapsed within the current wave, compared against each enemy's activeTime; reset to
    /// 0 when a wave ends.
    /// </summary>
    private float curTime;
    private int waveCounter;
    /// <summary>
    /// Countdown in seconds, taken from each wave's interval, that must reach zero before that
    /// wave's enemies start spawning.
    /// </summary>
    private float interval;
    /// <summary>
    /// When true, enemies spawn in groups sharing an activeTime and only while the live count fits
    /// under EnemyManager.maxEnemyCount; when false each enemy spawns as soon as its activeTime
    /// passes.
    /// </summary>
    public bool isLimitCount = true;
    /// <summary>
    /// Pending time-driven enemies of the current wave, sorted ascending by activeTime; entries are
    /// removed as they spawn.
    /// </summary>
    private List<EnemyControl> curEnemys = new List<EnemyControl>();
    /// <summary>
    /// The front group of curEnemys that shares the earliest activeTime, refilled by
    /// UpdateNextEnemys; used only in limited mode.
    /// </summary>
    private List<EnemyControl> nextEnemys = new List<EnemyControl>();
    private ObstacleComponent[] obstacles;
    private ObstacleContainer[] obstaclesContainer;

    private ObstacleCamera[] obstaclesCamera;
    private ObstacleCG[] obstaclesCG;
    private ObstacleGroupBase obstacleGroup;
    /// <summary>
    /// 当前怪物场是否是最后一个怪物场
    /// </summary>
    private bool isLastField;

    private bool hasEnemyOutLeftScreen;
    private bool hasEnemyOutRightScreen;

    /// <summary>
    /// Set by BossCreated and cleared by BossDead; while set the boss is left out of the enemy
    /// count and the waves loop.
    /// </summary>
    private bool hasBoss;

    /// <summary>
    /// Queried every spawning frame by IsBossPause; returning true holds back new enemies.
    /// </summary>
    private BossPuaseEnemyField bossCallBack;
    
    /// <summary>
    /// Lets outside code pause spawning through IsBossPause; Init clears it.
    /// </summary>
    [HideInInspector]
    public bool stopEnemyCreate;

    /// <summary>
    /// Must run before the field's Update logic matters: it resets wave state, makes this the
    /// GroundManager's current field, and spawns wave 0's field-triggered enemies at once. Those
    /// enemies are skipped again in Update's first-wave filtering, so they spawn only here.
    /// </summary>
    public void Init(int id,ObstacleGroupBase obstacleGroup,bool isLastField)
    {
        this.id = id;
        this.obstacleGroup = obstacleGroup;
        this.isLastField = isLastField;
        showEnemy = false;
        enabled = true;
        hasBoss = false;
        stopEnemyCreate = false;
        bossCallBack = null;

        waveCounter = 0;
        GroundManager.instance.curEnemyField = this;

        if (enemyWaves.Length > 0)
        {
            for (int i = 0; i < enemyWaves[0].enemys.Length; i++)
            {
                // Enemies already flagged isActiveEnemy are skipped so they are not spawned a
                // second time.
                if (enemyWaves[0].enemys[i].activeType == EnemyControl.ActivityType.场触发 && !enemyWaves[0].enemys[i].isActiveEnemy)
                {
                    CreateEnemy(enemyWaves[0].enemys[i]);
                }
            }
        }

        // Cleared before the protected NPC, if this field has one, gets its OnCreate call.
        LevelModelManager.Instance.hasProtectedNpc = false;
        if (protectedNpcCtrl) protectedNpcCtrl.OnCreate();
    }

    public void SetObstacles(List<ObstacleComponent> list)
    {
        obstacles = list.ToArray();
    }

    public void SetObstacles(List<ObstacleContainer> list)
    {
        obstaclesContainer = list.ToArray();
    }
    public void SetObstacles(List<ObstacleCamera> camera)
    {
        obstaclesCamera = camera.ToArray();
    }
    public void SetObstacles(List<ObstacleCG> cg)
    {
        obstaclesCG = cg.ToArray();
    }

    /// <summary>
    /// Passed to the warning tip animation as its completion callback and sets enabled back to
    /// true.
    /// </summary>
    private void OnWarningTipFinished()
    {
        enabled = true;
    }

    /// <summary>
    /// Draws a red rectangle 4 units wide (2 either side along transform.right) stretching along
    /// forward from the start marker's z to the end marker's z, so the trigger span shows in the
    /// editor.
    /// </summary>
    public void OnDrawGizmos()
    {
        Vector3 ps0 = transform.position - transform.forward * (transform.position.z - start.position.z) - transform.right * 2; //前左
        Vector3 ps1 = transform.position + transform.forward * (end.position.z - transform.position.z) - transform.right * 2;  //后左
        Vector3 ps2 = transform.position - transform.forward * (transform.position.z - start.position.z) + transform.right * 2; //前右
        Vector3 ps3 = transform.position + transform.forward * (end.position.z - transform.position.z) + transform.right * 2;  //后右
        Gizmos.color = Color.red;
        Gizmos.DrawLine(ps0, ps1);
        Gizmos.DrawLine(ps0, ps2);
        Gizmos.DrawLine(ps2, ps3);
        Gizmos.DrawLine(ps1, ps3);
    }

    public void BossCreated(BossPuaseEnemyField bossCallBack)
    {
        hasBoss = true;
        this.bossCallBack = bossCallBack;
    }

    /// <summary>
    /// Setting waveCounter to the wave count ends the wave loop, because Update only spawns while
    /// waveCounter is below enemyWaves.Length, and it lets CheckWaveFinish report completion once
    /// the enemy list empties.
    /// </summary>
    public void BossDead()
    {
        hasBoss = false;
        bossCallBack = null;
        waveCounter = enemyWaves.Length;
    }
    /// <summary>
    /// Returns true while any CG obstacle is unfinished; Update will not activate the field until
    /// all have finished. An empty array returns false.
    /// </summary>
    public bool isLockCG()
    {
        for (int i = 0; i < obstaclesCG.Length; i++)
        {
            if (!obstaclesCG[i].isFinish)
            {
                return true;
            }
        }
        return false;
    }
    void Update()
    {
        if (Master.GameState == GameState.Running)
        {
            if (!showEnemy)
            {
                if (isLockCG())
                    return;
                // Activation test: the player's offset from the field origin projected on world
                // forward. Example: field at z=10, player at z=12 gives 2, which is at least 0, so
                // the field starts.
                if (Vector3.Dot(Vector3.forward, PlayerControl.Instance.trans.position - transform.position) >= 0)
                {
                    showEnemy = true;
                    SpawnManager.Instance.ShowFieldWall(start.position.z, end.position.z);

                    // Wave 0 setup: only time-driven enemies stay in curEnemys. Field-triggered
                    // ones were already spawned in Init and distance-triggered ones are handed to
                    // EnemyManager's list, so both are dropped here.
                    if (enemyWaves.Length > 0)
                    {
                        curEnemys.Clear();
                        curEnemys.AddRange(enemyWaves[0].enemys);
                        for (int i = 0; i < curEnemys.Count; i++)
                        {
                            if (curEnemys[i].isActiveEnemy)
                                curEnemys.RemoveAt(i--);
                            else
                                if (curEnemys[i].activeType != EnemyControl.ActivityType.时间触发)
                                {
                                    if (curEnemys[i].activeType == EnemyControl.ActivityType.距离触发)
                                    {
                                        EnemyManager.instance.fieldDisEnemyControlList.Add(curEnemys[i]);
                                    }
                                    curEnemys.RemoveAt(i--);
                                }

                        }
                        EnemyControlSort();
                        UpdateNextEnemys();
                        interval = enemyWaves[0].interval;
                    }

                    //通知UI波次数
                    GameDataManager.setVal(G_DataType.enemyIndex, id);
                    DynamicData.RunTime = waveCounter + 1;
                    GroundManager.instance.hasFieldActive = true;

                    // Runs only on the first activation frame, after the walls and wave index have
                    // been set for this field.
                    EnemyManager.instance.FieldActiveAllEnemys();
                    //更新界限
                    GroundManager.instance.UpdateFieldLimited(start.position.z, end.position.z);

                    if (GameRunUI.instance)
                    {
                        GroundManager.instance.EndGoAnimation();
                        // Only the last field plays the warning tip, and CheckBoss tells it
                        // whether any wave holds a boss.
                        if (isLastField)
                            GameRunUI.instance.PlayWaringAniTip(OnWarningTipFinished, CheckBoss());
                    }
                }
            }
            else
            {
                // Spawning stops once waveCounter passes the last wave; the checks below return
                // early without touching curTime, so paused frames do not count toward enemy
                // activeTime.
                if (enabled && waveCounter < enemyWaves.Length)
                {
                    //有大招节点停止怪物刷新
                    SkillBase skill = SkillManage.instance.getSkillBaseCurrent();
                    if (skill != null && skill.m_isPauseEnemy)
                        return;

                    //玩家做出一些动作会停止刷新怪物，比如爆发冲刺	
                    if (PlayerControl.Instance.playerAction.IsEndSkillState())
                        return;

                    //当前Boss是否可以刷新怪物
                    if (IsBossPause())
                        return;

                    //处理刷新间隔
                    if (interval > 0)
                    {
                        interval -= Time.deltaTime;
                        return;
                    }

                    if (curEnemys.Count > 0)
                    {
                        // Unlimited mode: every pending enemy whose activeTime has passed spawns
                        // on the same frame, regardless of how many are alive.
                        if (!isLimitCount)
                        {
                            curTime += Time.deltaTime;
                            for (int i = 0; i < curEnemys.Count; i++)
                            {
                                if (curTime >= curEnemys[i].activeTime)
                                {
                                    CreateEnemy(curEnemys[i]);
                                    curEnemys.RemoveAt(i--);
                                }
                            }
                        }
                        else
                        {
                            if (nextEnemys.Count > 0)
                            {
                                // The whole front group spawns only if nothing is alive or it fits
                                // under the cap. Example: 3 alive, group of 2, max 5 gives 5 ≤ 5,
                                // so it may spawn; with 4 alive it waits, and curTime is frozen
                                // until room appears.
                                if (GetEnemyCount() == 0 || (GetEnemyCount() + nextEnemys.Count <= EnemyManager.instance.maxEnemyCount))
                                {
                                    curTime += Time.deltaTime;
                                    if (curTime >= nextEnemys[0].activeTime)
                                    {
                                        // The group leaves both lists together, and
                                        // UpdateNextEnemys then picks the next earliest activeTime
                                        // group.
                                        for (int i = 0; i < nextEnemys.Count; i++)
                                        {
                                            CreateEnemy(nextEnemys[i]);
                                            curEnemys.Remove(nextEnemys[i]);
                                            nextEnemys.RemoveAt(i--);
                                        }
                                        UpdateNextEnemys();
                                    }
                                }
                            }
                        }
                        UpdateObstacleActiveTime(curTime);
                    }
                    else
                    {
                        // A wave ends only when nothing is pending, every enemy is dead, and no
                        // distance-triggered enemy is still waiting in EnemyManager.
                        if (EnemyManager.instance.CheckAllEnemysDeadState()&&EnemyManager.instance.fieldDisEnemyControlList.Count==0)
                        {
                            for (int i = 0; i < obstaclesCamera.Length;i++)
                            {
                                // Camera obstacles bound to the wave that just finished are shown
                                // before waveCounter moves on.
                                if (waveCounter == obstaclesCamera[i].enemyContainerID)
                                {
                                    obstaclesCamera[i].ShowObstacleCamera();
                                }
                                
                            }
                            curTime = 0;
                            // EnemyWaveFinished reads the old waveCounter, so it must run before
                            // the increment.
                            EnemyWaveFinished();
                            waveCounter++;
                            //管理boss刷新
                            if (hasBoss && waveCounter >= enemyWaves.Length)
                            {
                                waveCounter = 0;
                            }


                            if (waveCounter < enemyWaves.Length)
                            {
                                //通知UI波次数
                                DynamicData.RunTime =  (waveCounter + 1);

                                // curEnemys is empty here, so it holds only the new wave.
                                // Field-triggered enemies spawn immediately, distance-triggered
                                // ones go to EnemyManager, and the rest wait for their activeTime.
                                curEnemys.AddRange(enemyWaves[waveCounter].enemys);
                                for (int i = 0; i < curEnemys.Count; i++)
                                {
                                    if (curEnemys[i].isActiveEnemy)
                                        curEnemys.RemoveAt(i--);
                                    else
                                        if (curEnemys[i].activeType == EnemyControl.ActivityType.距离触发)
                                        {
                                            EnemyManager.instance.fieldDisEnemyControlList.Add(curEnemys[i]);
                                            curEnemys.RemoveAt(i--);
                                        }
                                        else
                                            if (curEnemys[i].activeType == EnemyControl.ActivityType.场触发)
                                            {
                                                CreateEnemy(curEnemys[i]);
                                                curEnemys.RemoveAt(i--);
                                            }
                                }
                                EnemyControlSort();
                                UpdateNextEnemys();
                                interval = enemyWaves[waveCounter].interval;
                            }
                        }
                    }

                    // Runs every frame while the field still has waves, after the spawn and
                    // wave-end handling.
                    UpdateEnemyTrigger();
                }
            }
            // Tells the tips UI whether enemies are off-screen to the left or right, once the
            // field is active.
            if (showEnemy)
            {
                if (GameRunUI.instance)
                {
                    EnemyManager.instance.CheckEnemyOutScreen(out hasEnemyOutLeftScreen, out hasEnemyOutRightScreen);
                    GameRunUI.instance.m_tipsUI.ShowLeftRightEnemyTips(hasEnemyOutLeftScreen, hasEnemyOutRightScreen);
                }
            }
        }
    }
    
    /// <summary>
    /// True when the boss callback asks for a pause or stopEnemyCreate is set; a null callback
    /// counts as no pause.
    /// </summary>
    public bool IsBossPause()
    {
        return (bossCallBack != null && bossCallBack()) || stopEnemyCreate;
    }

    public bool CheckBoss()
    {
        for (int j = 0; j < enemyWaves.Length; j++)
        {
            for (int i = 0; i < enemyWaves[j].enemys.Length; i++)
            {
                if (enemyWaves[j].enemys[i].enemyType == EnemyControl.EnemyType.Boss)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Live enemy count used against maxEnemyCount; the boss is subtracted when present. Example:
    /// boss plus 3 enemies in enemyList gives 3.
    /// </summary>
    int GetEnemyCount()
    {
        if (hasBoss)
        {
            return EnemyManager.instance.enemyList.Count - 1; // -1是因为Boss不算怪物
        }
        else
        {
            return EnemyManager.instance.enemyList.Count;
        }
    }

    public bool HasBoss()
    {
        return hasBoss;
    }

    /// <summary>
    /// Relies on curEnemys being sorted by activeTime: it collects from the front every entry equal
    /// to the first entry's time and stops at the first different time. Example: times 1,1,3 give a
    /// group of two.
    /// </summary>
    void UpdateNextEnemys()
    {
        if (isLimitCount)
        {
            nextEnemys.Clear();
            if (curEnemys.Count > 0)
            {
                float time = curEnemys[0].activeTime;
                nextEnemys.Add(curEnemys[0]);

                for (int i = 1; i < curEnemys.Count; i++)
                {
                    if (curEnemys[i].activeTime == time)
                        nextEnemys.Add(curEnemys[i]);
                    else
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns through the EnemyControl, then binds the new enemy to every obstacle and obstacle
    /// container tied to the current wave whose active enemy ID matches the enemy's Index.
    /// </summary>
    void CreateEnemy(EnemyControl enemyControl)
    {
        EnemyBase enemyBase = enemyControl.CreateEnemy();
        if (enemyBase != null && obstacles != null)
        {
            for (int i = 0; i < obstacles.Length; i++)
            {
                if (obstacles[i].enemyContainerID == waveCounter)
                {
                    if (obstacles[i].GetActiveEnemyID() == enemyBase.Index)
                    {
                        obstacles[i].SetActiveEnemy(enemyBase);
                    }
                }
            }
        }
        if (enemyBase != null && obstaclesContainer != null)
        {
            for (int i = 0; i < obstaclesContainer.Length; i++)
            {
                if (obstaclesContainer[i].enemyContainerId == waveCounter)
                {
                    if (obstaclesContainer[i].GetActiveEnemyID() == enemyBase.Index)
                    {
                        obstaclesContainer[i].SetActiveEnemy(enemyBase);
                    }
                }
            }
        }
        // A boss in a boss-range field clamps both the player and the enemies between the z
        // positions of the bossLeft and bossRight markers.
        if (isBossRange && enemyControl.enemyType == EnemyControl.EnemyType.Boss)
        {
            PlayerControl.Instance.SetPlayerLimited(bossLeft.position.z, bossRight.position.z);
            EnemyManager.instance.SetEnemyLimited(bossLeft.position.z, bossRight.position.z);
        }
    }

    /// <summary>
    /// Pushes the current wave's elapsed time to obstacles, the obstacle group's broken lines and
    /// obstacle containers; Update calls it only while enemies are still pending.
    /// </summary>
    void UpdateObstacleActiveTime(float time)
    {
        if (obstacles != null)
        {
        for (int j = 0; j < obstacles.Length; j++)
        {
            obstacles[j].UpdateFieldTime(id, waveCounter, time);
        }
        }

        obstacleGroup.UpdateBrokenLineFiledTime(id, waveCounter, time);

        if (obstaclesContainer != null)
        {
            for (int j = 0; j < obstaclesContainer.Length; j++)
            {
                obstaclesContainer[j].UpdateFieldTime(waveCounter, time);
            }
        }
    }

    void UpdateEnemyTrigger()
    {
        if (obstacles != null)
        {

            for (int j = 0; j < obstacles.Length; j++)
            {
                obstacles[j].UpdateEnemyTrigger();
            }
        }
        if (obstaclesContainer != null)
        {
            for (int j = 0; j < obstaclesContainer.Length; j++)
            {
                obstaclesContainer[j].UpdateEnemyTrigger();
            }
        }
    }

    /// <summary>
    /// Notifies obstacles, broken lines and containers that wave waveCounter of field id has ended.
    /// </summary>
    void EnemyWaveFinished()
    {
        if (obstacles != null)
        {
            for (int j = 0; j < obstacles.Length; j++)
            {
                obstacles[j].EnemyWaveFinished(id, waveCounter);
            }
        }

        obstacleGroup.UpdateBrokenLineWaveFinished(id, waveCounter);

        if (obstaclesContainer != null)
        {
            for (int j = 0; j < obstaclesContainer.Length; j++)
            {
                obstaclesContainer[j].EnemyWaveFinished(waveCounter);
            }
        }
    }

    /// <summary>
    /// True only after the player activated the field, every wave has been consumed, no boss is
    /// alive and no enemy remains.
    /// </summary>
    public bool CheckWaveFinish()
    {
        return !hasBoss && showEnemy && waveCounter >= enemyWaves.Length && EnemyManager.instance.enemyList.Count == 0;
    }

    public void EnemyContainerSort()
    {
        if (enemyWaves != null && enemyWaves.Length > 1)
        {
            Array.Sort(enemyWaves, ComparerContainer);
        }
    }

    /// <summary>
    /// Ascending order by containerID, which sets the play order of the waves.
    /// </summary>
    int ComparerContainer(EnemyContainer a, EnemyContainer b)
    {
        if (a.containerID > b.containerID)
            return 1;
        else if (a.containerID == b.containerID)
            return 0;
        else
            return -1;
    }

    /// <summary>
    /// Sorts pending enemies by ascending activeTime so UpdateNextEnemys can read groups from the
    /// front; List.Sort is not stable, so the order among equal times is not fixed.
    /// </summary>
    void EnemyControlSort()
    {
        if (curEnemys.Count > 1)
        {
            curEnemys.Sort(comparerControl);
        }
    }

    int comparerControl(EnemyControl a, EnemyControl b)
    {
        if (a.activeTime > b.activeTime)
            return 1;
        else if (a.activeTime == b.activeTime)
            return 0;
        else
            return -1;
    }

    /// <summary>
    /// Saves the transform, the marker transforms (the boss markers only when isBossRange is set)
    /// and the waves. As a side effect it rebuilds enemyWaves from all child containers, including
    /// inactive ones, sorted by containerID, and sets protectedNpcCtrl to the first child carrying
    /// one.
    /// </summary>
    public EnemyFieldData Serialize()
    {
        EnemyFieldData dt = new EnemyFieldData();
        dt.localPosition = transform.localPosition;
        dt.localRotation = transform.localRotation;
        dt.localScale = transform.localScale;

        dt.startPos = start.localPosition;
        dt.startRot = start.localRotation;

        dt.endPos = end.localPosition;
        dt.endRot = end.localRotation;

        dt.isBossRange = isBossRange;
        if (isBossRange)
        {
            dt.bossLeftPos = bossLeft.localPosition;
            dt.bossLeftRot = bossLeft.localRotation;

            dt.bossRightPos = bossRight.localPosition;
            dt.bossRightRot = bossRight.localRotation;
        }

        dt.isLimitCount = isLimitCount;

        enemyWaves = GetComponentsInChildren<EnemyContainer>(true);
        if (enemyWaves != null)
        {
            EnemyContainerSort();
            dt.enemyWaves = new EnemyContainerData[enemyWaves.Length];
            for (int i = 0; i < enemyWaves.Length; i++)
            {
                dt.enemyWaves[i] = enemyWaves[i].Serialize();
            }
        }

        for (int i = 0; i < transform.childCount; ++i)
        {
            protectedNpcCtrl = transform.GetChild(i).GetComponent<ProtectedNpcControl>();
            if (protectedNpcCtrl)
            {
                break;
            }
        }
        if (protectedNpcCtrl)
        {
            dt.protectedNpcControl = protectedNpcCtrl.Serialize();
        }
        else dt.protectedNpcControl = null;

        return dt;
    }

    /// <summary>
    /// Rebuilds the layout from data by creating new child objects for the start and end markers,
    /// the boss markers, each wave container in saved order and the protected NPC; the markers get
    /// unit scale.
    /// </summary>
    public void Deserialize(EnemyFieldData data)
    {
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        transform.localScale = data.localScale;
        GameObject go = new GameObject("start");
        go.transform.parent = transform;
        go.transform.localPosition = data.startPos;
        go.transform.localRotation = data.startRot;
        go.transform.localScale = Vector3.one;
        start = go.transform;

        go = new GameObject("end");
        go.transform.parent = transform;
        go.transform.localPosition = data.endPos;
        go.transform.localRotation = data.endRot;
        go.transform.localScale = Vector3.one;
        end = go.transform;

        isBossRange = data.isBossRange;
        if (isBossRange)
        {
            bossLeft = new GameObject("boss left").transform;
            bossLeft.parent = transform;
            bossLeft.localPosition = data.bossLeftPos;
            bossLeft.localRotation = data.bossLeftRot;
            bossLeft.localScale = Vector3.one;

            bossRight = new GameObject("boss right").transform;
            bossRight.parent = transform;
            bossRight.localPosition = data.bossRightPos;
            bossRight.localRotation = data.bossRightRot;
            bossRight.localScale = Vector3.one;
        }

        isLimitCount = data.isLimitCount;

        if (data.enemyWaves != null)
        {
            enemyWaves = new EnemyContainer[data.enemyWaves.Length];
            for (int i = 0; i < enemyWaves.Length; i++)
            {
                GameObject tmp = new GameObject("怪物容器");
                tmp.transform.parent = transform;
                enemyWaves[i] = tmp.AddComponent<EnemyContainer>();
                enemyWaves[i].Deserialize(data.enemyWaves[i]);
            }
        }

        if (data.protectedNpcControl != null)
        {
            GameObject tmp = new GameObject("保护对象");
            tmp.transform.parent = transform;
            protectedNpcCtrl = tmp.AddComponent<ProtectedNpcControl>();
            protectedNpcCtrl.Deserialize(data.protectedNpcControl);
        }
    }

    /// <summary>
    /// Appends a fresh container child at the origin to the end of enemyWaves, creating the array
    /// if it was null; its place in play order is settled by the next sort.
    /// </summary>
    public void CreateEnemyContainer()
    {
        GameObject tmp = new GameObject("怪物容器");
        tmp.transform.parent = transform;
        tmp.transform.localPosition = Vector3.zero;
        tmp.transform.localRotation = Quaternion.identity;
        tmp.transform.localScale = Vector3.one;
        EnemyContainer container = tmp.AddComponent<EnemyContainer>();
        List<EnemyContainer> list = new List<EnemyContainer>();
        if (enemyWaves != null)
        {
            list.AddRange(enemyWaves);
        }
        list.Add(container);
        enemyWaves = list.ToArray();
    }

    /// <summary>
    /// 创建NPC保护对象
    /// </summary>
    public void CreateProtectedNpcControl()
    {
        GameObject tmp = new GameObject("保护对象");
        tmp.transform.parent = transform;
        tmp.transform.localPosition = Vector3.zero;
        tmp.transform.localRotation = Quaternion.identity;
        tmp.transform.localScale = Vector3.one;
        tmp.AddComponent<ProtectedNpcControl>();
    }

    /// <summary>
    /// Looks up a wave by containerID rather than by array position, returning null when none
    /// matches.
    /// </summary>
    public EnemyContainer GetEnemyContainer(int id)
    {
        for (int i = 0; i < enemyWaves.Length; i++)
        {
            if (id == enemyWaves[i].containerID)
            {
                return enemyWaves[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True when this field is fieldId and its current wave is waveIndex.
    /// </summary>
    public bool CheckEnemyField(int fieldId, int waveIndex)
    {
        return id == fieldId && waveIndex == waveCounter;
    }

    /// <summary>
    /// Passes waveCounter as a containerID, so this matches only when the current wave's index
    /// equals that container's containerID.
    /// </summary>
    public bool CheckEnemyWave(EnemyContainer container)
    {
        return GetEnemyContainer(waveCounter) == container;
    }
}
