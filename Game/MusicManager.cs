/*
 * Plays the game's sounds from Resources through one object that survives scene loads and carries
 * four AudioSources: one for music, one for game sounds, one for interface sounds and one for the
 * hero's voice. Every public call builds a clip name, loads the clip with getAudioClip and hands
 * it to the shared Play, which replaces whatever clip that source was playing. The static calls
 * reach the sources through instance, so they need Awake to have run first. The on/off switch is
 * kept in PlayerPrefs and applied as mute to the object's sources.
 */
using UnityEngine;

/// <summary>
/// The game's sounds, through every scene: the music, game sounds and interface sounds by name
/// (clip Resources/Sound/&lt;name&gt;, &lt;name&gt;&lt;index&gt; for an index above 0), the hero's
/// voice and the opening sounds by id, each kind on its own source. IsMusicOn (saved) mutes them all.
/// </summary>
public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// The value names of these enums are appended to clip names (Human.Fall_Ground loads
    /// Sound/Human_Fall_Ground), so renaming a value changes which clip is loaded.
    /// </summary>
    public enum Human { Running, Rebirth, Hurt, Dead, DefendHurt, Defend, Fall_Ground }
    public enum StoneType { 怪物吼叫1, 怪物死亡, 怪物砸地 }
    public enum BossType { 年 }
    public enum FireBall { Exless }
    public enum Trap { Bomb, Shoot }

    public const string c_soundPath = "Sound/";
    private const string c_musicOnKey = "MusicManager_MusicOn";

    public static MusicManager instance;

    /// <summary>
    /// A source holds one clip at a time, so a new sound on the same source cuts off the one still
    /// playing there.
    /// </summary>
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
        // Writing the saved value back applies its mute to the sources just added; it must come
        // after the AddComponent calls, or they would miss it.
        IsMusicOn = IsMusicOn;
    }

    public bool IsMusicOn
    {
        // With no saved key this reads as 1, so sound starts on.
        get { return PlayerPrefs.GetInt(c_musicOnKey, 1) == 1; }
        set
        {
            PlayerPrefs.SetInt(c_musicOnKey, value ? 1 : 0);
            // Mutes every AudioSource on this object, not only the four fields.
            foreach (AudioSource source in GetComponents<AudioSource>())
                source.mute = !value;
        }
    }

    public static AudioClip getAudioClip(string name, int index)
    {
        // An index of 0 or below adds no suffix: ("Skill", 3) loads Sound/Skill3, while ("Skill",
        // 0) loads Sound/Skill.
        return Resources.Load<AudioClip>(c_soundPath + name + (index > 0 ? index.ToString() : ""));
    }

    public static void PlayOneShotGame(string name, bool loop = false, int index = 0)
    {
        // A call made before any Awake finds instance null and throws.
        Play(instance.m_game, getAudioClip(name, index), loop, 0f);
    }

    public static void PlayOneShotUI(string name, bool loop, int index)
    {
        Play(instance.m_ui, getAudioClip(name, index), loop, 0f);
    }

    public static void StopUI()
    {
        // Stops only the interface source; music, game sounds and voice play on.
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

    public void PlayMenuBGM()
    {
        Play(m_music, getAudioClip("MenuBGM", 0), true, 0f);
    }

    public void PlayHuman(Human human, float delay = 0f, bool loop = false)
    {
        // Human.Hurt loads Sound/Human_Hurt on the voice source; delay is given in seconds.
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
        // Id 0 loads Sound/Open and id 2 loads Sound/Open2, both on the game source.
        PlayOneShotGame("Open", false, id);
    }

    static void Play(AudioSource source, AudioClip clip, bool loop, float delay)
    {
        source.clip = clip;
        source.loop = loop;
        // Play takes its delay in samples, so seconds are turned into samples at 44100 per second:
        // 0.5 s becomes 22050.
        source.Play((ulong)(delay * 44100));
    }

    // The menus' sounds: the clip named after what happens, the item's place in its kind as the index.
    public void PlayChangePage() { PlayOneShotUI("ChangePage", false, 0); }
    public void PlayEquipmentOnly() { PlayOneShotUI("EquipmentOnly", false, 0); }
    public void PlayTreasureBoxEffect() { PlayOneShotUI("TreasureBox", false, 0); }
    public void PlayPackagePet() { PlayOneShotUI("PackagePet", false, 0); }
    public void PlayPackageRole() { PlayOneShotUI("PackageRole", false, 0); }
    public void PlayPackageWing() { PlayOneShotUI("PackageWing", false, 0); }
    public void PlaySkillUpgrade(int index) { PlayOneShotUI("SkillUpgrade", false, index); }
    public void PlayerRoleSelect(int index) { PlayOneShotUI("RoleSelect", false, index); }
    public void PlayRoleUnlock(int index) { PlayOneShotUI("RoleUnlock", false, index); }
    public void PlayUpgradeRole(int index) { PlayOneShotUI("RoleUpgrade", false, index); }
    public void PlaySelectPet(int index) { PlayOneShotUI("PetSelect", false, index); }
    public void PlayPetUnlock(int index) { PlayOneShotUI("PetUnlock", false, index); }
    public void PlayUpgradePet(int index) { PlayOneShotUI("PetUpgrade", false, index); }
    public void PlayEquipmentSelect(int index) { PlayOneShotUI("EquipmentSelect", false, index); }
    public void PlayEquipmentUnlock(int index) { PlayOneShotUI("EquipmentUnlock", false, index); }
    public void PlayEquipmentUpgrade(int index) { PlayOneShotUI("EquipmentUpgrade", false, index); }
    public void PlaySelectWing(int index) { PlayOneShotUI("WingSelect", false, index); }
    public void PlayWingUnlock(int index) { PlayOneShotUI("WingUnlock", false, index); }
    public void PlayWingUpgrade(int index) { PlayOneShotUI("WingUpgrade", false, index); }
    public void PlayBackpackSelect(int index) { PlayOneShotUI("BackpackSelect", false, index); }
    public void PlayBackpackUnlock(int index) { PlayOneShotUI("BackpackUnlock", false, index); }
    public void PlayBackpackUpgrade(int index) { PlayOneShotUI("BackpackUpgrade", false, index); }
    public void PlayCompanionSelect(int index) { PlayOneShotUI("CompanionSelect", false, index); }
    public void PlayCompanionUnlock(int index) { PlayOneShotUI("CompanionUnlock", false, index); }
    public void PlayCompanionUpgrade(int index) { PlayOneShotUI("CompanionUpgrade", false, index); }

    // The run's, the PK's and the boss's sounds: the clip named after the sound, the id or step as the index.
    public void PlayCoin() { PlayOneShotGame("Coin"); }
    public void PlayFireBall(FireBall type) { PlayOneShotGame("FireBall_" + type); }
    /// <summary>
    /// Unlike the other game sounds, this one can be delayed and looped.
    /// </summary>
    public void PlayThing(StoneType type, float delay, bool loop) { Play(m_game, getAudioClip("Thing_" + type, 0), loop, delay); }
    public void PlayBossAudio(BossType type) { PlayOneShotGame("Boss_" + type); }
    public void PlayTrapAudio(Trap type) { PlayOneShotGame("Trap_" + type); }
    public void PlaySkillSound(int skillID) { PlayOneShotGame("Skill", false, skillID); }
    /// <summary>
    /// RoleID 3 with attackID 2 loads Sound/RoleAttack3_2; attackID 0 loads Sound/RoleAttack3_.
    /// </summary>
    public void PalyRoleAttack(int roleID, int attackID) { PlayOneShotGame("RoleAttack" + roleID + "_", false, attackID); }
    public void OnPKDefendSound() { PlayOneShotGame("PKDefend"); }
    public void PKUtimateStart() { PlayOneShotGame("PKUtimateStart"); }
    public void PKOpeningSound(int index) { PlayOneShotGame("PKOpening", false, index); }
}
