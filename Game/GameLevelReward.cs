/*
 * Drives a reward box that drops onto a point in front of the player, takes hits, opens and then
 * throws pickups. Init places it and resets its state, and the owner then calls OnUpdate every
 * frame. OnUpdate runs a state machine: 0 falling, 1 landed and waiting for hits, 2 opening, 3
 * waiting for the push dialog, 4 dropping rewards. It returns true once nothing is left to drop.
 * OnHurt or OnHurtImmediate move the box from state 1 to state 2, LostItem rolls a wave of pickup
 * IDs and landing points, and CreateItem spawns them one at a time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One drop wave: once state 4 has lasted interval seconds for this wave, its lostItemData is
/// rolled into pickups.
/// </summary>
[System.Serializable]
public class LostCoinRewardData
{
    public RewardLostItemData lostItemData;

    public float interval;
}

[System.Serializable]
public class RewardLostItemData
{
    public RewardPickUpData[] pickUpData;
}

[System.Serializable]
public class RewardPickUpData
{
    public int pickUpID;
    /// <summary>
    /// rate is a 0..1 chance for this entry; when the roll passes, minCount to maxCount copies of
    /// pickUpID, both inclusive, join the wave.
    /// </summary>
    public float rate;
    public int minCount;
    public int maxCount;
}

public class GameLevelReward : MonoBehaviour {

    public float openKeyframe;
    public float height;
    public float gravity;
    public float lostMinHeight;
    public float lostMaxHeight;
    public float lostGravity;
    public float size;
    public string dropAniName;
    public string openAniName;
    /// <summary>
    /// Waves are played in array order, with index walking through them in state 4.
    /// </summary>
    public LostCoinRewardData[] rewardData;
    /// <summary>
    /// Chance in 0..1, rolled once per Init, that the box drops anything at all.
    /// </summary>
    public float lostRate;
    public float offset;
    public GameObject effect;

    private Animation ani;
    private Vector3 initPos;
    private float curHeight;
    private float curTime;
    private int curState;
    private bool startLostCoin;
    private bool isPause;
    private int index;
    private bool openBox;
    private Vector3[] targets;
    private int[] pickupIds;
    private int lostIndex;
    /// <summary>
    /// Seconds between single pickups in the current wave, set by LostItem.
    /// </summary>
    private float interval;
    /// <summary>
    /// The pickups of each wave are spread evenly over about this many seconds.
    /// </summary>
    public float lostItemTotalTime = 3.0F;

    public float lostRange = 5.0F;

    public float createRange = 0.5F;

    private bool canLostItem;

    private string curAniName;
    
    private bool needPush;

    /// <summary>
    /// Hits needed to open the box; curHurtCount counts down from it after each Init.
    /// </summary>
    public int hurtCount = 2;

    private int curHurtCount;
    /// <summary>
    /// Blocks further hits until the owner clears it through IsHurt, so one attack counts once.
    /// </summary>
    private bool isHurt;
    /// <summary>
    /// 初始化大箱子
    /// </summary>
    /// <param name="needPush">大箱子开的时候是否检查push,wing装备</param>
    public void Init(bool needPush)
    {
        ani = GetComponentInChildren<Animation>();
        // Plays, samples and stops the drop clip so the box shows that clip's first frame and does
        // not animate until it lands.
        ani[dropAniName].time = 0;
        ani[dropAniName].speed = 1.0F;
        ani.Play(dropAniName);
        ani.Sample();
        ani.Stop();
        curAniName = dropAniName;
        // Projects the player to the screen, moves that point to the horizontal centre and
        // converts it back to world space at the same depth, then shifts it by offset along
        // forward; the result is the landing point.
        Vector3 pos = CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position);
        pos.x = Screen.width / 2;
        initPos = CameraFollow.Instance.cam[0].ScreenToWorldPoint(pos) + Vector3.forward * offset;
        // Starts height units above the landing point, and OnUpdate raises curHeight from 0 to
        // height as the box falls.
        transform.position = initPos + Vector3.up * height;
        curHeight = 0;
        curTime = 0;
        curState = 0;
        index = 0;
        lostIndex = 0;
        openBox = false;
        startLostCoin = false;
        isPause = false;
        // For example, lostRate 0.3 gives a 30% chance; when the roll fails, state 4 ends at once
        // with no drop.
        canLostItem = Random.Range(0F, 1F) < lostRate;
        if (effect) effect.SetActive(true);
        this.needPush = needPush;
        curHurtCount = hurtCount;
    }

    public void OnHurt()
    {
        // Counts only while landed and not already hit. With hurtCount 2, the first hit takes
        // curHurtCount to 1 and replays the drop clip, and the second takes it to 0 and starts
        // opening.
        if (curState == 1 && !isHurt)
        {
            isHurt = true;
            if (--curHurtCount > 0)
            {
                ani.Stop();
                ani.Play(dropAniName);
                curAniName = dropAniName;
            }
            else
            {
                curState = 2;
                ani.Play(openAniName);
                curAniName = openAniName;
                if (effect) effect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens on the first call while landed, ignoring both the hit count and isHurt.
    /// </summary>
    public void OnHurtImmediate()
    {
        if (curState == 1)
        {
            curState = 2;
            ani.Play(openAniName);
            curAniName = openAniName;
            if (effect) effect.SetActive(false);
        }
    }

    public bool IsHurt
    {
        set
        {
            this.isHurt = value;
        }
    }

    /// <summary>
    /// True while falling or waiting for hits, false from the moment opening starts.
    /// </summary>
    public bool IsNontOpenBox()
    {
        return curState < 2;
    }

    /// <summary>
    /// Returns true only in state 4 once every wave is done or no drop was rolled; paused and other
    /// game states return false.
    /// </summary>
    public bool OnUpdate()
    {
        if (Master.GameState == GameState.Running)
        {
            // Restores the clip speed that a pause froze at 0.
            if (isPause)
            {
                isPause = false;
                ani[curAniName].speed = 1.0F;
            }

            if (curState == 0)
            {
                if (curHeight < height)
                {
                    curTime += Time.deltaTime;
                    // Free fall from rest: with gravity 20 and height 10, curHeight reaches 10 at
                    // curTime 1 s.
                    curHeight = 0.5F * gravity * curTime * curTime;

                    if (curHeight >= height)
                    {
                        curState = 1;
                        // Clamps the value so the box ends exactly at initPos rather than below
                        // it.
                        curHeight = height;
                        ani.Play(dropAniName);
                    }

                    transform.position = initPos + Vector3.up * (height - curHeight);
                }
            }
            else if (curState == 2)
            {
                if (!openBox)
                {
                    // openKeyframe is a fraction of the open clip; for example, 0.5 starts the
                    // rewards halfway through it.
                    if (ani[openAniName].normalizedTime >= openKeyframe)
                    {
                        openBox = true;
                        curTime = 0;
                        // State 3 holds the box until the dialog callback sets state 4. An isPush
                        // result moves index past every wave, so the next update returns true
                        // without dropping anything.
                        if (needPush && GameHelper.isGame)
                        {
                            curState = 3;
                            GameRunUI.instance.ShowLevelEndPush((bool isPush) =>
                            {
                                curState = 4;
                                if (isPush)
                                {
                                    index = rewardData.Length;
                                }
                            });
                        }
                        else
                        {
                            curState = 4;
                        }
                    }
                }
            }

            else if (curState == 4)
            {
                if (!canLostItem)
                    return true;

                if (index < rewardData.Length)
                {
                    if (!startLostCoin)
                    {
                        curTime += Time.deltaTime;
                        // Waits this wave's interval in seconds before rolling its pickups.
                        if (curTime >= rewardData[index].interval)
                        {
                            startLostCoin = true;
                            LostItem(rewardData[index].lostItemData);
                            // Setting curTime to a full interval makes the first pickup spawn on
                            // the next update.
                            curTime = interval;
                            lostIndex = 0;
                        }
                    }
                    else
                    {
                        if (lostIndex < targets.Length)
                        {
                            curTime += Time.deltaTime;
                            if (curTime >= interval)
                            {
                                // Spawns one pickup for each whole interval that has passed and
                                // keeps the remainder: interval 0.1 and curTime 0.25 give 2
                                // pickups with 0.05 left, capped by the number still waiting.
                                int cnt = (int)(curTime / interval);
                                curTime -= cnt * interval;
                                cnt = Mathf.Min(cnt, targets.Length - lostIndex);
                                for (int i = 0; i < cnt; i++)
                                {
                                    CreateItem(lostIndex++);
                                }
                            }
                        }
                        else
                        {
                            // The wave is finished, so the timer resets and the next wave begins.
                            // A wave that rolled no pickups has an empty targets array and ends
                            // here on the following update.
                            curTime = 0;
                            startLostCoin = false;
                            index++;
                        }
                    }
                }
                else
                    return true;
            }
        }
        else if (Master.GameState == GameState.Pause)
        {
            // Freezes the current clip once per pause.
            if (!isPause)
            {
                isPause = true;
                ani[curAniName].speed = 0;
            }
        }

        return false;
    }

    /// <summary>
    /// 随机产生掉落箱子的位置       掉落几个箱子
    /// </summary>
    /// <param name="lostItemData"></param>
    private void LostItem(RewardLostItemData lostItemData)
    {
        // Each entry is rolled on its own against its rate, so a wave can hold several pickup
        // types, or none.
        List<int> idList = new List<int>();

        for (int i = 0; i < lostItemData.pickUpData.Length; i++)
        {
            if (Random.Range(0f, 1.0f) < lostItemData.pickUpData[i].rate)
            {
                // Integer Random.Range leaves out its upper bound, hence the +1: min 2 and max 4
                // give 2, 3 or 4.
                int cnt = Random.Range(lostItemData.pickUpData[i].minCount, lostItemData.pickUpData[i].maxCount + 1);//掉落几个箱子
                for (int j = 0; j < cnt; j++)
                {
                    idList.Add(lostItemData.pickUpData[i].pickUpID);//构件type 类型一样的箱子
                }
            }
        }

        // targets and interval are both sized from the array that CommonTools.RandomArrayElements
        // returns.
        pickupIds = CommonTools.RandomArrayElements(idList.ToArray());
        targets = new Vector3[pickupIds.Length];
        for (int i = 0; i < targets.Length; i++)
        {
			// Landing points share the x and y of initPos and differ only in z, within ±lostRange.
			Vector3 tmpV3 = initPos;
			tmpV3.z = Random.Range(initPos.z - lostRange,initPos.z + lostRange);
			this.targets[i] = tmpV3 ;
        }

        // For example, 3 s spread over 6 pickups puts them 0.5 s apart.
        interval = lostItemTotalTime / pickupIds.Length;
    }

    private void CreateItem(int index)
    {
        // Takes a pooled pickup and starts it at the landing point with up to ±createRange of z
        // jitter. PickupSpawn then receives the lost-height range, the gravity, this pickup's
        // target from LostItem and a random value in -30..30.
        GameObject go = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, pickupIds[index]);
        go.transform.position = initPos +  Vector3.forward * Random.Range(-createRange, createRange);
        go.transform.rotation = Quaternion.identity;
        go.SetActive(true);

        PickupSpawn ps = go.GetComponent<PickupSpawn>();
        ps.InitRewardItemAttribute(lostMinHeight, lostMaxHeight, lostGravity);
        ps.Init(targets[index], Random.Range(-30F, 30F));
    }
}
