/*
 * Plays sounds through numbered groups built from XML configuration, and keeps one saved volume
 * per group. LoadConfig must run before anything else: it builds the groups as child GameObjects,
 * stores sound settings in a list indexed by id, and only then sizes and loads the volume array.
 * The play, pause, resume, stop and query calls convert their generic group and sound arguments to
 * int and use them as list indices, so enum values or plain ints both work. Each volume change is
 * written back through DortanorEncryptPlayerPrefs under one key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
///  音效管理
/// </summary>
public class DortanorSoundManager : DortanorInstanceMono<DortanorSoundManager>
{
    /// <summary>音量</summary>
    const string VOLUME_KEY = "DortanorVolume";


    /// <summary>
    /// Holds one volume per group slot, with the same length and indices as groupList. It stays
    /// null until InitVolume runs, so the volume methods need LoadConfig first.
    /// </summary>
    float[] volumeList;

    // 缓存组和配置
    List<DortanorSoundGroup> groupList = new List<DortanorSoundGroup>();
    /// <summary>
    /// Both lists are indexed by config id, not by load order, so ids missing from the config leave
    /// null gaps.
    /// </summary>
    List<DortanorSoundPropVO> propList = new List<DortanorSoundPropVO>();

    protected override void OnDestroyMono()
    {
        base.OnDestroyMono();
        // Each group is cleared before the list is dropped, and null gaps are skipped.
        for (int i = 0; i < groupList.Count; i++)
        {
            if (groupList[i] != null)
                groupList[i].Clear();
        }
        groupList.Clear();
        propList.Clear();
    }

    /// <summary>
    /// 载入配置
    /// </summary>
    public void LoadConfig( string groupPathVal, string propPathVal )
    {
        // 载入
        CreatSoundGroup(DortanorInstanceEasy<DortanorXMLLoader>.instance.Load<DortanorSoundGroupVO>(groupPathVal));
        CreatSoundProp(DortanorInstanceEasy<DortanorXMLLoader>.instance.Load<DortanorSoundPropVO>(propPathVal));

        // This must come after CreatSoundGroup, because the volume array is sized from
        // groupList.Count.
        InitVolume();
    }

    void CreatSoundGroup(DortanorSoundGroupVO[] groupConfigList)
    {
        // 清空
        for (int i = 0; i < groupList.Count; i++)
        {
            if (groupList[i] != null)
            {
                groupList[i].Clear();
            }
        }
        // Clearing first lets LoadConfig be called again and replace the previous set of groups.
        groupList.Clear();
        for (int i = 0; i < groupConfigList.Length; i++)
        {

            int index = groupConfigList[i].id;
            // Pads with null up to the id. For example, ids 0 and 3 give a list of four with nulls
            // at 1 and 2. A repeated id overwrites the earlier entry's slot.
            while (groupList.Count <= index)
            {
                groupList.Add(null);
            }
            GameObject go =  new GameObject ( "Group_" + groupConfigList[ i].name ); 
			// Parenting under the manager means Unity destroys the group object along with the
			// manager.
			go.transform.parent=gameObject.transform; 
            groupList[index] = new DortanorSoundGroup( go, groupConfigList[ i].count ); 
        }
    }

    void CreatSoundProp(DortanorSoundPropVO[] propConfigList)
    {
        propList.Clear();
        for (int i = 0; i < propConfigList.Length; i++)
        {
            int index = propConfigList[i].id;
            while (propList.Count <= index)
            {
                propList.Add(null);
            }
            propList[index] = propConfigList[i];
            // Preloaded props request their clip during loading instead of on first play.
            if (propList[index].preload)
            {     
                // 预先读取 
				propList[ index].GetAudioClip(); 
            }
        }
    }

    void InitVolume()
    {
        // 调整参数数组索引
        volumeList = new float[groupList.Count];

        for (int i = 0; i < volumeList.Length; i++)
        {
            volumeList[i] = 1;	// 默认参数
        }
        // Defaults of 1 are the fallback when nothing is saved. Load fills this array in place from
        // the per-slot keys and returns it, so a slot never saved, such as a group added later, keeps 1.
        volumeList = DortanorEncryptPlayerPrefs.Load(VOLUME_KEY, volumeList);

        // Gap slots still get a volume entry, but there is no group to apply it to.
        for (int i = 0; i < groupList.Count; i++)
        {
            if (groupList[i] != null)
            {
                groupList[i].Volume = volumeList[i];
            }
        }
    }

    /// <summary>
    /// 获取音量
    /// </summary>
    public float GetVolume()
    {
        // The parameterless overloads treat slot 0 as the main volume.
        return volumeList[0];
    }

    public float GetVolume(int ind)
    {
        // An index past the end falls back to slot 0. With three groups, for example, GetVolume(5)
        // returns volumeList[0].
        if (volumeList.Length > ind)
        {
            return volumeList[ind];
        }
        return volumeList[0];
    }

	/// <summary>
	/// 设置音量
	/// </summary>
    public void SetVolume(float volumeVal)
    {
        volumeList[0] = volumeVal;
        // The whole array is saved on every change, so all groups' volumes persist together.
        DortanorEncryptPlayerPrefs.Save(VOLUME_KEY, volumeList);
    }

    public void SetVolume(int ind, float volumeVal)
    {
        // Uses the same fallback as GetVolume, so an index past the end writes slot 0.
        if (volumeList.Length> ind)
			volumeList[ ind] = volumeVal; 
		else
			volumeList[0] = volumeVal;
        DortanorEncryptPlayerPrefs.Save(VOLUME_KEY, volumeList);
    }

    /// <summary>
    /// 判断某个组里是否正在播放
    /// </summary>
    /// <param name="groupInd"></param>
    /// <returns></returns>
    public bool IsPlaying<T>(T groupInd)
    {
        return GetGroup(groupInd).IsPlaying();
    }

    /// <summary>
    /// 暂停全部
    /// </summary>
    public void Pause()
    {
        for (int i = 0; i < groupList.Count; i++)
        {
            if (groupList[i] != null)
                groupList[i].PauseAll();
        }
    }

    /// <summary>
    /// 暂停组
    /// </summary>
    public void Pause<T>(T groupInd)
    {
        GetGroup(groupInd).PauseAll();
    }

    /// <summary>
    /// 恢复全部
    /// </summary>
    public void Resume()
    {
        for (int i = 0; i < groupList.Count; i++)
        {
            if (groupList[i] != null)
                groupList[i].ResumeAll();
        }
    }

    /// <summary>
    /// 恢复组
    /// </summary>
    public void Resume<T>(T groupInd)
    {
        GetGroup(groupInd).ResumeAll();
    }

    /// <summary>
    /// 停止全部
    /// </summary>
    public void Stop()
    {
        for (int i = 0; i < groupList.Count; i++)
        {
            if (groupList[i] != null)
                groupList[i].StopAll();
        }
    }

    /// <summary>
    /// 停止组
    /// </summary>
    public void Stop<T>(T groupInd)
    {
        GetGroup(groupInd).StopAll();
    }

    DortanorSoundGroup GetGroup<T>(T groupInd)
    {
        // Convert.ToInt32 accepts enums and numeric types. An index beyond the list throws, and a
        // gap id returns null.
        int index = Convert.ToInt32(groupInd);
        return groupList[index];
    }

    DortanorSoundPropVO GetSoundProp<T>(T sndId)
    {
        int id = Convert.ToInt32(sndId);
        return propList[id];
    }

    public DortanorSoundChannel Play<K,T>(K groupInd, T sndId)
    {
        // Looks up the group and the sound props by their ids and hands the props to the group,
        // which returns the channel playing it.
        return GetGroup(groupInd).Play(GetSoundProp(sndId)); 
    }

    public DortanorSoundChannel Play<K,T>(K groupInd, T sndId, Vector3 position)
    {
        return GetGroup(groupInd).Play(GetSoundProp(sndId), position);
    }

    public DortanorSoundChannel Play<K,T>(K groupInd, T sndId, Transform transformToFollow)
    {
        return GetGroup(groupInd).Play(GetSoundProp(sndId), transformToFollow);
    }

    /// <summary>
    /// 随机在数组选一个播放
    /// </summary>
    /// <returns></returns>
    public DortanorSoundChannel PlayRandom<K,T>(K groupInd, T[] sndId)
    {
        // Random.Range with int bounds excludes the upper bound, so a three-element array picks
        // index 0, 1 or 2.
        T sndIdTemp = sndId[UnityEngine.Random.Range(0, sndId.Length)];
        return Play(groupInd, sndIdTemp);
    }

    /// <summary>
    /// 随机在数组选一个播放
    /// </summary>
    public DortanorSoundChannel PlayRandom<K,T>(K groupInd, T[] sndId, Vector3 position)
    {
        T sndIdTemp = sndId[UnityEngine.Random.Range(0, sndId.Length)];
        return Play(groupInd, sndIdTemp, position);
    }

    /// <summary>
    /// 某个音效是否正在播
    /// </summary>
    public bool IsPlaying<K,T>(K groupInd, T sndId)
    {
        return GetGroup(groupInd).IsPlayingSound(GetSoundProp(sndId));
    }

    /// <summary>
    /// 停止特定音效
    /// </summary>
    public void Stop(int groupInd, int sndId)
    {
        GetGroup(groupInd).Stop(GetSoundProp(sndId));
    }
}
