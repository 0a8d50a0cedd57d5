using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 音效组：a pool of AudioSources, each on its own child of the group's GameObject so it can be
/// placed on its own.
/// </summary>
public class DortanorSoundGroup
{
    GameObject parent;
    float volume = 1;
    // Ordered oldest play first; a channel moves to the end each time it plays.
    List<DortanorSoundChannel> channelList = new List<DortanorSoundChannel>();

    public DortanorSoundGroup(GameObject parent, int count)
    {
        this.parent = parent;
        for (int i = 0; i < count; i++)
        {
            DortanorSoundChannel channel = new DortanorSoundChannel();
            channel.source = NewSource(i);
            channelList.Add(channel);
        }
    }

    AudioSource NewSource(int ind)
    {
        GameObject go = new GameObject("Channel_" + ind);
        go.transform.parent = parent.transform;
        return go.AddComponent<AudioSource>();
    }

    public void Clear()
    {
        StopAll();
        channelList.Clear();
        if (parent != null)
            Object.Destroy(parent);
    }

    public float Volume
    {
        set
        {
            volume = value;
            for (int i = 0; i < channelList.Count; i++)
            {
                if (channelList[i].source != null && channelList[i].vo != null)
                    channelList[i].source.volume = channelList[i].vo.volume * volume;
            }
        }
    }

    public bool IsPlaying()
    {
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].source != null && channelList[i].source.isPlaying)
                return true;
        }
        return false;
    }

    public void PauseAll()
    {
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].source != null) channelList[i].source.Pause();
        }
    }

    public void ResumeAll()
    {
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].source != null) channelList[i].source.UnPause();
        }
    }

    public void StopAll()
    {
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].source != null) channelList[i].source.Stop();
        }
    }

    public DortanorSoundChannel Play(DortanorSoundPropVO vo)
    {
        DortanorSoundChannel channel = TakeChannel();
        channel.vo = vo;
        channel.source.clip = vo.GetAudioClip();
        channel.source.loop = vo.loop;
        channel.source.volume = vo.volume * volume;
        channel.source.Play();
        return channel;
    }

    public DortanorSoundChannel Play(DortanorSoundPropVO vo, Vector3 position)
    {
        DortanorSoundChannel channel = Play(vo);
        channel.source.transform.position = position;
        return channel;
    }

    /// <summary>
    /// The source is put under the followed transform until the channel is taken again.
    /// </summary>
    public DortanorSoundChannel Play(DortanorSoundPropVO vo, Transform follow)
    {
        DortanorSoundChannel channel = Play(vo);
        channel.source.transform.parent = follow;
        channel.source.transform.localPosition = Vector3.zero;
        return channel;
    }

    public bool IsPlayingSound(DortanorSoundPropVO vo)
    {
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].vo == vo && channelList[i].source != null && channelList[i].source.isPlaying)
                return true;
        }
        return false;
    }

    public void Stop(DortanorSoundPropVO vo)
    {
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].vo == vo && channelList[i].source != null)
                channelList[i].source.Stop();
        }
    }

    /// <summary>
    /// A free channel if there is one, else the oldest; it is moved to the end as the newest.
    /// </summary>
    DortanorSoundChannel TakeChannel()
    {
        int ind = 0;
        for (int i = 0; i < channelList.Count; i++)
        {
            if (channelList[i].source == null || !channelList[i].source.isPlaying)
            {
                ind = i;
                break;
            }
        }
        DortanorSoundChannel channel = channelList[ind];
        channelList.RemoveAt(ind);
        channelList.Add(channel);
        // A source destroyed with the transform it followed is made again.
        if (channel.source == null)
            channel.source = NewSource(ind);
        channel.source.transform.parent = parent.transform;
        channel.source.transform.localPosition = Vector3.zero;
        return channel;
    }
}
