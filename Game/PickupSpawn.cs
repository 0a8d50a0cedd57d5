/*
 * Drives a dropped reward item. Init sets a landing target and throws the object along an arc to
 * it, then plays a series of shrinking hops along z. After that the player collects it by touch,
 * or it is collected after a wait. InitLostItemAttribute or InitRewardItemAttribute must run
 * before Init, because InitLost reads height and curGravity. Update advances only the
 * throw-and-hop phase, and only while the game is running or the level is complete. DestroySelf
 * credits the reward, unregisters the item from LostItemManager and hands the object back to the
 * spawn pool.
 */
using UnityEngine;

public class PickupSpawn : MonoBehaviour
{
    /// <summary>
    /// Values of curState. Update only advances State_Lost; State_OutScreen and State_ToPlayer are
    /// assigned by the fly-up and fly-off methods.
    /// </summary>
    private const int State_Lost = 1;//往下掉  在空中  
    private const int State_FlyUp = 2;//往上飞
    private const int State_OutScreen = 3;//飞出屏幕
    private const int State_ToPlayer = 4;//被吸向玩家

    private Transform Self;
    public int spawnID;
    public PickupData pickupData;
    public float gravity;
    public float minHeight;
    public float maxHeight;
    /// <summary>
    /// Apex height of each hop after landing; the array length sets how many hops play before the
    /// auto pickup wait starts.
    /// </summary>
    public float[] bounceHeight;
    public float flyUpHeight;
    public float flyUpGravity;
    public float flyUpEndSpeed;
    public float flyUpEndDelay;
    public float flyUpBounceStartSpeed;
    public float flyUpBounceGravity;
    public float flyUpBounceHeight;
    public float outScreenDelay;
    public float outScreenDistance;
    public float outScreenSpeed;
    public GameObject bombEffect;
    public GameObject flyEffect;
    public GameObject model;

    private Vector3 target;
    private float height;
    /// <summary>
    /// totalTime and startSpeed are reused by every phase: first the throw, then each hop, then the
    /// fly-up and fly-off timings.
    /// </summary>
    private float totalTime;
    private float startSpeed;
    private Vector3 startPos;
    private int curState;
    /// <summary>
    /// Elapsed time within the current phase; after the last hop it times the auto pickup wait
    /// instead.
    /// </summary>
    private float curTime;
    private float curDelay;
    /// <summary>
    /// Set once the item has landed or reached the top of the fly-up; OnTriggerEnter only collects
    /// while it is true.
    /// </summary>
    private bool isBounce;
    private int bounceIndex;
    private float bounceDistance;
    private float outScreenAngle;
    private Vector3 outScreenForward;

    private bool startAutoPickup;
    private float autoPickupDelay;


    /// <summary>
    /// Gravity for the throw and hops; it stays 0 until one of the Init...Attribute methods runs.
    /// </summary>
    float curGravity;
    void Awake()
    {
        Self = transform;
        // Fixes the signs so the sink after the fly-up starts downward and slows down, which keeps
        // its end time -flyUpBounceStartSpeed / flyUpBounceGravity positive.
        flyUpBounceStartSpeed = -Mathf.Abs(flyUpBounceStartSpeed);
        flyUpBounceGravity = Mathf.Abs(flyUpBounceGravity);
    }
    public void Init(Vector3 target, float angle)
    {

        // Landing x is replaced by half a unit right of the player's current x; only y and z of
        // the passed target are kept.
        target.x = PlayerControl.Instance.trans.position.x + 0.5f;

        this.target = target;
        outScreenAngle = angle;
        curState = State_Lost;
        // A pooled pickup may come back with an auto pickup still pending from its last use.
        startAutoPickup = false;
        InitLost();

        LostItemManager.instance.AddPickup(this);

        // Restores visuals that InitOutScreen may have switched, since the object is reused from
        // the pool.
        if (model)
            model.SetActive(true);
        if (bombEffect)
            bombEffect.SetActive(false);
        if (flyEffect)
            flyEffect.SetActive(false);
    }

    /// <summary>
    /// 初始化在地上的特性
    /// </summary>
    public void InitLostItemAttribute()
    {
        height = Random.Range(minHeight, maxHeight);
        curGravity = gravity;
    }
    public void InitRewardItemAttribute(float minHeight, float maxHeight, float gravity)
    {
        height = Random.Range(minHeight, maxHeight);
        curGravity = gravity;
    }
    /// <summary>
    /// Forces collection after delay seconds, whatever the phase, separately from the autoPickup
    /// wait that follows the last hop.
    /// </summary>
    public void AutoPickup(float delay)
    {
        startAutoPickup = true;
        autoPickupDelay = delay;
    }

    void Update()
    {
        // Countdown and movement both pause in any other game state.
        if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete)
        {
            if (startAutoPickup)
            {
                if (autoPickupDelay > 0)
                {
                    autoPickupDelay -= Time.deltaTime;
                }
                else
                {
                    startAutoPickup = false;
                    // return skips UpdateLost because the object has just gone back to the pool.
                    DestroySelf(true);
                    return;
                }
            }
            if (curState == State_Lost)
            {
                UpdateLost();
            }
        }
    }

    private void InitLost()
    {
        startPos = transform.position;

        float h = transform.position.y - target.y;
        // A start at least height above the landing point falls from rest: h = 5 and g = 10 give
        // totalTime = 1 s.
        if (h >= height)
        {
            startSpeed = 0;
            totalTime = Mathf.Sqrt(2 * h / curGravity);
        }
        else
        {
            // Otherwise it is thrown up so the apex sits height above the target. With g = 10,
            // height = 2 and h = 0.4, the 1.6 rise takes 0.566 s at startSpeed 5.657, the 2 fall
            // takes 0.632 s, and totalTime is 1.198 s.
            totalTime = Mathf.Sqrt(2 * height / curGravity) + Mathf.Sqrt(2 * (height - h) / curGravity);
            startSpeed = Mathf.Sqrt(2 * curGravity * (height - h));
        }
        curTime = 0;
        isBounce = false;
    }

    private void UpdateLost()
    {

        if (!isBounce)
        {
            if (curTime < totalTime)
            {
                curTime += Time.deltaTime;
                if (curTime >= totalTime)
                {
                    // Snaps exactly onto target, so the last frame's overshoot does not carry into
                    // the hops.
                    Self.position = target;
                    isBounce = true;
                    curTime = 0;
                    bounceIndex = 0;
                    InitBounce();
                }
                else
                {
                    Vector3 pos = Self.position;
                    // x and z move linearly over totalTime while y follows the ballistic curve, so
                    // all three reach the target together at totalTime.
                    pos.x = startPos.x + (target.x - startPos.x) * curTime / totalTime;
                    pos.z = startPos.z + (target.z - startPos.z) * curTime / totalTime;
                    pos.y = startPos.y + startSpeed * curTime - 0.5f * curGravity * curTime * curTime;
                    Self.position = pos;
                }

            }
        }
        else
        {
            // Hops come first. Only after the last one does curTime, reset to 0 by InitBounce,
            // count toward LostItemManager's autoPickupTime.
            if (bounceIndex < bounceHeight.Length)
            {
                UpdateBounce();
            }
            else
                if (autoPickup)
                {
                    curTime += Time.deltaTime;
                    if (curTime >= LostItemManager.instance.autoPickupTime)
                    {
                        if (MusicManager.instance)
                            MusicManager.instance.PlayCoin();
                        DestroySelf(true);
                    }
                }
        }
    }

    void InitBounce()
    {
        if (bounceIndex < bounceHeight.Length)
        {
            // Each hop covers half the z distance of the one before: if the throw covered D along
            // z, the hops cover D/2, D/4, D/8 and so on. x stays put.
            bounceDistance = (target.z - startPos.z) / Mathf.Pow(2, bounceIndex + 1);
            // A full hop takes twice the rise time to its apex: bounceHeight 0.5 and g = 10 give
            // startSpeed 3.162 and totalTime 0.632 s.
            totalTime = 2 * Mathf.Sqrt(2 * bounceHeight[bounceIndex] / curGravity);
            startSpeed = Mathf.Sqrt(2 * curGravity * bounceHeight[bounceIndex]);
        }
        curTime = 0;
    }

    void UpdateBounce()
    {
        if (curTime < totalTime)
        {
            // The last step is clamped to the time left, so the hop does not overshoot.
            float deltaTime = curTime + Time.deltaTime <= totalTime ? Time.deltaTime : totalTime - curTime;
            curTime += Time.deltaTime;

            Vector3 position = Self.position;
            position.z += bounceDistance * deltaTime / totalTime;
            // An exact constant-acceleration step with a running velocity. Over a whole hop, v0*T
            // - g*T*T/2 = 4h - 4h = 0, so the item ends back at target height.
            position.y += (startSpeed * deltaTime - 0.5f * curGravity * deltaTime * deltaTime);
            startSpeed -= curGravity * deltaTime;
            Self.position = position;

            if (curTime >= totalTime)
            {
                bounceIndex++;
                InitBounce();
            }
        }
    }
    /// <summary>
    /// When false, the item stays after its last hop until it is touched or AutoPickup is called.
    /// </summary>
    public bool autoPickup = true;

    void InitFlyUp()
    {
        startPos = Self.position;
        isBounce = false;
        curTime = 0;
        // totalTime is positive only when flyUpGravity is negative, and the upward speed is zero
        // at totalTime. flyUpEndSpeed 0, flyUpGravity -20 and flyUpHeight 2.5 give startSpeed 10
        // and totalTime 0.5 s, covering exactly 2.5.
        startSpeed = Mathf.Sqrt(flyUpEndSpeed * flyUpEndSpeed - 2 * flyUpGravity * flyUpHeight);
        totalTime = -startSpeed / flyUpGravity;
    }

    void UpdateFlyUp()
    {
        float changeY;
        if (!isBounce)
        {
            curTime += Time.deltaTime;
            if (curTime > totalTime) curTime = totalTime;
            changeY = startSpeed * curTime + 0.5f * flyUpGravity * curTime * curTime;
            if (curTime >= totalTime)
            {
                // The top is pinned to flyUpHeight, and startPos is moved up to it below, so the
                // sink offsets are measured from the top.
                changeY = flyUpHeight;
                isBounce = true;
                startSpeed = flyUpEndSpeed;
                curDelay = flyUpEndDelay;
                curTime = 0;
                if (flyUpBounceGravity > 0)
                {
                    totalTime = -flyUpBounceStartSpeed / flyUpBounceGravity;
                }
            }
            Self.position = startPos + Vector3.up * changeY;
            if (isBounce)
            {
                startPos += Vector3.up * flyUpHeight;
            }
        }
        else
        {
            if (curDelay > 0)
            {
                curDelay -= Time.deltaTime;
            }
            else
            {
                curTime += Time.deltaTime;
                // With positive sink gravity, the phase ends when the downward speed reaches zero;
                // it ends earlier if the sink depth reaches flyUpBounceHeight.
                if (flyUpBounceGravity > 0)
                {
                    if (curTime >= totalTime)
                    {
                        curTime = totalTime;
                        curState = State_OutScreen;
                        InitOutScreen();
                    }
                }
                changeY = flyUpBounceStartSpeed * curTime + 0.5f * flyUpBounceGravity * curTime * curTime;
                if (-changeY >= flyUpBounceHeight)
                {
                    changeY = -flyUpBounceHeight;
                    // Keeps InitOutScreen from running twice when both end conditions are met in
                    // the same frame.
                    if (curState != State_OutScreen)
                    {
                        curState = State_OutScreen;
                        InitOutScreen();
                    }
                }
                Self.position = startPos + Vector3.up * changeY;
            }
        }
    }

    void InitOutScreen()
    {
        // Rotating up about the x axis keeps the flight direction in the y-z plane; angle 0 is
        // straight up.
        outScreenForward = Quaternion.AngleAxis(outScreenAngle, Vector3.right) * Vector3.up;
        curTime = 0;
        curDelay = outScreenDelay;
        // outScreenDistance 10 and outScreenSpeed 20 give a 0.5 s flight, which starts after
        // outScreenDelay.
        totalTime = outScreenDistance / outScreenSpeed;
        if (bombEffect)
        {
            bombEffect.SetActive(true);
            CommonTools.PlayEffect(bombEffect);
        }
        // The model is hidden only when a flight effect exists to take its place.
        if (flyEffect)
        {
            flyEffect.SetActive(true);
            if (model)
                model.SetActive(false);
        }
    }

    void UpdateOutScreen()
    {
        if (curDelay > 0)
        {
            curDelay -= Time.deltaTime;
        }
        else
        {
            if (curTime < totalTime)
            {
                float deltaTime = curTime + Time.deltaTime <= totalTime ? Time.deltaTime : totalTime - curTime;
                curTime += Time.deltaTime;
                // distance / totalTime equals outScreenSpeed, and the clamped last step makes the
                // total travel exactly outScreenDistance.
                Self.position += outScreenForward * deltaTime * outScreenDistance / totalTime;

                if (curTime >= totalTime)
                {
                    curState = State_ToPlayer;
                }
            }
        }
    }

    void UpdateToPlayer()
    {
        // The Lerp fraction is speed*dt over the remaining distance, so the item moves
        // outScreenSpeed units per second toward the player. Once a step exceeds the gap, Lerp
        // clamps and the item lands on the player.
        Self.position = Vector3.Lerp(Self.position, PlayerControl.Instance.trans.position, outScreenSpeed * Time.deltaTime / Vector3.Distance(Self.position, PlayerControl.Instance.trans.position));
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // Touches during the throw are ignored.
            if (isBounce)
            {
                if (MusicManager.instance)
                    MusicManager.instance.PlayCoin();

                PlayerEffect.instance.ShowPickUpEffect();
                DestroySelf(true);
            }
        }
    }
    public void DestroySelf(bool showUI)
    {
        // The reward is credited before the object goes back to the pool.
        GetPickup();
        LostItemManager.instance.RemovePickup(this);
        SpawnManager.Instance.PutbackSpawnObject(gameObject);

        // The tip is placed at the item's screen position in the first follow camera.
        if (GameRunUI.instance && showUI)
            GameRunUI.instance.m_tipsUI.ShowCoin(pickupData.type, CameraFollow.Instance.cam[0].WorldToScreenPoint(transform.position));
    }
    void GetPickup()
    {
        // Only energy crystals and gold coins are credited; other types add nothing.
        switch (pickupData.type)
        {
            case TypeCollection.EnergyCrystal://能量水晶
                GameDataManager.addVal(G_DataType.EnergyCrystal, pickupData.num);
                break;
            case TypeCollection.MoneyGolden://金币
                GameDataManager.addVal(G_DataType.MoneyGolden, pickupData.num);
                break;
        }
    }
}
/// <summary>
/// The amount and kind of reward a pickup grants; it is serializable so it can be edited in the
/// inspector.
/// </summary>
[System.Serializable]
public class PickupData
{
    public int num;
    public TypeCollection type = TypeCollection.EnergyCrystal;
}
