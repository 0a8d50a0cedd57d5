/*
 * Makes a click on the Button attached to this GameObject log a message and play the ButtonBack
 * sound through the model-level controller; nothing is hooked up when no Button is attached.
 */
using HowinSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 播放回撤音效
/// </summary>
public class PlayBackButtonSound : MonoBehaviour
{
    void Awake()
    {
        Button btn = GetComponent<Button>();
        if(btn != null)
        {
            btn.onClick.AddListener(PlayBackSound);
        }
    }

    /// <summary>
    /// 播放回撤音效
    /// </summary>
    public void PlayBackSound()
    {
        HowinLog.Log("PlayBackSound");
        ModelLevelUIController.ModelLevelImpl.PlayMusic(PlayMusicID.ButtonBack);
    }
}
