/*
 * Pools effect objects by resource path. In each list, entry 0 is the loaded prefab and is never
 * handed out, and the later entries are clones. InstanceObject returns the first inactive clone it
 * finds, or else instantiates a new clone with a PoorHelper attached. Clones come back into the
 * pool simply by being deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效回收再利用组件
/// </summary>
public class PoorManage : MonoBehaviour
{
    Dictionary<string, List<GameObject>> m_dictPoor = new Dictionary<string, List<GameObject>>();

    static PoorManage _instance;
    /// <summary>
    /// 静态接口，获取该模拟单例类实例
    /// </summary>
    public static PoorManage instance
    {
        get
        {
            // The host object is created on first access, so no scene setup is required.
            if (_instance == null)
            {
                GameObject go = new GameObject("PoorManage");
                _instance = go.AddComponent<PoorManage>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// 实例化
    /// </summary>
    /// <param name="st"></param>
    /// <returns></returns>
    public GameObject InstanceObject(string st)
    {
        GameObject obj = null;

        //资源加载模块
        if (!m_dictPoor.ContainsKey(st))
        {
            GameObject go = Resources.Load<GameObject>(st);
            // A failed load is not cached, so later calls try loading again.
            if (go == null)
                return null;

            m_dictPoor.Add(st, new List<GameObject>());
            m_dictPoor[st].Add(go);
        }
        List<GameObject> list = m_dictPoor[st];
        if (list[0] == null) return null;

        List<int> nullNumber = new List<int>();
        // The loop starts at 1 to skip the prefab. Because of the break, destroyed entries are
        // pruned only up to the first reusable clone.
        for (int i = 1; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                nullNumber.Add(i);
            }
            else if (!list[i].activeSelf)
            {
                obj = list[i];
                break;
            }
        }
        // Removing in reverse keeps the earlier indexes valid. With nulls at 2 and 4, removing 4
        // first leaves index 2 unchanged.
        for (int i = nullNumber.Count - 1; i >= 0; i--)
        {
            list.RemoveAt(nullNumber[i]);
        }
        if (obj == null)
        {
            //实例化模块
            GameObject go = GameObject.Instantiate(list[0]);
            go.SetActive(true);
            PoorHelper ph = go.AddComponent<PoorHelper>();
            ph.m_stringSource = st;

            list.Add(go);
            obj = go;
        }
        obj.SetActive(true);
        return obj;
    }
                    
}
