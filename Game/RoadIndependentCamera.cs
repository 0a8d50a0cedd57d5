/*
 * Places a one-shot camera trigger on a road piece. The first TriggerResult call instantiates the
 * shared independent-camera prefab at the given position and hands it animBoneName. For the 主角触发
 * type, a coroutine fires the trigger by the player's distance; other types start no coroutine.
 * Serialize and Deserialize copy the settings to and from RoadIndependentCameraData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class RoadIndependentCamera : MonoBehaviour
{
    public int ID;
    public TriggerType triggerType;
    public float triggerDis;
    public string animBoneName;
    
    /// 触发后不再重新触发
    private bool isTriggered;

    /// <summary>
    /// 地图生成时
    /// </summary>
    void OnEnable()
    {
        isTriggered = false;
        if (triggerType == TriggerType.主角触发)
        {
            // Stopping the coroutine by name first keeps only one copy running.
            StopCoroutine("CheckDistanceTrigger");
            StartCoroutine("CheckDistanceTrigger");
        }
    }

    public void TriggerResult(Vector3 position, FsmBool isCameraAnimPlaying)
    {
        if (!isTriggered)
        {
            isTriggered = true;
            GameObject instance = GameObject.Instantiate(SpawnManager.Instance.independentCameraPrefab);
            instance.transform.position = position;
            instance.SetActive(true);

            IndependentCameraPlay script = instance.GetComponent<IndependentCameraPlay>();
            script.Init(animBoneName, isCameraAnimPlaying);
        }
    }

    /// <summary>
    /// Checks once per frame, only while the game is running. When the z gap to the player is at
    /// most triggerDis, it moves the player along its forward direction by disErr so the trigger
    /// fires exactly at triggerDis. For example, object z 100, player z 92 and triggerDis 10 give
    /// disErr -2, so with forward +z the player goes back to 90.
    /// </summary>
    IEnumerator CheckDistanceTrigger()
    {
        while (!isTriggered)
        {
            if (Master.GameState == GameState.Running)
            {
                if (transform.position.z - PlayerControl.Instance.trans.position.z <= triggerDis)
                {
                    float disErr = transform.position.z - PlayerControl.Instance.trans.position.z - triggerDis;
                    PlayerControl.Instance.trans.position += PlayerControl.Instance.GetForwardDirect() * disErr;

                    TriggerResult(PlayerControl.Instance.trans.position, null);
                }
            }

            yield return 1;
        }
    }

    /// <summary>
    /// 序列化
    /// </summary>
    public RoadIndependentCameraData Serialize()
    {
        RoadIndependentCameraData data = new RoadIndependentCameraData();
        data.localPosition = transform.localPosition;
        data.ID = ID;
        data.triggerType = (int)triggerType;
        data.triggerDis = triggerDis;
        data.animBoneName = animBoneName;

        return data;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    public void Deserialize(RoadIndependentCameraData data)
    {
        transform.localPosition = data.localPosition;
        ID = data.ID;
        triggerType = (TriggerType)data.triggerType;
        triggerDis = data.triggerDis;
        animBoneName = data.animBoneName;
    }
    
    /// <summary>
    /// Stored by its int value in RoadIndependentCameraData, so reordering the members changes the
    /// meaning of saved data.
    /// </summary>
    public enum TriggerType
    {
        主角触发,
        怪物触发,
    }
}
