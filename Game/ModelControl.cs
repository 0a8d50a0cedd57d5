using UnityEngine;

/// <summary>
/// A role model's fight data, read from Resources/data/PlayerModelData_{playerID} by
/// ModelControlData: which attack data each of the role's three weapons uses (weapon1..3 index
/// the attack arrays), the combos and special attacks of the run and of PK, the PK finisher's
/// wind-up, and the names of the model's children that hold the hurt effects and their places.
/// </summary>
public class ModelControl : MonoBehaviour
{
    public int playerID;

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
}
