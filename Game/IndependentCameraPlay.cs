/*
 * Plays a camera clip in place of the main camera. Init turns off player input, stands the player,
 * hides cam[0], plays the named clip and raises the optional PlayMaker flag. LateUpdate pauses the
 * clip along with the game. Once the clip finishes, or the game leaves both Running and Pause,
 * DestroySelf undoes those steps and destroys the object.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class IndependentCameraPlay : MonoBehaviour
{

    public Animation anim;

    private string boneName;
    public void Init(string boneName, FsmBool isCameraAnimPlaying)
    {
        PlayerControl.Instance.EnableInput = false;
        PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Stand);
        CameraFollow.Instance.cam[0].gameObject.SetActive(false);
        isAnimPause = false;
        anim[boneName].speed = 1.0F;
        anim.Play(boneName);
        this.boneName = boneName;
        this.isCameraAnimPlaying = isCameraAnimPlaying;
        // The PlayMaker flag is optional, so a null FsmBool is skipped both here and in
        // DestroySelf.
        if(isCameraAnimPlaying != null)
        {
            isCameraAnimPlaying.Value = true;
        }
    }

    private bool isAnimPause;
    private FsmBool isCameraAnimPlaying;

    void LateUpdate()
    {
        if (Master.GameState == GameState.Running)
        {
            if (isAnimPause)
            {
                isAnimPause = false;
                anim[boneName].speed = 1.0F;
            }

            if (!anim.isPlaying)
            {
                DestroySelf();
            }
        }
        else if (Master.GameState == GameState.Pause)
        {
            if (!isAnimPause)
            {
                isAnimPause = true;
                anim[boneName].speed = 0;
            }
        }
        else
        {
            DestroySelf();
        }
    }

    private void DestroySelf()
    {
        CameraFollow.Instance.cam[0].gameObject.SetActive(true);
        PlayerControl.Instance.EnableInput = true;
        if(isCameraAnimPlaying != null)
        {
            isCameraAnimPlaying.Value = false;
        }
        Destroy(gameObject);
    }
}
