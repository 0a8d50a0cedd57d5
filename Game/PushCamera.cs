/*
 * Plays short "push" cutscenes for wing, weapon and pet on a dedicated camera. OpenPushCamera
 * turns off CameraFollow, hides the game UI, flags the player as pushing and resets the camera to
 * the pose saved in Awake. A coroutine then waits for animator states, plays a camera Animation
 * clip and, for wing and weapon, runs ShowPropEffectCoroutine to fire timed buff texts. lastTime
 * is shared hold time: effect durations raise it, whichever loop is running counts it down, and
 * any remainder is waited out before HidePushCamera restores the normal camera and applies the
 * attack and defend buffs that were collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PushTextConfig
{
    /// <summary>
    /// textId indexes pushText; appearTime is the number of seconds after ShowPropEffectCoroutine
    /// starts at which that text fires.
    /// </summary>
    public int textId;
    public float appearTime;
}

[System.Serializable]
public class PushPropText
{
    public PropSpawnType propType;
    public string text;
}

public class PushCamera : MonoBehaviour {

	public Camera cam;
    public float attackAdd = 500;
    public float defendAdd = 500;
    public string wingPushAniName;
    public string weaponPushAniName;
    public string petPushAniName;
    public PushTextConfig[] wingTextCfg;
    public PushTextConfig[] weaponTextCfg;
    public PushPropText[] pushText;
    public string groundEffectName;
    public string changeWeaponEffectName;
    public GameObject bgImg;

	/// <summary>
	/// Captured once in Awake so every push starts from the same local pose, wherever the previous
	/// camera clip left the camera.
	/// </summary>
	private Vector3 initPos;
	private Quaternion initRot;
	private bool showPushCamera;
	private Animation camAni;
	private GameObject groundEffect;
	private GameObject changeWeaponEffect;
    private PushTextConfig [] curTextCfg;
    /// <summary>
    /// Extra seconds to hold the push camera after its clip ends: raised to the longest blood or
    /// angry effect duration and lowered by Time.deltaTime each frame.
    /// </summary>
    private float lastTime;
    private bool isAttack;
    private bool isDefend;
    /// <summary>
    /// Set by ShowPropEffectCoroutine; PlayWeaponCoroutine polls it because it starts that
    /// coroutine without waiting for it.
    /// </summary>
    private bool isPropEffectFinished;

	/// <summary>
	/// The push camera's own mask, saved by ShowPetPushCamera and put back after the pet clip ends.
	/// </summary>
	private int cullingMask;
	
	void Awake()
	{
		initPos = cam.transform.localPosition;
		initRot =  cam.transform.localRotation;
		camAni = cam.GetComponent<Animation>();
        if(bgImg) bgImg.SetActive(false);
	}

	void ShowGroundEffect()
	{
		// An empty name or a failed Resources.Load leaves groundEffect as it was and spawns
		// nothing.
		if (!string.IsNullOrEmpty(groundEffectName))
		{
			GameObject prefab = Resources.Load<GameObject>(groundEffectName);
			if (prefab)
			{
				groundEffect = Instantiate(prefab);
				if (groundEffect)
				{
					groundEffect.SetActive(true);
					groundEffect.transform.position = PlayerControl.Instance.trans.position;
				}
			}
		}
	}

	void ShowChangeWeaponEffect()
	{
		if (!string.IsNullOrEmpty(changeWeaponEffectName))
		{
			GameObject prefab = Resources.Load<GameObject>(changeWeaponEffectName);
			if (prefab)
			{
				changeWeaponEffect = Instantiate(prefab);
				if (changeWeaponEffect)
				{
					changeWeaponEffect.SetActive(true);
					changeWeaponEffect.transform.position = PlayerControl.Instance.trans.position;
					CommonTools.PlayEffect(changeWeaponEffect);
				}
			}
		}
	}

	void DestroyEffect()
	{
		// References are nulled after Destroy so the next push spawns fresh effects and a second
		// DestroyEffect call does nothing.
		if (groundEffect)
		{
			Destroy(groundEffect);
			groundEffect = null;
		}

		if (changeWeaponEffect)
		{
			Destroy(changeWeaponEffect);
			changeWeaponEffect = null;
		}
	}

	public void ShowWingPushCamera(bool isWakeUp)
	{
		OpenPushCamera();
		ShowGroundEffect();
        if (bgImg) bgImg.SetActive(true);
		// Started by name, which passes isWakeUp as the coroutine's single argument.
		StartCoroutine("PlayWakeUpCoroutine", isWakeUp);
	}

	private void OpenPushCamera()
	{
        cam.gameObject.SetActive(true);
		cam.transform.localPosition = initPos;
		cam.transform.localRotation = initRot;
		CameraFollow.Instance.SetCameraEnable(false);
        showPushCamera = true;
        PlayerControl.Instance.isPush = true;
        PlayerControl.Instance.TurnRight();
		GroundManager.instance.EndGoAnimation();
		GameRunUI.instance.HideAllUI();
        isAttack = false;
        isDefend = false;

        PlayerEffect.instance.HideAttackDefendIconEffect();
	}

	private IEnumerator PlayWakeUpCoroutine(bool isWakeUp)
	{
		//等待唤醒动作
		while (!PlayerControl.Instance.characterModelCtrl.CheckWingShow())
		{
			yield return 1;
		}
		PlayerControl.Instance.characterModelCtrl.playWakeUp(PlayerControl.Instance.shipsContrl.weaponId);
		PlayerAnimatorControl aniControl = PlayerControl.Instance.characterModelCtrl.aniControl;
		while (!aniControl.IsName("WakeUp"))
		{
			yield return 1;
		}

        if (MusicManager.instance) MusicManager.instance.PlaySelectWing(PlayerControl.Instance.shipsContrl.playerId);
        //播放相机动画
		if (camAni != null && !string.IsNullOrEmpty(wingPushAniName))
		{
			camAni.Play(wingPushAniName);
		}
        lastTime = 0f;

        curTextCfg = wingTextCfg;
        // Yielding on the started coroutine holds this one until every configured text has fired.
        // lastTime keeps counting down inside that coroutine, and the clip loop below takes over
        // the countdown afterwards.
        yield return StartCoroutine("ShowPropEffectCoroutine");
		while (camAni != null && !string.IsNullOrEmpty(wingPushAniName) && camAni.IsPlaying(wingPushAniName))
		{
            if (lastTime > 0)lastTime -= Time.deltaTime;
			yield return 1;
		}
        // Holds for whatever remains if the clip ends first. Example: PlayAddBlood returns 1.5 at
        // t=1 and the clip ends at t=2, so about 0.5 seconds remain and are waited here.
        if (lastTime > 0)
        {
            yield return new WaitForSeconds(lastTime);
        }

		// The camera is only hidden once the animator has left the WakeUp state, even if the clip
		// and hold time are already over.
		while (aniControl.IsName("WakeUp"))
		{
			yield return 1;
		}
		//等待唤醒动作结束
		HidePushCamera(isWakeUp);
	}

    private IEnumerator ShowPropEffectCoroutine()
    {
        isPropEffectFinished = false;
        // Works on a copy so removing fired entries leaves the configured array intact. An empty
        // array skips the loop and sets the finished flag in the same frame.
        List<PushTextConfig> cfgs = new List<PushTextConfig>(curTextCfg);
        float curTime = 0;
        while (cfgs.Count > 0)
        {
            // Time is added before the check, so an entry with appearTime 0 fires on the first
            // pass.
            curTime += Time.deltaTime;
            if (lastTime > 0) lastTime -= Time.deltaTime;
            for (int i = 0; i < cfgs.Count; i++)
            {
                if (curTime >= cfgs[i].appearTime)
                {
                    // textId must be a valid index into pushText, or this line throws.
                    PushPropText _cfg = pushText[cfgs[i].textId];
                    if (_cfg.propType == PropSpawnType.血量)
                    {
                        lastTime = Mathf.Max(lastTime, PlayerEffect.instance.PlayAddBlood());
                    }
                    else if (_cfg.propType == PropSpawnType.防御)
                    {
                        PlayerEffect.instance.SetDefendIconShown();
                        isDefend = true;
                    }
                    else if (_cfg.propType == PropSpawnType.攻击)
                    {
                        PlayerEffect.instance.SetAttackIconShown();
                        isAttack = true;
                    }
                    else if (_cfg.propType == PropSpawnType.怒气)
                    {
                        lastTime = Mathf.Max(lastTime, PlayerEffect.instance.PlayAngry());
                    }
                    GameRunUI.instance.m_tipsUI.ShowBuff(_cfg.text);

                    // Decrementing i after the removal re-checks the element that moved into slot
                    // i, so several entries with the same appearTime all fire in the same frame.
                    cfgs.RemoveAt(i--);
                }
            }
            yield return 1;
        }
        isPropEffectFinished = true;
    }

	private void HidePushCamera(bool isWakeUp)
	{
		// showPushCamera makes hiding a one-time step for each OpenPushCamera call.
		if (showPushCamera)
		{
			showPushCamera = false;
			CameraFollow.Instance.SetCameraEnable(true);
			cam.gameObject.SetActive(false);
			PlayerControl.Instance.isPush = false;
			GameRunUI.instance.initExceptTarget();
            if (isAttack)
            {
                // Buffs are shown only for the attack or defend texts that fired during this push,
                // because OpenPushCamera cleared both flags.
                if (GameRunUI.instance) GameRunUI.instance.ShowBuff(GameRunUI.TypeBuff.攻击, 1f, attackAdd);
            }

            if (isDefend)
            {
                if (GameRunUI.instance) GameRunUI.instance.ShowBuff(GameRunUI.TypeBuff.防御, 1f, defendAdd);
            }
            PlayerControl.Instance.ShowAttackDefendEffect(isWakeUp, isAttack, isDefend);
            if (bgImg) bgImg.SetActive(false);
            DestroyEffect();
            PlayerEffect.instance.ShowAttackDefendIconEffect();
		}
	}

	public void ShowWeaponPushCamera(int weaponId)
	{
		OpenPushCamera();
		ShowGroundEffect();
        if (bgImg) bgImg.SetActive(true);
		StartCoroutine("PlayWeaponCoroutine", weaponId);
	}

	private IEnumerator PlayWeaponCoroutine(int weaponId)
	{
        PlayerControl.Instance.characterModelCtrl.playSwingWeapon(weaponId);
		PlayerAnimatorControl aniControl = PlayerControl.Instance.characterModelCtrl.aniControl;
		while (!aniControl.IsName("WeaponSwing"))
		{
			yield return 1;
		}
        // Sound index is 3 * playerId + weaponId - 1; for example playerId 1 and weaponId 2 give
        // index 4.
        if (MusicManager.instance) MusicManager.instance.PlayEquipmentSelect(3 * PlayerControl.Instance.shipsContrl.playerId + weaponId - 1);
        ShowChangeWeaponEffect();
		
		if (camAni != null && !string.IsNullOrEmpty(weaponPushAniName))
		{
			camAni.Play(weaponPushAniName);
		}
        lastTime = 0;
        curTextCfg = weaponTextCfg;
        // Not awaited, so the buff texts run alongside the swing; isPropEffectFinished is polled
        // further down.
        StartCoroutine("ShowPropEffectCoroutine");

        // The weapon model is swapped only once the swing's normalized time reaches this player's
        // keyframe value.
        while (aniControl.GetCurrentStateNormalTime() < PlayerControl.Instance.characterModelCtrl.weaponChangeKeyframe[PlayerControl.Instance.shipsContrl.playerId])
		{
            // lastTime is lowered here only after the text coroutine finishes, because that
            // coroutine lowers it itself while running and counting here too would subtract each
            // frame twice.
            if (isPropEffectFinished && lastTime > 0) lastTime -= Time.deltaTime;
			yield return 1;
		}
		PlayerControl.Instance.characterModelCtrl.PutOnWeapon(weaponId);
		while (aniControl.IsName("WeaponSwing"))
		{
            if (isPropEffectFinished && lastTime > 0) lastTime -= Time.deltaTime;
			yield return 1;
		}
		while (!isPropEffectFinished)
		{
			yield return 1;
		}
		while (camAni != null && !string.IsNullOrEmpty(weaponPushAniName) && camAni.IsPlaying(weaponPushAniName))
		{
            if (lastTime > 0) lastTime -= Time.deltaTime;
			yield return 1;
		}
        if (lastTime > 0)
        {
            yield return new WaitForSeconds(lastTime);
        }
		HidePushCamera(false);
	}

	public void ShowPetPushCamera()
	{
		OpenPushCamera();
		// The push camera renders the union of every CameraFollow camera's layers; for example
		// masks 0b0011 and 0b0100 give 0b0111.
		cullingMask = cam.cullingMask;
		int mask = 0;
		for (int i = 0; i < CameraFollow.Instance.cam.Length; i++)
		{
			mask |= CameraFollow.Instance.cam[i].cullingMask;
		}
		cam.cullingMask = mask;
		StartCoroutine("PlayPetCoroutine");
	}

	private IEnumerator PlayPetCoroutine()
	{
		while (PetControl.instance == null)
		{
			yield return 1;
		}

		if (camAni != null && !string.IsNullOrEmpty(petPushAniName))
		{
			camAni.Play(petPushAniName);
		}

		while (camAni != null && !string.IsNullOrEmpty(petPushAniName) && camAni.IsPlaying(petPushAniName))
		{
			yield return 1;
		}
		
        // The saved mask is restored after hiding, and then the pet is told the push is over.
        HidePushCamera(false);
		cam.cullingMask = cullingMask;
		PetControl.instance.ClosePush();
	}

	public void PlayPetSelect()
	{
		if (PetControl.instance != null)
		{
			StartCoroutine("PlayPetSelectCoroutine");
		}
	}

	private IEnumerator PlayPetSelectCoroutine()
	{
		// Freezing the pet clip at speed 0 pauses PlayPetCoroutine's IsPlaying wait until the
		// select animation finishes and speed goes back to 1.
		camAni[petPushAniName].speed = 0f;
		int id = DataSaveManger.instance.GetVal(GameData_Type.UsingPetID);
		PetControl.instance.petModelCtrl.aniControl.playSelect(id);
		// State names are numbered from 1; for example pet id 0 waits for "Select1".
		while (!PetControl.instance.petModelCtrl.aniControl.IsName("Select" + (id + 1)))
		{
			yield return 1;
		}
        if (MusicManager.instance) MusicManager.instance.PlaySelectPet(PlayerControl.Instance.shipsContrl.petId);
		while (PetControl.instance.petModelCtrl.aniControl.IsName("Select" + (id + 1)))
		{
			yield return 1;
		}
		camAni[petPushAniName].speed = 1f;
	}
}
