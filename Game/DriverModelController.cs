/*
 * Sets up a companion model under a parent transform and reacts to skill animation events by
 * resizing that parent and switching between two trail particle objects. Init or init captures the
 * parent's local scale once, then adds an AnimatorControl to the model object and runs AutoFit.
 * AutoFit searches the first child's hierarchy by name for the trails and a bone. A skill start
 * enlarges the parent from the captured scale, and onSkillEnd puts the captured scale back. The
 * scale should be captured before onSkillEnd runs, or nothing is restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This drives the companion model: trail particles, skill scaling and animator setup.
/// </summary>
public class DriverModelController : MonoBehaviour {
	//-------------------------------------------------------------
	public PlayerControl 	playerCtrl;
	public AnimatorControl 	aniControl 		= null;
	public GameObject 		modelObject;
	public Transform 		playerDriverBoneTrans;
	public GameObject 		normalParticle;
	public GameObject 		skillParticle;
	public float 			changeRunAniTime = 3f;
	public int 				changeRunAniProb = 60;				
	public AudioClip 		skillAudio;

	Vector3 originalPos = Vector3.zero;
	Vector3 flyOffsetPos = new Vector3(0f, 0f, 0f);
	string driverBoneName 		= "driverBone";
	string normalParticleName 	= "lizi_pettrail";	
	string skillParticleName 	= "trail_pet2";
	int driverId 				= -1;						
	int maxLevel 				= 5;			
	Vector3 driverOriginalVec 	= Vector3.zero;
	bool isSkilling 			= false;
	float tempT 				= 0f;
	//-------------------------------------------------------------

	//-------------------------------------------------------------
	public void AutoFit()
	{
		// The search starts at the first child, so AutoFit needs at least one child.
		Transform tr = transform.GetChild(0);
		Transform fTr = null;

		// A trail keeps its inspector value when its name is not found, but the bone field below
		// is overwritten and becomes null then.
		fTr = FindChildByName(tr, normalParticleName);
		if(fTr != null)
			normalParticle = fTr.gameObject;
		
		fTr = FindChildByName(tr, skillParticleName);
		if(fTr != null)
			skillParticle = fTr.gameObject;

		playerDriverBoneTrans = FindChildByName(tr, driverBoneName);

		// When reached from getAnimatorCtrl, aniControl is the component that was just added.
		if(aniControl != null)
			aniControl.Init(null);
	}
	
	//------------------------------------------------------------Events
	public void onSkillStartAniStart()
	{
		// Zero marks "not captured yet", so a parent with zero scale is recaptured on every call.
		// Scaling from the captured value keeps repeated skill starts from compounding. For
		// example, (1,1,1) becomes (1.5,1.5,1.5).
		if( driverOriginalVec == Vector3.zero && gameObject.transform.parent != null)
			driverOriginalVec = gameObject.transform.parent.localScale;

		if(gameObject.transform.parent != null)
			gameObject.transform.parent.localScale = driverOriginalVec * 1.5f;

		playSkillParticle();		
		if(skillAudio != null && MusicManager.instance != null) {
			MusicManager.instance.Play(skillAudio);
		}
	}
	
	public void onSkillStartAniOver()
	{		
		playNormalParticle();	
	}

	public void onSkillEnd()
	{
		isSkilling = false;
		// A zero vector means no scale was ever captured, so in that case the parent keeps its
		// enlarged scale.
		if(driverOriginalVec != Vector3.zero && gameObject.transform.parent != null)
			gameObject.transform.parent.localScale = driverOriginalVec;
	}
	
	public void onSkillEndAniStart()
	{
		HowinLog.Log("onDriverSkillEndAniStart");
	}
	
	public void onSkillEndAniOver()
	{
		HowinLog.Log("onDriverSkillEndAniOver");
	}
	//------------------------------------------------------------
	public void startDriver()
	{
	}

	//----------------------------------------------------------------粒子
	public void stopAllParticle()
	{
		// Unlike the play methods, this leaves both trails off.
		if(normalParticle != null)
			normalParticle.SetActive(false);

		if(skillParticle != null)
			skillParticle.SetActive(false);
	}

	/// <summary>
	/// At most one of the two trails is active after this call.
	/// </summary>
	public void playNormalParticle()
	{
		// Unity's bool conversion also treats a destroyed object as false, so this skips destroyed
		// trails as well as null ones.
		if(normalParticle)
			normalParticle.SetActive(true);

		if(skillParticle)
			skillParticle.SetActive(false);
	}
	
	public void playSkillParticle()
	{
		if(skillParticle)
			skillParticle.SetActive(true);

		if(normalParticle)
			normalParticle.SetActive(false);
	}
	//----------------------------------------------------------------场景装配对象
	private Transform FindChildByName(Transform tr,string childName)
	{
		// This is a depth-first search that includes the root. The first match in child order
		// wins, so a duplicate name resolves to the earliest branch.
		if (tr.name == childName) 
			return tr;

		for (int i = 0; i < tr.childCount; i++) 
		{
			Transform ctr = FindChildByName (tr.GetChild (i), childName);
			if (ctr != null)
				return ctr;
		}
		return null;
	}

	//----------------------------------------------------选宠等级设置.
	public void setPetId(int _petId)	{
		// Unlike Init, this only stores the id and captures no scale or animator.
		driverId = _petId;
	}

	public void UpdateSkin(int _level)	{
		int i = _level - 1;
	}

	public void updatePetDress() {
	}

    public void playIdleAni() {
    }

    public void PlaySelectAnima() {
    }

    public void PlayUpgradeAnima() {
    }

	//----------------------------------------

	public void Init(int _petId) {
		driverId = _petId;
		// Once a nonzero scale is stored, later Init, init or skill-start calls leave it
		// unchanged.
		if(driverOriginalVec == Vector3.zero && gameObject.transform.parent != null)
			driverOriginalVec = gameObject.transform.parent.localScale;

		getAnimatorCtrl();
	}

	/// <summary>
	/// This only runs while aniControl is null, so repeated Init/init calls add AnimatorControl
	/// once. modelObject defaults to the first child.
	/// </summary>
	void getAnimatorCtrl() {
		if(aniControl == null)
		{
			if(modelObject == null) {
				if(transform.childCount > 0){
					if(modelObject == null) modelObject = transform.GetChild(0).gameObject;
					if(modelObject == null) modelObject = transform.Find("Pet").gameObject;
				}
			}

			// The component is added before AutoFit, so the aniControl.Init call in AutoFit acts
			// on it.
			aniControl = modelObject.AddComponent<AnimatorControl>();
			AutoFit();
		}
	}
	
	void Awake() {
		originalPos = transform.localPosition;
	}

	public void init(PlayerControl playerCtrl=null)	{
		this.playerCtrl = playerCtrl;
		// Called with no argument, this falls back to the PlayerControl singleton. Update does
		// nothing while playerCtrl stays null.
		if(this.playerCtrl == null)
			this.playerCtrl = PlayerControl.Instance;

		if(driverOriginalVec == Vector3.zero && gameObject.transform.parent != null)
			driverOriginalVec = gameObject.transform.parent.localScale;

		getAnimatorCtrl();

		updatePetDress();
	}

	public void playPetRollAroundPlayer()
	{
		// Starting by name lets StopCoroutine with the same string stop it.
		StartCoroutine("doPlayPetAroundPlayerAni");
	}

	IEnumerator doPlayPetAroundPlayerAni()
	{
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// This rolls once every changeRunAniTime seconds. Random.Range(0, 100) gives 0–99, so "&lt;=
	/// 60" passes 61 times in 100.
	/// </summary>
	void Update () {
		if(playerCtrl == null)
			return;

		tempT += Time.deltaTime;
		if(tempT >= changeRunAniTime){
			// Resetting to zero drops any overshoot. With a 3-second interval and a frame that
			// ends at 3.02, the extra 0.02 is lost.
			tempT = 0f;
			int rand = UnityEngine.Random.Range(0, 100);
			if(rand <= changeRunAniProb){
				// The integer Random.Range excludes its upper bound, so r is 1 or 2.
				int r = UnityEngine.Random.Range(1, 3);
			}
		}
	}
};
