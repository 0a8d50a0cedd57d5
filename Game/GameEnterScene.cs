/*
 * Plays a level's entry sequence. The character plays its enter-scene animation with a timed
 * freeze, then walks forward while the camera follows only part of the way, and control then
 * passes to the running game. OnStart records the starting positions of the player, the camera and
 * the optional pet, clears LevelModelManager's isEnterSceneFinish flag and starts the main
 * coroutine, returning that Coroutine so callers can yield on it. ShowPushWing runs alongside it
 * to decide whether a wing-push prompt appears. ShowNextRoad restores the recorded positions and
 * sets the game running, and after that the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class GameEnterScene : MonoBehaviour
{
	public Animator sceneAni;//场景动画
	public Camera cam;

	public float enterWaitTime;
	public float standWaitTime;

	public float runDistance;

	public GameObject blackScreen;

	private Vector3 playerPos;
	private Vector3 cameraPos;
	private Vector3 petPos;
	
	public Coroutine OnStart()
	{
		// These saved positions are the origins for the walk-in offsets, and ShowNextRoad moves
		// the player and pet back to them.
		playerPos = PlayerControl.Instance.trans.position;
		cameraPos = cam.transform.position;
		if(PetControl.instance)
			petPos = PetControl.instance.tr.position;
		LevelModelManager.Instance.isEnterSceneFinish = false;
		return StartCoroutine("StartEnterSceneCoroutine");
	}
	
	IEnumerator StartEnterSceneCoroutine()
    { 
        PlayerControl.Instance.characterModelCtrl.ResetTrigger();

        string str = "EnterScene";
        if (CheckWeaponEnterScene())
            str = "EnterScene1";
        PlayerControl.Instance.characterModelCtrl.PlayEnterScene(str);
        sceneAni.Rebind();
        // Waits until the Animator has really entered the state, so the freeze below stops this
        // clip and not the previous state.
        while (!PlayerControl.Instance.characterModelCtrl.aniControl.IsName(str))
            yield return 1;
        if (GameHelper.isGame)
            MusicManager.PlayOneShotGame("BreakGlass");
        // The character and scene animators are both frozen for enterWaitTime and then resumed
        // together.
        PlayerControl.Instance.characterModelCtrl.SetAnimatorSpeed(0);
        sceneAni.speed = 0;
        yield return new WaitForSeconds(enterWaitTime); 

        PlayerControl.Instance.characterModelCtrl.SetAnimatorSpeed(1);
        sceneAni.speed = 1;
        while (PlayerControl.Instance.characterModelCtrl.aniControl.IsName(str))
            yield return 1;

        StartCoroutine("ShowPushWing");

        // The stand pause and the walk wait until PlayerControl.EnableInput becomes true.
        while (!PlayerControl.Instance.EnableInput)
            yield return 1;

        yield return new WaitForSeconds(standWaitTime);

		Vector3 position = cam.WorldToScreenPoint(PlayerControl.Instance.trans.position);
		// Moving the projected point to the screen's right edge at the player's depth lets
		// ScreenToWorldPoint give the world z of that edge.
		position.x = Screen.width;

		// This is how far the edge lies beyond the player, minus sideOffset and 0.1, clamped at 0.
		float disToCamera = (cam.ScreenToWorldPoint(position).z - PlayerControl.Instance.trans.position.z-PlayerControl.Instance.sideOffset - 0.1f);
		if(disToCamera<0) disToCamera = 0;

		// Example: with runDistance 10 and disToCamera 3, the player walks 13 units while the
		// camera moves only 7.
		float distanceToRun = runDistance+disToCamera;
		float runDis = runDistance - disToCamera;
		if(runDis<0) runDis = 0;

        GameEventDispatcher.dispatcherEvent(PlayerControl.Instance.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Run));

		float dis1 = 0;
		// dis1 grows by runSpeed per second and is clamped to distanceToRun, so the last frame
		// lands exactly on the target.
		while ( dis1 < distanceToRun ){
			dis1 += PlayerControl.Instance.runSpeed * Time.deltaTime;
			
			if (dis1 > distanceToRun)
				dis1 = distanceToRun;
			
			PlayerControl.Instance.trans.position = playerPos + Vector3.forward * dis1;
			// The camera follows the player until runDis and then holds still while the player and
			// pet keep moving.
			if(dis1<runDis){
				cam.transform.position = cameraPos + Vector3.forward * dis1;
			}
			else{
				cam.transform.position = cameraPos + Vector3.forward * runDis;
			}
			if(PetControl.instance)
            {
                PetControl.instance.tr.position = petPos + Vector3.forward * dis1;
            }

			yield return 1;
		}

        GameEventDispatcher.dispatcherEvent(PlayerControl.Instance.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Stand));
        // In game mode the black-view animation calls ShowNextRoad; otherwise it is called at
        // once.
        if (GameHelper.isGame)
            GameRunUI.instance.ShowBlackViewAni(ShowNextRoad);
        else
            ShowNextRoad();
        // ShowNextRoad sets GameState to Running, so this wait ends only after it has run.
        while (Master.GameState != GameState.Running)
            yield return 1;

		Destroy(gameObject);
	}

    IEnumerator ShowPushWing()
    {
        // Every path through the body reaches a break on the first pass, so the loop only serves
        // as a block to leave early.
        while (true)
        {
            // Outside game mode, or on level 1, the sequence is marked finished with no prompt.
            if (!GameHelper.isGame || LevelModelManager.Instance.levelID == 1)
            {
                LevelModelManager.Instance.isEnterSceneFinish = true;
                break;
            }

            if (LevelModelManager.Instance.levelID == LevelModelManager.Instance.wingPushLevelID)// wing push camera
            {
                PlayerControl.Instance.EnableInput = false;
                // If the special wing prompt is shown, input stays disabled and isPush is set;
                // otherwise the sequence finishes and the level story is shown.
                if (UISpeak.ShowPush_WingSpecial(WingPushCallBack, ShowBlackScreen, 
                                                 CameraFollow.Instance.cam[0].WorldToScreenPoint(PlayerControl.Instance.trans.position)))
                    PlayerControl.Instance.isPush = true;
                else
                {
                    LevelModelManager.Instance.isEnterSceneFinish = true;
                    LevelModelManager.Instance.ShowLevelStory();
                }
                  
            }
            else 
            {
                LevelModelManager.Instance.isEnterSceneFinish = true;
                LevelModelManager.Instance.ShowLevelStory();
            }
            break;
        }
        // In the push case this coroutine keeps running until isEnterSceneFinish turns true.
        while (!LevelModelManager.Instance.isEnterSceneFinish)
            yield return 1;
    }

    void WingPushCallBack(bool show)
    {
        // Switches to the push camera and hides the black screen and this scene's camera; a false
        // argument does nothing.
        if (show)
        {
            if (PlayerControl.Instance.pushCamera)
            {
                PlayerControl.Instance.pushCamera.ShowWingPushCamera(true);
                if (blackScreen)
                    blackScreen.SetActive(false);
                cam.gameObject.SetActive(false);
            }
        }
    }

    void ShowBlackScreen()
    {
        if (blackScreen)
            blackScreen.SetActive(true);
    }

    void ShowNextRoad()
    {
        CameraFollow.Instance.SetCameraEnable(true);
        Master.GameState = GameState.Running;
        PlayerControl.Instance.trans.position = playerPos;
        if (PetControl.instance)
            PetControl.instance.tr.position = petPos;
    }

    /// <summary>
    /// True only for playerId 1 with a weaponId above 1, which selects the EnterScene1 clip.
    /// </summary>
    public bool CheckWeaponEnterScene()
    {
        if (PlayerControl.Instance.shipsContrl.playerId == 1 && PlayerControl.Instance.shipsContrl.weaponId > 1)
            return true;
        return false;
    }
}
