/*
 * Holds one enemy spawn slot inside a wave container. It copies its editor settings to and from
 * EnemyControlData, and at run time it builds the real enemy from SpawnManager once its trigger
 * fires. EnemyContainer.Deserialize calls Deserialize on every slot first and Init afterwards,
 * because Init turns a key enemy's activeEnemyIndex entries into references to sibling slots.
 * Distance-triggered slots poll in Update. A key enemy hands CreateActiveEnemy to the enemy it
 * spawns, and that callback later spawns the linked slots once any skill, end-skill or boss pause
 * has cleared.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyControl : MonoBehaviour {

    /// <summary>
    /// 怪物类型
    /// </summary>
    public enum EnemyType
    {
        小怪            = 0,
        Boss            = 1
    }

    /// <summary>
    /// 怪物出现条件
    /// </summary>
    public enum ActivityType
    {
        /// <summary>
        /// Update acts only on 距离触发, and CreateEnemy applies screen-mode placement only to 时间触发.
        /// </summary>
        时间触发        = 0,
        距离触发        = 1,
        场触发          = 2
    }
	
    /// <summary>
    /// Chooses SpawnType.Enemy or SpawnType.Boss in CreateEnemy and decides whether the boss-only
    /// fields are saved and loaded.
    /// </summary>
    public EnemyType enemyType;

    /// <summary>
    /// The slot's 1-based position in its container, passed in by Deserialize and copied to
    /// EnemyBase.Index on spawn. It is not saved, since the load order supplies it.
    /// </summary>
    private int id;

    /// <summary>
    /// Key passed to SpawnManager.GetSpawnObject. An unknown key logs an error and makes
    /// CreateEnemy return null.
    /// </summary>
    public int enemyID;

    public int actionID;

    /// <summary>
    /// hp and attack go into the saved data only for Boss slots. For other types Deserialize leaves
    /// the component's current values in place.
    /// </summary>
    public int hp;

    public int attack;

    public ActivityType activeType;

    public float activeTime;


    /// <summary>
    /// Compared with the forward (z) offset from the player to this slot. With activeDistance 20,
    /// the slot fires once it is at most 20 units ahead of the player, and also whenever it is
    /// behind the player.
    /// </summary>
    public float activeDistance;

    public bool isScreenMode;

    /// <summary>
    /// Used only when isScreenMode is set on a time-triggered slot. It replaces the slot's screen
    /// x, measured on an 800-wide reference screen.
    /// </summary>
    public float screenPosX;

    public float activeDelay;

    
    /// <summary>
    /// A key enemy passes CreateActiveEnemy to its spawned enemy, so the slots named in
    /// activeEnemyIndex spawn through that callback.
    /// </summary>
    public bool isKeyEnemy;

    /// <summary>
    /// Update never distance-spawns a slot with this flag set, so such a slot is created through a
    /// key enemy's activeEnemyList.
    /// </summary>
    public bool isActiveEnemy;

    public float lastHpRate;

    /// <summary>
    /// Holds 1-based indices into the container's enemys array, so entry v maps to
    /// container.enemys[v - 1]. For a key enemy it must be non-null when Init runs, and every entry
    /// must lie between 1 and the slot count.
    /// </summary>
    public int[] activeEnemyIndex;

    public bool openIndependentCamera;

    public int independentCameraID;

    public bool hasEndSkillMust;

    /// <summary>
    /// Boss战专用，多段弱点数据
    /// </summary>
    public NianBossWeakData[] bossWeakLastBlood;

    /// <summary>
    /// Boss战攻击数据
    /// </summary>
    public NianBossAttackData[] bossAttackData;

    /// <summary>
    /// 怪物损坏的时候掉落物品
    /// </summary>
    public EnemyLostItemData lostItemData;
    
    /// <summary>
    /// 怪物损坏的时候掉落道具
    /// </summary>
    public EnemyLostPropData[] lostPropData;

    /// <summary>
    /// Reset by OnEnable, so an object that is deactivated and re-enabled can spawn again.
    /// </summary>
    private bool enabled = false; //表示是否已生成过，生成过后将不再生成以保证动态怪物不重复生成

    /// <summary>
    /// Looked up in OnEnable only while still null and handed to the spawned enemy's Init. It stays
    /// null if no ObstacleMoveComponent is attached at that time.
    /// </summary>
    private ObstacleMoveComponent moveComponent;

    /// <summary>
    /// Null unless this slot is a key enemy inside a container.
    /// </summary>
    private List<EnemyControl> activeEnemyList;

    private EnemyContainer container;

    /// <summary>
    /// Found three levels up: slot, container, the container's parent, then that object's parent.
    /// </summary>
    private ObstacleGroupBase obstacleGroup;

	public void Init()
	{
		// Needs a parent here and three ancestors on the next line. A missing component just
		// leaves the field null, which the checks below tolerate.
		this.container = transform.parent.GetComponent<EnemyContainer>();
        this.obstacleGroup = transform.parent.parent.parent.GetComponent<ObstacleGroup>();
        if (isKeyEnemy)
        {
            if (container != null)
            {
                activeEnemyList = new List<EnemyControl>();
                for (int i = 0; i < activeEnemyIndex.Length; i++)
                {
                    // An entry of 3 picks container.enemys[2]. That array must already hold every
                    // slot, which is why the container runs Init in a separate pass after
                    // deserializing.
                    activeEnemyList.Add(container.enemys[activeEnemyIndex[i] - 1]);
                }
            }
        }
	}

    void OnEnable()
    {
        enabled = false;
        if (moveComponent == null)
            moveComponent = GetComponent<ObstacleMoveComponent>();

        // A coroutine started by name, as CreateActiveEnemy does, can only be stopped by name.
        this.StopCoroutine("WaitCreateActiveEnemy"); //创建enemy的过程将受制于技能站立气是否为zero，这里停止以防不测	
    }

    /// <summary>
    /// Runs each frame until this slot has spawned, and only while the game state is Running.
    /// </summary>
    void Update () {
        if (!enabled && Master.GameState == GameState.Running)
        {
	        if(activeType == ActivityType.距离触发 && !isActiveEnemy)
	        {
		    	SkillBase skillBase = SkillManage.instance.getSkillBaseCurrent(); //暂停后距离怪物将由FieldActive产生，这里跳过
		    	// While the current skill pauses enemies, the player is in the end-skill state, or
		    	// the current enemy field reports a boss pause, the slot skips the distance check
		    	// for that frame.
		    	if(null != skillBase && skillBase.m_isPauseEnemy || PlayerControl.Instance.playerAction.IsEndSkillState() || (GroundManager.instance.curEnemyField != null && GroundManager.instance.curEnemyField.IsBossPause()))
				    return;
					
		    	// A slot without a container skips the wave check. Otherwise the current enemy
		    	// field must accept this container's wave, so with no current field the slot never
		    	// fires here.
		    	if(null == container || (GroundManager.instance.curEnemyField != null && GroundManager.instance.curEnemyField.CheckEnemyWave(this.container)))
		    	{
	        	    if (Vector3.Dot(Vector3.forward, this.transform.position - PlayerControl.Instance.trans.position) <= this.activeDistance)
	        	    {
		    	    	CreateEnemy();
						// CreateEnemy sets enabled before it looks up the prefab, so even a failed
						// spawn stops further checks. The slot also leaves EnemyManager's distance
						// list.
						EnemyManager.instance.fieldDisEnemyControlList.Remove(this);
	        	    }
		        }
	        }
        }
    }

    /// <summary>
    /// Fills a new EnemyControlData. Enums are stored as ints, and the boss arrays are rebuilt
    /// element by element into the data types.
    /// </summary>
    public EnemyControlData Serialize()
    {
        EnemyControlData data = new EnemyControlData();

        data.localPosition = transform.localPosition;
        data.localRotation = transform.localRotation;
        data.localScale = transform.localScale;

        data.enemyType = (int)enemyType;

        data.enemyID = enemyID;

        data.actionID = actionID;

        if (enemyType == EnemyType.Boss)
        {
            data.hp = hp;
            data.attack = attack;

            if (bossWeakLastBlood != null)
            {
                data.bossWeakLastBlood = new BossWeakData[bossWeakLastBlood.Length];
                for (int i = 0; i < bossWeakLastBlood.Length; i++)
                {
                    data.bossWeakLastBlood[i] = new BossWeakData();
                    // Every element's weakType array must be non-null here.
                    data.bossWeakLastBlood[i].weakType = new int[bossWeakLastBlood[i].weakType.Length];
                    for (int j = 0; j < bossWeakLastBlood[i].weakType.Length; j++)
                    {
                        data.bossWeakLastBlood[i].weakType[j] = (int)bossWeakLastBlood[i].weakType[j];
                    }
                    data.bossWeakLastBlood[i].lastBloodRate = bossWeakLastBlood[i].lastBloodRate;
                    data.bossWeakLastBlood[i].weakSuccessType = (int)bossWeakLastBlood[i].weakSuccessType;
                }
            }


            if (bossAttackData != null)
            {
                data.bossAttackData = new BossAttackData[bossAttackData.Length];
                for (int i = 0; i < bossAttackData.Length; i++)
                {
                    data.bossAttackData[i] = new BossAttackData();
                    // Each attackDamage entry is split into parallel attackType and damage arrays
                    // of equal length. Deserialize pairs them back up by index.
                    data.bossAttackData[i].attackType = new int[bossAttackData[i].attackDamage.Length];
                    data.bossAttackData[i].damage = new int[bossAttackData[i].attackDamage.Length];
                    for (int j = 0; j < bossAttackData[i].attackDamage.Length; j++)
                    {
                        data.bossAttackData[i].attackType[j] = (int)bossAttackData[i].attackDamage[j].attackType;
                        data.bossAttackData[i].damage[j] = bossAttackData[i].attackDamage[j].damage;
                    }
                    // The IntRandom range is flattened to two entries, min at index 0 and max at
                    // index 1. fireBallCount must be non-null at this point.
                    data.bossAttackData[i].fireBallCount = new int[2];
                    data.bossAttackData[i].fireBallCount[0] = bossAttackData[i].fireBallCount.min;
                    data.bossAttackData[i].fireBallCount[1] = bossAttackData[i].fireBallCount.max;
                    data.bossAttackData[i].lastHp = bossAttackData[i].lastHp;
                }
            }
        }
        data.activeType = (int)activeType;

        data.activeTime = activeTime;

        data.activeDistance = activeDistance;

        data.isScreenMode = isScreenMode;

        data.screenPosX = screenPosX;

        data.activeDelay = activeDelay;

        data.isKeyEnemy = isKeyEnemy;

        data.isActiveEnemy = isActiveEnemy;

        data.lastHpRate = lastHpRate;

        if (activeEnemyIndex != null)
        {
            data.activeEnemyIndex = new int[activeEnemyIndex.Length];
            // Copied into a new array, so later edits to the slot do not change the saved data.
            Array.Copy(activeEnemyIndex, data.activeEnemyIndex, activeEnemyIndex.Length);
	}

	data.openIndependentCamera = openIndependentCamera;

	data.independentCameraID = independentCameraID;
    
    data.hasEndSkillMust = hasEndSkillMust;
    

        data.lostItemData = lostItemData;
        
        data.lostPropData = lostPropData;

        // Read from the object directly rather than from the cached field, and saved only if the
        // component is present.
        ObstacleMoveComponent moveComponent = GetComponent<ObstacleMoveComponent>();
        if (moveComponent != null)
        {
            data.obstacleMoveComponent = moveComponent.Serialize();
        }

        return data;
    }

    /// <summary>
    /// id is the slot's 1-based position, supplied by the container.
    /// </summary>
    public void Deserialize(EnemyControlData data, int id)
    {
        transform.localPosition = data.localPosition;
        transform.localRotation = data.localRotation;
        transform.localScale = data.localScale;

        enemyType = (EnemyType)data.enemyType;
        enemyID = data.enemyID;

        actionID = data.actionID;

        // Boss-only fields are read only for Boss slots. Other types keep whatever values the
        // component already had.
        if (enemyType == EnemyType.Boss)
        {
            hp = data.hp;
            attack = data.attack;

            if (data.bossWeakLastBlood != null)
            {
                bossWeakLastBlood = new NianBossWeakData[data.bossWeakLastBlood.Length];
                for (int i = 0; i < bossWeakLastBlood.Length; i++)
                {
                    bossWeakLastBlood[i] = new NianBossWeakData();
                    bossWeakLastBlood[i].weakType = new NianBoss.WeakType[data.bossWeakLastBlood[i].weakType.Length];
                    for (int j = 0; j < bossWeakLastBlood[i].weakType.Length; j++)
                    {
                        bossWeakLastBlood[i].weakType[j] = (NianBoss.WeakType)data.bossWeakLastBlood[i].weakType[j];
                    }
                    bossWeakLastBlood[i].lastBloodRate = data.bossWeakLastBlood[i].lastBloodRate;
                    bossWeakLastBlood[i].weakSuccessType = (NianBoss.WeakSuccessType)data.bossWeakLastBlood[i].weakSuccessType;
                }
            }
            if (data.bossAttackData != null)
            {
                bossAttackData = new NianBossAttackData[data.bossAttackData.Length];
                for (int i = 0; i < bossAttackData.Length; i++)
                {
                    bossAttackData[i] = new NianBossAttackData();

                    // The length of attackType sets the entry count, and damage is read at the
                    // same index, so damage needs at least as many entries.
                    bossAttackData[i].attackDamage = new NianBossAttackDamage[data.bossAttackData[i].attackType.Length];
                    for (int j = 0; j < bossAttackData[i].attackDamage.Length; j++)
                    {
                        bossAttackData[i].attackDamage[j] = new NianBossAttackDamage();
                        bossAttackData[i].attackDamage[j].attackType = (NianBoss.AttackType)data.bossAttackData[i].attackType[j];
                        bossAttackData[i].attackDamage[j].damage = data.bossAttackData[i].damage[j];
                    }
                    // A null array leaves fireBallCount as the new NianBossAttackData object holds
                    // it.
                    if (data.bossAttackData[i].fireBallCount != null)
                    {
                        bossAttackData[i].fireBallCount = new IntRandom();
                        bossAttackData[i].fireBallCount.min = data.bossAttackData[i].fireBallCount[0];
                        bossAttackData[i].fireBallCount.max = data.bossAttackData[i].fireBallCount[1];
                    }
                    bossAttackData[i].lastHp = data.bossAttackData[i].lastHp;
                }
            }

        }

        activeType = (ActivityType)data.activeType;

        activeTime = data.activeTime;

        activeDistance = data.activeDistance;

        isScreenMode = data.isScreenMode;

        screenPosX = data.screenPosX;

        activeDelay = data.activeDelay;

        isKeyEnemy = data.isKeyEnemy;

        isActiveEnemy = data.isActiveEnemy;

        lastHpRate = data.lastHpRate;

        // A null array leaves the current activeEnemyIndex unchanged.
        if (data.activeEnemyIndex != null)
        {
            activeEnemyIndex = new int[data.activeEnemyIndex.Length];
            Array.Copy(data.activeEnemyIndex, activeEnemyIndex, activeEnemyIndex.Length);
        }

		openIndependentCamera = data.openIndependentCamera;

		independentCameraID = data.independentCameraID;
        
        hasEndSkillMust = data.hasEndSkillMust;

        // Missing drop data is replaced by an empty object or an empty array, so these fields are
        // non-null after loading.
        if (data.lostItemData != null)
            lostItemData = data.lostItemData;
        else
            lostItemData = new EnemyLostItemData();
        
        if (data.lostPropData != null)
            lostPropData = data.lostPropData;
        else
            lostPropData = new EnemyLostPropData[0];

        // An ObstacleMoveComponent is added only when the data holds saved move settings.
        if (data.obstacleMoveComponent != null)
        {
            ObstacleMoveComponent moveComponent = gameObject.AddComponent<ObstacleMoveComponent>();
            moveComponent.Deserialize(data.obstacleMoveComponent);
        }

        this.id = id;
    }

    /// <summary>
    /// 生成怪兽
    /// </summary>
    public EnemyBase CreateEnemy()
    {
        // A Boss slot spawns at most once while enabled stays set. Other slots skip this guard, so
        // a key enemy's list can spawn them again.
        if(enabled && enemyType == EnemyType.Boss)
            return null;

        enabled = true;

        GameObject enemyObject = SpawnManager.Instance.GetSpawnObject(enemyType == EnemyType.小怪 ? SpawnType.Enemy : SpawnType.Boss, enemyID);
        if (enemyObject == null)
        {
            Debug.LogError((enemyType == EnemyType.小怪 ? "怪物" : "Boss") + enemyID + "不存在");
            return null;
        }
        // From here the enemy sits under EnemyManager, not under the slot's hierarchy.
        enemyObject.transform.parent = EnemyManager.instance.transform;


        if (activeType == ActivityType.时间触发 && isScreenMode)
        {
            Vector3 screenPos = CameraFollow.Instance.cam[0].WorldToScreenPoint(transform.position);
            // With screenPosX 400 on a screen 1920 pixels wide, x becomes 400 * 1920 / 800 = 960.
            // Screen y and depth keep the slot's own projected values, so the enemy appears at the
            // slot's distance from cam[0].
            screenPos.x = screenPosX * Screen.width / 800; //为了适应不同分辨率，stage中配置的为宽800的坐标，这里转成相应的
            enemyObject.transform.position = CameraFollow.Instance.cam[0].ScreenToWorldPoint(screenPos);
        }
        else
        {
            enemyObject.transform.position = transform.position;
        }

        enemyObject.transform.rotation = Quaternion.identity;
        // Only scale is taken from the slot; rotation is reset instead.
        enemyObject.transform.localScale = this.transform.localScale;

        EnemyBase enemy = enemyObject.GetComponent<EnemyBase>();
        // This callback is what later spawns the linked slots. Non-key slots pass null.
        if (isKeyEnemy)
        {
            enemy.Init(this, moveComponent, CreateActiveEnemy, false);
        }
        else
        {
            enemy.Init(this, moveComponent, null, false);
        }
        // Index is 0 for a slot that never went through Deserialize.
        enemy.Index = id;

        // An Enemy joins the active field if one is running. Any other EnemyBase is cast to
        // NianBoss and given this slot's attack and weak-point data.
        if (enemy is Enemy)
        {
            Enemy e = enemy as Enemy;
            if (GroundManager.instance.hasFieldActive)
            {
                e.FieldActive();
            }
        }
        else
        {
            NianBoss boss = enemy as NianBoss;
            boss.SetBossData(this.bossAttackData, this.bossWeakLastBlood);
        }

        // Activation comes last, so anything the enemy runs when it becomes active finds Init and
        // the boss data already set.
        enemyObject.SetActive(true);

        EnemyManager.instance.AddEnemy(enemy);

        return enemy;
    }

    /// <summary>
    /// Handed to the spawned key enemy through Init and invoked by it.
    /// </summary>
    private void CreateActiveEnemy()
    {
        this.StartCoroutine("WaitCreateActiveEnemy");
    }

    private IEnumerator WaitCreateActiveEnemy()
    {
        // Captured once before the loop, so later frames keep testing this same skill's
        // m_isPauseEnemy.
        SkillBase skillBase = SkillManage.instance.getSkillBaseCurrent();
        while (true)
        {
	        // Waits one frame at a time while any of the three pause conditions from Update still
	        // holds.
	        if(!((skillBase != null && skillBase.m_isPauseEnemy) || PlayerControl.Instance.playerAction.IsEndSkillState() 
	          || (GroundManager.instance.curEnemyField != null && GroundManager.instance.curEnemyField.IsBossPause())))
                break;
	        yield return null;
        }
        if (activeEnemyList != null)
        {
            for (int i = 0; i < activeEnemyList.Count; i++)
            {
                // Calls CreateEnemy directly, bypassing each linked slot's own trigger, wave check
                // and isActiveEnemy test. Slots are spawned in list order.
                activeEnemyList[i].CreateEnemy();
            }
        }
    }

    /// <summary>
    /// Returns null before Init runs, or if that ancestor has no ObstacleGroup.
    /// </summary>
    public ObstacleGroupBase GetObstacleGroup()
    {
        return this.obstacleGroup;
    }
}
