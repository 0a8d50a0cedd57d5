/*
 * Wraps Unity PlayerPrefs: ints are stored XORed with 1759, floats are stored raised by 1759, and
 * strings go through DortanorMD5Code, with each Load undoing its own Save. Arrays are stored one
 * element per key, named key_0, key_1 and so on, through the scalar overloads.
 */
using UnityEngine;

/// <summary>加密的PlayerPrefs。</summary>
public class DortanorEncryptPlayerPrefs
{
    /// <summary>固定密钥。</summary>
    private const int FIXED_KEY = 1759;

    #region int
    /// <summary>存储加密的值。</summary>
    public static void Save(string key, int value)
    {
        // For example, 0 is stored as 1759 and 1759 is stored as 0.
        PlayerPrefs.SetInt(key, value ^ FIXED_KEY);
    }

    /// <summary>读取加密的值。</summary>
    public static int Load(string key, int defValue = 0)
    {
        // The key is checked first because a missing key would read as 0 and come back as 1759
        // instead of defValue.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key) ^ FIXED_KEY;
        }
        return defValue;
    }
    #endregion

    #region int[]
    /// <summary>存储数组。</summary>
    public static void Save(string key, int[] value)
    {
        // Only indexes below value.Length are written, so keys left from a longer earlier array
        // stay stored; a null array throws.
        for (int i = 0; i < value.Length; i++)
        {
            Save(key + "_" + i, value[i]);
        }
    }

    /// <summary>读取数组。</summary>
    public static int[] Load(string key, int[] defValue)
    {
        // defValue is filled in place and returned. Its length sets how many slots are read, and a
        // slot with no stored key keeps its current value.
        for (int i = 0; i < defValue.Length; i++)
        {
            if (PlayerPrefs.HasKey(key + "_" + i))
            {
                defValue[i] = Load(key + "_" + i, 0);
            }
        }
        return defValue;
    }
    #endregion

    #region float
    /// <summary>存储浮点型（存储时为简单的浮点加法）。</summary>
    public static void Save(string key, float value)
    {
        // For example, 2.5 is stored as 1761.5.
        PlayerPrefs.SetFloat(key, value + FIXED_KEY);
    }

    /// <summary>读取浮点型。</summary>
    public static float Load(string key, float defValue = 0)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key) - FIXED_KEY;
        }
        return defValue;
    }
    #endregion

    #region float[]
    /// <summary>存储数组。</summary>
    public static void Save(string key, float[] value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            Save(key + "_" + i, value[i]);
        }
    }

    /// <summary>读取数组。</summary>
    public static float[] Load(string key, float[] defValue)
    {
        for (int i = 0; i < defValue.Length; i++)
        {
            if (PlayerPrefs.HasKey(key + "_" + i))
            {
                defValue[i] = Load(key + "_" + i, 0f);
            }
        }
        return defValue;
    }
    #endregion

    #region string
    /// <summary>存储加密的值。</summary>
    public static void Save(string key, string value)
    {
        // Stored as the text from DortanorMD5Code.Encode; Load reverses it with Decode.
        PlayerPrefs.SetString(key, DortanorMD5Code.Encode(value));
    }

    /// <summary>读取加密的值。</summary>
    public static string Load(string key, string defValue = "")
    {
        // A stored empty string decodes to empty, not to defValue.
        if (PlayerPrefs.HasKey(key))
        {
            return DortanorMD5Code.Decode(PlayerPrefs.GetString(key));
        }
        return defValue;
    }
    #endregion

}
