/*
 * Serializable records pairing an end-skill name with keyframe times and sound types.
 */
using System;
using UnityEngine;

[Serializable]
public class EndSkillSoundData {
	public string endKillName;
	public EndSkillSoundKeyframe[] keyframes;
}

[Serializable]
public class EndSkillSoundKeyframe {
	public float keyframe;
	public EndSkillSoundType soundType;
}
