/*
 * Plain serializable record of one enemy slot, filled by EnemyControl.Serialize and read back by
 * EnemyControl.Deserialize. Enum settings are held as ints, and the boss fields carry meaning only
 * for Boss slots. Local position, rotation and scale let the level editor restore the slot's
 * placement under its container.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyControlData
{
    public int enemyType;

    public int enemyID;

    public int actionID;

    public int hp;

    public int attack;

    public int activeType;

    public float activeTime;

    public float activeDistance;

    public bool isScreenMode;

    public float screenPosX;

    public float activeDelay;

    public bool isKeyEnemy;

    public bool isActiveEnemy;

    public float lastHpRate;

    public int[] activeEnemyIndex;

    public bool openIndependentCamera;

	public int independentCameraID;
    
    public bool hasEndSkillMust;

    /// <summary>
    /// 怪物损坏的时候掉落物品
    /// </summary>
    public EnemyLostItemData lostItemData;
    
    /// <summary>
    /// 怪物损坏的时候掉落道具
    /// </summary>
    public EnemyLostPropData[] lostPropData;

    public BossWeakData[] bossWeakLastBlood;

    public BossAttackData[] bossAttackData;

    /// <summary>
    /// ObstacleMoveComponent，如果有需要控制的话，可以加到这个对象上
    /// </summary>
    public ObstacleMoveComponentData obstacleMoveComponent;

    //由于编辑器中使用，故添加
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
}
