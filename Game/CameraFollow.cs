/*
 * Moves a camera rig that follows the player, and adds scripted camera modes on top of it. Init
 * records the starting offsets in initParam and places the rig. After that, each LateUpdate runs
 * only while the game is running. It either plays a path set by ShowObstacleCamera, orbits the
 * separate boss camera, or eases offsets, field of view and far plane toward their targets. It
 * also keeps the rig's z between limits set by SetCameraLimited. replaceCameraParam and
 * RestoreCameraParam swap those targets, while the PK end effect, blur and shake calls use
 * coroutines or other components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraFollow : MonoBehaviour
{
    /// <summary>
    /// Target offsets of the rig from its anchor along target.right, target.up and target.forward;
    /// UpdateCameraMove eases currentShift, currentHeight and currentDistance toward them.
    /// </summary>
    public float shift = 10f;
    public float height = 5f;
    /// <summary>
    /// Dampings are rates: each frame the value moves damping * deltaTime of the way to its target,
    /// so 3 at 60 fps closes 5% of the gap per frame.
    /// </summary>
    public float shiftDamping = 3f;
    public float heightDamping = 2f;
    public float distanceDamping = 10f;
    public float cameraDamping = 10f;
    public float enterFieldDamping = 10f;

    /// <summary>
    /// Set in Awake and read through Instance, so the last instance to wake is the one returned.
    /// </summary>
    static CameraFollow instance;
    public static float Screen_Density_X = 1f, Screen_Density_Y = 1f; // the screen's scale against the one the enemies' screen insets were set on

    public Transform target;
    /// <summary>
    /// cam[0] is returned by GetMainCamera and drives screen-side math, background color and the
    /// boss camera copy; cam[1] has its depth saved in Awake and its clear flags switched by the PK
    /// end effect, so both indices must exist.
    /// </summary>
    public Camera[] cam;
    public GameObject bossCamera;
    [HideInInspector]
    public Transform tr;

    public float distance;
    public int critSmoothShakeId;

    PlayerControl player;

    /// <summary>
    /// Snapshot of the starting offsets built in Init and copied back by RestoreCameraParam;
    /// replaceCameraParam also overwrites its six dampings, so a restore uses the dampings applied
    /// most recently.
    /// </summary>
    private CameraParam initParam;
    private Vector3 targetPos;
    private float targetPosDamping;
    private float fieldOfViewDamping;
    private float farDamping;
    private float fieldOfView;
    private float farClipPlane;
    private float currentShift;
    private float currentHeight;
    private float currentDistance;
    [HideInInspector]
    public ShakeEffect shakeEffect;
    [HideInInspector]
    public CameraColorEffect colorEffect;
    public Color[] backgroundColors;
    public FogRenderSettingData[] fogData;


    [HideInInspector]
    public float leftLimited;
    [HideInInspector]
    public float rightLimited;

    [HideInInspector]
    public float leftScreenSide;
    [HideInInspector]
    public float rightScreenSide;
    [HideInInspector]
    public float upScreenSide;

    private bool _playerStop = false;

    private SplineObstacleInterpolator splineInterp;
    private SmoothShakeEffect smoothShakeEffect;
    [HideInInspector]
    public bool isPKStopLogic = false;

    private Vector3 cameraPos;
    /// <summary>
    /// Forward offset along tr.forward carried between frames; UpdateCameraMove lerps it toward
    /// targetDis and, outside the limit-entering branch, stores the final z gap back into it.
    /// </summary>
    private float cameraDis;
    private float targetDis;
    [HowinInspectorLabel("PK开场白屏脚本")]
    public CameraBlur cameraBlur;
    [HowinInspectorLabel("PK中看观众的相机")]
    public Camera audienceCamera;
    public Color[] PKEndCameraColor;
    public float PKEndCameraEffectTime;
    public int PKEndCameraEffectLoop;
    /// <summary>
    /// Elapsed seconds of the PK end effect, reset at the start of each run.
    /// </summary>
    private float curEffectTime;
    [HideInInspector]
    public bool isPKEndCameraEffectPlaying;
    System.Action onPKEndCameraEffectFinished;

    /// <summary>
    /// State of the scripted obstacle path: per-step positions and euler rotations, travel times
    /// and pause delays, the current step index with its remaining time and elapsed delay, and the
    /// velocities initObstacleCamera computes for the current step.
    /// </summary>
    private Vector3 m_vec3PostionOld;
    private int m_index;
    private float m_FdelaySelf;
    private float m_FtimeSelf;
    private float[] m_time;
    private float[] m_Fdelay;
    private Vector3[] m_vec3PostionMove;
    private Vector3[] m_vec3RotateMove;
    private Vector3 m_vec3PositionSpeed;
    private Vector3 m_vec3RotateSpeed;
    private Vector3 m_vec3RotateOld;
    private bool m_isReturnStart;
    [HideInInspector]
    public bool m_isObstacleCamera = false;

    [HideInInspector]
    public bool playerStop
    {
        get
        {
            return _playerStop;
        }
        set
        {
            // Setting true calls PlayerControl.Instance.StandEvent on every assignment, even if
            // already true; setting false only stores the flag.
            _playerStop = value;
            if (_playerStop)
            {
                PlayerControl.Instance.StandEvent();
            }
        }
    }

    public void HideAudienceCamera()
    {
        if (audienceCamera != null)
        {
            audienceCamera.gameObject.SetActive(false);
        }
    }

    public void ShowAudienceCamera()
    {
        if (audienceCamera != null)
        {
            audienceCamera.gameObject.SetActive(true);
        }
    }

    public void ShowPKEndCameraEffect(System.Action onFinished)
    {
        // The callback is kept in a field and invoked when the coroutine ends; starting the
        // coroutine by name lets StopCoroutine with the same name stop it.
        isPKEndCameraEffectPlaying = true;
        // 去掉当期相机，渲染黑色背景
        onPKEndCameraEffectFinished = onFinished;
        StartCoroutine("UpdatePKEndCameraEffect");
    }

    IEnumerator UpdatePKEndCameraEffect()
    {
        // Turns off cam[0] and the audience camera so only cam[1] draws, clearing to a solid color
        // that cycles through PKEndCameraColor; the original setup, the callback and the time
        // scale are restored only after the loop ends.
        curEffectTime = 0;
        cam[0].enabled = false;
        if (audienceCamera != null)
            audienceCamera.enabled = false;
        cam[1].clearFlags = CameraClearFlags.SolidColor;

        // 一个周期的颜色变化时间
        float perEffectColorTime = PKEndCameraEffectTime / (PKEndCameraColor.Length * PKEndCameraEffectLoop);

        while (curEffectTime < PKEndCameraEffectTime)
        {
            // 获取时间对应颜色索引
            int index = (int)(curEffectTime / perEffectColorTime) % PKEndCameraColor.Length;

            cam[1].backgroundColor = PKEndCameraColor[index];

            curEffectTime += Time.deltaTime;

            // Waits one frame before the next color check.
            yield return 1;
        }

        cam[0].enabled = true;
        if (audienceCamera != null)
            audienceCamera.enabled = true;
        cam[1].clearFlags = CameraClearFlags.Depth;
        isPKEndCameraEffectPlaying = false;

        if (onPKEndCameraEffectFinished != null)
            onPKEndCameraEffectFinished();

        // resume time
        GameControl.instance.RestoreTimeScale();
    }

    // 当需要运镜时调用，参数直接传入要运动的路径，如果有延时，则时间置空
    public void ShowObstacleCamera(List<Vector3> rotate, List<Vector3> movePos, float[] time, float[] delay, bool isReturnStart)
    {
        // Ignored while a path is already playing, so a second path cannot interrupt the first.
        if (m_isObstacleCamera) return;
        // 禁止角色移动
        playerStop = true;
        m_isReturnStart = isReturnStart;
        if (time == null)
        {
            // A null time array becomes all zeros, so every step snaps straight to its point and
            // only the delays pause between steps.
            time = new float[movePos.Count + 1];
        }
        m_vec3PostionOld = tr.position;
        if (m_isReturnStart)
        {
            // The appended final step travels back to where the rig started; time and delay need
            // an entry for it.
            movePos.Add(m_vec3PostionOld);
        }
        else
        {
            // Without a return, the last point is repeated with zero time and delay, so the final
            // step ends at once where the path stopped.
            movePos.Add(movePos[movePos.Count - 1]);
            time[movePos.Count - 1] = 0;
            delay[movePos.Count - 1] = 0;
        }
        m_vec3PostionMove = movePos.ToArray();
        m_vec3RotateOld = tr.localRotation.eulerAngles;
        // The starting rotation is always appended, so rotate needs as many entries as movePos
        // had, for the two arrays to line up with the final step.
        rotate.Add(m_vec3RotateOld);
        m_vec3RotateMove = rotate.ToArray();
        m_isObstacleCamera = true;
        m_time = time;
        m_Fdelay = delay;
        // Starting at step 0 sets up the first move; LateUpdate then advances the steps.
        initObstacleCamera(0);
    }

    void initObstacleCamera(int inedex)
    {
        m_FdelaySelf = 0;
        m_index = inedex;
        // A step with positive time gets constant per-second velocities that cover the gap in
        // exactly that time: 10 units in 2 s gives speed 5 along the direction.
        m_FtimeSelf = m_time[m_index];
        if (m_FtimeSelf > 0)
        {
            Vector3 temp = m_vec3PostionMove[m_index] - tr.position;
            float speed = temp.magnitude / m_time[m_index];
            m_vec3PositionSpeed = temp.normalized * speed;

            temp = m_vec3RotateMove[m_index] - tr.localRotation.eulerAngles;
            speed = temp.magnitude / m_time[m_index];
            m_vec3RotateSpeed = temp.normalized * speed;
        }
        else
        {
            // A zero-time step snaps to its point here, and LateUpdate then counts that step's
            // delay.
            tr.position = m_vec3PostionMove[m_index];
            tr.localRotation = Quaternion.Euler(m_vec3RotateMove[m_index]);
        }
    }

    /**
     * 获得相机的新状态
     */
    public void replaceCameraParam(CameraParam param)
    {
        // Only targets and rates change; the current values are left alone, so the rig glides from
        // where it is toward the new pose at the new dampings.
        initParam.targetPosDamping = param.targetPosDamping;
        initParam.shiftDamping = param.shiftDamping;
        initParam.distanceDamping = param.distanceDamping;
        initParam.heightDamping = param.heightDamping;
        initParam.fieldOfViewDamping = param.fieldOfViewDamping;
        initParam.farDamping = param.farDamping;

        distance = param.distance;
        height = param.height;
        shift = param.shift;
        fieldOfView = param.fileOfView;
        farClipPlane = param.farClipPlane;
        targetPos = param.targetPos;

        targetPosDamping = param.targetPosDamping;
        fieldOfViewDamping = param.fieldOfViewDamping;
        farDamping = param.farDamping;
        distanceDamping = param.distanceDamping;
        shiftDamping = param.shiftDamping;
        heightDamping = param.heightDamping;
    }

    /**
     * keepTime参数为了让所有相机的运镜都是用具有们哟delay的微量运镜，使其过度不生硬
    */
    public void AutoRestoreCamera(float time)
    {
        // Starts resetParamAfterTime by name with keepTime, restoring the initial parameters
        // later.
        StartCoroutine("resetParamAfterTime", time);
    }

    IEnumerator resetParamAfterTime(float keepTime)
    {
        float timer = 0;

        // Waits keepTime seconds of scaled time, but stops waiting early if the game leaves
        // Running or LevelComplete; either way it then restores the initial parameters.
        while ((Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete) && timer < keepTime)
        {
            timer += Time.deltaTime;
            yield return 1;
        }

        RestoreCameraParam(null, false);
    }

    public void RestoreCameraParam(CameraParam param, bool restoreDemping)
    {
        // With restoreDemping, param supplies only the six dampings and must not be null; the
        // targets come from initParam. Otherwise param is ignored, as resetParamAfterTime passes
        // null.
        if (restoreDemping)
        {
            CameraParam p = new CameraParam();
            // A clone, so initParam's targets stay as they were while p carries the new dampings.
            p.Clone(initParam);
            p.shiftDamping = param.shiftDamping;
            p.heightDamping = param.heightDamping;
            p.distanceDamping = param.distanceDamping;
            p.targetPosDamping = param.targetPosDamping;
            p.fieldOfViewDamping = param.fieldOfViewDamping;
            p.farDamping = param.farDamping;
            replaceCameraParam(p);
        }
        else
        {
            replaceCameraParam(initParam);
        }
        // Restoring always releases the player, whatever stopped them.
        playerStop = false;
    }

    void Awake()
    {
        instance = this;
        if (shakeEffect == null)
            shakeEffect = GetComponent<ShakeEffect>();

        if (colorEffect == null)
            colorEffect = GetComponent<CameraColorEffect>();

        splineInterp = GetComponent<SplineObstacleInterpolator>();

        smoothShakeEffect = GetComponent<SmoothShakeEffect>();

        m_isObstacleCamera = false;
        // Saved so ResetDepth can undo later changes to cam[1].depth.
        camDepth = cam[1].depth;
    }

    public void ResetDepth()
    {
        cam[1].depth = camDepth;
    }

    public void SetupSplineInterpolator(CameraSplineData splineData, Vector3 target)
    {
        // Starts fresh each time, since points are added on top of whatever the interpolator
        // holds.
        splineInterp.Reset();

        Vector3[] points = new Vector3[splineData.points.Length + 2];
        points[0] = cam[0].transform.position;
        points[points.Length - 1] = target;
        // Each spline point is given in a frame aimed from the camera to target: z is the fraction
        // of the way along that line, and x and y are offsets along its right and up. For example,
        // (2, 0, 0.5) lands at the midpoint, 2 units to the right.
        Vector3 right = Quaternion.LookRotation((target - points[0]).normalized) * Vector3.right;
        Vector3 up = Quaternion.LookRotation((target - points[0]).normalized) * Vector3.up;

        for (int i = 0; i < splineData.points.Length; i++)
        {
            points[i + 1] = points[0] + (target - points[0]) * splineData.points[i].z 
                + right * splineData.points[i].x + up * splineData.points[i].y;
        }

        float totalDist = SplineUtil.PathLength(points, splineData.close);

        // Each point's time is its path length from the start over the total, times duration: a
        // point 30 units along a 120-unit path with duration 4 gets time 1.
        for (int i = 0; i < points.Length; i++)
        {
            // calc length from head
            float dist = 0;
            if (i > 0)
            {
                // The path length up to point i is measured by copying and measuring that prefix
                // of the array.
                Vector3[] p1 = new Vector3[i + 1];
                System.Array.Copy(points, p1, i + 1);
                dist = SplineUtil.PathLength(p1, false);
            }

            splineInterp.AddPoint(points[i], Quaternion.identity, ((dist/totalDist) * splineData.duration), new Vector2(0, 1));
        }

        if (splineData.close)
            splineInterp.SetAutoCloseMode(splineData.duration);

        splineInterp.StartInterpolation(false, ObstacleWrapMode.ONCE);
    }

    public Vector3 GetCameraCurvePos(float time)
    {
        // Samples the path built by SetupSplineInterpolator at a given time.
        return splineInterp.GetHermiteAtTime(time);
    }

    public void SetCameraEnable(bool isEnable)
    {
        for (int index = 0; index < cam.Length; ++index)
        {
            cam[index].enabled = isEnable;
        }
    }

    public void ShowCameraColor(float duration, float deta, float dela1, Color color, int layer)
    {
        if(colorEffect)
            colorEffect.ShowCameraColor(duration, deta, dela1, color, layer);
    }

    public static CameraFollow Instance
    {
        get
        {
            // Falls back to the object named CameraBox when no instance has woken yet, and returns
            // null if that object is absent.
            if (instance == null && GameObject.Find("CameraBox") != null)
            {
                instance = GameObject.Find("CameraBox").GetComponent<CameraFollow>();
            }
            return instance;
        }
    }

    public void ShowCameraShake()
    {
        if (shakeEffect)
            shakeEffect.ShowShakeEffect();
    }

    public void ShowSmoothCameraShake(int shakeId)
    {
        if (smoothShakeEffect != null)
        {
            smoothShakeEffect.ShowEffect(shakeId);
        }
    }

    public void StopSmoothCameraShake()
    {
        if (smoothShakeEffect != null)
        {
            smoothShakeEffect.StopEffect();
        }
    }

    public void SetSmoothCameraShakeOrigianlPos()
    {
        if (smoothShakeEffect != null)
        {
            smoothShakeEffect.SetOriginalPos();
        }
    }

    public void ShowCameraShake(float duration, float rate, float rateFinish, float strength, float strengthFinish, bool isBreak)
    {
        if (shakeEffect)
            shakeEffect.ShowShakeEffect(duration, rate, rateFinish, strength, strengthFinish, isBreak);
    }

    public void ShowCameraShake(float duration, float rate, float rateFinish, Vector3 strength, Vector3 strengthFinish, bool isBreak)
    {
        if (shakeEffect)
            shakeEffect.ShowShakeEffect(duration, rate, rateFinish, strength, strengthFinish, isBreak);
    }

    public void SetBackGroundColor(int cameraColorId)
    {
        // Ids are 1-based: id 1 picks backgroundColors[0]; 0 or an id past the array leaves the
        // color unchanged.
        if (cameraColorId > 0 && cameraColorId <= backgroundColors.Length)
        {
            cam[0].backgroundColor = backgroundColors[cameraColorId - 1];
        }
    }

    public void SetFogData(int fogId)
    {
        // Ids are 1-based as well; on low quality or with an invalid id, fog is turned off
        // instead.
        if (QualityManager.isLow == false && fogId > 0 && fogId <= fogData.Length)
        {
            RenderSettings.fog = true;
            RenderSettings.fogColor = fogData[fogId - 1].fogColor;
            RenderSettings.fogDensity = fogData[fogId - 1].fogDensity;
            RenderSettings.fogMode = fogData[fogId - 1].fogMode;
            RenderSettings.fogStartDistance = fogData[fogId - 1].fogStartDistance;
            RenderSettings.fogEndDistance = fogData[fogId - 1].fogEndDistance;
        }
        else
        {
            RenderSettings.fog = false;
        }

    }

    public void Init()
    {
        isPKStopLogic = false;
        // Caches the transform, then copies the inspector offsets into the current values so
        // easing starts with no gap.
        tr = transform;
        currentDistance = distance;
        currentHeight = height;
        currentShift = shift;
        targetPos = target.localPosition;
        fieldOfView = cam[0].fieldOfView;
        farClipPlane = cam[0].farClipPlane;
        initFieldOfView = fieldOfView;
        targetWorldPos = target.position;

        targetPos = target.position;
        targetPos += target.right * currentShift + target.up * currentHeight + target.forward * currentDistance;
        // Places the rig at its offset at once, with no easing.
        tr.position = targetPos;

        initParam = new CameraParam();
        initParam.distance = distance;
        initParam.height = height;
        initParam.shift = shift;
        initParam.distanceDamping = distanceDamping;
        initParam.shiftDamping = shiftDamping;
        initParam.heightDamping = heightDamping;
        initParam.fileOfView = cam[0].fieldOfView;
        initParam.farClipPlane = cam[0].farClipPlane;
        initParam.targetPos = target.localPosition;

        cameraPos = tr.position;
        // Signed distance from the player to target along the rig's forward axis, used as the
        // starting forward offset.
        targetDis = Vector3.Dot(tr.forward, target.position - PlayerControl.Instance.transform.position);
        cameraDis = targetDis;

        // Makes the first PK-mode frame snap targetWorldPos to target instead of lerping from a
        // stale value.
        needFixFirstPos = true;

        CloseCameraBlur();
    }

    public void ResetFieldOfView()
    {
        SetFieldOfView(initFieldOfView);
    }

    public void SetFieldOfView(float fieldOfView)
    {
        // Changes the target and every camera at once, so UpdateCameraMove has no gap left to
        // ease.
        this.fieldOfView = fieldOfView;
        for (int index = 0; index < cam.Length; ++index)
        {
            cam[index].fieldOfView = fieldOfView;
        }
    }

    private float camDepth;
    private Camera bossCam;
    private float initFieldOfView;
    private bool needFixFirstPos;
    private Vector3 targetWorldPos; // 修复PK模式中相机行为
    private Vector3 tempTargetPos;
    /// <summary>
    /// True while the rig eases into freshly set limits; isLimitedError marks limits given with
    /// left &gt;= right, which pin the rig to the left value.
    /// </summary>
    private bool isChangeLimited;
    private bool isLimitedError;

    void LateUpdate()
    {
        // Outside these conditions nothing moves, so the rig stays frozen during other game
        // states, that skill, and finished levels.
        if ((Master.GameState == GameState.Running && !SkillManage.isType(SkillManage.TypeSkill.电光一闪) && !LevelModelManager.Instance.isLevelFinish))
        {
            if(GameControl.instance.isPKMode && !isPKStopLogic)
            {
                // 修复观景台镜头行为
                tempTargetPos = target.position;
                // In PK mode the target's z is kept midway between the player and the PK opponent:
                // z 10 and 20 give 15.
                tempTargetPos.z = (PlayerControl.Instance.trans.position.z + PKAIControl.Instance.trans.position.z)*0.5f;
                target.position = tempTargetPos;
            }

            // A playing obstacle path takes over the rig and returns early, so normal following
            // and the boss camera pause until it ends.
            if (m_isObstacleCamera)
            {
                if (m_index < m_vec3PostionMove.Length)
                {
                    if (m_FtimeSelf > 0)
                    {
                        float stepTime = Time.deltaTime;
                        m_FtimeSelf -= Time.deltaTime;
                        if (m_FtimeSelf < 0)
                        {
                            // Clips the last frame to the time left: with 0.1 s remaining and a
                            // 0.3 s frame, m_FtimeSelf falls to -0.2 and the step is 0.1, so the
                            // rig does not overshoot.
                            stepTime += m_FtimeSelf;
                        }
                        tr.position += stepTime * m_vec3PositionSpeed;
                        Vector3 vec3 = stepTime * m_vec3RotateSpeed + tr.localRotation.eulerAngles;
                        tr.localRotation = Quaternion.Euler(vec3);
                    }
                    else
                    {
                        // Snaps to the exact point so small drift from frame stepping is removed
                        // before the pause.
                        tr.position = m_vec3PostionMove[m_index];
                        tr.localRotation = Quaternion.Euler(m_vec3RotateMove[m_index]);
                        m_FdelaySelf += Time.deltaTime;
                        if (m_FdelaySelf < m_Fdelay[m_index])
                        {
                            return;
                        }
                        else
                        {
                            m_index++;
                            // After the last step the path ends and the player is released;
                            // otherwise the next step is set up from the rig's current pose.
                            if (m_index >= m_vec3PostionMove.Length)
                            {
                                playerStop = false;
                                ObstacleCameraFinish();
                            }
                            else
                                initObstacleCamera(m_index);
                        }
                    }
                }
                else
                {
                    playerStop = false;
                    ObstacleCameraFinish();
                }

                return;
            }

            // Fetched lazily here; InitBosssCamera and UpdateBossCamera read this field, so they
            // need it set first.
            if (player == null) player = PlayerControl.Instance;
            // The boss camera is updated first, and normal following and screen sides are skipped
            // while it is active.
            UpdateBossCamera();
            if (!isBossCamera)
            {
                UpdateCameraMove();
                UpdateScreenSide();
            }
        }
    }

    void ObstacleCameraFinish()
    {
        m_isObstacleCamera = false;
        if (LevelModelManager.Instance.isTrainCG)
        {
            LevelModelManager.Instance.isTrainCG = false;
            LevelModelManager.Instance.ShowLevelStory();
        }
    }

    public void UpdateCameraMove()
    {
        // Exponential easing of each offset toward its target, using its own damping.
        currentShift = Mathf.Lerp(currentShift, shift, shiftDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, height, heightDamping * Time.deltaTime);
        currentDistance = Mathf.Lerp(currentDistance, distance, distanceDamping * Time.deltaTime);

        for (int index = 0; index < cam.Length; ++index)
        {
            // Every camera eases its field of view and far plane toward the shared targets.
            cam[index].fieldOfView = Mathf.Lerp(
                cam[index].fieldOfView, fieldOfView, fieldOfViewDamping * Time.deltaTime);
            cam[index].farClipPlane = Mathf.Lerp(cam[index].farClipPlane, farClipPlane, farDamping * Time.deltaTime);
        }

        if (GameControl.instance.isPKMode)
        {
            // 修复PK模式中相机行为
            if (needFixFirstPos)
            {
                // The PK anchor is a smoothed copy of target's world position; the first frame
                // after Init snaps to it.
                targetWorldPos = target.position;
                needFixFirstPos = false;
            }
            else
            {
                targetWorldPos = Vector3.Lerp(targetWorldPos, target.position, cameraDamping * Time.deltaTime);
            }
            tempTargetPos = targetWorldPos;
        }
        else
        {
            // Outside PK mode the anchor is the player's position at target's height, so the rig
            // tracks the player directly.
            tempTargetPos = PlayerControl.Instance.trans.position;
            tempTargetPos.y = target.position.y;
        }

        tempTargetPos += target.right * currentShift + target.up * currentHeight + target.forward * currentDistance;

        cameraPos = tempTargetPos;
        float forwardDis = 0;
        Vector3 targetPosWithForwardDistance;
        if (GameControl.instance.isPKMode)
        {
            targetPosWithForwardDistance = cameraPos;
        }
        else
        {
            // Adds an extra forward offset: the forward distance from the player to target, lerped
            // from last frame's cameraDis.
            targetDis = Vector3.Dot(tr.forward, target.position - PlayerControl.Instance.transform.position);
            forwardDis = Mathf.Lerp(cameraDis, targetDis, cameraDamping * Time.deltaTime);
            targetPosWithForwardDistance = cameraPos + tr.forward * forwardDis;
        }
        
        if (player != null && player.playerAction.IsForceHurtState())
        {
            // While the player is in a forced hurt state, the rig keeps its current height.
            targetPosWithForwardDistance.y = tr.position.y;
        }
        
        if (isChangeLimited)
        {
            // Entering new limits starts from the rig's current z and eases toward the nearest
            // limit: z 5 with limits 10 to 30 eases toward 10, and the flag clears once within
            // 0.1.
            targetPosWithForwardDistance.z = tr.position.z;
            float curZ = targetPosWithForwardDistance.z;
            if (curZ < leftLimited)
            {
                curZ = leftLimited;
            }
            else if (curZ > rightLimited)
            {
                curZ = rightLimited;
            }

            targetPosWithForwardDistance.z = Mathf.Lerp(targetPosWithForwardDistance.z, curZ, enterFieldDamping * Time.deltaTime);
            if (Mathf.Abs(targetPosWithForwardDistance.z - curZ) < 0.1f)
            {
                isChangeLimited = false;
            }

            tr.position = targetPosWithForwardDistance;
        }
        else
        {
            if (isLimitedError)
            {
                // When the limits were invalid, the rig stays on the left value.
                targetPosWithForwardDistance.z = leftLimited;
            }
            else
            {
                targetPosWithForwardDistance.z = Mathf.Clamp(targetPosWithForwardDistance.z, leftLimited, rightLimited);
            }

            // Stores the clamped forward gap, so clamping carries over into the next frame's
            // forward offset.
            cameraDis = targetPosWithForwardDistance.z - cameraPos.z;
            tr.position = targetPosWithForwardDistance;
        }
    }

    public void SetCameraLimited(float left, float right)
    {
        // Limits with left >= right collapse to the left value: 20 and 10 become 20 and 20.
        isLimitedError = left >= right;
        if (isLimitedError) right = left;

        leftLimited = left;
        rightLimited = right;
        // When the rig is outside the new range, UpdateCameraMove eases it in instead of jumping.
        isChangeLimited = tr.position.z < left || tr.position.z > right;
    }

    public void UpdatePosition()
    {
        // Snaps the rig to target plus the current offsets, with no easing and no limit clamp.
        Vector3 newPos = target.position;
        newPos += target.right * currentShift + target.up * currentHeight + target.forward * currentDistance;

        tr.position = newPos;
    }

    public void UpdateScreenSide()
    {
        // Projects the player to the screen, then maps the left and right screen edges at the
        // player's depth back to world z. The top-edge y is read with x still at Screen.width, so
        // it is the top-right corner.
        Vector3 screenPos = cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position);
        screenPos.x = 0;
        leftScreenSide = cam[0].ScreenToWorldPoint(screenPos).z;
        screenPos.x = Screen.width;
        rightScreenSide = cam[0].ScreenToWorldPoint(screenPos).z;
        screenPos.y = Screen.height;
        upScreenSide = cam[0].ScreenToWorldPoint(screenPos).y;
    }

    public void InitBosssCamera()
    {
        // Swaps cam[0] for the boss camera and copies its view settings. The culling mask combines
        // both cameras, so one camera draws what the pair drew. The boss camera starts at the
        // rig's pose.
        cam[0].gameObject.SetActive(false);
        bossCamera.SetActive(true);
        Camera c = bossCamera.GetComponentInChildren<Camera>();
        c.clearFlags = cam[0].clearFlags;
        c.backgroundColor = cam[0].backgroundColor;
        c.cullingMask = cam[0].cullingMask | cam[1].cullingMask;
        c.fieldOfView = cam[0].fieldOfView;
        c.farClipPlane = cam[0].farClipPlane;
        c.depth = cam[0].depth;

        bossCamera.transform.position = tr.position;
        bossCamera.transform.rotation = tr.rotation;

        isBossCamera = true;
        isBossCameraRoateRound = true;

        curAngle = 0;
        // The orbit radius is the x gap between rig and player, so at angle 0 the orbit starts
        // from the rig's own x offset.
        bossCameraRadius = tr.position.x - player.trans.position.x;

        // Input stays off until UpdateBossCamera finishes the orbit.
        PlayerControl.Instance.EnableInput = false;
    }

    private bool isBossCamera = false;
    private bool isBossCameraRoateRound = false;

    private float curAngle;
    private float bossCameraRadius;
    public float targetAngle;
    public float bossCameraRotateSpeed;

    public void UpdateBossCamera()
    {
        if (isBossCamera)
        {
            if (isBossCameraRoateRound)
            {
                if (curAngle < targetAngle)
                {
                    // The angle grows by bossCameraRotateSpeed degrees per second until
                    // targetAngle: speed 45 and target 90 take 2 s. It is then clamped, the orbit
                    // stops and input returns.
                    curAngle += Time.deltaTime * bossCameraRotateSpeed;
                }

                if (curAngle >= targetAngle)
                {
                    curAngle = targetAngle;
                    isBossCameraRoateRound = false;
                    PlayerControl.Instance.EnableInput = true;
                }


                // The camera sits on a horizontal circle around the player, turned curAngle
                // degrees about y from the right axis; it keeps its own height.
                Vector3 v = player.trans.position
                    + (Quaternion.identity * Quaternion.Euler(0, curAngle, 0) * Vector3.right) * bossCameraRadius;

                v.y = bossCamera.transform.position.y;

                bossCamera.transform.position = v;
                // Yaws the rig's rotation by the same angle, so the view turns with the orbit.
                bossCamera.transform.rotation = Quaternion.Euler(0, curAngle, 0) * tr.rotation;
            }

            // The player's bossMoveForward is added every frame, during and after the orbit.
            bossCamera.transform.position += player.playerAction.bossMoveForward;
        }

    }

    public void ExitBossCamera()
    {
        // Brings cam[0] back; the rig resumes following from its last position on the next
        // LateUpdate.
        cam[0].gameObject.SetActive(true);
        bossCamera.SetActive(false);
        isBossCamera = false;
    }

    public Camera GetMainCamera()
    {
        if (isBossCamera)
        {
            if (bossCam == null)
            {
                // The boss camera component is looked up once and cached.
                bossCam = bossCamera.GetComponentInChildren<Camera>();
            }

            return bossCam;
        }
        else
        {
            return cam[0];
        }

    }

    public void ShowWhiteEffect(float PKWhiteEffectTime)
    {
        // A white fade over the given time, using the blur component.
        OpenCameraBlur(Color.white, PKWhiteEffectTime);
    }

    public void OpenCameraBlur(Color color, float lerpTime)
    {
        if (cameraBlur != null)
        {
            cameraBlur.enabled = true;
            // Reset comes before Init so the fade starts again from clear rather than from the
            // last timer value.
            cameraBlur.Reset();
            cameraBlur.Init(color, lerpTime);
        }
    }

    public void CloseCameraBlur()
    {
        if (cameraBlur != null)
            cameraBlur.enabled = false;
    }
}
