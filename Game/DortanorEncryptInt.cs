/*
 * Keeps an int XORed with 593 in a private field and copies the plain and XORed values into two
 * fields the inspector can show. It saves or loads the plain value through
 * DortanorEncryptPlayerPrefs.
 */
using UnityEngine;
using System;

/// <summary>
/// * 说明：加密对象的int数值。
/// </summary>
[Serializable]
public class DortanorEncryptInt
{
    [DortanorInspectorLabel("真实值")] 
	public int realValue;
    [DortanorInspectorLabel("加密值")] 
    public int encryptValue;

    private int data;
    public int Data
    {
        get { return data ^ DYNAMIC_KEY; }
        // XOR undoes itself, so get returns what set was given; for example, 0 is kept as 593.
        set { data = value ^ DYNAMIC_KEY;
            realValue = value;
            encryptValue = data;
        }
    }

    private int DYNAMIC_KEY = 593;

    public DortanorEncryptInt(int val = 0)
    { 
        Data = val;
    }

    /// <summary>存储加密的值。</summary>
    public void Save(string key)
    { 
        DortanorEncryptPlayerPrefs.Save(key, Data);
    }

    /// <summary>读取加密的值。</summary>
    public void Load(string key, int defValue = 0)
    { 
        Data = DortanorEncryptPlayerPrefs.Load(key, defValue);
    }
}
