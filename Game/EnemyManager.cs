/*
 * Tracks the live enemies and their in-flight bullets in one scene-wide instance. It runs hit
 * resolution for player attacks and the pause and resume broadcasts, and answers position queries
 * measured along world z against the player. It also drives two multi-step features. An absorb
 * effect: InitAbsorbEnemy must run before UpdateAbsorbEnemy, which is finished by AbsorbEnemyEnd.
 * A per-call finisher pick in UpdateEndSkill. Enemies join both enemyList and a per-attack hit
 * list through AddEnemy, and InitEnemyHurtList refills that hit list before each new attack.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 敌人管理器
/// </summary>
public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// 敌人队列
    /// </summary>

    [HideInInspector]
    public List<EnemyBase> enemyList = new List<EnemyBase>();

    /// <summary>
    /// 出屏边缘
    /// </summary>
    public float seekDistance = 5.0f;

    /// <summary>
    /// 最大敌人数量（全屏）
    /// </summary>
    public int maxEnemyCount = 10;

    /// <summary>
    /// 出屏距离（造成人待机依据）
    /// </summary>
    public float outScreenOffset = 0.5f;

    /// <summary>
    /// 当前镜头下的出生距离区域出现的敌人控制器（已经自动出生，不具备系统逻辑）
    /// </summary>
    [HideInInspector]
    public List<EnemyControl> fieldDisEnemyControlList = new List<EnemyControl>();

    /// <summary>
    /// 敌人受伤列表
    /// </summary>
    private List<EnemyBase> enemyHurtList = new List<EnemyBase>();

    /// <summary> 敌人子弹管理列表</summary>
    private List<EnemyBullet> enemyBulletList = new List<EnemyBullet>();

    /// <summary> 当前屏幕敌人数量所有混合类型的管理器 </summary>
    public static EnemyManager instance;
    /// <summary>
    /// 敌人数据列表
    /// </summary>
    private EnemyAttribute[] enemyAttributes;

    /// <summary>
    /// 是否吸收血量中心值
    /// </summary>
    public bool isAbsorbCenter;

    /// <summary>
    /// 损失血量文字偏移值
    /// </summary>
    public float lostBloodTextOffset;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public float maxLostBloodTextOffset;

    /// <summary>
    /// 损失金币距离（玩家位置）
    /// </summary>
    public float lostCoinDis;

    /// <summary>
    /// Indexed by endSkillIndex in UpdateEndSkill: entry k is the chance used after k consecutive
    /// calls that had an enemy in range but picked none; an index past the end gives a rate of 0.
    /// </summary>
    public float[] endSkillRate;

    /// <summary>
    /// Band i holds the finisher with ID i + 1; GetEndSkillRangeID matches dis against [min, max)
    /// of each band.
    /// </summary>
    public FloatRandom[] endSkillRange;

    /// <summary>
    /// Horizontal movement bounds stored by SetEnemyLimited and read back, shrunk by an offset,
    /// through GetLeftLimited and GetRightLimited.
    /// </summary>
    private float LeftLimited;
    private float RightLimited;

    /// <summary>
    /// Count of consecutive UpdateEndSkill misses, reset to 0 whenever a finisher is assigned or a
    /// boss is present.
    /// </summary>
    private int endSkillIndex;

    /// <summary>
    /// Four quadrants of the absorb area, laid out by InitAbsorbEnemy with Rect x standing for
    /// world z and Rect y for world y.
    /// </summary>
    private Rect[] targetRect = new Rect[4];
    /// <summary>
    /// Position in randomValue of the quadrant used for the next absorb target; wraps after four
    /// uses.
    /// </summary>
    private int randomIndex;
    /// <summary>
    /// Order in which quadrants are visited, indexed by randomIndex from 0 to 3, so it must hold at
    /// least four entries.
    /// </summary>
    private int[] randomValue;

    /// <summary>
    /// Absorb-area origin (z, y) and the z window [minDis, maxDis] in which enemies are absorbed;
    /// all fixed from the player's position at InitAbsorbEnemy time.
    /// </summary>
    private float min_z;
    private float min_y;
    private float minDis;
    private float maxDis;
    private EnemyAbsorbData absorbData;
    /// <summary>
    /// Point the next absorbed enemy is sent to, refreshed by SetNextAbsorbTarget after each
    /// successful StartAbsorb.
    /// </summary>
    private Vector3 absorbTarget;

    void Awake()
    {
        // Last Awake wins; every other class reaches this manager through this static field.
        instance = this;
    }

    public void AddEnemy(EnemyBase enemy)
    {
        enemyList.Add(enemy);
        // Also added to the hit list, so an enemy that spawns mid-attack can still be struck by
        // that attack.
        enemyHurtList.Add(enemy);
    }

    public void RemoveEnemy(EnemyBase enemy)
    {
        enemyList.Remove(enemy);
        enemyHurtList.Remove(enemy);
    }

    /// <summary>
    /// 添加敌人子弹飞行状态数据
    /// </summary>
    public void AddEnemyBullet(EnemyBullet bullet)
    {
        enemyBulletList.Add(bullet);
    }

    /// <summary>
    /// 移除敌人子弹飞行状态数据
    /// </summary>
    public void RemoveEnemyBullet(EnemyBullet bullet)
    {
        enemyBulletList.Remove(bullet);
    }

    /// <summary>
    /// 删除当前所有子弹
    /// </summary>
    public void DestoryAllEnemyBullets()
    {
        // Always takes the front entry. It destroys its GameObject, then drops it from the list,
        // until the list is empty.
        while (enemyBulletList.Count > 0)
        {
            Destroy(enemyBulletList[0].gameObject);
            enemyBulletList.RemoveAt(0);
        }
    }

    /// <summary>
    /// 初始化敌人挨打列表
    /// </summary>
    public void InitEnemyHurtList()
    {
        // Rebuilds the hit list from every current enemy and clears IsInHurt, so each enemy can be
        // hit once more by the next attack.
        enemyHurtList.Clear();
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemyList[i].IsInHurt = false;
            enemyHurtList.Add(enemyList[i]);
        }
        LevelModelManager.Instance.InitRewardBoxHurt();
    }

    /// <summary>
    /// 敌人受伤事件
    /// </summary>
    /// <param name="attackData"></param>
    /// <returns>死亡敌人列表</returns>
    public List<EnemyBase> EnemysHurt(PlayerAttackData attackData, bool attackEnd)
    {
        // Enemies struck by this attack are removed from the hit list, so repeated calls for the
        // same attack never hit one enemy twice. OnHurt returning true marks the enemy as killed.
        List<EnemyBase> enemyDeadList = new List<EnemyBase>();
        int hurtType;
        for (int i = 0; i < enemyHurtList.Count; i++)
        {
            if (enemyHurtList[i].CheckEnemyHurt(attackData, out hurtType))
            {
                enemyHurtList[i].IsInHurt = true;
                if (enemyHurtList[i].OnHurt(attackData, attackEnd, hurtType))
                {
                    enemyDeadList.Add(enemyHurtList[i]);
                }
                // The post-decrement keeps i on the same slot, which now holds the next enemy
                // after the removal.
                enemyHurtList.RemoveAt(i--);
            }
        }
        return enemyDeadList;
    }

    /// <summary>
    /// 当前攻击打到敌人时，玩家是否需要减速
    /// </summary>
    /// <param name="attackData"></param>
    /// <returns></returns>
    public bool CheckPlayerStop(PlayerAttackData attackData)
    {
        int hurtType;
        // Scans enemyList rather than the hit list, so enemies already hit by this attack still
        // count.
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (!enemyList[i].CheckDead() && enemyList[i].needPlayerStop && enemyList[i].CheckEnemyHurt(attackData, out hurtType))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 清除当前敌人（场景销毁）
    /// </summary>
    public void ClearAllEnemys()
    {
        // Only Enemy instances are recycled; i is stepped back after each Recycle so the same
        // index is read again.
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] is Enemy)
            {
                enemyList[i].Recycle();
                i--;
            }
        }
    }

    /// <summary>
    /// 获取最近的引导化敌人
    /// </summary>
    /// <param name="distance"></param>
    public EnemyBase GetNearestEnemy(float distance, out Transform enemyTarget)
    {
        // Nearest is measured on z alone. The first loop seeds the best candidate from the first
        // living, hittable enemy with a shoot target. The second loop carries on from the next
        // index and keeps any closer one. Example: targets at |dz| 6, 2, 4 pick the 2. The result
        // is returned only if that gap is within distance.
        enemyTarget = null;
        if (enemyList.Count > 0)
        {
            EnemyBase enemy = null;
            Transform target;
            float curDistance = 0;
            int i;
            for (i = 0; i < enemyList.Count; i++)
            {
                if (!enemyList[i].CheckDead() && !enemyList[i].IgnoreEnemyHurt())
                {
                    target = enemyList[i].GetShootTarget();
                    if (target != null)
                    {
                        enemy = enemyList[i];
                        enemyTarget = target;
                        curDistance = Mathf.Abs(target.position.z - PlayerControl.Instance.trans.position.z);
                        // Skips past the seed so the second loop does not compare it with itself.
                        i++;
                        break;
                    }
                }
            }
            for (; i < enemyList.Count; i++)
            {
                if (!enemyList[i].CheckDead() && !enemyList[i].IgnoreEnemyHurt())
                {
                    target = enemyList[i].GetShootTarget();
                    if (target != null)
                    {
                        float temp = Mathf.Abs(target.position.z - PlayerControl.Instance.trans.position.z);
                        if (temp < curDistance)
                        {
                            curDistance = temp;
                            enemy = enemyList[i];
                            enemyTarget = target;
                        }
                    }
                }
            }
            // With no candidate found, curDistance stays 0 and enemy stays null, so null is
            // returned either way.
            if (curDistance <= distance) return enemy;
        }
        return null;
    }

    /// <summary>
    /// 敌人进入死亡状态
    /// </summary>
    public void AllEnemysEnterDead(bool attackEnd)
    {
        Enemy enemy = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemy = enemyList[i] as Enemy;
            if (enemy != null) enemy.EnterDeadState(attackEnd);
        }
    }

    /// <summary>
    /// 获取最近敌人的方向
    /// </summary>
    /// <returns></returns>
    public int GetDirectionEnemyMost()
    {
        // Net balance rather than a count. Each living in-field Enemy within seekDistance along z
        // adds 1 if it is ahead in +z and subtracts 1 otherwise, including dz = 0. Example: three
        // ahead and one behind returns 2, so the sign gives the busier side.
        int count = 0;
        Enemy enemy = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemy = enemyList[i] as Enemy;
            if (enemy != null && !enemy.CheckDead() && enemy.IsInField)
            {
                float deltaZ = enemy.transform.position.z - PlayerControl.Instance.trans.position.z;
                if (Mathf.Abs(deltaZ) <= seekDistance)
                {
                    if (deltaZ > 0.0f) count++;
                    else count--;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// 设置敌人移动边界
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    public void SetEnemyLimited(float left, float right)
    {
        LeftLimited = left;
        RightLimited = right;
    }
    public float GetLeftLimited(float offset)
    {
        // A positive offset moves both limits inward, narrowing the allowed range.
        return LeftLimited + offset;
    }
    public float GetRightLimited(float offset)
    {
        return RightLimited - offset;
    }
    /// <summary>
    /// 所有怪物停止移动
    /// </summary>
    public void PauseAllEnemys()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemyList[i].GamePause();
        }
    }
    /// <summary>
    /// 敌人技能全屏暂停
    /// </summary>
    public void PauseAllEnemysBySkill(EnemyBase enemy = null)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // A null argument pauses everyone; otherwise the enemy that cast the skill keeps
            // running.
            if (enemy == null || enemy != enemyList[i])
            {
                enemyList[i].SkillPause();
            }
        }
    }
    /// <summary>
    /// 进入boss场景
    /// </summary>
    public void PauseAllEnemysByBoss()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] is Enemy)
            {
                enemyList[i].BossPause();
            }
        }

        // Besides freezing Enemy instances, spawning in the current enemy field stops for the boss
        // scene; ResumeAllEnemysByBoss undoes both.
        if (GroundManager.instance.curEnemyField)
        {
            GroundManager.instance.curEnemyField.stopEnemyCreate = true;
        }
    }
    /// <summary>
    /// 怪物开始移动
    /// </summary>
    public void ResumeAllEnemys()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemyList[i].GameResume();
        }
    }
    /// <summary>
    /// 敌人技能全屏回复
    /// </summary>
    public void ResumeAllEnemysBySkill(EnemyBase enemy = null)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemy == null || enemy != enemyList[i])
            {
                enemyList[i].SkillResume();
            }
        }
    }
    /// <summary>
    /// 退出boss场景
    /// </summary>
    public void ResumeAllEnemysByBoss()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] is Enemy)
            {
                enemyList[i].BossResume();
            }
        }

        if (GroundManager.instance.curEnemyField)
        {
            GroundManager.instance.curEnemyField.stopEnemyCreate = false;
        }
    }
    /// <summary>
    /// 怪物受玩家复活影响
    /// </summary>
    public void AllEnemysResurrectHurt(Enemy enemy = null)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemy == null || enemy != enemyList[i])
            {
                enemyList[i].PlayerResurrectHurt();
            }
        }
    }
    /// <summary>
    /// 检查是否敌人都死亡
    /// </summary>
    /// <returns></returns>
    public bool CheckAllEnemysDeadState()
    {
        // Returns true for an empty list.
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (!enemyList[i].IsDeadState())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 怪物的场景更新
    /// </summary>
    public void FieldActiveAllEnemys()
    {
        Enemy enemy = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemy = enemyList[i] as Enemy;
            if (enemy != null) enemy.FieldActive();
        }
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="attributes"></param>
    public void InitEnemyAttributes(EnemyAttribute[] attributes)
    {
        enemyAttributes = attributes;
    }
    /// <summary>
    /// 敌人受技能伤害（未命名技能）
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="distance"></param>
    public void EnemySkillHurt(SkillBase skill, Transform tf, Transform point, float distance, bool isLastAttack)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // Hits every listed enemy whose z lies within distance of point, whatever its y or x.
            if (Mathf.Abs(enemyList[i].transform.position.z - point.position.z) <= distance)
            {
                enemyList[i].OnHurtSkill(SkillManage.TypeSkill.未命名技能, skill, tf, isLastAttack);
            }
        }
    }
    /// <summary>
    /// 检查敌人是否跑到屏幕外
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    public void CheckEnemyOutScreen(out bool left, out bool right)
    {
        left = right = false;
        float z;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (!enemyList[i].CheckDead())
            {
                z = enemyList[i].transform.position.z;
                if (z < CameraFollow.Instance.leftScreenSide - outScreenOffset)
                {
                    left = true;
                }
                else if (z > CameraFollow.Instance.rightScreenSide + outScreenOffset)
                {
                    right = true;
                }
            }
        }
    }
    /// <summary>
    /// 获取敌人属性数据
    /// </summary>
    /// <param name="enemyID"></param>
    /// <returns></returns>
    public EnemyAttribute GetEnemyAttribute(int enemyID)
    {
        // Linear search returning the first entry with a matching ID; null if attributes were
        // never loaded or the ID is absent.
        if (enemyAttributes != null)
        {
            for (int i = 0; i < enemyAttributes.Length; i++)
            {
                if (enemyAttributes[i].enemyID == enemyID)
                {
                    return enemyAttributes[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sort key is z offset from the player, ascending. Since the player term is the same for both
    /// enemies, this orders enemies by world z.
    /// </summary>
    private int Comparison(EnemyBase a, EnemyBase b)
    {
        float delta1 = a.transform.position.z - PlayerControl.Instance.trans.position.z;
        float delta2 = b.transform.position.z - PlayerControl.Instance.trans.position.z;
        if (delta1 > delta2) return 1;
        else if (delta1 == delta2) return 0;
        else return -1;
    }

    /// <summary>
    /// 初始化吸收半径
    /// </summary>
    public void InitAbsorbEnemy(EnemyAbsorbData absorbData)
    {
        this.absorbData = absorbData;
        // The absorb rect is placed on the side the player faces. Facing right with player z = 10,
        // minAbsorbDis = 1 and maxAbsorbDis = 4 gives a pull window of z 11 to 14; facing left
        // gives 6 to 9. The rect is then split into a 2x2 grid: indices 0 and 1 form the upper
        // half (min_y + height/2 up), 2 and 3 the lower half, and each pair splits the width in
        // two.
        Rect rect = absorbData.absorbRect;
        if (PlayerControl.Instance.IsDirectLeft())
        {
            min_z = PlayerControl.Instance.trans.position.z - rect.x;
            min_y = PlayerControl.Instance.trans.position.y + rect.y;
            minDis = PlayerControl.Instance.trans.position.z - absorbData.maxAbsorbDis;
            maxDis = PlayerControl.Instance.trans.position.z - absorbData.minAbsorbDis;

            targetRect[0] = new Rect(min_z - rect.width, min_y + rect.height / 2, rect.width / 2, rect.height / 2);
            targetRect[1] = new Rect(min_z - rect.width / 2, min_y + rect.height / 2, rect.width / 2, rect.height / 2);
            targetRect[2] = new Rect(min_z - rect.width, min_y, rect.width / 2, rect.height / 2);
            targetRect[3] = new Rect(min_z - rect.width / 2, min_y, rect.width / 2, rect.height / 2);
        }
        else
        {
            min_z = PlayerControl.Instance.trans.position.z + rect.x;
            min_y = PlayerControl.Instance.trans.position.y + rect.y;
            minDis = PlayerControl.Instance.trans.position.z + absorbData.minAbsorbDis;
            maxDis = PlayerControl.Instance.trans.position.z + absorbData.maxAbsorbDis;

            targetRect[0] = new Rect(min_z, min_y + rect.height / 2, rect.width / 2, rect.height / 2);
            targetRect[1] = new Rect(min_z + rect.width / 2, min_y + rect.height / 2, rect.width / 2, rect.height / 2);
            targetRect[2] = new Rect(min_z, min_y, rect.width / 2, rect.height / 2);
            targetRect[3] = new Rect(min_z + rect.width / 2, min_y, rect.width / 2, rect.height / 2);
        }
        // Starts a fresh visiting order and aims at its first quadrant before any enemy is pulled.
        randomValue = CommonTools.RandomRange(0, targetRect.Length - 1);
        randomIndex = 0;
        SetNextAbsorbTarget();
    }

    /// <summary>
    /// 更新吸收范围内的敌人
    /// </summary>
    public void UpdateAbsorbEnemy()
    {
        Enemy enemy = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemy = enemyList[i] as Enemy;
            if (enemy != null)
            {
                Vector3 pos = enemy.transform.position;
                // Only Enemy instances whose z is inside the window set at init time are offered
                // the current target.
                if (pos.z >= minDis && pos.z <= maxDis)
                {
                    if (enemy.StartAbsorb(absorbData, absorbTarget))
                    {
                        // Each accepted absorb moves on to the next quadrant. After all four are
                        // used, a new order is drawn, spreading pulled enemies over the area.
                        randomIndex++;
                        if (randomIndex == targetRect.Length)
                        {
                            randomIndex = 0;
                            randomValue = CommonTools.RandomRange(0, targetRect.Length - 1);
                        }
                        SetNextAbsorbTarget();
                    }
                }
            }
        }
    }

    private void SetNextAbsorbTarget()
    {
        // Keeps the player's x. It picks y and z uniformly inside the current quadrant, whose Rect
        // x range stands for world z.
        absorbTarget.x = PlayerControl.Instance.trans.position.x;
        absorbTarget.y = UnityEngine.Random.Range(targetRect[randomValue[randomIndex]].yMin, targetRect[randomValue[randomIndex]].yMax);
        absorbTarget.z = UnityEngine.Random.Range(targetRect[randomValue[randomIndex]].xMin, targetRect[randomValue[randomIndex]].xMax);
    }

    /// <summary>
    /// 结束敌人吸收行为
    /// </summary>
    public void AbsorbEnemyEnd()
    {
        Enemy enemy = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            enemy = enemyList[i] as Enemy;
            if (enemy != null) enemy.EndAbsorb();
        }
    }

    public Vector3[] GetLostCoinTargets(Vector3 position, int coinCount)
    {
        Vector3[] result = new Vector3[coinCount];

        // Rounds up to an odd slot count: 4 coins use 5 slots, 5 coins also use 5. The slots are
        // each lostCoinDis wide and separated by gaps of the same width, starting at minZ.
        // Example: lostCoinDis 1 and 5 slots gives z offsets [-5,-4], [-3,-2], [-1,0], [1,2],
        // [3,4].
        int count = (coinCount / 2) * 2 + 1;
        float minZ = -lostCoinDis * count;
        // Gives each coin a slot index, read for i below coinCount, so the array needs at least
        // coinCount entries.
        int[] random = CommonTools.RandomRange(0, count - 1);

        for (int i = 0; i < coinCount; i++)
        {
            result[i] = position;
            // Only z is scattered; x and y stay at the drop position.
            result[i].z += Random.Range(minZ + (random[i] * 2) * lostCoinDis, minZ + (random[i] * 2 + 1) * lostCoinDis);
        }

        return result;
    }

    /// <summary>
    /// 更新下一个是否需要添加必杀技状态
    /// </summary>
    public bool UpdateEndSkill()
    {
        // No finisher is assigned while the current field has a boss, and the miss counter
        // restarts.
        if (GroundManager.instance.curEnemyField && GroundManager.instance.curEnemyField.HasBoss())
        {
            endSkillIndex = 0;
            return false;
        }
        else
        {
            float rate = 0;
            if (endSkillIndex < endSkillRate.Length)
            {
                rate = endSkillRate[endSkillIndex];
            }

            // One roll per call decides whether a non-mandatory finisher may be given this time.
            bool hasValue = UnityEngine.Random.Range(0f, 1f) < rate;
            // Sorting reorders enemyList itself, so the candidates below are visited from lowest
            // world z upward.
            enemyList.Sort(new System.Comparison<EnemyBase>(Comparison));

            Enemy curEnemy = null;
            int endSkillID = 0;

            bool checkEndSkill = false;
            for (int i = 0; i < enemyList.Count; i++)
            {
                Enemy enemy = enemyList[i] as Enemy;
                if (enemy != null && !enemy.CheckDead() && !enemy.IgnoreEnemyHurt())
                {
                    float dis;
                    // dis is the enemy's distance ahead of the player in the facing direction;
                    // enemies behind get a negative value.
                    if (PlayerControl.Instance.IsDirectLeft())
                    {
                        dis = PlayerControl.Instance.trans.position.z - enemy.transform.position.z;
                    }
                    else
                    {
                        dis = enemy.transform.position.z - PlayerControl.Instance.trans.position.z;
                    }
                    int id = GetEndSkillRangeID(enemy, dis);

                    if (id > 0)
                    {
                        checkEndSkill = true;
                        // An enemy that must carry a finisher wins outright once SetSkillEndID
                        // accepts it. Any tentatively chosen enemy is cleared with ID 0 before
                        // returning.
                        if (enemy.hasEndSkillMust)
                        {
                            if (enemy.SetSkillEndID(id, true))
                            {
                                endSkillIndex = 0;
                                if (curEnemy)
                                {
                                    curEnemy.SetSkillEndID(0, false);
                                }
                                return true;
                            }
                        }
                        else if (hasValue && curEnemy == null)
                        {
                            // Only the first enemy to pass the roll is held tentatively with
                            // confirm false; it is confirmed after the loop unless a mandatory one
                            // takes over.
                            if (enemy.SetSkillEndID(id, false))
                            {
                                curEnemy = enemy;
                                endSkillID = id;
                            }
                        }
                    }
                }
            }

            if (curEnemy != null)
            {
                curEnemy.SetSkillEndID(endSkillID, true);
                endSkillIndex = 0;
                return true;
            }
            else
            {
                // A miss advances the rate table only if some enemy was in range, wrapping to 0 at
                // the end. Example: rates {0.2, 0.5, 1} use 0.2, then 0.5 after a miss, then 1.
                if (checkEndSkill && ++endSkillIndex >= endSkillRate.Length)
                {
                    endSkillIndex = 0;
                }

                return false;
            }
        }

    }

    private int GetEndSkillRangeID(Enemy enemy, float dis)
    {
        // Returns the first band, as a 1-based ID, that the enemy owns and whose [min, max) holds
        // dis. Example: bands {0-3, 3-6}, dis 4, owning ID 2 gives 2. Returns 0 if none match.
        for (int i = 0; i < endSkillRange.Length; i++)
        {
            if (enemy.HasEndSkillID(i + 1) && dis >= endSkillRange[i].min && dis < endSkillRange[i].max)
            {
                return i + 1;
            }
        }
        return 0;
    }
}
