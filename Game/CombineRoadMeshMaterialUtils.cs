/*
 * Editor helper that regroups a road hierarchy so meshes can be combined. It walks every
 * descendant and moves each mesh with a single shared material and no box or mesh collider into a
 * group object under the root. Group objects are keyed by the child's name plus a tag for this
 * run. Every group holding more than one child then gets a component resolved by the type name
 * "CombineMeshes", and a GetChildMaterial message is sent to it. The helper then removes itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CombineRoadMeshMaterialUtils : MonoBehaviour
{

    private Dictionary<string, GameObject> childDic;
    private Transform rootTrans;
    private Transform cChild;
    private string nameTag = "";

    [ContextMenu("重新为道路编排子对象层级")]
    public void resetRoadChilds()
    {
        //生成字典(没有时候生成)
        if (childDic == null) childDic = new Dictionary<string, GameObject>();
        rootTrans = this.transform;
        // The run's timestamp becomes part of every group name, so groups from a new run never
        // reuse groups from an earlier one.
        nameTag = DateTime.Now.ToString();
        getAllChildName(this.transform);
        addCombineScript();
        DestroyImmediate(this);
    }

    /// <summary>
    /// 把每个组添加一个组件【开始运动前会合并每个组的对象】
    /// </summary>
    private void addCombineScript()
    {
        foreach (var key in childDic.Keys)
        {
            if (childDic[key].transform.childCount > 1)
            {
                // Only groups of two or more are given the combine component; a lone mesh is left
                // as it is. DontRequireReceiver keeps SendMessage silent if nothing handles the
                // message.
                childDic[key].AddComponent(Type.GetType("CombineMeshes"));
                childDic[key].SendMessage("GetChildMaterial", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 把所有对象放进字典中
    /// </summary>
    /// <param name="p"></param>
    private void getAllChildName(Transform p)
    {
        // Group names are dictionary keys, so this stops the walk from descending into a group
        // created during this run.
        if (childDic.ContainsKey(p.name)) return;
        int count = p.childCount;
        // Iterates backwards because moving a child to a group removes it from p; counting down
        // keeps the indices that are still unvisited valid.
        for (int i = count - 1; i >= 0; i--)
        {
            cChild = p.GetChild(i);

            this.mf = cChild.GetComponent<MeshFilter>();
            if ((this.mf != null) && (this.mf.sharedMesh != null))
            {
                this.mr = cChild.GetComponent<MeshRenderer>();
                if (this.mr.sharedMaterials.Length == 1 && this.mr.GetComponent<MeshCollider>() == null && this.mr.GetComponent<BoxCollider>() == null)
                {
                    if (!childDic.ContainsKey(cChild.name + "_" + nameTag) && rootTrans.Find(cChild.name + "_" + nameTag) == null)
                    {
                        go = new GameObject();
                        go.transform.parent = rootTrans;
                        go.transform.localPosition = Vector3.zero;
                        go.name = cChild.name + "_" + nameTag;
                        childDic.Add(go.name, go);
                        HowinLog.Log("创建新组:" + go.name);
                    }
                    // Children with the same name share one group, whether the group was created
                    // in this loop or earlier in the walk.
                    cChild.parent = childDic[cChild.name + "_" + nameTag].transform;
                    HowinLog.Log("把对象'" + cChild.name + "'放进组'" + childDic[cChild.name + "_" + nameTag].transform.name + "'中");
                }
            }
            // Recursion follows the child even after it has moved, so its own descendants are
            // grouped under the root as well.
            if (cChild.childCount > 0)
            {
                getAllChildName(cChild);
            }
        }
    }

    /// <summary>
    /// Scratch fields reused on each step of the walk.
    /// </summary>
    MeshFilter mf = null;
    MeshRenderer mr = null;
    GameObject go = null;
}
