/*
 * Moves a pet along the z axis beside its owner, the player or the PK opponent, and keeps x and y
 * at fixed offsets from the owner. Each LateUpdate runs PetAction.OnUpdate to choose state, facing
 * and speed. It then moves the pet by currentSpeed along forward, clamps z to the limits from
 * SetPetLimited, and lets PetAction.UpdateArrivedTarget settle arrival. Facing is a mirror flip of
 * local scale z, tracked by turnDir and forward. Push mode and the isChangeLimited return path
 * override normal following. petModelCtrl must be set before Init.
 */
using UnityEngine;

public class PetControl : MonoBehaviour {
    public static PetControl instance;

	[HideInInspector]
	public PetModelController petModelCtrl;
	[HideInInspector]
	public PetAction petAction;

	public float moveOffset = 2;
	public float runTargetOffset = 1f;
	public float moveSpeed = 10;
	[HideInInspector]
	public Transform tr;
	public float xOffset;
	public float yOffset;

	public float sideOffset = 1;
	public float outScreenSpeed = 20;

	private TurnDir turnDir;

	float leftLimited;
	float rightLimited;
	float currentSpeed;

	Vector3 forward;


    void Awake()
    {
        // Each PetControl overwrites the static instance in Awake, so with two pets it holds
        // whichever woke last.
        instance = this;
        tr = transform;
        petAction = GetComponent<PetAction>();
    }
	[HideInInspector]
	public GameObject bulletPrefab;
    [HideInInspector]
    public Transform shootPoint;
	public PetOwner owner = PetOwner.玩家;
	public void Init(int petId)
	{
        //初始化转身
        turnDir = TurnDir.Right;
        forward = Vector3.forward;
		tr.forward = forward;
		petAction.Init(owner);
		// The prefab index is petId + 1, so petId 0 loads Bullet/Bullet_1. Without a child named
		// Shoot, shootPoint is null and both Create methods return without firing.
		bulletPrefab = Resources.Load<GameObject>("Bullet/Bullet_" + (petId + 1));
		shootPoint = CommonTools.FindChildByName(petModelCtrl.transform, "Shoot");
		Vector3 pos = tr.position;
        // Starts the pet runTargetOffset below its owner on z.
        if (owner == PetOwner.玩家)
        {
            pos.x = PlayerControl.Instance.trans.position.x + xOffset;
            pos.y = PlayerControl.Instance.trans.position.y + yOffset;
            pos.z = PlayerControl.Instance.trans.position.z - runTargetOffset;
        }
        else if (owner == PetOwner.对手)
        {
            pos.x = PKAIControl.Instance.trans.position.x + xOffset;
            pos.y = PKAIControl.Instance.trans.position.y + yOffset;
            pos.z = PKAIControl.Instance.trans.position.z - runTargetOffset;
        }
        tr.position = pos;

        // Turns on LateUpdate movement; before Init the pet does not follow.
        isFollowPlayer = true;
    }

    public void Reset()
    {
        TurnRight();
        // Does nothing when the pet is already standing, so speed and curTime are then kept.
        petAction.SetState(PetAction.State_Stand);

		if(GameControl.instance!=null && GameControl.instance.isPKMode == true){

		}else{
        	GameEventDispatcher.dispatcherEvent(this, new PetAnimatorEvent(PetAnimatorEventType.Stand, 0));
		}

		Vector3 pos = tr.position;

        if (owner == PetOwner.玩家)
        {
            pos.x = PlayerControl.Instance.trans.position.x + xOffset;
            pos.y = PlayerControl.Instance.trans.position.y + yOffset;
            pos.z = PlayerControl.Instance.trans.position.z - runTargetOffset;
        }
        else if (owner == PetOwner.对手)
        {
            pos.x = PKAIControl.Instance.trans.position.x + xOffset;
            pos.y = PKAIControl.Instance.trans.position.y + yOffset;
            pos.z = PKAIControl.Instance.trans.position.z - runTargetOffset;
        }
        tr.position = pos;
    }
    //设置宠物移动边界
    [HideInInspector]
    public bool isChangeLimited;

	public void SetPetLimited(float left, float right)
	{
		// The stored limits are shrunk by sideOffset on each side: left 0, right 20 and sideOffset
		// 1 give 1 to 19. The out-of-bounds test uses the unshrunk values, and an out-of-bounds
		// pet is switched to Run.
		leftLimited = left+sideOffset;
		rightLimited = right-sideOffset;
		isChangeLimited = transform.position.z < left || transform.position.z > right;
        if(isChangeLimited)
        {
            petAction.SetState(PetAction.State_Run);
        }
    }



	public float CurrentSpeed
	{
		get { return currentSpeed; }
		set { currentSpeed = value; }
	}

	public void TurnLeft()
	{
		if (turnDir != TurnDir.Left)
		{
			turnDir = TurnDir.Left;
			TurnRound();
            // With the rotation Init sets, forward is -Vector3.forward after TurnLeft and
            // Vector3.forward after TurnRight. At positive speed, left lowers z and right raises
            // it.
            forward = -tr.forward;
        }
	}

	public void TurnRight()
	{
		if (turnDir != TurnDir.Right)
		{
			turnDir = TurnDir.Right;
			TurnRound();
            forward = tr.forward;
        }
	}


	private void TurnRound()
    {
		// Mirroring scale z turns the model without changing tr.forward.
		Vector3 scale = tr.localScale;
		scale.z *= -1;
		tr.localScale = scale;
	}

	public bool CheckRunToTarget()
	{
		// Uses the same follow spot as PetAction.UpdateRunToTarget. Arrival depends on facing:
		// facing left, the pet has arrived at or below the spot; facing right, at or above it. z
		// is then snapped onto the spot, so with spot 11, facing right, a pet at 11.3 moves to 11.
		float targetZ = 0;
        if (owner == PetOwner.玩家)
        {
            if (PlayerControl.Instance.IsDirectLeft())
            {
                targetZ = PlayerControl.Instance.trans.position.z + runTargetOffset;
            }
            else
            {
                targetZ = PlayerControl.Instance.trans.position.z - runTargetOffset;
            }
        }
        else if (owner == PetOwner.对手)
        {
            if (PKAIControl.Instance.IsDirectLeft())
            {
                targetZ = PKAIControl.Instance.trans.position.z + runTargetOffset;
            }
            else
            {
                targetZ = PKAIControl.Instance.trans.position.z - runTargetOffset;
            }
        }
        if (turnDir == TurnDir.Left)
		{
			if (tr.position.z <= targetZ)
			{
				Vector3 pos = tr.position;
				pos.z = targetZ;
				tr.position = pos;
				return true;
			}
		}
		else
		{
			if (tr.position.z >= targetZ)
			{
				Vector3 pos = tr.position;
				pos.z = targetZ;
				tr.position = pos;
				return true;
			}
		}
		return false;
	}

	public bool CheckPetInSide()
	{
        // An exact float comparison, which holds once the clamp in LateUpdate has pinned z to the
        // limit. An owner facing left checks the right limit.
        if (owner == PetOwner.玩家)
        {
            if (PlayerControl.Instance.IsDirectLeft())
            {
                return tr.position.z == rightLimited;
            }
            else
            {
                return tr.position.z == leftLimited;
            }

        }
        else
        {
            if (PKAIControl.Instance.IsDirectLeft())
            {
                return tr.position.z == rightLimited;
            }
            else
            {
                return tr.position.z == leftLimited;
            }
        }
    }
    bool isPush;
    public void ClosePush()
    {
        // Leaving push mode sets isChangeLimited, so LateUpdate carries the pet back within its
        // limits at outScreenSpeed.
        if(isPush)
        {
            isPush = false;
            isChangeLimited = true;
        }
    }
	//碰撞
	void LateUpdate()
	{
		if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
		{
			// In PK mode nothing moves during the tutorial or before the PK game starts.
			if(GameControl.instance!=null && GameControl.instance.isPKMode==true && (TutorialManager.instance.isTutorial || !PlayerControl.Instance.isPKStartGame)){
				return;
			}
            // isPush latches from LevelModelManager.isStartPetPush. While pushing, the pet copies
            // petPos, faces left and skips its state logic.
            if (!isPush)
            {
                isPush = LevelModelManager.Instance.isStartPetPush;
            }
            else
            {
                tr.position = LevelModelManager.Instance.petPos;
                TurnLeft();
                return;
            }
            if (!isFollowPlayer)
                return;

			Vector3 pos = tr.position;

            // Runs before the move, so speed and facing chosen this frame apply to this frame's
            // move.
            petAction.OnUpdate();

            if (isChangeLimited)
            {
                // While returning inside the limits, the pet moves at outScreenSpeed without
                // clamping. The return ends once z is within 0.1 of the range, for example
                // leftLimited 1 and z 0.95.
                pos += forward * outScreenSpeed * Time.deltaTime;
                float limitPos = pos.z;
                if (limitPos < leftLimited)
                {
                    limitPos = leftLimited;
                }
                else if (limitPos > rightLimited)
                {
                    limitPos = rightLimited;
                }

                if (Mathf.Abs(pos.z - limitPos) < 0.1f)
                {
                    isChangeLimited = false;
                }
            }
            else
            {

                pos += forward * currentSpeed * Time.deltaTime;

                // Normal moves are clamped into the limits, which lets the exact comparison in
                // CheckPetInSide succeed.
                pos.z = Mathf.Clamp(pos.z, leftLimited, rightLimited);
            }
            if (owner == PetOwner.玩家)
            {
                pos.x = PlayerControl.Instance.trans.position.x + xOffset;
                pos.y = PlayerControl.Instance.trans.position.y + yOffset;
            }
            else if (owner == PetOwner.对手)
            {
                pos.x = PKAIControl.Instance.trans.position.x + xOffset;
                pos.y = PKAIControl.Instance.trans.position.y + yOffset;
            }

            tr.position = pos;
            // Runs after the position is written, so the snap in CheckRunToTarget replaces this
            // frame's overshoot.
            petAction.UpdateArrivedTarget();

		}
	}

    [HideInInspector]
    public bool isFollowPlayer;

	public void CreateBullet(EnemyBase enemy,Transform enemyTarget)
	{
		if (shootPoint == null)
			return;

		GameObject tempObj = Instantiate(bulletPrefab);
		// Spawned unparented at the shoot point, with identity rotation and unit scale.
		tempObj.transform.parent = null;

		tempObj.transform.position = shootPoint.position;
		tempObj.transform.rotation = Quaternion.identity;
		tempObj.transform.localScale = Vector3.one;
		tempObj.SetActive(true);

		PetBullet tempBullet = tempObj.GetComponent<PetBullet>();
		tempBullet.StartShoot(enemy,enemyTarget);
	}
    //创建pk子弹
    public void CreatePKBullet()
    {
        if (shootPoint == null)
            return;

        GameObject tempObj = Instantiate(bulletPrefab);
        tempObj.transform.parent = null;

        tempObj.transform.position = shootPoint.position;
        tempObj.transform.rotation = Quaternion.identity;
        tempObj.transform.localScale = Vector3.one;
		// PK bullets go on the Player layer and carry this pet's attack and whether its owner is
		// 玩家.
		Howin.HowinMonoUtil.SetLayer(tempObj, LayerMask.NameToLayer("Player"));
        tempObj.SetActive(true);

        PetBullet tempBullet = tempObj.GetComponent<PetBullet>();
        tempBullet.StartPKShoot(owner == PetOwner.玩家, petAction.attack);
    }

    Vector3 tempPetPos;

    public void ResetPosZ(float z)
    {
        // Moves only z; x and y keep their values until the next LateUpdate.
        tempPetPos = tr.position;
        tempPetPos.z = z;
        tr.position = tempPetPos;
    }
}
