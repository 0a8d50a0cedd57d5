/*
 * Holds two public float fields and defines no behavior.
 */
using UnityEngine;

public class SkillBaoQi : MonoBehaviour {

    public float duration;
    public float liftTime;
}
