/*
 * Keeps a float offset by 593 in a private field and copies the plain and offset values into two
 * fields the inspector can show. It saves or loads the plain value through
 * DortanorEncryptPlayerPrefs.
 */
using UnityEngine;
using System;

[Serializable]
public class DortanorEncryptFloat
{
    [DortanorInspectorLabel("真实值")] 
	public float realValue;
    [DortanorInspectorLabel("加密值")] 
    public float encryptValue;

    private float data;
    public float Data
    {
        get { return data + DYNAMIC_KEY; }
        set {
            // Every write refreshes both copies; for example, 10 is kept as -583 and read back as
            // 10.
            data = value - DYNAMIC_KEY;
            realValue = value;
            encryptValue = data;
        }
    }

    private int DYNAMIC_KEY = 593;

    public DortanorEncryptFloat(float val = 0)
    { 
        Data = val;
    }

    /// <summary>存储加密的值。</summary>
    public void Save(string key)
    { 
        DortanorEncryptPlayerPrefs.Save(key, Data);
    }

    /// <summary>读取加密的值。</summary>
    public void Load(string key, float defValue = 0)
    { 
        Data = DortanorEncryptPlayerPrefs.Load(key, defValue);
    }
}
