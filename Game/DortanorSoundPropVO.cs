using UnityEngine;

/// <summary>
/// 音效配置（xml中的一行）
/// </summary>
public class DortanorSoundPropVO
{
    public int id;
    /// <summary>Resources path of the clip, without extension.</summary>
    public string path;
    public bool preload;
    public bool loop;
    public float volume = 1;

    AudioClip clip;

    public AudioClip GetAudioClip()
    {
        if (clip == null)
            clip = Resources.Load<AudioClip>(path);
        return clip;
    }
}
