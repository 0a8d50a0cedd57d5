/*
 * Moves a dropped prop to a target and lets the player collect it. Init either launches the prop
 * on a ballistic arc (InitLost, UpdateLost) that ends in shrinking bounces (InitBounce,
 * UpdateBounce), or, for spawnID 5 and 6, puts it straight into the bouncing state. Only in that
 * state does touching the player apply every propSpawnData entry through GetProp, unregister the
 * prop from LostItemManager and return it to the pool. SetWeaponId shows the weapon icon that
 * GetProp later hides.
 */
using UnityEngine;

[System.Serializable]
public class PropSpawnInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    public int spawnID;
    public float colliderRadius = 1.0F;
    public float duration;
    public float showRate = 1.0F;
    public bool isShow = true;
}

[System.Serializable]
public class PropSpawnData
{
    public PropSpawnType type;
    public int num;
    public float duration;
}

public class PropSpawn : MonoBehaviour {

    public int spawnID;
    public PropSpawnData[] propSpawnData;
    public float gravity;
    public float minHeight;
    public float maxHeight;
    /// <summary>
    /// Apex heights of the bounces after landing, one entry per bounce.
    /// </summary>
    public float[] bounceHeight;

    private Transform Self;
    private Vector3 target;
    private float height;

    private float totalTime;

    private float startSpeed;
    private Vector3 startPos;

    private float curTime;

    private bool isBounce;
    private int bounceIndex;
    private float bounceDistance;

	public int speakID;
    /// <summary>
    /// 天赋 1:鱼钩 2:鱼叉
    /// </summary>
    private int weaponId;

	void Awake ()
	{
		Self = transform;
	}

	public void Init (Vector3 target)
	{
		target.x = PlayerControl.Instance.trans.position.x + 0.5f;//这个修改目的是为了让道具后面的游戏物体，不受道具生成范围影响
		this.target = target;
        // These IDs skip the flight and can be collected at once; InitLost does not run for them,
        // so they are not registered with LostItemManager here.
        if (spawnID == 5 || spawnID == 6) isBounce = true;
        else InitLost();
	}

	void Update ()
	{
        // Motion keeps running during LevelComplete as well, and stops in any other state such as
        // Pause.
        if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
        {
            UpdateLost();
        }
	}
    
    private void InitLost()
    {
        startPos = transform.position;
        // Peak of the arc above the target, chosen at random within minHeight..maxHeight.
        height = Random.Range(minHeight, maxHeight);
        float dis = transform.position.y - target.y;
        // When the prop already starts above the peak, it simply falls from rest; for example, dis
        // 8 and gravity 16 give a totalTime of 1 s.
        if (dis >= height)
        {
            startSpeed = 0.0F;
            totalTime = Mathf.Sqrt(2 * dis / gravity);
        }
        else
        {
            // Otherwise the prop is launched upward so that the peak sits height above the target:
            // rise time sqrt(2(height-dis)/g) plus fall time sqrt(2·height/g). Gravity 10, height
            // 5 and dis 3 give a startSpeed of about 6.32 and a totalTime of about 0.63 + 1.00 =
            // 1.63 s.
            totalTime = Mathf.Sqrt(2 * height / gravity) + Mathf.Sqrt(2 * (height - dis) / gravity);
            startSpeed = Mathf.Sqrt(2 * gravity * (height - dis));

        }

        curTime = 0F;

        isBounce = false;

		// Paired with the RemoveProp call in OnTriggerEnter.
		LostItemManager.instance.AddProp(this);
    }

    private void UpdateLost()
    {
        if (!isBounce)
        {
            if (curTime < totalTime)
            {
                curTime += Time.deltaTime;
                // Snaps to the exact target on the last frame instead of overshooting it, then
                // starts bounce 0.
                if (curTime >= totalTime)
                {
                    Self.position = target;
                    isBounce = true;
                    bounceIndex = 0;
                    InitBounce();
                }
                else
                {
                    Vector3 pos = Self.position;
                    // x and z move linearly in time while y follows the launch parabola, so all
                    // three arrive at the target together.
                    pos.x = startPos.x + (target.x - startPos.x) * curTime / totalTime;
                    pos.z = startPos.z + (target.z - startPos.z) * curTime / totalTime;
                    pos.y = startPos.y + startSpeed * curTime - 0.5F * gravity * curTime * curTime;
                    Self.position = pos;
                }

            }
        }
        else
        {

            // After the last bounce nothing moves, and the prop rests where it landed.
            if (bounceIndex < bounceHeight.Length)
            {
                UpdateBounce();
            }

        }
    }

    private void InitBounce()
    {
        if (bounceIndex < bounceHeight.Length)
        {
            // Each bounce covers half the z distance of the one before, starting at a quarter of
            // the flight's z distance: a flight of 8 in z gives bounces of 2, 1 and 0.5.
            bounceDistance = (target.z-startPos.z)/ Mathf.Pow(2,bounceIndex+2);
            // Rising and falling back to the same height takes twice the fall time from the apex,
            // and startSpeed is the launch speed that reaches that apex.
            totalTime = 2 * Mathf.Sqrt(2 * bounceHeight[bounceIndex] / gravity);
            startSpeed = Mathf.Sqrt(2 * gravity * bounceHeight[bounceIndex]);
            curTime = 0;
        }
       
    }
    private void UpdateBounce()
    {
        if (curTime < totalTime)
        {
            // The last step is cut to the time left, so the bounce ends exactly at totalTime and y
            // returns to its starting height.
            float deltaTime = curTime + Time.deltaTime <= totalTime ? Time.deltaTime : totalTime - curTime;
            curTime += Time.deltaTime;
            Vector3 pos = Self.position;
            pos.z +=  bounceDistance*deltaTime/ totalTime;
            pos.y += startSpeed * deltaTime - 0.5F * gravity * deltaTime * deltaTime;
            // Keeps the vertical speed current, so each step follows the same constant-gravity arc
            // whatever the frame length.
            startSpeed -= gravity * deltaTime;
            Self.position = pos;

            if (curTime >= totalTime)
            {
                // InitBounce resets curTime only when another bounce exists.
                bounceIndex++;
                InitBounce();
            }
        }

    }

    /// <summary>
    /// Applies each propSpawnData entry in order, and an entry whose type is not handled does
    /// nothing.
    /// </summary>
    void GetProp()
    {
        Healthy healthy = PlayerControl.Instance.shipsContrl.healthy;
        for (int i = 0; i < propSpawnData.Length; i++)
        {
            switch (propSpawnData[i].type)
            {
                case PropSpawnType.血量:                    
                    healthy.HealthyValue += propSpawnData[i].num;
					if(GameRunUI.instance) GameRunUI.instance.OnPlayerDropBlood(0);
                    PlayerEffect.instance.ShowAddBloodEffect();
                    break;
                case PropSpawnType.防御:
                    // Defend and attack are set to num rather than added to; duration goes only to
                    // the effect display.
                    healthy.TempDefend = propSpawnData[i].num;
                    PlayerEffect.instance.ShowDefendEffect(propSpawnData[i].duration, propSpawnData[i].num);
                    break;
                case PropSpawnType.攻击:
                    healthy.TempAttack = propSpawnData[i].num;
                    PlayerEffect.instance.ShowAttackEffect(propSpawnData[i].duration, propSpawnData[i].num);
                    break;
                case PropSpawnType.怒气:
					if(GameRunUI.instance) GameRunUI.instance.m_energyUI.AddEnergyPoint(propSpawnData[i].num, propSpawnData[i].num,CameraFollow.Instance.cam[0].WorldToScreenPoint(transform.position));//增加怒气，要传入次数
                    PlayerEffect.instance.ShowAngryEffect();
                    break;
                case PropSpawnType.武器:
                    // Hides the icon that SetWeaponId showed for this weaponId: 2 maps to
                    // weaponIcon1 and any other value to weaponIcon2.
                    if (weaponId == 2)
                        SpawnManager.Instance.weaponIcon1.SetActive(false);
                    else
                        SpawnManager.Instance.weaponIcon2.SetActive(false);
                    // When the equipment push is shown, the player is flagged isPush and made to
                    // stand; WeaponPushCallBack later receives the dialog's result.
                    if (UISpeak.ShowPush_Equipment(speakID, WeaponPushCallBack, CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position)))
                    {
                        PlayerControl.Instance.isPush = true;
                        PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Stand);
                    }
                    break;
				case PropSpawnType.翅膀:
					SpawnManager.Instance.wingIcon.SetActive(false);
				if(UISpeak.ShowPush_Wing(speakID, WingPushCallBack, CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position)))
					{
						PlayerControl.Instance.isPush = true;
						PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Stand);
					}
                    break;
                default:
                    break;
            }
        }
    }

    private void WeaponPushCallBack(bool show)
    {
        // Opens the weapon push camera only for a true result and only when pushCamera is set.
        if (show)
        {
            if (PlayerControl.Instance.pushCamera)
            {
                PlayerControl.Instance.pushCamera.ShowWeaponPushCamera(GameDataManager.getVali(G_DataType.武器,false));
            }
        }
    }
	
	private void WingPushCallBack(bool show)
    {
        if (show)
        {
            if (PlayerControl.Instance.pushCamera)
            {
                PlayerControl.Instance.pushCamera.ShowWingPushCamera(false);
            }
        }
    }



    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // Collection works only in the bouncing state. Effects are applied first, then the
            // prop is unregistered and returned to the pool.
            if (isBounce)
            {
                GetProp();
                LostItemManager.instance.RemoveProp(this);
                SpawnManager.Instance.PutbackSpawnObject(gameObject);
            }
        }
    }

    /// <summary>
    /// 天赋设置
    /// </summary>
    /// <param name="weaponId"></param>
    public void SetWeaponId(int weaponId)
    {
        this.weaponId = weaponId;
        // Places the icon at the prop's current position; GetProp hides this same icon on pickup.
        if (weaponId == 2)
        {
            SpawnManager.Instance.weaponIcon1.SetActive(true);
            SpawnManager.Instance.weaponIcon1.transform.position = transform.position;
        }
        else
        {
            SpawnManager.Instance.weaponIcon2.SetActive(true);
            SpawnManager.Instance.weaponIcon2.transform.position = transform.position;
        }
    }
}
