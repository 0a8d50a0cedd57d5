/*
 * Drives one pet's behaviour as a small state machine kept in curState: standing beside its owner,
 * running to catch up, closing in on a target, firing, or playing its skill. PetControl calls
 * OnUpdate each frame to run the current state's logic, and calls UpdateArrivedTarget after it has
 * moved the pet. State changes go through SetState, which runs each state's one-time entry action.
 * Init must run first, because it picks the PetControl to steer and its animator. The owner is the
 * player or, in PK mode, the AI opponent, and in PK mode the opposing side takes the place of
 * level enemies as the target.
 */
using UnityEngine;

public class PetAction : MonoBehaviour 
{
	public string attackName = "Attack";

	public float attackDis = 1.0f;		//攻击距离
	public float attackInterval = 1.0f;	//攻击间隔

	/// <summary>
	/// Damage each bullet carries. When GameHelper.isGame, Init overwrites it from saved data, and
	/// in PK mode CreatePKBullet passes it into the bullet.
	/// </summary>
	public int attack = 10;

	/// <summary>
	/// Integer codes kept in curState. The starting value 0 matches none of them, so the first
	/// SetState call always runs its entry action.
	/// </summary>
	public const int State_Stand = 1;
	public const int State_Run = 2;
	public const int State_ReadyAttack = 3;
	public const int State_Attack = 4;
	public const int State_Skill = 5;

	/// <summary>
	/// The states as the skills name them: Wolk follows the boat again, 攻击 plays the pet's skill.
	/// </summary>
	public enum ActionState { Wolk = State_Run, 攻击 = State_Skill }

	private PlayerControl playerCtrl;
	private PetControl petCtrl;
	private PetAnimatorControl aniControl;

	/// <summary>
	/// Nearest enemy from the last search in UpdateStand or UpdateReadyAttack. It is only set
	/// outside PK mode, and UpdateAttack fires at it.
	/// </summary>
	private EnemyBase enemy = null;
	private Transform enemyTarget = null;

	private int curState;
	/// <summary>
	/// Seconds left before a standing pet may ready its next attack. UpdateStand counts it down,
	/// and entering Stand refills it to attackInterval.
	/// </summary>
	private float curTime;

    private PetOwner owner;
	//初始化
	public void Init(PetOwner owner=PetOwner.玩家)
    {
			//数据赋值
			if(GameHelper.isGame)
			{
				// Stats load from DataSaveManger only when GameHelper.isGame; otherwise the
				// Inspector values stay. PK mode reads only attack, with the key chosen by owner,
				// and keeps attackInterval. Outside PK mode both values come from the pet's own
				// keys whatever the owner.
				if(GameControl.instance!=null&& GameControl.instance.isPKMode == true){
                    if (owner == PetOwner.玩家)
                    {
                        attack = DataSaveManger.instance.GetVal(GameData_Type.宠物攻击力);
                    }
                    else {
                        attack = DataSaveManger.instance.GetVal(GameData_Type.对手PK赛宠物攻击力);
                    }
				}
				else{
                    attackInterval = DataSaveManger.instance.GetValf(GameData_Type.宠物攻击频率);
                    attack = DataSaveManger.instance.GetVal(GameData_Type.宠物攻击力);

				}
			}
        // Stored only after the stats branch, which reads the parameter. Later methods read this
        // field to choose between PlayerControl and PKAIControl.
        this.owner = owner;
		//赋值变量
		playerCtrl = PlayerControl.Instance;
        // In PK mode each side has its own pkPetCtrl, chosen by owner; otherwise
        // PetControl.instance is used. petCtrl.petModelCtrl must already be set, because its
        // animator is read just below.
        if (GameControl.instance != null && GameControl.instance.isPKMode == true)
        {
            this.petCtrl = owner == PetOwner.玩家 ? PlayerControl.Instance.pkPetCtrl : PKAIControl.Instance.pkPetCtrl;
        }
        else
        {
            this.petCtrl = PetControl.instance;
        }
		aniControl = petCtrl.petModelCtrl.aniControl;
		//开始状态初始化
		if (!petCtrl.isChangeLimited)
        {
            // Skipped while petCtrl.isChangeLimited, which leaves curState unchanged while the pet
            // is being brought back inside its limits.
            SetState(State_Stand);
            aniControl.playStand();

		}
	}

	/// <summary>
	/// Casts the enum to its integer code, so Wolk behaves as State_Run and 攻击 as State_Skill.
	/// </summary>
	public void SetState(ActionState newState)
	{
		SetState((int)newState);
	}

	public void SetState(int newState)
	{
		// Only a real change runs an entry action. Calling with the current state does nothing, so
		// a repeated Stand does not refill curTime.
		if (curState != newState)
		{
			curState = newState;
			switch (curState)
			{
			// Entering Stand stops the controller belonging to the owner and refills curTime, so
			// the pet waits a full attackInterval before it readies again.
			case State_Stand:
                if (GameControl.instance != null && GameControl.instance.isPKMode == true)
                {
                    if (owner == PetOwner.玩家)
                    {
                        PlayerControl.Instance.pkPetCtrl.CurrentSpeed = 0;
                    }
                    else {
                        PKAIControl.Instance.pkPetCtrl.CurrentSpeed = 0;
                    }
                }
                else
                {
                    PetControl.instance.CurrentSpeed = 0;
                }

				curTime = attackInterval;
				aniControl.playStand();
				break;
			// InitRun sets facing and speed only when the pet is outside the moveOffset band;
			// otherwise whatever UpdateRunToTarget set stays.
			case State_Run:
                InitRun();
				aniControl.playStand();
				break;
			// No entry work here; UpdateReadyAttack moves the pet toward its target each frame.
			case State_ReadyAttack:
				aniControl.playStand();
				break;
			// Stops the pet so it fires from where it stands. The shot itself happens in
			// UpdateAttack on the next OnUpdate.
			case State_Attack:
                if (GameControl.instance != null && GameControl.instance.isPKMode == true)
                {
                    if (owner == PetOwner.玩家)
                    {
                        PlayerControl.Instance.pkPetCtrl.CurrentSpeed = 0;
                    }
                    else {
                        PKAIControl.Instance.pkPetCtrl.CurrentSpeed = 0;
                    }
                }
                else
                {
                    PetControl.instance.CurrentSpeed = 0;
                }
                aniControl.playStand();
				break;
			// Raises a Skill animator event on petCtrl. OnUpdate has no Skill branch, so the pet
			// stays in this state until another SetState call.
			case State_Skill:
				GameEventDispatcher.dispatcherEvent(petCtrl, new PetAnimatorEvent(PetAnimatorEventType.Skill, 0));
				break;
			}
		}
	}

	/// <summary>
	/// Runs once per frame from PetControl.LateUpdate, before the pet is moved. Skill and the
	/// initial 0 do nothing here.
	/// </summary>
	public void OnUpdate () {
		switch(curState)
		{
		case State_Stand:
			UpdateStand();
			break;
		case State_Run:
			UpdateRun();
			break;
		case State_ReadyAttack:
			UpdateReadyAttack();
			break;
		case State_Attack:
			UpdateAttack();
			break;
		}

	}

    
    //更新站立
    void UpdateStand()
    {
        // Leaving the band owner z ± moveOffset starts a run. With the owner at z 10 and
        // moveOffset 2, a pet at 7.5 runs and one at 9 stays.
        if (owner == PetOwner.玩家)
        {
            if (petCtrl.tr.position.z < playerCtrl.trans.position.z - petCtrl.moveOffset || petCtrl.tr.position.z > playerCtrl.trans.position.z + petCtrl.moveOffset)
            {
                SetState(State_Run);
                return;
            }
        }
        else {
            if (petCtrl.tr.position.z < PKAIControl.Instance.trans.position.z - petCtrl.moveOffset|| petCtrl.tr.position.z > PKAIControl.Instance.trans.position.z + petCtrl.moveOffset)
            {
                SetState(State_Run);
                return;
            }
        }

		if(GameControl.instance!=null && GameControl.instance.isPKMode == true){

		}else{
			// Searches within moveOffset + attackDis of the pet, which is 3 with the default
			// values. With no enemy in reach, the pet heads for its follow spot unless it is
			// pinned on its side limit. UpdateRunToTarget also sets turn and speed while it tests.
			enemy = EnemyManager.instance.GetNearestEnemy(petCtrl.moveOffset + attackDis, out enemyTarget);
			if(enemy==null)
			{
				if(UpdateRunToTarget()&&!petCtrl.CheckPetInSide())
				{
					SetState(State_Run);
					return;
				}
			}

		}


		// The attack timer is frozen during the tutorial. Outside PK mode it restarts only when an
		// enemy is found, so curTime stays at or below 0 and the pet readies on the first frame an
		// enemy comes in reach. In PK mode it restarts every interval but readies only while PKEND
		// is false.
		if(!TutorialManager.instance.isTutorial){
            if (curTime <= 0)
            {
                if(GameControl.instance!=null &&GameControl.instance.isPKMode==true){
                    curTime = attackInterval;
					if(GameControl.instance.PKEND==false)
						SetState(State_ReadyAttack);
                }
                else{
					if(enemy!=null)
					{
	                    curTime = attackInterval;
	                    SetState(State_ReadyAttack);
					}
                }
            }
            else
                curTime -= Time.deltaTime;
		}
	}

	//开始向目标点移动
	bool UpdateRunToTarget()
	{
        // The follow spot is owner z + runTargetOffset when the owner faces left, and owner z -
        // runTargetOffset otherwise. Below the spot the pet turns right, and above it turns left;
        // either way it moves at owner speed plus moveSpeed and returns true. Example: owner at 10
        // facing left, runTargetOffset 1, pet at 9: the spot is 11, so the pet turns right and the
        // method returns true.
        if ((owner == PetOwner.玩家 && PlayerControl.Instance.IsDirectLeft()) || (owner == PetOwner.对手 && PKAIControl.Instance.IsDirectLeft()))
        {
            if (petCtrl.tr.position.z < (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) + petCtrl.runTargetOffset)
            {
                petCtrl.TurnRight();
                petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) + petCtrl.moveSpeed;
                return true;
            }
            else if (petCtrl.tr.position.z > (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) + petCtrl.runTargetOffset)
            {
                petCtrl.TurnLeft();
                petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) + petCtrl.moveSpeed;
                return true;
            }
            else {
                petCtrl.CurrentSpeed = owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed;
            }
        }
        else {
            if (petCtrl.tr.position.z < (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) - petCtrl.runTargetOffset)
            {
                petCtrl.TurnRight();
                petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) + petCtrl.moveSpeed;
                return true;
            }
            else if (petCtrl.tr.position.z > (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) - petCtrl.runTargetOffset)
            {
                petCtrl.TurnLeft();
                petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) + petCtrl.moveSpeed;
                return true;
            }
            else {
                petCtrl.CurrentSpeed = owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed;
            }
        }
		// False means the pet sits exactly on its spot, which CheckRunToTarget brings about by
		// snapping z.
		return false;
	}
	//初始化跑动
	void InitRun()
	{
        // Uses the wider moveOffset band rather than the follow spot, so inside the band facing
        // and speed are left untouched.
        if (petCtrl.tr.position.z < (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) - petCtrl.moveOffset)
        {
            petCtrl.TurnRight();
            petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) + petCtrl.moveSpeed;
        }
        else if (petCtrl.tr.position.z > (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) + petCtrl.moveOffset)
        {
            petCtrl.TurnLeft();
            petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) + petCtrl.moveSpeed;
        }
	}
	//更新跑动
	void UpdateRun()
	{
		// Re-aims at the follow spot each frame; UpdateArrivedTarget decides when to leave Run.
		UpdateRunToTarget();
	}
	//更新到达点
	public void UpdateArrivedTarget()
	{
		// Called by PetControl after it writes the new position. While isChangeLimited, returning
		// inside the limits takes priority. A pet pinned on its side limit stands. Otherwise, once
		// CheckRunToTarget snaps the pet onto its spot, the pet takes the owner's speed, stands if
		// the owner is stopped, and faces the owner's direction.
		if(curState==State_Run)
		{
			if (petCtrl.isChangeLimited)
			{
				return;
			}
			if (petCtrl.CheckPetInSide())
			{
                SetState(State_Stand);
			}
			else if (petCtrl.CheckRunToTarget())
			{
                petCtrl.CurrentSpeed = (owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed);
                if ((owner == PetOwner.玩家 ? playerCtrl.CurrentSpeed : PKAIControl.Instance.currentSpeed) == 0)
                {
                    SetState(State_Stand);
                }
                if ((owner == PetOwner.玩家 && PlayerControl.Instance.IsDirectLeft()) || (owner == PetOwner.对手 && PKAIControl.Instance.IsDirectLeft()))
                {
                    petCtrl.TurnLeft();
                }
                else {
                    petCtrl.TurnRight();
                }
			}
		}
	}

	//判断攻击范围外
	bool CheckOutPlayerArea()
	{
        // True when the pet is outside owner z ± moveOffset, the same band UpdateStand checks.
        return petCtrl.tr.position.z < (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) - petCtrl.moveOffset || petCtrl.tr.position.z > (owner == PetOwner.玩家 ? PlayerControl.Instance.trans.position.z : PKAIControl.Instance.trans.position.z) + petCtrl.moveOffset;
	}
	//更新准备攻击
	void UpdateReadyAttack()
	{
		// PK mode targets the other side: the player's pet goes for PKAIControl, and the
		// opponent's pet goes for the player's ship. A dead target sends the pet back to Stand.
		if(GameControl.instance!=null && GameControl.instance.isPKMode == true){
            if (owner == PetOwner.玩家)
            {
                if (PKAIControl.Instance.curHP > 0)
                {
                    // Faces the target by comparing z: a target at a lower z means TurnLeft.
                    if (PKAIControl.Instance.trans.position.z < petCtrl.tr.position.z)
                    {
                        petCtrl.TurnLeft();
                    }
                    else {
                        petCtrl.TurnRight();
                    }
                    //朝目标点移动
                    if (Mathf.Abs(PKAIControl.Instance.trans.position.z - petCtrl.tr.position.z) <= attackDis)
                    {
                        SetState(State_Attack);
                    }
                    else {
                        // Out of range, the pet walks at moveSpeed alone along the facing just
                        // chosen, without adding the owner's speed.
                        petCtrl.CurrentSpeed = petCtrl.moveSpeed;
                    }
                }
                else
                    this.SetState(State_Stand);
            }
            else {
                if (PlayerControl.Instance.shipsContrl.healthy.HealthyValue > 0)
                {
                    if (PlayerControl.Instance.trans.position.z < petCtrl.tr.position.z)
                    {
                        petCtrl.TurnLeft();
                    }
                    else {
                        petCtrl.TurnRight();
                    }
                    //朝目标点移动
                    if (Mathf.Abs(PlayerControl.Instance.trans.position.z - petCtrl.tr.position.z) <= attackDis)
                    {
                        SetState(State_Attack);
                    }
                    else {
                        petCtrl.CurrentSpeed = petCtrl.moveSpeed;
                    }
                }
                else
                    this.SetState(State_Stand);
            }

		}else{
			// Outside PK mode the nearest enemy is searched again each frame. Within attackDis the
			// pet attacks: with attackDis 1, an enemy at 12.5 and the pet at 12 are 0.5 apart, so
			// the state becomes Attack. With no enemy left, the pet runs back if it is outside the
			// moveOffset band and stands otherwise.
			enemy = EnemyManager.instance.GetNearestEnemy(petCtrl.moveOffset + attackDis, out enemyTarget);
			if(enemy!=null)
			{
				if(enemyTarget.position.z<petCtrl.tr.position.z)
				{
					petCtrl.TurnLeft();
				}
				else
				{
					petCtrl.TurnRight();
				}
				//朝目标点移动
				if(Mathf.Abs(enemyTarget.position.z - petCtrl.tr.position.z) <= attackDis)
				{
					SetState(State_Attack);
				}
				else
				{
					petCtrl.CurrentSpeed = petCtrl.moveSpeed;
				}

			}
			else
			{
	            if (CheckOutPlayerArea())
					SetState(State_Run);
	            else
					SetState(State_Stand);
			}
		}

    }
	//更新攻击
	void UpdateAttack()
	{
        // Attack lasts a single update: one bullet is fired and the state changes at once.
        // Entering Stand refills curTime, which spaces the shots by attackInterval.
        if(GameControl.instance!=null &&GameControl.instance.isPKMode==true){
            petCtrl.CreatePKBullet();
        }else{
			// Uses the enemy from the last UpdateReadyAttack, and fires only if its GameObject is
			// still active.
			if(enemy.gameObject.activeSelf) petCtrl.CreateBullet(enemy,enemyTarget);
        }

        if (CheckOutPlayerArea())
            SetState(State_Run);
        else
            SetState(State_Stand);
	}
}
