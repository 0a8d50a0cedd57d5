/*
 * Holds an enemy's drop settings: a minimum and maximum count, plus a count and a float rate for
 * each of two item kinds. All six values are exchanged with a DataSerializer under keys matching
 * the field names.
 */
using UnityEngine;
using System;

/// <summary>
/// [Serializable] also lets Unity's own serializer store this class as a field, separately from the
/// DataSerializer path.
/// </summary>
[Serializable]
public class EnemyLostItemData : IDataSerializable {

    [DataSerializable]
    public int minLostCount;

    [DataSerializable]
    public int maxLostCount;

    [DataSerializable]
    public int lostDiamondCount;

    [DataSerializable]
    public float lostDiamondRate;

    [DataSerializable]
    public int lostStoneCount;

    [DataSerializable]
    public float lostStoneRate;

    #region IDataSerializable implementation

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("minLostCount", ref minLostCount);
        dataSerializer.Serialize("maxLostCount", ref maxLostCount);
        dataSerializer.Serialize("lostDiamondCount", ref lostDiamondCount);
        dataSerializer.Serialize("lostDiamondRate", ref lostDiamondRate);
        dataSerializer.Serialize("lostStoneCount", ref lostStoneCount);
        dataSerializer.Serialize("lostStoneRate", ref lostStoneRate);

    }

    #endregion
}
