/*
 * Controls a pet model's animation and its two weapon skin groups. init must run first: it takes
 * the first child as the model, adds a PetAnimatorControl to it, gathers the children tagged
 * Weapon1 and Weapon2 into skins, and hides the "select" effect child. The play methods,
 * ChangeSkin and the select coroutine all depend on that setup. The "Pet_Animator_Evt" listener is
 * registered for the object's whole lifetime. Until init has created aniControl, events that
 * arrive are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetModelController : MonoBehaviour 
{
	[HideInInspector]
	public PetAnimatorControl aniControl = null;

	private GameObject modelObject;
	/// <summary>
	/// Index 0 holds the children tagged Weapon1 and index 1 those tagged Weapon2.
	/// </summary>
	private Transform[][] skins;

	public void AutoFit()
	{
		if(aniControl != null)
			aniControl.Init(null);

		if(selectTransform == null) {
			selectTransform = CommonTools.FindChildByName(transform, "select");
			if(selectTransform != null) {
				selectTransform.gameObject.SetActive(false);
			}
		}
	}
	
	void Awake() {
		GameEventDispatcher.addListener("Pet_Animator_Evt", onAnimatorEvent);
	}

	void OnDestroy() {
		GameEventDispatcher.removeListener("Pet_Animator_Evt", onAnimatorEvent);
	}

    /// <summary>
    /// Does its setup only once: later calls do nothing while aniControl is set.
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

            aniControl = modelObject.AddComponent<PetAnimatorControl>();

			skins = new Transform[2][];
			for (int i = 0; i < skins.Length; i++)
			{
				skins[i] = CommonTools.FindChildByTags(transform, "Weapon" + (i + 1));
			}

            AutoFit();
        }
    }

	public void init() {
		getAnimatorCtrl ();
	}

	Transform selectTransform;
	/// <summary>
	/// Stopping by the string name ends a select sequence that is still running, so only the newest
	/// selectId is applied.
	/// </summary>
	public void playSelectAni(int selectId) {
		StopCoroutine("PlaySelectCoroutine");
		StartCoroutine("PlaySelectCoroutine", selectId);
	}

	/// <summary>
	/// Shows the Weapon2 group during the select animation. It waits for the "Select3" state before
	/// starting the select effect, then waits for "Stand" before switching to the requested skin.
	/// </summary>
	IEnumerator PlaySelectCoroutine(int selectId)
	{
		ChangeSkin(2);
		aniControl.playSelect(2);
		while(!aniControl.IsName("Select3", false))
		{
			yield return 1;
		}

		if(selectTransform != null) {
			selectTransform.gameObject.SetActive(true);
			var particles = selectTransform.GetComponentsInChildren<ParticleSystem> ();
			if (particles != null) {
				CommonTools.PlayEffect(particles);
			}
			CommonTools.PlayAnimation(selectTransform.gameObject);
		}

		while(!aniControl.IsName("Stand", false))
		{
			yield return 1;
		}

		ChangeSkin(selectId);
	}

	public void playLevelUp() {
		aniControl.playLevelUp();
	}

	/// <summary>
	/// Skin k activates only group k-1 and hides every other group. For example, skinId 2 shows the
	/// Weapon2 children and hides Weapon1, while 0 or 3 hides both.
	/// </summary>
	public void ChangeSkin(int skinId)
	{
		for (int i = 0; i < skins.Length; i++)
		{
			for (int j = 0; j < skins[i].Length; j++)
			{
				skins[i][j].gameObject.SetActive(skinId == i + 1);
			}
		}
	}

	/// <summary>
	/// With two groups, this passes 1 to ChangeSkin.
	/// </summary>
	public void ChangeSkinMax()
	{
		ChangeSkin(skins.Length - 1);
	}

	public void playPreviews() {
		aniControl.playPreviews();
	}

	/// <summary>
	/// Maps each animator event to the matching play call. Skill events play the preview animation,
	/// and event types without a case are ignored.
	/// </summary>
	public void onAnimatorEvent(object obj, GameEvent evt) {
		if (aniControl == null) return;
        PetAnimatorEvent _evt = evt as PetAnimatorEvent;
        if(_evt == null) return;

		if(aniControl == null) return;
		switch (_evt.eventType){
			case PetAnimatorEventType.Stand:
                aniControl.playStand();
				break;
			case PetAnimatorEventType.Run:
                aniControl.playRun();
				break;
			case PetAnimatorEventType.Attack:
                aniControl.playAttack();
				break;
			case PetAnimatorEventType.Skill:
				aniControl.playPreviews();
				break;
			default:
				break;
		}
	}
};
