/*
 * Indexes a Transform hierarchy by GameObject name. SetTarget walks the tree depth-first, storing
 * the first Transform given to an empty dictionary under ROOT_NAME and other nodes under their own
 * names, optionally filtered by the predicate. Lookups return null or false for unknown names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 字符转化使用的字典
/// </summary>
public class TransformDic
{
    public const string ROOT_NAME = "ROOT_TRANS";
    private Dictionary<string, Transform> dic = new Dictionary<string, Transform>();
    private Func<Transform, bool> loopFunc;
    public TransformDic() { }

    public TransformDic(Func<Transform, bool> func)
    {
        this.loopFunc = func;
    }

    public TransformDic(Func<Transform, bool> func, Transform tr)
    {
        this.loopFunc = func;
        SetTarget(tr);
    }

    public TransformDic(Transform tr)
    {
        SetTarget(tr);
    }

    public void SetTarget(Transform tr)
    {
        LoopTrans(tr);
    }

    public Transform GetValue(string nameStr)
    {
        Transform tr;
        if (dic.TryGetValue(nameStr, out tr))
        {
            return tr;
        }
        return null;
    }
    public bool TryGetValue(string nameStr, out Transform tr)
    {
        return dic.TryGetValue(nameStr, out tr);
    }

    public void SetValue(Transform tr)
    {
        if (dic.ContainsKey(tr.name)) dic[tr.name] = tr;
        else dic.Add(tr.name, tr);
    }

    void LoopTrans(Transform tr)
    {
        // The first node added to an empty dictionary is stored only under ROOT_NAME, not under
        // its own name, and a later SetTarget adds its root by name.
        if (dic.Count == 0)
        {
            dic.Add(ROOT_NAME, tr);
        }
        else
        {
            if (loopFunc == null)
            {
                // With duplicate names, the first node visited keeps the key, unlike SetValue,
                // which replaces it.
                if (!dic.ContainsKey(tr.name)) dic.Add(tr.name, tr);
            }
            else
            {
                if (loopFunc(tr) && !dic.ContainsKey(tr.name)) dic.Add(tr.name, tr);
            }
        }
        // Children are visited even when the predicate rejects their parent.
        for (int i = 0; i < tr.childCount; i++)
        {
            LoopTrans(tr.GetChild(i));
        }
    }
}
