/*
 * Context-menu action that logs tag and name for this object and every descendant, inactive
 * included, unless tagged Untagged.
 */
using System;
using UnityEngine;

public class ShowTag : MonoBehaviour
{
    [ContextMenu("tag")]
    void Show()
    {
        Transform[] ts = base.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < ts.Length; i++)
        {
            if (!ts[i].tag.Equals("Untagged"))
            {
                Debug.Log(ts[i].tag + "++++++++" + ts[i].name);
            }
        }
    }
}
