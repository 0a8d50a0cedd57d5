/*
 * Serializable data classes, set in the inspector, that configure a boss's attack damage, fireball
 * counts, weak states, sounds and effects. The sound and effect records map an action state and an
 * attack type to entries tagged with keyframes.
 */
using UnityEngine;

[System.Serializable]
public class NianBossAttackData
{
	public NianBossAttackDamage[] attackDamage;
	public IntRandom fireBallCount;
	public float lastHp;
}

[System.Serializable]
public class NianBossAttackDamage
{
	public NianBoss.AttackType attackType;
	public int damage;
}

[System.Serializable]
public class NianBossAttackKeyframeData
{
	public NianBoss.AttackType attackType;
	public float keyframe;
}

[System.Serializable]
public class NianBossWeakData
{
	public NianBoss.WeakType[] weakType;
	public float lastBloodRate;
	public NianBoss.WeakSuccessType weakSuccessType;
}

[System.Serializable]
public class NianBossSoundData
{
	public NianBoss.ActionState actionState;
	public NianBoss.AttackType attackType;
	/// <summary>
	/// Each entry pairs a float keyframe with a SoundType, so one action and attack can trigger
	/// several sounds.
	/// </summary>
	public NianBossSoundKeyframe[] keyframeData;
}

[System.Serializable]
public class NianBossSoundKeyframe
{
	public float keyframe;
	public NianBoss.SoundType soundType;
}

[System.Serializable]
public class NianBossEffectData
{
	public NianBoss.ActionState actionState;
	public NianBoss.AttackType attackType;
	public NianBossEffectKeyframe[] keyframeData;
}

[System.Serializable]
public class NianBossEffectKeyframe
{
	public float keyframe;
	/// <summary>
	/// A single keyframe can hold several effect objects.
	/// </summary>
	public GameObject[] effects;
}
