using UnityEngine;

/// <summary>
/// The game's sounds, through every scene: the music, game sounds and interface sounds by name
/// (clip Resources/Sound/&lt;name&gt;, &lt;name&gt;&lt;index&gt; for an index above 0), the hero's
/// voice and the opening sounds by id, each kind on its own source. IsMusicOn (saved) mutes them all.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public enum Human { Running, Rebirth, Hurt, Dead, DefendHurt, Defend, Fall_Ground }
    public enum StoneType { 怪物吼叫1, 怪物死亡, 怪物砸地 }
    public enum BossType { 年 }
    public enum FireBall { Exless }
    public enum Trap { Bomb, Shoot }

    public const string c_soundPath = "Sound/";
    private const string c_musicOnKey = "MusicManager_MusicOn";

    public static MusicManager instance;

    private AudioSource m_music;
    private AudioSource m_game;
    private AudioSource m_ui;
    private AudioSource m_human;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        m_music = gameObject.AddComponent<AudioSource>();
        m_game = gameObject.AddComponent<AudioSource>();
        m_ui = gameObject.AddComponent<AudioSource>();
        m_human = gameObject.AddComponent<AudioSource>();
        IsMusicOn = IsMusicOn;
    }

    public bool IsMusicOn
    {
        get { return PlayerPrefs.GetInt(c_musicOnKey, 1) == 1; }
        set
        {
            PlayerPrefs.SetInt(c_musicOnKey, value ? 1 : 0);
            foreach (AudioSource source in GetComponents<AudioSource>())
                source.mute = !value;
        }
    }

    public static AudioClip getAudioClip(string name, int index)
    {
        return Resources.Load<AudioClip>(c_soundPath + name + (index > 0 ? index.ToString() : ""));
    }

    public static void PlayOneShotGame(string name, bool loop = false, int index = 0)
    {
        Play(instance.m_game, getAudioClip(name, index), loop, 0f);
    }

    public static void PlayOneShotUI(string name, bool loop, int index)
    {
        Play(instance.m_ui, getAudioClip(name, index), loop, 0f);
    }

    public static void StopUI()
    {
        instance.m_ui.Stop();
    }

    public void Play(AudioClip clip)
    {
        Play(m_game, clip, false, 0f);
    }

    public void PlayGameBGM()
    {
        Play(m_music, getAudioClip("GameBGM", 0), true, 0f);
    }

    public void PlayHuman(Human human, float delay = 0f, bool loop = false)
    {
        Play(m_human, getAudioClip("Human_" + human, 0), loop, delay);
    }

    /// <summary>
    /// Stops the hero's voice when it loops (the running steps); a single cry plays out.
    /// </summary>
    public void StopHumanLoopAudio()
    {
        if (m_human.loop)
            m_human.Stop();
    }

    public void PlayOpenAudio(int id)
    {
        PlayOneShotGame("Open", false, id);
    }

    static void Play(AudioSource source, AudioClip clip, bool loop, float delay)
    {
        source.clip = clip;
        source.loop = loop;
        source.Play((ulong)(delay * 44100));
    }
}
