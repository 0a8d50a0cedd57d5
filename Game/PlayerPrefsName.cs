/*
 * Holds one key string as an instance field, so reading it needs an object.
 */
using UnityEngine;

public class PlayerPrefsName {
    /// <summary>
    /// 自定义挑战赛第一关通关
    /// </summary>
    public string firstCustom_Pass = "challenge_firstCustom_pass";
}
