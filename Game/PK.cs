/*
 * Serializable inspector data for the PK opponent AI. For each rank group it holds chances from 0
 * to 1 for moving, defending, attacking, big skills and finishing attacks, a reaction delay, and
 * three skill entries.
 */
using UnityEngine;
using System.Xml.Serialization;
[System.Serializable]
public class PKAIConfig
{
    public RankEnum pkGroup;
    [HowinInspectorLabel("向前移动概率（0-1）")]
    public float moveRate = 0.5f;
    [HowinInspectorLabel("防御或翻滚概率（0-1）")]
    public float defendRate;
    [HowinInspectorLabel("进入距离后攻击概率（0-1）")]
    public float attackRate = 0.5f;
    [HowinInspectorLabel("使用大技能概率（0-1）")]
    public float skillRate = 0.2f;
    [HowinInspectorLabel("反应间隔时间")]
    public float reactionDelay = 0.3f;
    [HowinInspectorLabel("PK终结技施展概率")]
    public float PKFinishAttackRate = 0.1f;
    public PKAISkillRandom skillRadom1;
    public PKAISkillRandom skillRadom2;
    public PKAISkillRandom skillRadom3;
}

[System.Serializable]
public class PKAISkillRandom
{
    /// <summary>
    /// A chance paired with a minimum and maximum level.
    /// </summary>
    public float rate;
    public int minLevel;
    public int maxLevel;
}
