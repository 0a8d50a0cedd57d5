/*
 * Does the same for the confirm sound: Awake adds PlaySound to a Button on this object, if there
 * is one, so each click logs and plays ButtonOK.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButtonSound : MonoBehaviour {

    void Awake() {
        Button btn = GetComponent<Button>();
        if(btn != null) {
            btn.onClick.AddListener(PlaySound);
        }
    }

    public void PlaySound() {
        HowinLog.Log("PlaySound");
        ModelLevelUIController.ModelLevelImpl.PlayMusic(PlayMusicID.ButtonOK);
    }
}
