/*
 * Singleton that tracks the active skill type and launches skills. UseSkill starts one only when
 * no skill is active: it saves the player's position, stores the type, and builds a SkillBase
 * through SkillBase.create with a callback that sets pet or player animation states.
 * SetState(None) ends tracking. The static queries report on the active type and return false
 * while no instance has awoken.
 */
using UnityEngine;

public class SkillManage : MonoBehaviour {
	public enum TypeSkill
	{
		None = -1,
		火龙卷 = 6,
		雷霆万钧 = 14,
		元气弹 = 5,
		万剑诀 = 15,
		大海无量 = 3,
		雪饮刀 = 4,
		龙卷风 = 8,
		飓风 = 7,
		电光一闪 = 13,
		陨石天降 = 12,
		激光炮 = 1,
		毒弹 = 10,
		暴风雪 = 2,
		箭雨 = 9,
		龙卷风移动 = 22,
		未命名技能 = 23,
		龙卷风群 = 24,
		龟派气功 = 25,
		圆球弹 = 26,
		千剑诀 = 27
	}

	/// <summary>
	/// Each value equals its TypeSkill counterpart, so a value can be cast between the two enums.
	/// </summary>
	public enum TypeSkillName
	{
		None = -1,
		SkillEnemyDataHLJ = TypeSkill.火龙卷,
		SkillEnemyDataLTWJ = TypeSkill.雷霆万钧,
		SkillEnemyDataYQD = TypeSkill.元气弹,
		SkillEnemyDataWJJ = TypeSkill.万剑诀,
		SkillEnemyDataDHWL = TypeSkill.大海无量,
		SkillEnemyDataXYD = TypeSkill.雪饮刀,
		SkillEnemyDataLJF = TypeSkill.龙卷风,
		SkillEnemyDataJF = TypeSkill.飓风,
		SkillEnemyDataDGYS = TypeSkill.电光一闪,
		SkillEnemyDataYSTJ = TypeSkill.陨石天降,
		SkillEnemyDataJGP = TypeSkill.激光炮,
		SkillEnemyDataDD = TypeSkill.毒弹,
		SkillEnemyDataBFX = TypeSkill.暴风雪,
		SkillEnemyDataJY = TypeSkill.箭雨,
		SkillEnemyDataLJFYD = TypeSkill.龙卷风移动,
		SkillEnemyDataLLBD = TypeSkill.未命名技能,
		SkillEnemyDataLJFQ = TypeSkill.龙卷风群,
	}
	
	private static SkillManage _instance;
	private TypeSkill m_typeSkill = TypeSkill.None;
	private SkillBase m_skillbase;
	
	public static SkillManage instance
	{
		get { return _instance; }
	}

	public void ClearSkill()
	{
		SkillBase.ClearSkill();
	}

	public SkillBase getSkillBaseCurrent()
	{
		return m_skillbase;
	}

	public void SetSkillBaseCurrent(SkillBase skillbase)
	{
		m_skillbase = skillbase;
	}

	public void Awake()
	{
		// The most recently awoken instance becomes the singleton.
		_instance = this;
	}
	
	public bool UseSkill(TypeSkill type, bool isPet = false, SkillConfig skill = null) {
		// Returns false without doing anything while another skill is active.
		if (m_typeSkill == TypeSkill.None) {
			PlayerControl.Instance.SetPlayerPosBeforeSkill();
			SetState(type, isPet, skill);
			return true;
		}
		return false;
	}

	public void SetState(TypeSkill type, bool isPet, SkillConfig skill = null)
	{
		m_typeSkill = type;
		if(type == TypeSkill.None)
		{
			SetSkillBaseCurrent(null);
		}
		else initSkill(skill, isPet);
	}

	public static bool isSkill()
	{
		if (instance == null)
			return false;
		return !(instance.m_typeSkill == TypeSkill.None);
	}

	public static bool isSkillLockMove()
	{
		// Here 龙卷风移动 does not lock movement; every other active type does.
		if (instance == null || instance.m_typeSkill == TypeSkill.龙卷风移动)
		{
			return false;
		}
		return !(instance.m_typeSkill == TypeSkill.None);
	}

	public static bool isType(TypeSkill type)
	{
		if (instance == null)
			return false;
		return instance.m_typeSkill == type;
	}

	void initSkill(SkillConfig skill, bool isPet)
	{
		// The callback sets a pet caster to attack and the player to stand. Otherwise it puts the
		// player in the Skill state with the skill's m_animationID.
		SkillBase skillBase = SkillBase.create( m_typeSkill, skill, true, isPet, delegate(SkillBase param) {
			if(param.m_isPet)
			{
				SkillBase.s_actionPet.SetState(PetAction.ActionState.攻击);
				SkillBase.s_actionPlayer.SetState(PlayerAction.ActionState.Stand);
			}
			else
			{
			SkillBase.s_actionPlayer.SetState(PlayerAction.ActionState.Skill, param.m_animationID);
			}
		});
		// SetState stores m_typeSkill before this method runs, which create needs. The built skill
		// is initialised before it is stored as current.
		skillBase.initSkill();
		m_skillbase = skillBase;
	}

	public static string getStringName(TypeSkill type)
	{
		return SkillBase.getStringName(type);
	}
}
