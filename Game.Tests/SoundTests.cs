// DortanorXMLLoader and DortanorSoundManager, on XML configs written into a temp Resources folder.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test points Resources.RootPath at a temp folder and writes two configs there. Group 0
/// (Music) has one channel and group 1 (Effect) has two. Prop 0 is bgm, looped at volume 0.5, and
/// prop 2 is hit with neither set.
/// </summary>
public class SoundTests : EngineTest
{
    const string Groups = "<items><item><id>0</id><name>Music</name><count>1</count></item>"
        + "<item><id>1</id><name>Effect</name><count>2</count></item></items>";
    const string Props = "<items><item><id>0</id><path>Sound/bgm</path><loop>true</loop><volume>0.5</volume></item>"
        + "<item><id>2</id><path>Sound/hit</path></item></items>";

    public SoundTests()
    {
        Resources.RootPath = Path.Combine(TempDir, "Resources");
        Directory.CreateDirectory(Path.Combine(Resources.RootPath, "Config"));
        File.WriteAllText(Path.Combine(Resources.RootPath, "Config/groups.xml"), Groups);
        File.WriteAllText(Path.Combine(Resources.RootPath, "Config/props.xml"), Props);
    }

    [Fact]
    public void XmlLoaderReadsItemsAndLogsAMissingFile()
    {
        // A path with no second argument is read under RootPath. With false, as at props, the full
        // path is passed in.
        DortanorXMLLoader loader = DortanorInstanceEasy<DortanorXMLLoader>.instance;
        DortanorSoundGroupVO[] groups = loader.Load<DortanorSoundGroupVO>("Config/groups");
        Assert.Equal(new[] { "Music", "Effect" }, groups.Select(g => g.name));
        Assert.Equal(2, groups[1].count);
        DortanorSoundPropVO[] props = loader.Load<DortanorSoundPropVO>(Path.Combine(Resources.RootPath, "Config/props"), false);
        // props[1] is the item with id 2, since the array follows file order and not ids; its
        // volume is missing, so it reads 1.
        Assert.Equal(1f, props[1].volume); // not in the file: the field's default

        Debug.lines.Clear();
        // A missing file loads as null by either route and logs one error each, two in all.
        Assert.Null(loader.Load<DortanorSoundGroupVO>("Config/nothing"));
        Assert.Null(loader.Load<DortanorSoundGroupVO>(Path.Combine(TempDir, "nothing"), false));
        Assert.Equal(2, Debug.lines.Count(l => l.StartsWith("Error: 未能找到")));
    }

    [Fact]
    public void SoundManagerPlaysPausesResumesAndStopsByGroupReusingTheOldestChannel()
    {
        DortanorSoundManager sound = DortanorSoundManager.instance;
        sound.LoadConfig("Config/groups", "Config/props");
        // Play takes a group id and then a prop id. Group 0 with prop 0 gives bgm at its
        // configured 0.5.
        DortanorSoundChannel music = sound.Play(0, 0);
        Assert.Equal("bgm", music.source.clip.name);
        Assert.Equal(0.5f, music.source.volume);
        Assert.True(sound.IsPlaying(0));
        Assert.True(sound.IsPlaying(0, 0));
        Assert.False(sound.IsPlaying(1));

        // Pause, Resume and Stop act on the whole group, and IsPlaying(group) follows each of
        // them.
        sound.Pause(0);
        Assert.False(sound.IsPlaying(0));
        sound.Resume(0);
        Assert.True(sound.IsPlaying(0));
        sound.Stop(0);
        Assert.False(sound.IsPlaying(0));

        // Two channels in the effect group: a third sound takes the oldest.
        DortanorSoundChannel first = sound.Play(1, 2), second = sound.Play(1, 2);
        Assert.NotSame(first.source, second.source);
        // The effect group's two channels are both busy, so the third play reuses the first, the
        // oldest.
        Assert.Same(first.source, sound.Play(1, 2).source);
    }

    [Fact]
    public void AChannelLostWithTheObjectItFollowedIsMadeAgain()
    {
        DortanorSoundManager sound = DortanorSoundManager.instance;
        sound.LoadConfig("Config/groups", "Config/props");
        var player = new GameObject("Player");
        // A source played on a transform is parented to it. Destroying that object destroys the
        // source with it, so the group stops playing.
        Assert.Same(player.transform, sound.Play(0, 0, player.transform).source.transform.parent);
        Object.DestroyImmediate(player);
        Assert.False(sound.IsPlaying(0));

        // The next play builds a new source under the group's own "Group_" holder.
        DortanorSoundChannel again = sound.Play(0, 0);
        Assert.True(again.source != null); // the destroyed source is replaced
        Assert.Equal("Group_Music", again.source.transform.parent.name);
        Assert.True(sound.IsPlaying(0));
    }

    [Fact]
    public void GroupVolumesAreSavedAndAppliedOnTheNextLoad()
    {
        DortanorSoundManager sound = DortanorSoundManager.instance;
        sound.LoadConfig("Config/groups", "Config/props");
        // Group volumes survive LoadConfig. A read of unknown group 9 also reaches slot 0, so it
        // returns 0.75.
        sound.SetVolume(1, 0.25f);
        sound.SetVolume(9, 0.75f); // no group 9: slot 0 is written
        Assert.Equal(0.75f, sound.GetVolume(0));

        sound.LoadConfig("Config/groups", "Config/props");
        Assert.Equal(0.25f, sound.GetVolume(1));
        Assert.Equal(0.75f, sound.GetVolume(9));
        // Played volume is the prop's volume times the group's: hit is 1 × 0.25 = 0.25, and bgm is
        // 0.5 × 0.75 = 0.375.
        Assert.Equal(0.25f, sound.Play(1, 2).source.volume);
        Assert.Equal(0.375f, sound.Play(0, 0).source.volume);
    }
}
