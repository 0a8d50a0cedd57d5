/*
 * Declares a SkillBase subclass that overrides nothing and adds no members.
 */
using UnityEngine;

public class SkillNQ : SkillBase {
	
}
