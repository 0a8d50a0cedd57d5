/*
 * Base behaviour for enemies: Init copies per-enemy settings from an EnemyControl, resets skill
 * state and clears every pause flag, while virtual hooks return neutral defaults for subclasses to
 * override. Three pause sources (game, skill, boss) share one animation freeze: the first one
 * raised stops the playing clip and stores its speed, and the clip is restored only when all three
 * are cleared. LostBloodUI shows damage numbers and fires the key-enemy callback once the
 * remaining blood rate falls to lastHpRate. Recycle runs the subclass hook, unregisters from
 * EnemyManager and returns the object to the spawn pool.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour, ISkill
{
    private int index;
    public int Index 
	{
		get { return index; }
		set { index = value; }
	}

    private bool isInHurt;
    public bool IsInHurt
    {
        set { isInHurt = value; }
    }
	
	protected Transform trans;
	
	protected Animation ani;
	protected int enemyID = 0;
    protected float lastHpRate;
    protected float activeDelay;
    protected EnemyLostItemData lostItemData;
    protected EnemyLostPropData[] lostPropData;
	/// <summary>
	/// One-shot callback: CheckKeyFrameActive nulls it after invoking it, so it fires at most once
	/// per Init.
	/// </summary>
	private CallBack_Void keyEnemyActive;
	
    public bool needPlayerStop = false;
    public bool openSkillPause = true;          //是否开启技能暂停功能
    public Vector3 hurtOffset = Vector3.zero;
    public string deadImgName;                  //死亡图片名

	public virtual void Init(EnemyControl enemyControl, ObstacleMoveComponent moveComponent, CallBack_Void _keyEnemyActive, bool isTutorial = false)
	{
		// trans and ani are fetched only when not already cached, so a reused object keeps its
		// earlier references.
		if(!trans)
			trans = transform;
		
		if(!ani)
			ani = IAnimation;
		
		isInHurt = false;
		
		keyEnemyActive = _keyEnemyActive;
		
		// With a null enemyControl these fields are not reset and keep whatever values they held
		// before.
		if (enemyControl != null)
		{
			enemyID = enemyControl.enemyID;

			lastHpRate = enemyControl.lastHpRate;
			
			activeDelay = enemyControl.activeDelay;
			
			lostItemData = enemyControl.lostItemData;
			
			lostPropData = enemyControl.lostPropData;
		}
		
		initSkill();
		// Each Resume call acts only if its flag is set, so calling all three clears every pause
		// source and restores the frozen animation speed if any was stored.
		GameResume();  //避免从上一个关卡暂停中继承状态
		SkillResume();
		BossResume();
	}
	
	public virtual bool IgnoreEnemyHurt()
	{
		return false;
	}
	public virtual float LastBloodRate()
	{
		return 0.0f;
	}
    public virtual bool IsActiveObstacle()
    {
        return false;
    }
	public virtual bool OnHurt(PlayerAttackData attackData, bool attackEnd, int hurtId)
	{
		return false;
	}
    public virtual void OnHurtBullet(Transform target, int damage)
    { }
    public virtual bool CheckEnemyHurt(PlayerAttackData attackData, out int index)
    {
        index = -1;

        //检查是否达到最大高度
        float distanceHeight = Vector3.Dot(Vector3.up, transform.position - PlayerControl.Instance.trans.position);
        if (distanceHeight > attackData.maxAttackHeight)
            return false;

        //检查是否在有效距离内
        float minDistance = 0, maxDistance = 0;
        // Builds the z range the attack reaches on the side the player faces; e.g. player z 10,
        // min 1, max 5 gives [11,15] facing right and [5,9] facing left.
        if (PlayerControl.Instance.IsDirectLeft())
        {
            minDistance = PlayerControl.Instance.trans.position.z - attackData.maxAttackDistance;
            maxDistance = PlayerControl.Instance.trans.position.z - attackData.minAttackDistance;
        }
        else
        {
            minDistance = PlayerControl.Instance.trans.position.z + attackData.minAttackDistance;
            maxDistance = PlayerControl.Instance.trans.position.z + attackData.maxAttackDistance;
        }

        // Each index pairs one segment [zArray[i], maxZArray[i]]; the base versions return null,
        // so subclasses must override both with arrays of equal length.
        float[] zArray = getMinZ();
        float[] maxZArray = getMaxZ();
        for (int i = 0; i < zArray.Length; i++)
        {
            // Interval overlap test; with range [11,15] and segment [14,20], max 14 <= min 15, so
            // index is set to the first overlapping segment.
            if (Mathf.Max(minDistance, zArray[i]) <= Mathf.Min(maxDistance, maxZArray[i]))
            {
                index = i;
                return true;
            }
        }
        return false;
    }
	
	public virtual bool OnHurtSkill(SkillManage.TypeSkill type, SkillBase skill, Transform tf, bool isLastAttack = false)
	{
		return false;
	}
	
	public virtual void ShowLostBloodUI()
	{}
	
	public virtual bool CheckDead()
	{
		return false;
	}
	
	public virtual void PlayerResurrectHurt()
	{}
	
	public virtual bool IsDeadState()
	{
		return false;
	}
	
    public virtual float[] getMinZ()
	{
        return null;
    }
	
    public virtual float[] getMaxZ()
	{
        return null;
    }
	
	public virtual Transform GetShootTarget()
	{
		return trans;
	}
	//调用该方法之前，要设置 hurtOffset
    public Vector3 GetShootPosition(Transform trans)
    {
        // Applies hurtOffset along the given transform's local axes, flipping the forward part
        // when localScale.z is negative; e.g. offset (0,1,2) with scale z -1 gives position -
        // forward*2 + up*1.
        return trans.position + trans.forward * hurtOffset.z * (trans.localScale.z < 0 ? -1 : 1) + trans.right * hurtOffset.x + trans.up * hurtOffset.y;
    }
	
	#region 暂停相关
	private float aniSpeed;
	private string curAniName;
	protected bool isGamePause = false;
    protected bool isSkillPause = false;
    protected bool isBossPause = false;
	
	/// <summary>
	/// Freezes only the first playing clip, and records its speed only if above zero so a clip that
	/// is already stopped does not overwrite the stored speed with zero.
	/// </summary>
	protected virtual void Pause()
	{
		if(ani != null)
		{
			foreach (AnimationState state in ani) 
			{
				if(ani.IsPlaying(state.name))
				{
					if(ani[state.name].speed > 0)
					{
						aniSpeed = ani[state.name].speed;
						ani[state.name].speed = 0;
						curAniName = state.name;
					}
					break;
				}
       		}
		}
	}
	public void GamePause()
	{
		if (!isGamePause)
		{
			// The flag is set even when another source already paused, so the animation stays
			// frozen until every source is cleared.
			isGamePause = true;
			if (!isSkillPause && !isBossPause)
				Pause();
		}
	}
	public virtual void SkillPause()
	{
        // When openSkillPause is false, skill pauses are ignored entirely and no flag is set.
        if (openSkillPause && !isSkillPause)      //开启了技能暂停功能
        {
			isSkillPause = true;
			if (!isGamePause && !isBossPause)
				Pause();
		}
	}
	public void BossPause()
	{
		if (!isBossPause)
		{
			isBossPause = true;
			if (!isGamePause && !isSkillPause)
				Pause();
		}
	}

	protected virtual void Resume()
	{
		if(ani != null)
		{
			// aniSpeed is not cleared afterwards, so it stays zero only if no clip has been paused
			// yet; otherwise the last stored speed is reapplied to curAniName.
			if(aniSpeed > 0)
			{
				ani[curAniName].speed = aniSpeed;
			}
		}
	}
	public void GameResume()
	{
		if (isGamePause)
		{
			isGamePause = false;
			if (!isSkillPause && !isBossPause)
				Resume();
		}
	}
	public void SkillResume()
	{
		if (isSkillPause)
		{
			isSkillPause = false;
			if (!isGamePause && !isBossPause)
				Resume();
		}
	}
	public void BossResume()
	{
		if (isBossPause)
		{
			isBossPause = false;
			if (!isGamePause && !isSkillPause)
				Resume();
		}
	}
	#endregion

	#region 技能相关
	[HideInInspector]
	public bool isLockSkill = false;	//技能是否已锁定,锁定后对应方法返回始值

	/// <summary>
	/// Resets per-skill state: clears the no-damage flag, sets the skill type to None and unlocks
	/// skills.
	/// </summary>
	private void initSkill()
	{
		IDataSelf.m_isDurationDontHurt = false;
        SkillHelper.setSkillType(this, SkillManage.TypeSkill.None);

		isLockSkill = false;
	}

    #region 释放技能数据
    /// <summary>
    /// Caches component lookups keyed by the skill enum's name; a null lookup result is cached too,
    /// so later calls return null without searching again.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, SkillEnemyData> skillEnemyDataDict = new System.Collections.Generic.Dictionary<string, SkillEnemyData>();

    public SkillEnemyData GetSkillEnemyData(SkillManage.TypeSkill type)
    {
        if (type == SkillManage.TypeSkill.None)
            return null;

        // Casts the skill type to TypeSkillName and uses its name as the component type name
        // looked up on SkillManage.
        string script = ((SkillManage.TypeSkillName)type).ToString();
        if (skillEnemyDataDict.ContainsKey(script))
        {
            return skillEnemyDataDict[script];
        }

        SkillEnemyData data = SkillManage.instance.GetComponent(script) as SkillEnemyData;
        skillEnemyDataDict.Add(script, data);
        return data;
    }
    #endregion
    #region ISkill

    private SkillDataSelf _IDataSelf;
    public SkillDataSelf IDataSelf{
        get
        {
            // Created lazily on first access, so initSkill can write to it before anything else
            // does.
            if (_IDataSelf == null)
            {
                _IDataSelf = new SkillDataSelf();
            }
            return _IDataSelf;
        }
    }

    private SkillManage.TypeSkill _IType;
    public SkillManage.TypeSkill IType
    {
        get
        {
            return _IType;
        }
        set
        {
            _IType = value;
        }
    }
    //技能释放时调用
    public void ChangeSkillState()
    {
        initSkill();
        SetSkillState();
    }
    /// <summary>
    ///释放技能时的状态设定
    /// </summary>
    protected virtual void SetSkillState()
    {
    }
    /// <summary>
    /// 我的动画
    /// </summary>
    public Animation IAnimation
    {
        get
        {
            if (ani == null)
            {
                ani = GetEnemyAnimation();
            }

            return ani;
        }
    }

    protected virtual Animation GetEnemyAnimation()
    {
        return null;
    }

    public MonoBehaviour IMono
    {
        get
        {
            return this;
        }
    }
    private Transform _ITransformSkill;
    public Transform ITransformSkill
    {
        get
        {
            return _ITransformSkill;
        }
        set
        {
            _ITransformSkill = value;
        }
    }

    private Transform _IParent;
    public Transform IParent
    {
        get
        {
            return _IParent;
        }
        set
        {
            _IParent = value;
        }
    }

    public void ILostBlood()
    {
        SkillLostBlood();
    }
    /// <summary>
    /// 掉血特效掉落(不是子弹类型的技能叫该方法)
    /// </summary>
    protected virtual void SkillLostBlood()
    {
    }

    public void ILostBloodFly(SkillEnemyDataFSM fsm)
    {
		SkillLostBloodFly(fsm);
    }
    /// <summary>
    /// 掉血特效掉落(飞行技能叫该方法)
    /// </summary>
	protected virtual void SkillLostBloodFly(SkillEnemyDataFSM fsm)
	{
		// By default a flying skill's blood effect takes the same path as a non-flying one.
		ILostBlood();
	}

    public void ISetLock(bool isLook)
    {
        isLockSkill = isLook;
        // Locking also lifts a skill pause, so the animation resumes unless a game or boss pause
        // is still active.
        if (isLockSkill)
        {
            SkillResume();
        }
    }
    /// <summary>
    /// 该方法仅限自爆专用
    /// </summary>
    public void IResetHeight()
    {
        SkillResetHeight();
    }
    /// <summary>
    /// 该方法仅限自爆专用
    /// </summary>
    protected virtual void SkillResetHeight()
    {
        
    }
    #endregion
	#endregion

	#region 对象池Recycle相关
	public void Recycle() {
		// The subclass hook runs first, while the enemy is still registered and active, before
		// removal and return to the pool.
		OnRecycle();
        EnemyManager.instance.RemoveEnemy(this);
		SpawnManager.Instance.PutbackSpawnObject(gameObject);
	}
	
	protected virtual void OnRecycle()
	{}
	#endregion
	
	public void LostBloodUI(Transform trans, int lostBlood, bool isCrit)
	{
		if(GameRunUI.instance)
		{
			// The text offset runs along the enemy's forward axis, negated when localScale.z is
			// positive, and its length is random between the two configured EnemyManager bounds.
			int flagZ = trans.localScale.z > 0 ? -1 : 1;
			float textOffset = Random.Range(EnemyManager.instance.lostBloodTextOffset, EnemyManager.instance.maxLostBloodTextOffset);
			Vector3 uiPos = CameraFollow.Instance.GetMainCamera().WorldToScreenPoint(trans.position + trans.forward * textOffset * flagZ);
			Vector3 playerViewPos = CameraFollow.Instance.GetMainCamera().WorldToScreenPoint(PlayerControl.Instance.trans.position);
			if(isCrit)
			{
				// Critical hits use the tips UI; normal hits use a flying number aimed at the
				// player's screen position.
				GameRunUI.instance.m_tipsUI.ShowNumberFlyingCrit(lostBlood, uiPos);
			}
			else
			{
				GameRunUI.instance.MonsterFlyToBlood(uiPos, lostBlood, playerViewPos);
			}
		}
		
		// Runs even when no GameRunUI exists, so the key-enemy trigger still depends only on blood
		// rate.
		CheckKeyFrameActive();
	}
	
	public void LostBloodUI(Vector3 position, int lostBlood, bool isCrit)
	{
		if(GameRunUI.instance)
		{
			int flagZ = trans.localScale.z > 0 ? -1 : 1;
			float textOffset = Random.Range(EnemyManager.instance.lostBloodTextOffset, EnemyManager.instance.maxLostBloodTextOffset);
            // Uses the given position but this enemy's trans for direction and scale, so Init must
            // have set trans first.
            Vector3 uiPos = CameraFollow.Instance.GetMainCamera().WorldToScreenPoint(position + trans.forward * textOffset * flagZ);
			Vector3 playerViewPos = CameraFollow.Instance.GetMainCamera().WorldToScreenPoint(PlayerControl.Instance.trans.position);
			if(isCrit)
			{
				GameRunUI.instance.m_tipsUI.ShowNumberFlyingCrit(lostBlood, uiPos);
			}
			else
			{
				GameRunUI.instance.MonsterFlyToBlood(uiPos, lostBlood, playerViewPos);
			}
		}
		
		CheckKeyFrameActive();
	}
	
	#region 特殊关卡相关方法
	private void CheckKeyFrameActive()
	{
		if(keyEnemyActive != null)
		{
			// Fires once the remaining rate reaches the threshold; e.g. lastHpRate 0.5 and a rate
			// of 0.4 fires, while 0.6 waits. The base LastBloodRate returns 0, so without an
			// override it fires on the first damage when lastHpRate is at least 0.
			if(LastBloodRate() <= lastHpRate)
			{
				keyEnemyActive();
				keyEnemyActive = null;
			}
		}
	}
	#endregion
}
