using UnityEngine;

/// <summary>
/// The saved values by GameData_Type (the pet in use, the PK profiles), kept in PlayerPrefs under
/// "GameData_" + the key's name. A value never set reads 0.
/// </summary>
public class DataSaveManger
{
    static DataSaveManger _instance;
    public static DataSaveManger instance
    {
        get
        {
            if (_instance == null)
                _instance = new DataSaveManger();
            return _instance;
        }
    }

    static string prefsKey(GameData_Type type)
    {
        return "GameData_" + type;
    }

    public int GetVal(GameData_Type type)
    {
        return PlayerPrefs.GetInt(prefsKey(type));
    }

    /// <summary>
    /// A rate or a multiplier; a value set as a whole number reads as that number.
    /// </summary>
    public float GetValf(GameData_Type type)
    {
        return PlayerPrefs.GetFloat(prefsKey(type), PlayerPrefs.GetInt(prefsKey(type)));
    }

    public void SetVal(GameData_Type type, int value)
    {
        PlayerPrefs.SetInt(prefsKey(type), value);
    }

    public void SetValf(GameData_Type type, float value)
    {
        PlayerPrefs.SetFloat(prefsKey(type), value);
    }
}
