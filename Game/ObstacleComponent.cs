/*
 * Runs one level obstacle. Init resets it before each use, and Update decides each frame whether
 * it has become active, using player distance, field time, enemy waves, enemy health or the player
 * passing it. Once the private Enabled flag is set, Update runs the type's movement and the
 * trigger-result reaction, while UpdateLate drives animation, particles and audio. GetObstacle is
 * the collision entry point: it records what happened, and later frames play out the flight,
 * pickup or recycle. Deserialize overwrites the configuration from stored field info, and the
 * gizmo methods preview bounce arcs, chained-animation paths and trigger radii in the editor.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// ExecuteInEditMode makes Awake, Start, Update and the gizmo callbacks also run in the editor.
/// Update itself does nothing unless a player transform is known and Master.IsGameRun() reports a
/// running game.
/// </summary>
[ExecuteInEditMode]
public class ObstacleComponent : MonoBehaviour
{
    /// <summary>
    /// Callback type for SetClearFare. The stored delegate is invoked with this component from
    /// OnDisable, so the owner hears of every deactivation, whether from recycling, a finished hit
    /// flight or a collection.
    /// </summary>
    public delegate void ClearDropObsCom(ObstacleComponent obj);

    public int obstacleID;
    public int fieldID;
    public bool isRender = true;
    /// <summary>
    /// Compared with the waveIndex passed to UpdateFieldTime and EnemyWaveFinished; only a matching
    /// wave can activate a time-driven or wave-driven mover.
    /// </summary>
    public int enemyContainerID;
    /// <summary>
    /// Shared by every ObstacleComponent. Init sets it from PlayerControl.Instance and
    /// UpdateAnimation fills it lazily; while it is null, Update returns at once.
    /// </summary>
    public static Transform playerTrans;
    /// <summary>
    /// Cached in Awake and returned by ObstacleTrans when obstacleTrans is unassigned.
    /// </summary>
    public Transform Self;
    /// <summary>
    /// The moving or flying part. Init hides it when isActiveEnabled is set and the Enabled setter
    /// shows it again; activation checks, hit flights and spawned prefabs all use its position.
    /// </summary>
    public Transform obstacleTrans;
    public ObstacleType type;
    public TriggerResult triggerResult;
    public ObstacleAudioType audioType;
    public ObstacleAnimType animType;
    public bool random;
    public float randomRate;
    /// <summary>
    /// GetMoveDir picks uniformly among whichever of these four flags are set; Deserialize restores
    /// them.
    /// </summary>
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    /// <summary>
    /// When true, obstacleTrans stays hidden from Init until Enabled is first set to true.
    /// </summary>
    public bool isActiveEnabled;
    /// <summary>
    /// Selects the Fall state instead of Stand when the player is snapped onto a point-activated
    /// mover. On EndAutoMove it also sends the FallGround animator event and plays the landing
    /// sound.
    /// </summary>
    public bool isFall;
    /// <summary>
    /// Only the bounce result reads this flag: it becomes isTriggered after a bounce, so false lets
    /// the same obstacle bounce the player again.
    /// </summary>
    public bool isTriggerOnce;
    public ResurrectionType resurrentType;
    public Transform resurrectionPoint;

    [HideInInspector]
    public MoveObstacleAttribute moveObstacleAttribute;
    [HideInInspector]
    public WaveObstacleAttribute waveObstacleAttribute;
    public SplineObstacleAttribute splineObstacleAttribute;
    public BrokenLineAttribute brokenLineAttribute;

    public TriggerResultData triggerData;

    public AIType aiType;
    /// <summary>
    /// Range for curRandomTime, the wait between random idle inserts in 距离触发加随机动画 mode; float
    /// Random.Range includes both ends.
    /// </summary>
    public float minRandomTime;
    public float maxRandomTime;
    private float curRandomTime;
    public bool autoRecycleAfterAnim;

    public bool hasAnim = false;
    public Animation anim;
    public ObstacleAnimClip animClip;
    public ObstacleAnimClip activeAnimClip;
    /// <summary>
    /// The 随机动画 and 距离触发加随机动画 modes pick from this at random. The chosen name is written into
    /// animClip.name, so animClip keeps the last pick.
    /// </summary>
    public string[] idleAnimNames;
    /// <summary>
    /// Player distance that starts the distance-triggered animation modes. It is compared squared
    /// against sqrMagnitude: 10 fires once the player is under 10 units away, a squared distance
    /// under 100.
    /// </summary>
    public float activeAnimDis;
    /// <summary>
    /// Countdown to the next chained-animation step. PlayMultiAnim adds each played entry's
    /// nextTime and UpdateMultAnim subtracts the frame time.
    /// </summary>
    private float multiAnimTimeCurr;
    /// <summary>
    /// Index of the next multiAnimList entry to play; once it reaches the list length the chain is
    /// finished.
    /// </summary>
    private int multiAnimInd;
    
    public ParticleType particleType;
    public GameObject particle;
    public float activeParticleDis;

    public CameraParamType cameraParamType;

    public bool hasAudio;
    public AudioSource audioSource;
    public AudioClip audioClip;
    public AnimationClip audioAnimClip;

    public float colliderRadius = 1f;
    public Vector3 colliderCenter = Vector3.zero;
    public Vector3 colliderSize = new Vector3(3f, 3f, 1f);
    public int hurtType = 0;
    /// <summary>
    /// For 多功能 obstacles, EnableMoreDataList resets this to 0 and a 显示 entry aimed at this object
    /// sets it. Update then activates once the player is within CurrentSpeed times this many
    /// seconds, or at once when it is 0 or less.
    /// </summary>
    public float moreDataActiveTime = 2f;
    public ObstacleMoreData[] moreDataList = new ObstacleMoreData[0];
    /// <summary>
    /// Next moreDataList entry to process, or -1 when none are left.
    /// </summary>
    private int moreDataInd = 0;
    /// <summary>
    /// Seconds left before the next approach-triggered entry may run; each processed entry sets it
    /// to its gapTime.
    /// </summary>
    private float moreGapTime = 0f;
    /// <summary>
    /// Running position and rotation tweens started by 移动 and 旋转 entries, advanced each active
    /// frame by UpdateMoreMoveList.
    /// </summary>
    private List<ObstacleMoreMoveVO> moreDataMoveList = new List<ObstacleMoreMoveVO>();

    public ObstacleComponentCurvedVO obstacleCurved = new ObstacleComponentCurvedVO();
    public ObstacleComponentDebuffVO obstacleDebuff = new ObstacleComponentDebuffVO();
    // 绘制debuff的时候带距离参考
    public bool drawDebuffVODistance = false;
    public bool isActiveTargetEffect = true;
    
    public bool animStop = true;
    /// <summary>
    /// One-based selector for the 积木动画 type. It picks the child model in activeTotemsAniModels, the
    /// child named "Collider_" plus this number, and the clip totemsAniNames[totemsAniID - 1].
    /// </summary>
    public int totemsAniID = 1;
    /// <summary>
    /// False plays the selected block clip backwards from its end instead of forwards from 0.
    /// </summary>
    public bool isFowardPlay = true;
    
    /// <summary>
    /// Seven clip names indexed by totemsAniID - 1, so valid IDs run from 1 to 7.
    /// </summary>
    private string[] totemsAniNames = new string[] { "积木动画一", "积木动画二", "积木动画三", "积木动画四",
        "积木动画五", "积木动画六", "积木动画三"};

    /// <summary>
    /// Template that CheckMultAnim copies into every multiAnimList entry whose isActive is false.
    /// </summary>
    public ObstacleMultiAnimData multiAnimDef = new ObstacleMultiAnimData();
    public ObstacleMultiAnimData[] multiAnimList = new ObstacleMultiAnimData[0];

    public ObstacleMultiAnimTriggerData multiAnimTriggerData = new ObstacleMultiAnimTriggerData();
    /// <summary>
    /// Used only by the gizmo. The preview sphere radius is this speed times
    /// multiAnimTriggerData.activeTime, which mirrors the runtime trigger distance; at runtime the
    /// player's CurrentSpeed takes the place of this speed.
    /// </summary>
    public float multiAnimEditorPlayerSpeed = 30f;
    public bool multiAnimDrawCircle = false;
    public Color multiAnimDrawColor = Color.red;
    /// <summary>
    /// Normalized time of audioAnimClip after which the 动画触发 audio plays, once per Init.
    /// </summary>
    public float playAudioTime = 0.1f;
    public float playAudioDis = 30f;
    /// <summary>
    /// Set by onGetTargetPos and cleared in EnableAnim; the target-point animation modes wait on
    /// it.
    /// </summary>
    private bool isOnTargetPos = false;

    /// <summary>
    /// Backing field of Enabled. Because it is declared in this class, the name enabled inside this
    /// class means this field, not Behaviour.enabled. EnableMoreDataList, EnableMultiAnim and
    /// UpdateMoreDataItemType write it directly, which skips the obstacleTrans activation in the
    /// setter.
    /// </summary>
    private bool enabled;
    private bool Enabled
    {
        get
        {
            return enabled;
        }
        // Setting true can only show obstacleTrans, and only when isActiveEnabled is set. Setting
        // false hides nothing, so after OnBecameInvisible clears the flag, a part that became
        // visible on activation stays visible.
        set
        {
            enabled = value;
            if (enabled)
            {
                if (isActiveEnabled && obstacleTrans) obstacleTrans.gameObject.SetActive(true);
            }
        }
    }

    public Vector3 bounceStartOff = Vector3.zero;
    /// <summary>
    /// Local position of obstacleTrans captured in Awake. EnableObstacleTrans restores it for 静态障碍
    /// obstacles and resets every other type to the local origin.
    /// </summary>
    private Vector3 localPos = Vector3.zero;

    /// <summary>
    /// Editor preview drawn in this order: the path of the configured mover, the predicted bounce
    /// arc, and the markers for 多功能 and chained-animation obstacles. The 曲线移动 branch calls
    /// splineObstacleAttribute with no null check, so that attribute must be assigned.
    /// </summary>
    void OnDrawGizmos()
    {
        //原来的绘制
        if (type == ObstacleType.两点移动 && moveObstacleAttribute != null)
        {
            moveObstacleAttribute.DrawGizmos();
        }
        else if (type == ObstacleType.曲线移动)
        {
            splineObstacleAttribute.DrawGizmos(this.transform);
        }
        else if (type == ObstacleType.折线移动 && brokenLineAttribute != null)
        {
            brokenLineAttribute.DrawGizmos(this.transform);
        }
        // 新绘制
        if (triggerResult == TriggerResult.弹跳)
        {
            DrawBounceLine();
        }
        DrawGizmosMoreDataList();
        DrawGizmosMultiAnim();
    }
    /// <summary>
    /// Marks 多功能 obstacles with a flat red 2 by 2 square at the pivot.
    /// </summary>
    private void DrawGizmosMoreDataList()
    {
        if (type == ObstacleType.多功能)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawCube(this.transform.position, new Vector3(2, 0.2f, 2));
        }
    }
    /// <summary>
    /// For time-triggered chains it draws a red marker, optionally a wire sphere for the trigger
    /// radius, and one line per moving entry. Each line covers moveVec, starting at the target's
    /// parent position plus its local position, so every target must have a parent.
    /// </summary>
    private void DrawGizmosMultiAnim()
    {
        if (animType == ObstacleAnimType.时间触发连环动画)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawCube(this.transform.position, new Vector3(2, 0.2f, 2));
            if (multiAnimDrawCircle)
            {
                Gizmos.color = multiAnimDrawColor;
                Gizmos.DrawWireSphere(this.transform.position, multiAnimEditorPlayerSpeed * multiAnimTriggerData.activeTime);
            }
            for (int i = 0; i < multiAnimList.Length; i++)
            {
                if (multiAnimList[i].animTarget != null && multiAnimList[i].isMove)
                {
                    Transform target = multiAnimList[i].animTarget.transform;
                    Gizmos.DrawLine(target.parent.position + target.localPosition,
                        target.parent.position + target.localPosition + multiAnimList[i].moveVec);
                }
            }
        }
    }
    void OnDrawGizmosSelected()
    {
    }
    /// <summary>
    /// Samples the same ballistic path that GetBounceSpeedY solves, stepping 0.01 s until the
    /// horizontal travel reaches the target. For drawing, speed and gravity are floored at 5; a
    /// gravity of exactly 0 draws a straight line instead.
    /// </summary>
    private void DrawBounceLine()
    {
        if (triggerData.bounceTarget == null || triggerData.bounceStart == null)
            return;
        float time = 0f;
        float speed = triggerData.flySpeed;
        float gravity = triggerData.gravity;
        if (gravity == 0)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(triggerData.bounceStart.position, triggerData.bounceTarget.position);
        }
        else
        {
            if (speed < 5f) speed = 5f;
            if (gravity < 5f) gravity = 5f;
            Vector3 startPos = triggerData.bounceStart.position;
            Vector3 targetPos = triggerData.bounceTarget.position;
            Vector3 dir = (targetPos - startPos);
            dir.y = 0;
            dir.Normalize();
            Vector3 prepos = startPos;
            Vector3 pos = Vector3.zero;
            // Flight time is the start-to-target vector projected on its flattened direction,
            // divided by speed. For example, start (0,0,0), target (20,5,0) and speed 10 give 20 /
            // 10 = 2 s, so the loop draws 200 segments.
            float fullTime = Vector3.Dot(targetPos - startPos, (new Vector3(targetPos.x, 0, targetPos.z) - new Vector3(startPos.x, 0, startPos.z)).normalized) / speed;
            float initYSpeed = this.GetBounceSpeedY(triggerData.bounceTarget.position, speed, gravity);
            int index = 0;
            while (time < fullTime)
            {
                time += 0.01f;
                if (time > fullTime)
                    time = fullTime;
                // The horizontal part moves at constant speed, and the height is v0 t - g t² / 2.
                // Continuing the example with gravity 10 and v0 12.5, at t = 2 the height is 25 -
                // 20 = 5, landing exactly on the target height.
                pos = triggerData.bounceStart.position + dir * time * speed + (initYSpeed * time - 0.5f * gravity * time * time) * Vector3.up;
                Gizmos.color = Color.red;
                Gizmos.DrawLine(prepos, pos);
                prepos = pos;
                index++;
            }
        }
    }

    /// <summary>
    /// Solves for the initial vertical speed that reaches target.y at the end of the flight: v0 = g
    /// t / 2 + dy / t. With t = 2, g = 10 and dy = 5 that is 10 + 2.5 = 12.5. It returns 0 when
    /// speed is 5 or less or the flight lasts 0.3 s or less, so the drawn arc then starts with no
    /// upward speed.
    /// </summary>
    private float GetBounceSpeedY(Vector3 target, float speed, float gravity)
    {
        if (speed > 5f)
        {
            Vector3 startPos = triggerData.bounceStart.position;
            float ft = Vector3.Dot(target - startPos, (new Vector3(target.x, 0, target.z) - new Vector3(startPos.x, 0, startPos.z)).normalized) / speed;
            if (ft > 0.3f)
            {
                float t, d, h;
                t = ft;
                d = gravity * t * 0.5f;
                h = (target.y - startPos.y) / t;
                return d + h;
            }
        }
        return 0;
    }

    /// <summary>
    /// Captures references before Init can move obstacleTrans, so localPos holds the authored
    /// position.
    /// </summary>
    void Awake()
    {
        Self = transform;

        if (obstacleTrans != null)
            localPos = obstacleTrans.localPosition;
        InitAnim();
        InitAudio();
    }
    /// <summary>
    /// Looks up an Animation in the children only when an animation mode is set or the type is
    /// 折线移动. An Animation already assigned in the inspector is kept.
    /// </summary>
    private void InitAnim()
    {
        if (animType != ObstacleAnimType.none || type == ObstacleType.折线移动)
        {
            if (anim == null)
            {
                anim = GetComponentInChildren<Animation>();
            }
        }
    }

    /// <summary>
    /// Reuses or adds an AudioSource on this object and loads audioClip into it without autoplay.
    /// enableAudio takes the music setting at Awake time and is not re-read anywhere in this class.
    /// </summary>
    private void InitAudio()
    {
        if (audioType != ObstacleAudioType.无 && obstacleTrans != null)
        {
            audioSource = gameObject.GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            audioSource.playOnAwake = false;
            audioSource.clip = audioClip;

            if (MusicManager.instance != null) enableAudio = MusicManager.instance.IsMusicOn;
        }
    }

    /// <summary>
    /// InitMoveAttribute runs only once. Init also calls it, so whichever runs first does the setup
    /// and the guard flag skips the other.
    /// </summary>
    void Start()
    {
        InitMoveAttribute();
    }
    private bool isInitAttribute = false;
    /// <summary>
    /// Hands the relevant transforms to the movement attribute that matches type; other types do
    /// nothing. The guard is never cleared, so changing type afterwards does not re-initialize the
    /// mover.
    /// </summary>
    public void InitMoveAttribute()
    {
        if (isInitAttribute) return;
        isInitAttribute = true;
        switch (type)
        {
            case ObstacleType.两点移动:
                moveObstacleAttribute.Init(this, obstacleTrans);
                break;
            case ObstacleType.原地漂浮:
                waveObstacleAttribute.Init(transform);
                break;
            case ObstacleType.曲线移动:
                splineObstacleAttribute.Init(transform, obstacleTrans);
                break;
            case ObstacleType.折线移动:
                brokenLineAttribute.Init(this, obstacleTrans);
                break;
        }
    }
    /// <summary>
    /// Starts Recycle by name, so OnDisable's StopAllCoroutines cancels it. An object disabled
    /// before the delay ends is therefore not put back by this call.
    /// </summary>
    public void RecycleObstacleAtTime(float time)
    {
        StartCoroutine("Recycle", time);
    }
    IEnumerator Recycle(float time)
    {
        yield return new WaitForSeconds(time);
        // Returns the whole object to SpawnManager after the wait.
        SpawnManager.Instance.PutbackSpawnObject(gameObject);
    }

    /// <summary>
    /// Called from Init, so a 积木动画 obstacle starts with all block children hidden; UpdateAnimation
    /// shows the selected one once the player is in range.
    /// </summary>
    void hideTotemsAniModel()
    {
        if (type != ObstacleType.积木动画) return;
        activeTotemsAniModels(false);
    }
    void showTotemsAniModel()
    {
        if (type != ObstacleType.积木动画) return;
        activeTotemsAniModels(true);
    }
    /// <summary>
    /// Showing activates only the child for totemsAniID, and IDs 5 and 6 share a child. Hiding
    /// deactivates every child of the Animation's transform. Both paths then activate the child
    /// named "Collider_" plus the ID, so the collider stays on while the models are hidden. anim
    /// and that collider child must exist, or Find returns null and the call throws.
    /// </summary>
    void activeTotemsAniModels(bool isActive)
    {
        if (type != ObstacleType.积木动画) return;

        if (isActive)
        {
            switch (totemsAniID)
            {
                case 1:
                    activeTotemsChildByName("jimu1", isActive);
                    break;
                case 2:
                    activeTotemsChildByName("jimu2", isActive);
                    break;
                case 3:
                    activeTotemsChildByName("jimu3-01", isActive);
                    break;
                case 4:
                    activeTotemsChildByName("jimu4-02", isActive);
                    break;
                case 5:
                    activeTotemsChildByName("jimu4-01", isActive);
                    break;
                case 6:
                    activeTotemsChildByName("jimu4-01", isActive);
                    break;
                case 7:
                    activeTotemsChildByName("jimu3-02", isActive);
                    break;
            }
        }
        else
        {
            for (int i = 0; i < anim.transform.childCount; i++)
                anim.transform.GetChild(i).gameObject.SetActive(false);
        }

        anim.transform.Find("Collider_" + totemsAniID).gameObject.SetActive(true);
    }

    /// <summary>
    /// Matches direct children by exact name, so several children sharing that name all change.
    /// </summary>
    void activeTotemsChildByName(string cName, bool isActive = true)
    {
        for (int i = 0; i < anim.transform.childCount; i++)
        {
            if (anim.transform.GetChild(i).name == cName)
                anim.transform.GetChild(i).gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Recursively toggles MeshRenderer and SkinnedMeshRenderer on tr and every descendant. The
    /// GameObjects stay active, so colliders and scripts keep running.
    /// </summary>
    void activeChildRender(Transform tr, bool isShow)
    {
        if (tr.GetComponent<MeshRenderer>() != null)
            tr.GetComponent<MeshRenderer>().enabled = isShow;
        if (tr.GetComponent<SkinnedMeshRenderer>() != null)
            tr.GetComponent<SkinnedMeshRenderer>().enabled = isShow;
        for (int i = 0; i < tr.childCount; i++)
        {
            this.activeChildRender(tr.GetChild(i), isShow);
        }
    }

    /// <summary>
    /// Starts true to match renderers as authored. Init walks the hierarchy only when isRender
    /// differs from the value it applied last time.
    /// </summary>
    bool lastIsRender = true;
	/// <summary>
	/// Falls back to this object's own transform when no separate obstacle part is assigned.
	/// </summary>
	public Transform ObstacleTrans
    {
        get
        {
            if (obstacleTrans == null) return Self;
            return obstacleTrans;
        }
    }
    /// <summary>
    /// Reset run before each use, and the order matters. The mover is initialized before
    /// EnableObstacleTrans calls its Reset, and obstacleTrans visibility is set before the Enabled
    /// setter may show it again. The animation mode is fixed up before Update reads it, and the
    /// trailing assignments clear pause, recycle, audio, skill, enemy-link and point-activation
    /// state left from the previous use.
    /// </summary>
    public void Init()
    {
        if (PlayerControl.Instance != null) playerTrans = PlayerControl.Instance.transform;
        InitMoveAttribute();
        // Hides obstacleTrans when it should appear only on activation, and shows it otherwise.
        if (obstacleTrans) obstacleTrans.gameObject.SetActive(!isActiveEnabled);
        if (lastIsRender != isRender)
        {
            activeChildRender(this.transform, isRender);
        }
        lastIsRender = isRender;
        checkTargetEffectShow();

        EnableObstacleTrans();
        EnableAnim();
        EnableParticle();
        EnableAudio();

        hideTotemsAniModel();

        isPause = false;
        isRecycle = false;
        isPlayAudio = false;
        isSkillShoot = false;
        activeEnemy = null;

        isPointActive = false;
    }
    /// <summary>
    /// Hides a direct child named "Effect" on every Init.
    /// </summary>
    private void checkTargetEffectShow()
    {
        if (this.transform.Find("Effect"))
            this.transform.Find("Effect").gameObject.SetActive(false);
    }
    /// <summary>
    /// Movers (两点移动, 曲线移动, 折线移动) start inactive and wait for an activation rule or an external
    /// call. Every other type is active immediately, which for isActiveEnabled also shows
    /// obstacleTrans at once. Hit and tap state is cleared so a reused obstacle can be hit again.
    /// </summary>
    private void EnableObstacleTrans()
    {
        if (obstacleTrans != null)
        {
            if (type != ObstacleType.静态障碍)
            {
                obstacleTrans.localPosition = Vector3.zero;
                obstacleTrans.localRotation = Quaternion.identity;
            }
            else
            {
                obstacleTrans.localPosition = localPos;
            }
        }
        isTriggered = false;
        isCanbeTap = false;
        isPlayActiveAnim = false;
        isHitFly = false;
        triggerEndTime = 0;

		if (type == ObstacleType.曲线移动)
			splineObstacleAttribute.Reset();
		else if (type == ObstacleType.两点移动)
			moveObstacleAttribute.Reset ();
		else if (type == ObstacleType.折线移动)
			brokenLineAttribute.Reset();

        if (type == ObstacleType.两点移动 || type == ObstacleType.曲线移动 ||
            type == ObstacleType.折线移动)
        {
            Enabled = false;
        }
        else
        {
            Enabled = true;
        }
    }
    /// <summary>
    /// Sets the starting pose and wrap mode for each animation mode. Several modes call Play,
    /// Sample and Stop in a row: this writes the clip's first frame onto the model and leaves
    /// nothing playing until UpdateAnimation starts it. 折线移动 obstacles skip this setup and
    /// UpdateAnimation alike.
    /// </summary>
    private void EnableAnim()
    {
        if (type == ObstacleType.积木动画)
        {
            // 积木动画 obstacles always use the play-once, distance-triggered mode, whatever animType
            // was configured.
            animType = ObstacleAnimType.播放一次加距离触发;
        }
        else if (type == ObstacleType.多功能)
        {
            EnableMoreDataList();
        }
        if (anim != null && type != ObstacleType.折线移动)
        {
            switch (animType)
            {
                case ObstacleAnimType.待机循环:
                    if (animClip != null)
                    {
                        anim[animClip.name].speed = animClip.speed;
                        // Starts at a random point of the loop; a 2 s clip may begin anywhere from
                        // 0 to 2 s, so copies placed together move out of step.
                        anim[animClip.name].time = UnityEngine.Random.RandomRange(0f, 1f) * anim[animClip.name].length;
                        anim[animClip.name].wrapMode = WrapMode.Loop;
                        // This idle mode makes the obstacle tappable at once. 距离触发加待机循环 sets
                        // isCanbeTap only after its active clip ends, in PlayActive2Idle.
                        isCanbeTap = true;
                    }
                    break;
                case ObstacleAnimType.待机循环加距离触发:
                case ObstacleAnimType.待机循环加碰撞触发:
                case ObstacleAnimType.待机循环加原点触发:
                    if (!animClip.name.Equals(""))
                    {
                        anim[animClip.name].speed = animClip.speed;
                        anim[animClip.name].wrapMode = WrapMode.Loop;
                    }
                    if (!activeAnimClip.name.Equals(""))
                    {
                        anim[activeAnimClip.name].speed = activeAnimClip.speed;
                        anim[activeAnimClip.name].time = 0;
                        anim[activeAnimClip.name].wrapMode = WrapMode.Once;
                        anim.Play(activeAnimClip.name);
                        anim.Sample();
                        anim.Stop();
                    }
                    isPlayActiveAnim = false;
                    break;
                case ObstacleAnimType.播放一次加距离触发:
                    if (!activeAnimClip.name.Equals(""))
                    {
                        anim[activeAnimClip.name].speed = activeAnimClip.speed;
                        anim[activeAnimClip.name].time = 0;
                        anim.Play(activeAnimClip.name);
                        anim.Sample();
                        anim.Stop();
                    }
                    isPlayActiveAnim = false;
                    break;
                case ObstacleAnimType.距离触发加待机循环:
                    // With animStop, the model is frozen on the first frame of the active clip, or
                    // of animClip when no active clip name is set. Without it, the Animation's
                    // default clip loops from the start.
                    if (animStop)
                    {
                        if (!activeAnimClip.name.Equals(""))
                        {
                            anim[activeAnimClip.name].speed = activeAnimClip.speed;
                            anim[activeAnimClip.name].time = 0;
                            anim.Play(activeAnimClip.name);
                        }
                        else
                        {
                            anim[animClip.name].speed = activeAnimClip.speed;
                            anim[animClip.name].time = 0;
                            anim.Play(animClip.name);

                        }
                        anim.Sample();
                        anim.Stop();
                    }
                    else
                    {
                        anim[anim.clip.name].speed = 1f;
                        anim[anim.clip.name].time = 0f;
                        anim[anim.clip.name].wrapMode = WrapMode.Loop;
                        anim.Play(anim.clip.name);
                    }
                    isPlayActiveAnim = false;
                    break;
                case ObstacleAnimType.随机动画:
                    // Integer Random.Range excludes the upper bound, so any index of idleAnimNames
                    // can be chosen; an empty array makes index 0 out of range.
                    animClip.name = idleAnimNames[UnityEngine.Random.Range(0, idleAnimNames.Length)];
                    if (!animClip.name.Equals(""))
                    {
                        anim[animClip.name].time = UnityEngine.Random.RandomRange(0f, 1f) * anim[animClip.name].length;
                        anim[animClip.name].wrapMode = WrapMode.Loop;
                    }
                    break;
                case ObstacleAnimType.距离触发加循环抵达目标点静止:
                    if (!animClip.name.Equals(""))
                    {
                        anim.Stop();
                        anim[animClip.name].speed = animClip.speed;
                        anim[animClip.name].wrapMode = WrapMode.Loop;
                    }
                    isPlayActiveAnim = false;
                    break;
                case ObstacleAnimType.距离触发加随机动画:
                    if (animStop)
                    {
                        if (!activeAnimClip.name.Equals(""))
                        {
                            anim[activeAnimClip.name].speed = activeAnimClip.speed;
                            anim[activeAnimClip.name].time = 0;
                            anim[activeAnimClip.name].wrapMode = WrapMode.Loop;
                            anim.Play(activeAnimClip.name);
                        }
                        anim.Sample();
                        anim.Stop();
                    }
                    else
                    {
                        anim[anim.clip.name].speed = 1f;
                        anim[anim.clip.name].time = 0f;
                        anim[anim.clip.name].wrapMode = WrapMode.Loop;
                        anim.Play(anim.clip.name);
                    }
                    isPlayActiveAnim = false;
                    break;
                case ObstacleAnimType.距离触发一个动画:
                    if (animStop)
                    {
                        if (!activeAnimClip.name.Equals(""))
                        {
                            anim[activeAnimClip.name].speed = activeAnimClip.speed;
                            anim[activeAnimClip.name].time = 0;
                            anim[activeAnimClip.name].wrapMode = activeAnimClip.wrapMode;
                            anim.Play(activeAnimClip.name);
                        }
                        anim.Sample();
                        anim.Stop();
                    }
                    else
                    {
                        anim[anim.clip.name].speed = 1f;
                        anim[anim.clip.name].time = 0f;
                        anim[anim.clip.name].wrapMode = WrapMode.Loop;
                        anim.Play(anim.clip.name);
                    }
                    isPlayActiveAnim = false;
                    break;

                case ObstacleAnimType.时间触发连环动画:
                    EnableMultiAnim();
                    break;
            }
            isOnTargetPos = false;
        }
    }
    /// <summary>
    /// Prepares a 多功能 obstacle. 一开始 entries apply immediately, and moreDataInd points at the first
    /// 接近时触发 entry or stays -1. The obstacle stays inactive until Update's proximity check sets
    /// moreDataInd back to 0 and starts stepping through the entries.
    /// </summary>
    private void EnableMoreDataList()
    {
        enabled = false;
        moreDataMoveList.Clear();
        moreDataActiveTime = 0f;
        moreDataInd = -1;
        if (moreDataList == null || moreDataList.Length == 0)
            return;
        for (int i = 0; i < moreDataList.Length; i++)
        {
            ObstacleMoreData item = moreDataList[i];
            if (item != null)
            {
                switch (item.state)
                {
                    case ObstacleMoreState.一开始:
                        UpdateMoreDataItemType(item);
                        break;
                    case ObstacleMoreState.接近时触发:
                        if (moreDataInd < 0)
                        {
                            moreDataInd = i;
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Resets a time-triggered chain. Each target is shown or hidden per defShow and posed at frame
    /// 0 of its clip (animName if set, else the Animation's default clip), with the state then
    /// disabled so it does not play. When the test tool selects this item, data is first copied
    /// from the tool's target. Every entry needs a non-null animTarget.
    /// </summary>
    private void EnableMultiAnim()
    {
        enabled = false;

        int i = 0;
        bool isEditorEnable = false;
        ObstacleComponent oc = null;
        if (ObstacleComponentTestTool.CheckItem(this))
        {
            isEditorEnable = true;
            oc = ObstacleComponentTestTool.instace.GetTarget();

            multiAnimTriggerData.SetData(oc.multiAnimTriggerData);
        }

        for (i = 0; i < multiAnimList.Length; i++)
        {
            ObstacleMultiAnimData item = multiAnimList[i];
            if (isEditorEnable)
            {
                // Entries are copied by index, so the tool's target must have at least as many
                // multiAnimList entries.
                item.SetData(oc.multiAnimList[i]);
            }
            item.animTarget.gameObject.SetActive(multiAnimList[i].defShow);

            Animation a = item.anim;
            if (a == null)
            {
                a = item.animTarget.GetComponent<Animation>();
            }
            if (a == null)
            {
                a = item.animTarget.GetComponentInChildren<Animation>();
            }
            if (a != null)
            {
                string n = a.clip.name;
                if (item.animName != null && item.animName.Length > 0)
                {
                    n = item.animName;
                }
                AnimationState animState = a[n];
                animState.normalizedTime = 0f;
                animState.enabled = true;
                a.Sample();
                animState.enabled = false;
            }
        }
    }

    /// <summary>
    /// Builds the choices for an entry's animation name: a fixed first entry, then every state name
    /// of the entry's Animation, found the same way as in PlayMultiAnim. The index is clamped, so i
    /// = 5 with 3 entries reads entry 2; an empty list returns only the fixed entry.
    /// </summary>
    public string[] GetMultiAnimName(int i)
    {
        List<string> listTemp = new List<string>();
        listTemp.Add("空");
        if (multiAnimList != null && multiAnimList.Length > 0)
        {
            ObstacleMultiAnimData item = multiAnimList[Mathf.Clamp(i, 0, multiAnimList.Length - 1)];
            if (item != null && item.animTarget != null)
            {
                Animation anim = item.anim;
                if (anim == null)
                {
                    anim = item.animTarget.GetComponent<Animation>();
                }
                if (anim == null)
                {
                    anim = item.animTarget.GetComponentInChildren<Animation>();
                }
                if (anim != null)
                {
                    foreach (AnimationState s in anim)
                    {
                        if (s != null)
                        {
                            listTemp.Add(s.name);
                        }
                    }
                }
            }
        }
        return listTemp.ToArray();
    }
    /// <summary>
    /// Resets every entry whose isActive is false to multiAnimDef's values, then sets isActive
    /// false again, so the copy cannot mark the entry active.
    /// </summary>
    public void CheckMultAnim()
    {
        int i = 0;
        for (i = 0; i < multiAnimList.Length; i++)
        {
            if (!multiAnimList[i].isActive)
            {
                multiAnimList[i].SetData(multiAnimDef);
                multiAnimList[i].isActive = false;
            }
        }
    }
    /// <summary>
    /// Binds children to entries by name: a child named "2" becomes multiAnimList[2].animTarget.
    /// Numbers outside the list are ignored, but int.Parse throws FormatException for any child
    /// whose name is not an integer.
    /// </summary>
    public void AddMultiAnimListObj()
    {
        Transform[] list = GetMultiAnimList();
        for (int i = 0; i < list.Length; i++)
        {
            int n = int.Parse(list[i].name);
            if (n >= 0 && multiAnimList.Length > n)
            {
                multiAnimList[n].animTarget = list[i].gameObject;
            }
        }
    }
    Transform[] GetMultiAnimList()
    {
        Transform[] result = new Transform[transform.childCount];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = transform.GetChild(i);
        }
        return result;
    }
    /// <summary>
    /// Caches each target's Animation, preferring one on the target itself over one in its
    /// children, so later lookups in PlayMultiAnim find it directly.
    /// </summary>
    public void AddMultiAnimListAnim()
    {
        for (int i = 0; i < multiAnimList.Length; i++)
        {
            if (multiAnimList[i].animTarget != null)
            {
                multiAnimList[i].anim = multiAnimList[i].animTarget.GetComponent<Animation>();
                if (multiAnimList[i].anim == null)
                {
                    multiAnimList[i].anim = multiAnimList[i].animTarget.GetComponentInChildren<Animation>();
                }
            }
        }
    }
    /// <summary>
    /// Hides the particle object on Init so that UpdateParticle's distance trigger can fire again
    /// for this use.
    /// </summary>
    private void EnableParticle()
    {
        if (particle != null && particle.activeSelf)
        {
            particle.SetActive(false);
        }
    }
    /// <summary>
    /// Only the endless-loop type starts here. 动画触发 audio starts from UpdateAudio, and 碰撞触发 audio
    /// starts from GetObstacle.
    /// </summary>
    private void EnableAudio()
    {
        if (enableAudio && audioSource != null)
        {
            switch (audioType)
            {
                case ObstacleAudioType.无:
                    break;
                case ObstacleAudioType.无限循环:
                    audioSource.loop = true;
                    audioSource.Play();
                    break;
            }
        }
    }
    /// <summary>
    /// World-space velocity for HitFly, set by OnHitFly as forward times 200 plus up times 60, in
    /// units per second.
    /// </summary>
    private Vector3 flyDir;
    private void SetFlyDirection(Vector3 forward, Vector3 up)
    {
        flyDir = forward * 200 + up * 60;
    }
    /// <summary>
    /// Moves and spins the whole object for 2 s, then deactivates it, which runs OnDisable and its
    /// callback.
    /// </summary>
    private void HitFly()
    {
        triggerEndTime += Time.deltaTime;
        transform.position += flyDir * Time.deltaTime;
        transform.RotateAroundLocal(Vector3.zero, 20 * Time.deltaTime);

        if (triggerEndTime > 2)
        {
            isTriggered = false;
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Once OnHitFly sets this, Update runs only HitFly and skips activation, movement, animation,
    /// particles and audio.
    /// </summary>
    private bool isHitFly = false;
    public bool isPause = false;
    public bool isRecycle = false;
    // 允许障碍物比技能走的远
    public bool skillProtected = false;
    public bool isSkillShoot = false;
    /// <summary>
    /// Set by GetObstacle for 主角跟随 results and cleared by Init and EndAutoMove; 原点激活 movers wait
    /// for it.
    /// </summary>
    public bool isPointActive = false;

    /// <summary>
    /// Each frame, a pause, a missing player or a stopped game skips everything, including
    /// UpdateLate. While Enabled, the type and trigger result are updated; otherwise the type's
    /// activation rule is tested. UpdateLate then handles movement and presentation in both cases.
    /// </summary>
    void Update()
    {
        if (isPause || playerTrans == null) return;
        if (!Master.IsGameRun()) return;
        if (isHitFly)
        {
            HitFly();
            return;
        }

        if (Enabled)
        {
            switch (type)
            {
                case ObstacleType.静态障碍:
                    break;
                case ObstacleType.两点移动:
                    break;
                case ObstacleType.原地漂浮:
                    break;
                case ObstacleType.曲线移动:
                    break;
                case ObstacleType.积木动画:
                    break;
                case ObstacleType.折线移动:
                    break;
                case ObstacleType.多功能:
                    // The tween list advances before new data entries are processed, so tweens
                    // queued this frame first move on the next frame.
                    UpdateMoreMoveList();
                    UpdateMoreDataList();
                    break;
            }

            switch (triggerResult)
            {
                case TriggerResult.点击击飞:
                    OnTapAttack();
                    break;
                case TriggerResult.碰撞击飞:
                    OnTriggerAttack();
                    break;
                case TriggerResult.收集:
                    if (isTriggered)
                    {
                        isTriggered = false;
                        // A collected obstacle goes back to the pool on the first active frame
                        // after GetObstacle flagged it.
                        SpawnManager.Instance.PutbackSpawnObject(gameObject);
                    }
                    break;
                case TriggerResult.生成收集物组:
                    OnPickUpAttack();
                    break;
            }
            switch (animType)
            {
                case ObstacleAnimType.时间触发连环动画:
                    UpdateMultAnim();
                    UpdateMUltAnimMove();
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case ObstacleType.多功能:
                    // The activation radius is speed times time: at CurrentSpeed 20 and
                    // moreDataActiveTime 2, it fires within 40 units. Activation restarts the
                    // entry walk at index 0, and UpdateMoreDataItem runs every entry whose gap has
                    // already run out in that same frame.
                    if (moreDataActiveTime <= 0 ||
                        Vector3.Distance(PlayerControl.Instance.transform.position, transform.position) <
                        PlayerControl.Instance.CurrentSpeed * moreDataActiveTime)
                    {
                        Enabled = true;
                        moreDataInd = 0;
                        moreGapTime = 0f;
                        UpdateMoreDataItem();
                    }
                    break;
                case ObstacleType.静态障碍:
                    switch (animType)
                    {
                        case ObstacleAnimType.时间触发连环动画:
                            // Chains use the same rule: the trigger radius is how far the player
                            // travels in multiAnimTriggerData.activeTime seconds at the current
                            // speed.
                            float dis = PlayerControl.Instance.CurrentSpeed * multiAnimTriggerData.activeTime;
                            if (Vector3.Distance(PlayerControl.Instance.transform.position, transform.position) < dis)
                            {
                                Enabled = true;
                                multiAnimInd = 0;
                                multiAnimTimeCurr = 0f;
                                PlayMultiAnim();
                            }
                            break;
                    }
                    break;
                case ObstacleType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.距离激活)
                    {
                        if (!moveObstacleAttribute.openDistanceMode)
                        {
                            // Projecting onto the player's facing measures how far ahead the
                            // obstacle is; the facing is flipped when the player is mirrored by a
                            // negative z scale. For example, an obstacle 30 units ahead with
                            // activeDistance 50 activates. An obstacle behind the player gives a
                            // negative projection and also passes.
                            Vector3 dir = (playerTrans.localScale.z < 0) ? -playerTrans.forward : playerTrans.forward;
                            // This is reassigned each inactive frame. Once it is true, Update
                            // takes the active branch and stops re-checking until
                            // OnBecameInvisible clears it.
                            Enabled = Vector3.Dot(dir, obstacleTrans.position - playerTrans.position) < moveObstacleAttribute.activeDistance;
                        }
                        else
                        {
                            Enabled = Vector3.Distance(playerTrans.position, obstacleTrans.position) < moveObstacleAttribute.activeDistance;
                        }
                    }
                    else if (moveObstacleAttribute.activeType == ActiveType.原点激活)
                    {
                        // Fires after GetObstacle has set isPointActive, once the player has
                        // reached or passed the obstacle along GetForwardDirect. The player is
                        // then snapped to the obstacle and put on auto move.
                        if (isPointActive && Vector3.Dot(PlayerControl.Instance.GetForwardDirect(), obstacleTrans.position - playerTrans.position) <= 0)
                        {
                            Enabled = true;
                            playerTrans.position = obstacleTrans.position;
                            PlayerControl.Instance.isAutoMove = true;
                            if (isFall)
                                PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Fall, 0);
                            else
                                PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Stand, 0);
                        }
                    }
                    break;
                case ObstacleType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.距离激活)
                    {
                        if (!splineObstacleAttribute.openDistanceMode)
                        {
                            Vector3 dir = (playerTrans.localScale.z < 0) ? -playerTrans.forward : playerTrans.forward;
                            Enabled = Vector3.Dot(dir, obstacleTrans.position - playerTrans.position) < splineObstacleAttribute.activeDistance;
                        }
                        else
                        {
                            Enabled = Vector3.Distance(playerTrans.position, obstacleTrans.position) < splineObstacleAttribute.activeDistance;
                        }
                    }
                    else if (splineObstacleAttribute.activeType == ActiveType.原点激活)
                    {
                        // Same as the two-point case, but it uses the player transform's forward
                        // instead of GetForwardDirect.
                        if (isPointActive && Vector3.Dot(playerTrans.forward, obstacleTrans.position - playerTrans.position) <= 0)
                        {
                            Enabled = true;
                            playerTrans.position = obstacleTrans.position;
                            PlayerControl.Instance.isAutoMove = true;
                            if (isFall)
                                PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Fall, 0);
                            else
                                PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Stand, 0);
                        }
                    }
                    break;
                case ObstacleType.折线移动:
                    if (brokenLineAttribute.activeType == ActiveType.距离激活)
                    {
                        // Unlike the other movers, this branch only ever sets Enabled to true and
                        // never assigns false.
                        if (!brokenLineAttribute.openDistanceMode &&
                            Vector3.Dot(playerTrans.forward, obstacleTrans.position - playerTrans.position) < brokenLineAttribute.activeDistance)
                        {
                            Enabled = true;
                        }
                        else if (brokenLineAttribute.openDistanceMode &&
                            Vector3.Distance(playerTrans.position, obstacleTrans.position) < brokenLineAttribute.activeDistance)
                        {
                            Enabled = true;
                        }
                    }
                    break;
            }
        }
        UpdateLate();
    }

    /// <summary>
    /// Ends a point activation: control returns from auto move, and falling obstacles fire the
    /// landing event and sound. It uses playerCtrl stored by GetObstacle, so it relies on a
    /// collision having recorded the player first.
    /// </summary>
    public void EndAutoMove()
    {
        if (isPointActive)
        {
            isPointActive = false;
            PlayerControl.Instance.isAutoMove = false;
            if (isFall)
            {
                GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.FallGround, 0, 0));
				if (MusicManager.instance)
					MusicManager.instance.PlayHuman (MusicManager.Human.Fall_Ground, 0f, false);
            }
        }
    }

    /// <summary>
    /// Forwards field time to an already active broken-line mover; UpdateFieldTime is the
    /// counterpart that activates inactive movers.
    /// </summary>
    public void BrokenLineFieldTime(int fieldId, int waveIndex, float fieldTime)
    {
        if (Enabled)
        {
            brokenLineAttribute.UpdateFieldTime(fieldId, waveIndex, fieldTime);
        }
    }
    /// <summary>
    /// Activates a time-driven mover once its wave's field time reaches activeTime; activeTime 3
    /// fires on the first call with fieldTime 3 or more. Only inactive obstacles whose
    /// enemyContainerID equals waveIndex react.
    /// </summary>
    public void UpdateFieldTime(int fieldId, int waveIndex, float fieldTime)
    {
        if (enemyContainerID == waveIndex && !Enabled)
        {
            switch (type)
            {
                case ObstacleType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.时间激活)
                    {
                        if (fieldTime >= moveObstacleAttribute.activeTime)
                        {
                            Enabled = true;
                        }
                    }
                    break;
                case ObstacleType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.时间激活)
                    {
                        if (fieldTime >= splineObstacleAttribute.activeTime)
                        {
                            Enabled = true;
                        }
                    }
                    break;
                case ObstacleType.折线移动:
                    if (brokenLineAttribute.activeType == ActiveType.时间激活)
                    {
                        if (fieldTime >= brokenLineAttribute.activeTime)
                        {
                            Enabled = true;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Forwards a finished wave to an already active broken-line mover; EnemyWaveFinished is the
    /// counterpart for inactive ones.
    /// </summary>
    public void BrokenLineEnemyWaveFinished(int fieldId, int waveIndex)
    {
        if (Enabled)
        {
            brokenLineAttribute.EnemyWaveFinished(fieldId, waveIndex);
        }
    }
    /// <summary>
    /// Activates movers set to 怪物死光激活 when their wave, matched by enemyContainerID, finishes.
    /// </summary>
    public void EnemyWaveFinished(int fieldId, int waveIndex)
    {
        if (enemyContainerID == waveIndex && !Enabled)
        {
            switch (type)
            {
                case ObstacleType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.怪物死光激活)
                    {
                        Enabled = true;
                    }
                    break;
                case ObstacleType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.怪物死光激活)
                    {
                        Enabled = true;
                    }
                    break;
                case ObstacleType.折线移动:
                    if (brokenLineAttribute.activeType == ActiveType.怪物死光激活)
                    {
                        Enabled = true;
                    }
                    break;
            }
        }
    }

    private EnemyBase activeEnemy;
    /// <summary>
    /// Links the enemy that UpdateEnemyTrigger watches; Init clears the link.
    /// </summary>
    public void SetActiveEnemy(EnemyBase enemy)
    {
        activeEnemy = enemy;
    }
    /// <summary>
    /// Reports which enemy an inactive, enemy-driven mover waits for. It returns -1 when the
    /// obstacle is already active or driven by something else.
    /// </summary>
    public int GetActiveEnemyID()
    {
        if (!Enabled)
        {
            switch (type)
            {
                case ObstacleType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.怪物血量激活 ||
                        moveObstacleAttribute.activeType == ActiveType.怪物条件激活)
                    {
                        return moveObstacleAttribute.activeEnemyID;
                    }
                    break;
                case ObstacleType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.怪物血量激活 ||
                        splineObstacleAttribute.activeType == ActiveType.怪物条件激活)
                    {
                        return splineObstacleAttribute.activeEnemyID;
                    }
                    break;
                case ObstacleType.折线移动:
                    if (brokenLineAttribute.activeType == ActiveType.怪物血量激活 ||
                        brokenLineAttribute.activeType == ActiveType.怪物条件激活)
                    {
                        return brokenLineAttribute.activeEnemyID;
                    }
                    break;
            }
        }
        return -1;
    }
    /// <summary>
    /// Activates once the linked enemy's LastBloodRate drops to enemyHpRate or below (0.5 fires at
    /// half health or less), or, in condition mode, once IsActiveObstacle is true. The link is
    /// dropped on activation, so the trigger fires only once per link.
    /// </summary>
    public void UpdateEnemyTrigger()
    {
        if (!Enabled && activeEnemy != null)
        {
            switch (type)
            {
                case ObstacleType.两点移动:
                    if ((moveObstacleAttribute.activeType == ActiveType.怪物血量激活 &&
                        activeEnemy.LastBloodRate() <= moveObstacleAttribute.enemyHpRate) ||
                        (moveObstacleAttribute.activeType == ActiveType.怪物条件激活 &&
                        activeEnemy.IsActiveObstacle()))
                    {
                        activeEnemy = null;
                        Enabled = true;
                    }
                    break;
                case ObstacleType.曲线移动:
                    if ((splineObstacleAttribute.activeType == ActiveType.怪物血量激活 &&
                        activeEnemy.LastBloodRate() <= splineObstacleAttribute.enemyHpRate) ||
                         (splineObstacleAttribute.activeType == ActiveType.怪物条件激活 &&
                        activeEnemy.IsActiveObstacle()))
                    {
                        activeEnemy = null;
                        Enabled = true;
                    }
                    break;
                case ObstacleType.折线移动:
                    if ((brokenLineAttribute.activeType == ActiveType.怪物血量激活 &&
                        activeEnemy.LastBloodRate() <= brokenLineAttribute.enemyHpRate) ||
                         (brokenLineAttribute.activeType == ActiveType.怪物条件激活 &&
                        activeEnemy.IsActiveObstacle()))
                    {
                        activeEnemy = null;
                        Enabled = true;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Counts down the gap time each active frame; nothing happens once moreDataInd is -1.
    /// </summary>
    private void UpdateMoreDataList()
    {
        if (moreDataInd < 0) return;
        moreGapTime -= Time.deltaTime;
        UpdateMoreDataItem();
    }
    /// <summary>
    /// Walks the entries recursively while the gap has run out. Take A (接近时触发, gap 0), B (接近时触发,
    /// gap 1), C (一开始). On activation, A runs and leaves the gap at 0, B runs and sets it to 1. A
    /// second later C is passed over, since only 接近时触发 entries run here, and running off the end
    /// sets moreDataInd to -1.
    /// </summary>
    private void UpdateMoreDataItem()
    {
        if (moreDataList == null || moreDataList.Length == 0 ||
            moreDataList.Length <= moreDataInd)
        {
            moreDataInd = -1;
        }
        else if (moreGapTime <= 0)
        {
            ObstacleMoreData item = moreDataList[moreDataInd];
            if (item != null && item.state == ObstacleMoreState.接近时触发)
            {
                UpdateMoreDataItemType(item);
                moreGapTime = item.gapTime;
            }
            moreDataInd++;
            UpdateMoreDataItem();
        }
    }
    /// <summary>
    /// Applies one entry to its target. 显示 and 隐藏 aimed at this object change moreDataActiveTime or
    /// the enabled field, not the object's active state. 移动 and 旋转 queue tweens of item.Vec over
    /// item.time, and 动画 plays the named clip when the target has an Animation.
    /// </summary>
    private void UpdateMoreDataItemType(ObstacleMoreData item)
    {
        switch (item.type)
        {
            case ObstacleMoreItemType.显示:
                if (item.target == gameObject)
                {
                    moreDataActiveTime = item.time;
                }
                else
                {
                    item.target.SetActive(true);
                }
                break;
            case ObstacleMoreItemType.隐藏:
                if (item.target == gameObject)
                {
                    enabled = false;
                }
                else
                {
                    item.target.SetActive(false);
                }
                break;
            case ObstacleMoreItemType.移动:
                moreDataMoveList.Add(new ObstacleMoreMovePosVO(item.target.transform, item.Vec, item.time));
                break;
            case ObstacleMoreItemType.旋转:
                moreDataMoveList.Add(new ObstacleMoreMoveRotVO(item.target.transform, item.Vec, item.time));
                break;
            case ObstacleMoreItemType.动画:
                Animation anim1 = item.target.GetComponent<Animation>();
                if (anim1 != null)
                {
                    anim1.Play(item.str);
                }
                break;
        }
    }
    /// <summary>
    /// Steps every queued tween by the frame time and removes finished ones.
    /// </summary>
    private void UpdateMoreMoveList()
    {
        if (moreDataMoveList.Count > 0)
        {
            for (int i = 0; i < moreDataMoveList.Count; i++)
            {
                moreDataMoveList[i].Update(Time.deltaTime);
                if (moreDataMoveList[i].IsComplete())
                {
                    moreDataMoveList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Counts the chain timer down and lets PlayMultiAnim fire any entries that are due.
    /// </summary>
    private void UpdateMultAnim()
    {
        if (animType != ObstacleAnimType.时间触发连环动画) return;
        if (multiAnimInd >= multiAnimList.Length) return;
        multiAnimTimeCurr -= Time.deltaTime;
        PlayMultiAnim();
    }
    private List<ObstacleMultAnimMoveVO> multAnimMoveList = new List<ObstacleMultAnimMoveVO>();
    /// <summary>
    /// Steps the position and rotation tweens queued by PlayMultiAnim and removes finished ones.
    /// </summary>
    private void UpdateMUltAnimMove()
    {
        if (multAnimMoveList.Count == 0) return;
        float dt = Time.deltaTime;
        for (int i = 0; i < multAnimMoveList.Count; i++)
        {
            multAnimMoveList[i].Update(dt);
            if (multAnimMoveList[i].IsComplete())
            {
                multAnimMoveList.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Plays due entries in order, recursing until the timer is positive or the list ends. Only an
    /// entry that is shown and names a clip adds its nextTime, so other entries fire in the same
    /// call. With nextTime 0.5 then 0.3: entry 0 sets the timer to 0.5; when the timer has dropped
    /// to -0.02, entry 1 plays and it becomes 0.28, so overshoot carries forward.
    /// </summary>
    private void PlayMultiAnim()
    {
        if (multiAnimInd >= multiAnimList.Length) return;
        if (multiAnimTimeCurr > 0) return;
        ObstacleMultiAnimData item = multiAnimList[multiAnimInd];
        // When activeShow is false, the target is hidden and its animation and tweens are skipped,
        // but the index still advances.
        item.animTarget.gameObject.SetActive(item.activeShow);
        if (item.activeShow)
        {
            if (item.animName != null && item.animName.Length > 0)
            {
                Animation a = item.anim;
                if (a == null)
                {
                    a = item.animTarget.GetComponent<Animation>();
                }
                if (a == null)
                {
                    a = item.animTarget.GetComponentInChildren<Animation>();
                }
                if (a != null)
                {
                    a[item.animName].speed = item.speed;
                    a[item.animName].time = 0;
                    a.Play(item.animName);
                }
                else
                {
                    HowinLog.Log("找不到动画", multiAnimInd, item.animTarget.name);
                }
                multiAnimTimeCurr += item.nextTime;
            }
            if (item.isMove || item.isRot)
            {
                ObstacleMultAnimMoveVO vo = new ObstacleMultAnimMoveVO();
                vo.SetTrans(item.animTarget.transform);
                if (item.isMove)
                {
                    vo.SetPosMove(item.moveVec, item.moveTime);
                }
                if (item.isRot)
                {
                    vo.SetRotMove(item.rotVec, item.rotTime);
                }
                multAnimMoveList.Add(vo);
            }
        }
        multiAnimInd++;
        PlayMultiAnim();
    }
    public void ActiveTriggerResult()
    {
        Enabled = true;
    }
    /// <summary>
    /// Movement runs only while the enabled field is set; animation, particles and audio update
    /// every frame regardless. In 距离触发加随机动画 mode the mover advances only while the active clip
    /// plays. In other modes it stops once a tap or collision hit-fly starts, since those reactions
    /// move obstacleTrans themselves.
    /// </summary>
    private void UpdateLate()
    {
        if (!isHitFly)
        {
            if (enabled)
            {
                if (animType == ObstacleAnimType.距离触发加随机动画)
                {
                    // Every curRandomTime seconds, if the active clip is running, one random idle
                    // clip plays once and the active clip is queued after it.
                    if (curRandomTime > 0)
                    {
                        curRandomTime -= Time.deltaTime;
                    }
                    else
                    {
                        if (anim.IsPlaying(activeAnimClip.name))
                        {
                            animClip.name = idleAnimNames[UnityEngine.Random.Range(0, idleAnimNames.Length)];
                            if (!animClip.name.Equals(""))
                            {
                                anim[animClip.name].time = 0f;
                                anim[animClip.name].wrapMode = WrapMode.Once;
                                anim.Play(animClip.name);
                                anim.PlayQueued(activeAnimClip.name);
                            }
                        }
                        curRandomTime = UnityEngine.Random.Range(minRandomTime, maxRandomTime);
                    }
                    //当第一遍播放后才开始移动
                    if (anim.IsPlaying(activeAnimClip.name))
                    {
                        UpdateMove();
                    }
                }
                else
                {
                    if (!isTriggered || (triggerResult != TriggerResult.碰撞击飞 && triggerResult != TriggerResult.点击击飞))
                    {
                        UpdateMove();
                    }
                }
            }

            UpdateAnimation();
            UpdateParticle();
            UpdateAudio();
        }
    }

	/// <summary>
	/// Lets the target-point animation modes start or stop; EnableAnim clears the flag on each
	/// Init.
	/// </summary>
	public void onGetTargetPos(){
		isOnTargetPos = true;
	}

    /// <summary>
    /// Starts the whole-object flight that HitFly runs each frame.
    /// </summary>
    public void OnHitFly(Vector3 forward, Vector3 up)
    {
        isHitFly = true;
        SetFlyDirection(forward, up);
    }
    public bool CheckHitFly()
    {
        return isHitFly;
    }
    /// <summary>
    /// Advances the mover for the current type; static, block and 多功能 types have nothing to move
    /// here.
    /// </summary>
    private void UpdateMove()
    {
        switch (type)
        {
            case ObstacleType.两点移动:
                moveObstacleAttribute.Update();
                break;
            case ObstacleType.原地漂浮:
                waveObstacleAttribute.Update();
                break;
            case ObstacleType.曲线移动:
                splineObstacleAttribute.Update();
                break;
            case ObstacleType.折线移动:
                brokenLineAttribute.Update();
                break;
        }
    }
    /// <summary>
    /// Guards the animation-timed audio so it plays only once per Init.
    /// </summary>
    private bool isPlayAudio = false;
    private bool enableAudio = true;
    private String audioName = null;
    /// <summary>
    /// For 动画触发 audio, plays once after audioAnimClip's state passes playAudioTime; the time is
    /// normalized, so 0.1 means a tenth of the way through the clip. The clip name is cached on
    /// first use and the state is read from anim, so anim must contain that clip.
    /// </summary>
    private void UpdateAudio()
    {
        if (enableAudio && audioSource != null)
        {
            switch (audioType)
            {
                case ObstacleAudioType.动画触发:

                    if (audioName == null) audioName = audioAnimClip.name;
                    if (!isPlayAudio && anim[audioName].normalizedTime > playAudioTime)
                    {
                        isPlayAudio = true;
                        audioSource.Play();
                    }
                    break;
            }
        }
    }
    private float dis2Player;
    /// <summary>
    /// Per-frame state machine for the animation modes. isPlayActiveAnim makes each trigger fire
    /// once per Init, and distance triggers compare squared distances so no square root is needed
    /// each frame.
    /// </summary>
    private void UpdateAnimation()
    {
        // Refills the shared player transform if Init ran before the player existed.
        if (playerTrans == null) playerTrans = PlayerControl.Instance.trans;

        if (anim != null && animClip != null && type != ObstacleType.折线移动)
        {
            switch (animType)
            {
                case ObstacleAnimType.待机循环:
                    if (!isTriggered)
                    {
                        anim.Play(animClip.name);
                    }
                    break;
                case ObstacleAnimType.待机循环加距离触发:

                    if (!isPlayActiveAnim)
                    {
                        dis2Player = (playerTrans.position - transform.position).sqrMagnitude;
                        if (dis2Player < activeAnimDis * activeAnimDis)
                        {
                            anim[activeAnimClip.name].time = 0;
                            isPlayActiveAnim = true;
                            anim.Play(activeAnimClip.name);
                        }
                        else if (!isPlayActiveAnim && !animClip.Equals(""))
                        {
                            anim.Play(animClip.name);
                        }
                    }
                    else if (autoRecycleAfterAnim && !anim.isPlaying)
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case ObstacleAnimType.播放一次加距离触发:
                    dis2Player = (playerTrans.position - transform.position).sqrMagnitude;
                    if (dis2Player < activeAnimDis * activeAnimDis && !isPlayActiveAnim)
                    {
                        if (type == ObstacleType.积木动画)
                        {
                            showTotemsAniModel();
                            // Forward play runs the selected block clip from time 0 at the active
                            // clip's speed. Backward play negates that speed and starts at the
                            // clip's length, so a 1.5 s clip runs from 1.5 back to 0.
                            anim[totemsAniNames[totemsAniID - 1]].speed = isFowardPlay ? activeAnimClip.speed : activeAnimClip.speed * (-1f);
                            anim[totemsAniNames[totemsAniID - 1]].time = isFowardPlay ? 0 : anim[totemsAniNames[totemsAniID - 1]].length;
                            anim.clip = anim.GetClip(totemsAniNames[totemsAniID - 1]);
                            anim.Play(totemsAniNames[totemsAniID - 1]);

                        }
                        else
                        {
                            anim.Play(activeAnimClip.name);
                        }
                        isPlayActiveAnim = true;
                    }
                    break;
                case ObstacleAnimType.距离触发加待机循环:
                    dis2Player = (playerTrans.position - transform.position).sqrMagnitude;
                    if (dis2Player < activeAnimDis * activeAnimDis && !isPlayActiveAnim && !isTriggered)
                    {
                        isPlayActiveAnim = true;
                        if (activeAnimClip != null)
                        {
                            // The coroutine plays the active clip, then switches to the looping
                            // idle. OnDisable and a collision hit, which call StopAllCoroutines,
                            // cut it short.
                            StartCoroutine("PlayActive2Idle");
                        }
                        else
                        {
                            if (!animClip.name.Equals(""))
                            {
                                anim[animClip.name].wrapMode = WrapMode.Loop;
                                anim.Play(animClip.name);
                            }
                        }
                    }
                    break;
                // The active clip starts on the first frame after GetObstacle sets isTriggered;
                // before that, the idle clip loops.
                case ObstacleAnimType.待机循环加碰撞触发:
                    if (isTriggered)
                    {
                        if (isPlayActiveAnim)
                            break;
                        isPlayActiveAnim = true;
                        if (!activeAnimClip.Equals("")) anim.Play(activeAnimClip.name);
                    }
                    else if (!isPlayActiveAnim && !animClip.name.Equals(""))
                    {
                        anim.Play(animClip.name);
                    }
                    break;
                case ObstacleAnimType.随机动画:
                    if (!isTriggered && !animClip.name.Equals(""))
                    {
                        anim.Play(animClip.name);
                    }
                    break;
                case ObstacleAnimType.循环抵达目标点触发:
                    if (isOnTargetPos && !isPlayActiveAnim)
                    {
                        anim[activeAnimClip.name].time = 0;
                        isPlayActiveAnim = true;
                        anim.Play(activeAnimClip.name);
                    }
                    else if (!isPlayActiveAnim && !animClip.Equals(""))
                    {
                        anim.Play(animClip.name);
                    }
                    else if (autoRecycleAfterAnim && !anim.isPlaying)
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case ObstacleAnimType.距离触发加循环抵达目标点静止:
                    if (!isPlayActiveAnim)
                    {
                        dis2Player = (playerTrans.position - transform.position).sqrMagnitude;
                        if (dis2Player < activeAnimDis * activeAnimDis)
                        {
                            isPlayActiveAnim = true;
                            anim.Play(animClip.name);
                        }
                    }
                    else
                    {
                        // Stops every animation once the mover reports reaching its target,
                        // leaving the model on its current frame.
                        if (isOnTargetPos)
                        {
                            if (anim.isPlaying)
                            {
                                anim.Stop();
                            }
                        }
                    }
                    break;
                case ObstacleAnimType.距离触发加随机动画:
                    if (!isPlayActiveAnim)
                    {
                        dis2Player = (playerTrans.position - transform.position).sqrMagnitude;
                        if (dis2Player < activeAnimDis * activeAnimDis)
                        {
                            isPlayActiveAnim = true;
                            if (!activeAnimClip.name.Equals(""))
                            {
                                anim.Play(activeAnimClip.name);
                                curRandomTime = UnityEngine.Random.Range(minRandomTime, maxRandomTime);
                            }
                        }
                    }
                    break;
                case ObstacleAnimType.距离触发一个动画:
                    if (!isPlayActiveAnim)
                    {
                        dis2Player = (playerTrans.position - transform.position).sqrMagnitude;
                        if (dis2Player < activeAnimDis * activeAnimDis)
                        {
                            isPlayActiveAnim = true;
                            if (!activeAnimClip.name.Equals(""))
                            {
                                anim.Play(activeAnimClip.name);
                            }
                        }
                    }
                    break;
                case ObstacleAnimType.待机循环加原点触发:
                    if (enabled)
                    {
                        if (isPlayActiveAnim)
                            break;
                        isPlayActiveAnim = true;
                        if (!activeAnimClip.Equals(""))
                            anim.Play(activeAnimClip.name);
                    }
                    else if (!isPlayActiveAnim && !animClip.name.Equals(""))
                    {
                        anim.Play(animClip.name);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Turns the particle object on the first time the player comes within activeParticleDis. It
    /// stays active until the next Init hides it, so it fires once per use.
    /// </summary>
    private void UpdateParticle()
    {
        if (particle != null && particleType == ParticleType.距离触发)
        {
            float dis = (playerTrans.position - transform.position).sqrMagnitude;
            if (dis < activeParticleDis * activeParticleDis && !particle.activeSelf)
            {
                PlayEffect(particle);
            }
        }
    }
    /// <summary>
    /// Restarts every ParticleSystem under the object from the beginning, clearing particles still
    /// alive from an earlier play.
    /// </summary>
    private void PlayEffect(GameObject particle)
    {
        particle.SetActive(true);
        ParticleSystem[] pss = particle.GetComponentsInChildren<ParticleSystem>();
        if (pss != null)
        {
            for (int i = 0; i < pss.Length; i++)
            {
                if (pss[i] != null)
                {
                    if (pss[i].isPlaying)
                    {
                        pss[i].Stop();
                        pss[i].Clear();
                    }
                    pss[i].Play();
                }
            }
        }
    }

    /// <summary>
    /// One-shot flag for the active animation, reset in Init and EnableAnim.
    /// </summary>
    private bool isPlayActiveAnim = false;
    /// <summary>
    /// Gates OnTapAttack. The 待机循环 mode sets it at once, while PlayActive2Idle sets it after the
    /// active clip.
    /// </summary>
    private bool isCanbeTap = false;
    /// <summary>
    /// Marks that the trigger result has fired. Init clears it, and the collect, pickup and flight
    /// handlers clear it again when they finish.
    /// </summary>
    private bool isTriggered = false;
    /// <summary>
    /// Waits the active clip's length in seconds, then loops animClip and allows tapping.
    /// </summary>
    IEnumerator PlayActive2Idle()
    {
        anim.Play(activeAnimClip.name);
        yield return new WaitForSeconds(anim[activeAnimClip.name].length);
        anim[animClip.name].wrapMode = WrapMode.Loop;
        anim.Play(animClip.name);
        isCanbeTap = true;
    }

    private ClearDropObsCom _clearFare = null;
    /// <summary>
    /// Player recorded by GetObstacle; EndAutoMove uses it to reach the character model.
    /// </summary>
    private PlayerControl playerCtrl;
    public void SetClearFare(ClearDropObsCom clearFareVal)
    {
        _clearFare = clearFareVal;
    }
    /// <summary>
    /// Stops pending coroutines, such as a delayed Recycle or PlayActive2Idle, and informs the
    /// owner through the registered callback.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        if (_clearFare != null)
        {
            _clearFare(this);
        }
    }

    /// <summary>
    /// Unity calls these visibility callbacks only when this object has a Renderer; only the
    /// two-point mover reacts to becoming visible.
    /// </summary>
    private void OnBecameVisible()
    {
        switch (type)
        {
            case ObstacleType.两点移动:
                moveObstacleAttribute.OnBecameVisible();
                break;
        }
    }
    /// <summary>
    /// Clearing Enabled makes the next Update test the activation rule again. For 多功能 and chained
    /// obstacles, that also restarts their sequence from index 0.
    /// </summary>
    private void OnBecameInvisible()
    {
        Enabled = false;
    }

    /// <summary>
    /// True for the three result kinds that hurt the player; RecurrentClearObstacleEvent uses it to
    /// choose which obstacles to clear.
    /// </summary>
    public bool CheckPlayerHurt()
    {
        return (triggerResult == TriggerResult.角色受伤 ||
            triggerResult == TriggerResult.不销毁加角色受伤 || triggerResult == TriggerResult.复活销毁加角色受伤);
    }

    /// <summary>
    /// Collision entry point. It stores the player, then acts on triggerResult only if the obstacle
    /// has not fired yet. Hurt results dispatch CharacterGetObstacleEvent with codes 0, 1 or 2,
    /// while hit, collect and pickup results only set isTriggered so Update can play them out. The
    /// audio and particle checks after the chain run for every result.
    /// </summary>
    public void GetObstacle(PlayerControl playerControl)
    {
        playerCtrl = playerControl;
        if (!isTriggered)
        {
            if (triggerResult == TriggerResult.角色受伤)
            {
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, playerControl, 0));
            }
            else if (triggerResult == TriggerResult.播放屏幕特效)
            {

            }
            else if (triggerResult == TriggerResult.不销毁加角色受伤)
            {
                isTriggered = true;
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, playerControl, 1));
            }
            else if (triggerResult == TriggerResult.复活销毁加角色受伤)
            {
                isTriggered = true;
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, playerControl, 2));
            }
            else if (triggerResult == TriggerResult.生成物体 && triggerData.newPrefab != null)
            {
                Instantiate(triggerData.newPrefab, obstacleTrans.position, Quaternion.identity);
                gameObject.SetActive(false);
            }
            else if (triggerResult == TriggerResult.碰撞击飞 && !isTriggered)
            {
                isTriggered = true;
                triggerEndTime = 0;
                // Copies the speeds so OnTriggerAttack can decay its own upward speed without
                // changing triggerData for the next use.
                triggerDataUpspeed = triggerData.upSpeed;
                triggerDataFlyspeed = triggerData.flySpeed;
                triggerDataGravity = triggerData.gravity;
                if (!string.IsNullOrEmpty(triggerData.triggerAnimClip.name) && anim != null)
                {
                    StopAllCoroutines();
                    anim.Play(triggerData.triggerAnimClip.name);
                }
            }
            else if (triggerResult == TriggerResult.收集 && !isTriggered)
            {
                isTriggered = true;
            }
            else if (triggerResult == TriggerResult.生成收集物组 && !isTriggered)
            {
                isTriggered = true;
            }
            else if (triggerResult == TriggerResult.加速 || triggerResult == TriggerResult.减速)
            {

            }
            else if (triggerResult == TriggerResult.弹跳)
            {
                // A bounce is ignored while SkillManage reports a skill in use, and auto move is
                // switched off before the player is launched.
                if (!SkillManage.isSkill())
                {
                    isTriggered = isTriggerOnce;
                    PlayerControl.Instance.isAutoMove = false;
                    CameraParameterRecorder recorder = GetComponent<CameraParameterRecorder>();
                    if (cameraParamType == CameraParamType.替换相机参数加自动恢复)
                    {
                        recorder.TriggerResult();
                    }
                    playerControl.playerAction.BounceToPosition(
                        triggerData.bounceStart.position,
                        triggerData.bounceTarget.position,
                        triggerData.flySpeed,
                        triggerData.gravity,
                        triggerData.delay,
                        recorder,
                        triggerData.isBounceCameraMode,
                        triggerData.bounceCameraEffectData
                    );
                }
            }

            if (audioType == ObstacleAudioType.碰撞触发)
            {
                if (enableAudio && audioSource != null) audioSource.Play();
            }
            if (particleType == ParticleType.碰撞触发)
            {
                // The collision particle marks the obstacle as triggered whatever the result, so a
                // later GetObstacle call does nothing.
                isTriggered = true;
                if (particle) PlayEffect(particle);
            }
            else if (triggerResult == TriggerResult.主角跟随)
            {
                // Reached only when the particle type is not 碰撞触发; isPointActive then lets a 原点激活
                // mover snap the player.
                if (!SkillManage.isSkill())
                {
                    isTriggered = true;
                    isPointActive = true;
                }
            }
        }
    }
    /// <summary>
    /// Recycles this obstacle, then every other obstacle tagged "Obstacle" that hurts the player
    /// and is neither skill-protected nor already flying. Only those no farther than distance ahead
    /// along the player's forward are taken, and any obstacle behind the player always qualifies.
    /// </summary>
    public void RecurrentClearObstacleEvent(float distance)
    {
        RecycleObstalce(this, null);
        ObstacleComponent[] occ = FindObjectsOfType<ObstacleComponent>();
        if (occ != null && occ.Length > 0)
        {
            List<ObstacleComponent> coms = new List<ObstacleComponent>();

            //过滤所有障碍物
            int i = 0;
            for (; i < occ.Length; i++)
            {
                if (occ[i].CompareTag("Obstacle") &&
                    !occ[i].skillProtected &&
                    occ[i].CheckPlayerHurt() &&
                    !occ[i].CheckHitFly())
                {
                    coms.Add(occ[i]);
                }
            }

            //过滤距离上小于交付距离的障碍物
            i = 0;
            for (; i < coms.Count; i++)
            {
                if (Vector3.Dot(PlayerControl.Instance.trans.forward, coms[i].transform.position - PlayerControl.Instance.trans.position) > distance)
                {
                    // The i-- compensates for RemoveAt shifting the next item into this slot.
                    coms.RemoveAt(i--);
                }
            }

            // Each call removes at least coms[0] from the list, together with its whole container
            // when it has one, so the loop ends.
            while (coms.Count > 0)
            {
                RecycleObstalce(coms[0], coms);
            }
        }
    }
    /// <summary>
    /// When the parent has an ObstacleContainer, every PickupSpawn and ObstacleComponent under that
    /// container goes back to the pool, inactive ones included, and the removed obstacles are taken
    /// out of list. Otherwise only the given obstacle is returned.
    /// </summary>
    private void RecycleObstalce(ObstacleComponent obstacleComponent, List<ObstacleComponent> list)
    {

        //最初の設定で、ObstacleContainerを持っている、ということが前提の処理。
        ObstacleContainer obsCon = obstacleComponent.transform.parent.GetComponent<ObstacleContainer>();
        if (obsCon != null)
        {
            PickupSpawn[] obsCons = obsCon.GetComponentsInChildren<PickupSpawn>(true);
            if (obsCons != null)
            {
                for (int i = 0; i < obsCons.Length; i++)
                {
                    SpawnManager.Instance.PutbackSpawnObject(obsCons[i].gameObject);
                }
            }
            ObstacleComponent[] occs = obsCon.GetComponentsInChildren<ObstacleComponent>(true);
            if (occs != null)
            {
                for (int i = 0; i < occs.Length; i++)
                {
                    SpawnManager.Instance.PutbackSpawnObject(occs[i].gameObject);
                    if (list != null)
                        list.Remove(occs[i]);
                }
            }
        }
        else
        {
            SpawnManager.Instance.PutbackSpawnObject(obstacleComponent.gameObject);
            if (list != null)
                list.Remove(obstacleComponent);
        }
    }

    public void PlaySound()
    {
        if (enableAudio && audioSource != null) audioSource.Play();
    }

    /// <summary>
    /// Seconds since the current flight began, shared by HitFly, OnTapAttack and OnTriggerAttack;
    /// each ends its flight after 2 s.
    /// </summary>
    private float triggerEndTime = 0;
    /// <summary>
    /// A tap counts on a mouse press or on any frame with two or more touches. The ray reaches up
    /// to 100 units from the main camera and must hit this object's own transform, not a child.
    /// </summary>
    private void OnTapAttack()
    {
        // 如果点击
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 1)
        {
            // 如果没有触发点击击飞
            if (!isTriggered)
            {
                // 是否允许点击
                if (isCanbeTap)
                {
                    //射线
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    //射线碰撞信息
                    RaycastHit hit;
                    //投射射线
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        //是否触击中了
                        if (hit.transform == this.transform)
                        {
                            isTriggered = true;
                            if (!string.IsNullOrEmpty(triggerData.triggerAnimClip.name))
                            {
                                StopAllCoroutines();
                                anim.Play(triggerData.triggerAnimClip.name);
                            }
                        }
                    }
                }
            }
        }

        // 如果触发了点击击飞
        if (isTriggered)
        {
            triggerEndTime += Time.deltaTime;//触发时间

            // Translate works in local space, so the backward direction is converted into
            // obstacleTrans's local axes first. The vertical speed is upSpeed minus gravity times
            // elapsed time, which makes the part rise and then fall.
            obstacleTrans.Translate((obstacleTrans.InverseTransformDirection(-transform.forward).normalized * triggerData.flySpeed + Vector3.up * triggerData.upSpeed +
                Vector3.down * triggerEndTime * triggerData.gravity) * Time.deltaTime);
            obstacleTrans.RotateAroundLocal(Vector3.zero, 20 * Time.deltaTime);

            if (triggerEndTime > 2)
            {
                isTriggered = false;
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Defaults that GetObstacle overwrites from triggerData before a collision flight starts.
    /// </summary>
    private float triggerDataUpspeed = 15;
    private float triggerDataFlyspeed = 15;
    private float triggerDataGravity = 15;
    /// <summary>
    /// Flies obstacleTrans along the player's forward and up axes. With upSpeed 15 and gravity 15,
    /// the vertical speed reaches 0 after 1 s, so the part peaks and then falls for the second
    /// half. The local pose is reset before deactivation so the next use starts in place.
    /// </summary>
    private void OnTriggerAttack()
    {
        if (isTriggered)
        {
            float dt = Time.deltaTime;
            triggerEndTime += dt;
            triggerDataUpspeed -= triggerDataGravity * dt;
            Vector3 pos = obstacleTrans.position;
            pos += triggerDataFlyspeed * playerTrans.forward * dt;
            pos += triggerDataUpspeed * playerTrans.up * dt;
            obstacleTrans.position = pos;
            obstacleTrans.Rotate(Vector3.zero, 20 * Time.deltaTime);
            if (triggerEndTime > 2)
            {
                isTriggered = false;
                obstacleTrans.localPosition = Vector3.zero;
                obstacleTrans.localRotation = Quaternion.identity;
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Runs on the first active frame after a pickup-group collision: it hides this obstacle and
    /// shows each linked PickupSpawnGroup whose isTriggerCreate is set.
    /// </summary>
    private void OnPickUpAttack()
    {
        if (isTriggered)
        {
            isTriggered = false;
            gameObject.SetActive(false);
            for (int i = 0; i < triggerData.pickupTrigger.Length; i++)
            {
                PickupSpawnGroup group = triggerData.pickupTrigger[i].GetComponent<PickupSpawnGroup>();
                if (group != null && group.isTriggerCreate)
                {
                    group.ShowPickup();
                }
            }
        }
    }

    /// <summary>
    /// Editor context-menu entry that calls GetMoveDir ten times and joins the results with
    /// underscores.
    /// </summary>
    [ContextMenu("GetMoveDir")]
    public void GetMoveDirTest()
    {
        String str = "";
        for (int i = 0; i < 10; i++)
        {
            str += GetMoveDir() + "_";
        }
    }
    /// <summary>
    /// Returns the index of a random set flag: 0 up, 1 down, 2 left, 3 right, or 4 when none is
    /// set. With only down and right set, num is 2 and rd is 0 or 1. rd 0 returns 1 at down; rd 1
    /// is decremented at down and returns 3 at right.
    /// </summary>
    public int GetMoveDir()
    {
        bool[] dirs = new bool[] { up, down, left, right };
        int num = 0;
        for (int i = 0; i < dirs.Length; i++)
        {
            num += dirs[i] ? 1 : 0;
        }
        if (num > 0)
        {
            int rd = UnityEngine.Random.Range(0, num);
            for (int i = 0; i < dirs.Length; i++)
            {
                if (dirs[i])
                {
                    if (rd == 0)
                        return i;
                    rd--;
                }
            }
        }
        return 4;
    }

    public AIType GetAIType()
    {
        return aiType;
    }

    public void OnDestroy()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the stored field info from this component's current state; Deserialize reads it back.
    /// </summary>
    public ObstacleComponentFieldInfo Serialized()
    {
        return ObstacleComponentFieldInfo.CreateObstacleComponentInfo(this);
    }

    /// <summary>
    /// Overwrites the transform and configuration from stored field info. 折线移动 obstacles return
    /// right after their mover and isActiveEnabled are restored, so none of the trigger, animation
    /// or list data below is applied to them.
    /// </summary>
    public void Deserialize(ObstacleComponentFieldInfo obsInfo, bool isRunning)
    {
        transform.localPosition = obsInfo.localPosition;
        transform.localRotation = obsInfo.localRotation;
        transform.localScale = obsInfo.localScale;
        switch (type)
        {
            case ObstacleType.曲线移动:
                splineObstacleAttribute.Deserialize(obsInfo, transform);
                break;
            case ObstacleType.两点移动:
                moveObstacleAttribute.Deserialize(obsInfo, transform);
                break;
            case ObstacleType.折线移动:
                brokenLineAttribute.Deserialize(obsInfo, transform);
                isActiveEnabled = obsInfo.isActiveEnabled;
                return;
        }
        switch (triggerResult)
        {
            case TriggerResult.弹跳:
                this.triggerData.bounceTarget.localPosition = obsInfo.bounceTarget;
                this.triggerData.bounceStart.localPosition = obsInfo.bounceStart;
                this.triggerData.mechanismCount = obsInfo.mechanismCount;
                if (this.triggerData.openMechanism1 != null)
                {
                    this.triggerData.openMechanism1.localPosition = obsInfo.openMechanism1;
                    // Each bit of mechanismCount shows one mechanism: 5 (binary 101) shows
                    // mechanisms 1 and 3 and hides 2 and 4.
                    this.triggerData.openMechanism1.gameObject.SetActive((this.triggerData.mechanismCount & 1) == 1);
                }
                if (this.triggerData.openMechanism2 != null)
                {
                    this.triggerData.openMechanism2.localPosition = obsInfo.openMechanism2;
                    this.triggerData.openMechanism2.gameObject.SetActive(((this.triggerData.mechanismCount & 2) >> 1) == 1);
                }
                if (this.triggerData.openMechanism3 != null)
                {
                    this.triggerData.openMechanism3.localPosition = obsInfo.openMechanism3;
                    this.triggerData.openMechanism3.gameObject.SetActive(((this.triggerData.mechanismCount & 4) >> 2) == 1);
                }
                if (this.triggerData.openMechanism4 != null)
                {
                    this.triggerData.openMechanism4.localPosition = obsInfo.openMechanism4;
                    this.triggerData.openMechanism4.gameObject.SetActive(((this.triggerData.mechanismCount & 8) >> 3) == 1);
                }
                // The bounce start's parent is shown only when no mechanism bit is set.
                this.triggerData.bounceStart.parent.gameObject.SetActive(triggerData.mechanismCount == 0);
                this.triggerData.flySpeed = obsInfo.flySpeed;
                this.triggerData.gravity = obsInfo.gravity;
                this.triggerData.delay = obsInfo.delay;
                this.triggerData.isBounceCameraMode = obsInfo.isBounceCameraMode;
                this.triggerData.bounceCameraEffectData = obsInfo.bounceCameraEffectData;
                break;
            case TriggerResult.碰撞击飞:
                break;
            case TriggerResult.加速:
            case TriggerResult.减速:
                this.triggerData.accTime = obsInfo.accTime;
                break;
            case TriggerResult.生成收集物组:
                this.triggerData.pickupTrigger = obsInfo.pickupTrigger;
                break;
        }
        this.up = obsInfo.up;
        this.down = obsInfo.down;
        this.left = obsInfo.left;
        this.right = obsInfo.right;
        this.aiType = obsInfo.aiType;
        this.random = obsInfo.random;
        this.randomRate = obsInfo.randomRate;
        this.isRender = obsInfo.isRender;
        this.totemsAniID = obsInfo.totemsAniID;
        this.activeAnimDis = obsInfo.activeAnimDis;
        this.isFowardPlay = obsInfo.isFowardPlay;
        this.isActiveEnabled = obsInfo.isActiveEnabled;
        this.isFall = obsInfo.isFall;
        this.isTriggerOnce = obsInfo.isTriggerOnce;
        this.resurrentType = obsInfo.resurrentType;
        if (resurrectionPoint != null)
        {
            resurrectionPoint.localPosition = obsInfo.resurrectPos;
        }
        this.animType = obsInfo.animType;
        this.animClip = obsInfo.animClip;
        this.activeAnimClip = obsInfo.activeAnimClip;
        this.idleAnimNames = obsInfo.idleAnimNames;
        this.isActiveTargetEffect = obsInfo.isActiveTargetEffect;
        this.minRandomTime = obsInfo.minRandomTime;
        this.maxRandomTime = obsInfo.maxRandomTime;
        this.autoRecycleAfterAnim = obsInfo.autoRecycleAfterAnim;
        this.activeParticleDis = obsInfo.activeParticleDis;

        int i = 0;
        // Only existing entries are overwritten, up to the shorter of the two lengths; the array
        // sizes themselves do not change.
        for (; i < moreDataList.Length; i++)
        {
            if (obsInfo.moreDataList.Length > i)
            {
                moreDataList[i].SetData(obsInfo.moreDataList[i]);
            }
        }
        obstacleCurved.SetData(obsInfo.obstacleCurved);
        obstacleDebuff.SetData(obsInfo.obstacleDebuff);
        multiAnimDef.SetData(obsInfo.multiAnimDef);
        multiAnimTriggerData.SetData(obsInfo.multiAnimTriggerData);
        i = 0;
        for (; i < multiAnimList.Length; i++)
        {
            if (obsInfo.multiAnimList.Length > i)
            {
                multiAnimList[i].SetData(obsInfo.multiAnimList[i]);
            }
            // Places each chain target back at its stored local position after its data is copied.
            if (multiAnimList[i].animTarget != null)
            {
                multiAnimList[i].animTarget.transform.localPosition = multiAnimList[i].animTargetPos;
            }
        }

        this.cameraParamType = obsInfo.cameraParamType;
        if (cameraParamType == CameraParamType.替换相机参数加自动恢复)
        {
            CameraParameterRecorder recorder = GetComponent<CameraParameterRecorder>();
            // Adds the recorder when missing, so the camera parameters have somewhere to be
            // restored.
            if (recorder == null) recorder = gameObject.AddComponent<CameraParameterRecorder>();
            recorder.Deserialize(obsInfo.cameraParameterRecorderData);
        }
        this.skillProtected = obsInfo.skillProtected;
        // A stored activeAnimDis of exactly 1 is replaced with 35.
        if (this.activeAnimDis == 1) this.activeAnimDis = 35;
    }
}
