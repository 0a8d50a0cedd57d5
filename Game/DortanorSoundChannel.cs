using UnityEngine;

/// <summary>
/// One pooled source of a DortanorSoundGroup and the sound it last played.
/// </summary>
public class DortanorSoundChannel
{
    public AudioSource source;
    public DortanorSoundPropVO vo;
}
