/*
 * Holds a role model's fight data as read from XML, and Deserialize copies it field by field onto
 * a ModelControl.
 */
using System;

/// <summary>
/// The XML form of a ModelControl's data (Resources/data/PlayerModelData_N, read with
/// XMLReader&lt;ModelControlData&gt;); the model's playerID stays the model's own.
/// </summary>
[Serializable]
public class ModelControlData
{
    public int weapon1;
    public int weapon2;
    public int weapon3;
    public PlayerAllAttacksData[] allAttacksData;
    public PlayerAttackDataArray[] specialAttackData;
    public PlayerAllAttacksData[] PKAllAttacksData;
    public PlayerAttackDataArray[] PKSpecialAttackData;
    public PlayerAttackDataArray PKFinishStartAttackData;
    public string[] hurtEffectNames;
    public string[] hurtPosNames;
    public string PKFinishStartEffectName;
    public string PKFinishRushEffectName;

    /// <summary>
    /// Every fight field of model is overwritten with this object's value, null included. Arrays
    /// are assigned by reference, so the model shares them with this object rather than holding
    /// copies, and a later change to an element shows through both.
    /// </summary>
    public void Deserialize(ModelControl model)
    {
        model.weapon1 = weapon1;
        model.weapon2 = weapon2;
        model.weapon3 = weapon3;
        model.allAttacksData = allAttacksData;
        model.specialAttackData = specialAttackData;
        model.PKAllAttacksData = PKAllAttacksData;
        model.PKSpecialAttackData = PKSpecialAttackData;
        model.PKFinishStartAttackData = PKFinishStartAttackData;
        model.hurtEffectNames = hurtEffectNames;
        model.hurtPosNames = hurtPosNames;
        model.PKFinishStartEffectName = PKFinishStartEffectName;
        model.PKFinishRushEffectName = PKFinishRushEffectName;
    }
}
