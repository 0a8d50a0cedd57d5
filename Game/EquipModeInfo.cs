/*
 * Inspector-set lists pairing equipment GameObjects with ids, for UI and game use.
 */
using UnityEngine;

public class EquipModeInfo : MonoBehaviour {
    public EquipInfo[] equip_UI;
    public EquipInfo[] equip_Game;
}

[System.Serializable]
public class EquipInfo{
    public GameObject equip;
    public int equipId;
}
