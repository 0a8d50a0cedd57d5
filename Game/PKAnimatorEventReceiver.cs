/*
 * Builds a per-id sound name in Init and plays that sound with the index passed to PlaySound.
 */
using UnityEngine;

public class PKAnimatorEventReceiver : MonoBehaviour {

	int PlayerId;
	string soundName;
	public void Init(int id){
		this.PlayerId = id;
		soundName = "PK终结技_" + id;
	}

	public void PlaySound(int index){
		if (MusicManager.instance != null) MusicManager.PlayOneShotGame(soundName, false, index);
	}


}
