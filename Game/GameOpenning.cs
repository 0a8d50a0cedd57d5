/*
 * Plays the opening cutscene: enemy and camera legacy animations, the character's Openning
 * Animator state, and audio cues fired when the camera clip reaches set keyframes. The player's
 * own wing flag and weapon id are remembered, then the wing is forced visible and weapon 3 is
 * equipped, and both are restored when the cutscene ends. In game mode, restoring and cleanup go
 * through two callbacks handed to WhiteScreenUI.Show; otherwise they happen at once. In both
 * branches GameState becomes Running and the openning object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOpenning : MonoBehaviour
{
	public Animation[] enemyAni;
	public Animation camAni;
	public KeyframeAudioData[] audioData;
	public int totalFrame;
	
	public Coroutine OnStart()
	{
		return StartCoroutine("StartOpenningCoroutine");
	}
	
	IEnumerator StartOpenningCoroutine()
	{
        int weaponId = PlayerControl.Instance.shipsContrl.weaponId;
        bool showWing = PlayerControl.Instance.characterModelCtrl.isWingShow;
        PlayerControl.Instance.characterModelCtrl.ShowWing(true);
        PlayerControl.Instance.characterModelCtrl.PutOnWeapon(3);

		PlayerControl.Instance.characterModelCtrl.ResetTrigger();

		for(int i = 0; i<enemyAni.Length;i++)
		{
			enemyAni[i].Stop();
			enemyAni[i].Play(enemyAni[i].clip.name);
		}
		camAni.Play(camAni.clip.name);

		string str = "Openning";
		PlayerControl.Instance.characterModelCtrl.PlayOpenning(str);

		// The cues are copied into a list so fired ones can be removed without changing the
		// serialized array.
		List<KeyframeAudioData> keyList = new List<KeyframeAudioData>(audioData);
        bool playUI = false;
		while (!PlayerControl.Instance.characterModelCtrl.aniControl.IsName(str))
			yield return 1;
		while (camAni.IsPlaying(camAni.clip.name))
		{
			for (int i = 0; i < keyList.Count; i++)
			{
				// A cue fires once normalizedTime reaches keyframe/totalFrame; for example,
				// keyframe 30 of totalFrame 120 fires at 0.25. RemoveAt(i--) keeps the index
				// pointing at the element that shifts into the removed slot.
				if (camAni[camAni.clip.name].normalizedTime >= 1f * keyList[i].keyframe / totalFrame)
				{
					if (MusicManager.instance)
						MusicManager.instance.PlayOpenAudio(keyList[i].audioID);
					keyList.RemoveAt(i--);
				}
			}

            // Once the character leaves Openning while the camera clip is still playing, the stand
            // pose with weapon 3 is requested again on every frame.
            if (!PlayerControl.Instance.characterModelCtrl.aniControl.IsName(str))
            {
                PlayerControl.Instance.characterModelCtrl.PlayUIStand(3);
                playUI = true;
            }

			yield return 1;
		}

        // If the camera clip ended first, this waits for the character's state to finish before
        // the stand pose.
        if (!playUI)
        {
            while (PlayerControl.Instance.characterModelCtrl.aniControl.IsName(str))
                yield return 1;
            PlayerControl.Instance.characterModelCtrl.PlayUIStand(3);
        }

		//由UI去掉这个白屏和释放这个Openning
		if (GameHelper.isGame)
		{
            // cb1 hides the openning and restores the wing, the weapon and the camera; cb2 sets
            // Running and destroys the openning.
            CallBack_Void cb1 = delegate()
                {
                    LevelModelManager.Instance.openning.SetActive(false);

                    PlayerControl.Instance.characterModelCtrl.ShowWing(showWing);
                    PlayerControl.Instance.characterModelCtrl.PutOnWeapon(weaponId);
                    PlayerControl.Instance.shipsContrl.weaponId = weaponId;
                    PlayerControl.Instance.characterModelCtrl.isWingShow = showWing;
                    CameraFollow.Instance.SetCameraEnable(true);
                    CameraFollow.Instance.UpdateCameraMove();

                    PlayerControl.Instance.characterModelCtrl.PlayUIStand(weaponId);
                };


            CallBack_Void cb2 = delegate()
                {
                    Master.GameState = GameState.Running;
                    Destroy(LevelModelManager.Instance.openning);
                    LevelModelManager.Instance.openning = null;
                };
            WhiteScreenUI.Show(cb1, cb2);
		}
		else
		{
            //只playui
            PlayerControl.Instance.characterModelCtrl.ShowWing(showWing);
            PlayerControl.Instance.characterModelCtrl.PutOnWeapon(weaponId);
            PlayerControl.Instance.shipsContrl.weaponId = weaponId;
            PlayerControl.Instance.characterModelCtrl.isWingShow = showWing;
            PlayerControl.Instance.characterModelCtrl.PlayUIStand(weaponId);
            Master.GameState = GameState.Running;
            Destroy(LevelModelManager.Instance.openning);
            LevelModelManager.Instance.openning = null;
		}
	}
}

[System.Serializable]
public class KeyframeAudioData
{
	public int keyframe;
	public int audioID;
}
