/*
 * Keeps the project controller alive and installs the rowing UI interface, then handles how a
 * level begins. StartCG picks one of three paths. With CG off, play starts at once. On the
 * training level, play starts and the Running state is set half a second later. Otherwise the
 * PlayCG coroutine shows a cutscene with camera follow and fog turned off, restores fog, and then
 * starts play. Starting play re-enables the camera and, one frame later, sets up screen offsets,
 * the target UI and the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectControl : MonoBehaviour
{
    void Awake()
    {
        // The object survives scene loads, so this controller is not recreated for each level.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        HowinLog.Log("ProjectCtrl Start.");
        LTUIInterface.instance.SetUIInterface(new RowingUIGameInterface());
    }

}
public class StartCGCtrl : MonoBehaviour
{

    // CG配置
    public AnimationClip CGAnim;
    public bool isPlayCG = true;
    public Animation sceneAni;//自定义播放
    public Animation anim; //播放预设动画
    public Camera startCamera;

    public Animator palyerAnimator;

    public int trainCGLevelId = 2;  // 关卡2播放训练CG 
    private Camera mainCamera;
    // Use this for initialization
    void Start()
    {
    }

    //外部调用
    public void StartCG()
    {
        if (!isPlayCG)
        {
            // Without a CG the state becomes Running at once, unlike the training-level path,
            // which waits 0.5 seconds.
            gameStart();
            GameControl.instance.ShowGameUI();
            Master.GameState = GameState.Running;
            return;
        }

        if (LevelModelManager.Instance.levelID == trainCGLevelId)
        {
            gameStart();
            GameControl.instance.ShowGameUI();
            // The coroutine is started by name with 0.5f passed as its delay argument.
            StartCoroutine("GameRunDelay", 0.5f);
        }
        else
        {
            StartCoroutine("PlayCG");
        }
    }
    private IEnumerator GameRunDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        Master.GameState = GameState.Running;
    }

    //移动玩家
    public void MovePlayer()
    {
        if (isPlayCG && LevelModelManager.Instance.levelID == trainCGLevelId)
        {
            LevelModelManager.Instance.isTrainCG = true;
            // Player and camera move the same 11.2 units, so the camera's offset from the player
            // stays the same.
            PlayerControl.Instance.trans.position += Vector3.forward * 11.2f;
            CameraFollow.Instance.tr.position += Vector3.forward * 11.2f;
        }
    }


    private IEnumerator PlayCG()
    {
        CameraFollow.Instance.SetCameraEnable(false);
        // The fog setting is saved here and restored once the cutscene has finished.
        bool b_Fog = RenderSettings.fog;
        RenderSettings.fog = false;
        if (LevelModelManager.Instance.levelID == 1)
        {
            // 关卡1直接播放开场CG
            LevelModelManager.Instance.openning.transform.position = PlayerControl.Instance.transform.position;
            LevelModelManager.Instance.openning.SetActive(true);
            GameOpenning openning = LevelModelManager.Instance.openning.GetComponent<GameOpenning>();
            yield return openning.OnStart();
            // The end of OnStart alone does not continue; this waits for something else to set
            // Running.
            while (Master.GameState != GameState.Running)
            {
                yield return 1;
            }

            GameControl.instance.ShowGameUI();

            // The story is shown only when the stored SHOW_LEVEL_STORY value is 0.
            if (GameDataManager.getVali(G_DataType.SHOW_LEVEL_STORY, false) == 0)
            {
                LevelModelManager.Instance.ShowLevelStory();
            }
        }
        else
        {
            // 其他关卡播放过场CG
            GameControl.instance.ShowGameUI();
            LevelModelManager.Instance.enterScene.transform.position = Vector3.zero;
            LevelModelManager.Instance.enterScene.SetActive(true);
            GameEnterScene enterScene = LevelModelManager.Instance.enterScene.GetComponent<GameEnterScene>();
            yield return enterScene.OnStart();
        }

        RenderSettings.fog = b_Fog;
        gameStart();
    }

    private void gameStart()
    {
        GameControl.instance.StartGame();
        CameraFollow.Instance.SetCameraEnable(true);
        StartCoroutine("InitScreenOffset");
    }


    private IEnumerator InitScreenOffset()
    {
        // This waits one frame after StartGame and the camera re-enable before setting up offsets.
        yield return 1;
        GroundManager.instance.InitScreenOffset();
        if (GameHelper.isGame)
        {
            if (GameControl.instance.isPKMode)
            {
            }
            else
            {
                // In non-PK mode the target display starts at 0, and PK mode leaves it untouched.
                GameRunUI.instance.m_targetUI.SetTarget(0);
            }
        }
        LevelModelManager.Instance.StartCountdown();   
    }

}
