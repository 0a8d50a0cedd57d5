/*
 * Drives a player character model and its optional wing. init finds the model child, adds the body
 * and wing animator controls, and collects the tagged weapon, dress, wing and select groups under
 * this transform. Later calls toggle those groups, spawn effect prefabs from Resources and play
 * animations. Most animation requests go out as PlayerAnimatorEvent through GameEventDispatcher;
 * every instance receives them in onAnimatorEvent, keeps only its own, and forwards each to the
 * body control and, while the wing is showing, to the wing control. Several effects wait in
 * coroutines for an animator state and a normalized-time keyframe, and they read what init finds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 角色模型控制器   角色动画控制器
/// </summary>
public class PlayerModelController : MonoBehaviour
{
    [HideInInspector]
    public Transform modelTrans = null;
    [HideInInspector]
    public Transform wingTrans = null;

    /// <summary>
    /// Normalized-time thresholds indexed by playerId: PlayWakeUpCoroutine starts the wing
    /// particles once the wing state reaches wingEffectKeyframe[playerId], and SwingWeaponCoroutine
    /// shows the new weapon once the body state reaches weaponChangeKeyframe[playerId]. Each array
    /// needs an entry for every id passed to SetPlayerId.
    /// </summary>
    public float[] wingEffectKeyframe;
    public float[] weaponChangeKeyframe;
    /// <summary>
    /// Normalized time within the WingLeveUp state at which the screen shake and broken-screen
    /// effect fire; 1 is the end of the state's first loop.
    /// </summary>
    public float wingLevelUpKeyframe;

    public PlayerAnimatorControl aniControl = null;
    [HideInInspector]
    public WingAnimatorControl wingControl = null;

    /// <summary>
    /// Three groups of transforms tagged Weapon1, Weapon2 and Weapon3 at index 0 to 2;
    /// PutOnWeapon(n) shows only group n-1.
    /// </summary>
    Transform[][] weapons = null;
    //特效
    ParticleSystem[] hurtParticles = null;
    /// <summary>
    /// Groups named select1 and select2; playSelectRoleAni uses select1 for weapon 1 and select2
    /// for any other weapon id.
    /// </summary>
    Transform[] select1 = null;
    Transform[] select2 = null;

    /// <summary>
    /// Particles under the wing, found with inactive children included; they are stopped when the
    /// wake-up starts and replayed at its keyframe.
    /// </summary>
    ParticleSystem[] wingParticles = null;

    /// <summary>
    /// Index into the keyframe arrays, set by SetPlayerId and zero until then.
    /// </summary>
    int playerId;

    //换金时装
    Transform[] normalDress = null;
    /// <summary>
    /// Tagged GoldDress and NormalDress groups; ShowGoldDress keeps exactly one of the two sets
    /// active.
    /// </summary>
    Transform[] goldDress = null;

    //翅膀等级提升动画
    Transform brokenScreenEffect = null;

    [HideInInspector]
    public GameObject pkEndSkillEffect = null;
    [HideInInspector]
    public GameObject pkDefendEffect = null;

    /// <summary>
    /// Set by the first playGoldDressRoleAni call so the preview refresh is scheduled only once;
    /// nothing in this class clears it.
    /// </summary>
    bool isGoldDressAni;

    /// <summary>
    /// Extra switch read by CheckWingShow; when false the wing keeps its active state but stops
    /// receiving mirrored animation calls and events.
    /// </summary>
    public bool isWingShow = true;

    public void init()
    {
        getAnimatorCtrl();
    }

    public void SetPlayerId(int playerId)
    {
        this.playerId = playerId;
    }
    /// <summary>
    /// Uses the first child as the model when none is assigned, adds the body and wing animator
    /// controls to it if they are missing, gathers all tagged groups, scales and starts the active
    /// wing effects, cancels running coroutines and then initialises the animators through AutoFit.
    /// </summary>
    private void getAnimatorCtrl()
    {
        if (modelTrans == null)
        {
            if (transform.childCount > 0)
            {
                if (modelTrans == null)
                    modelTrans = transform.GetChild(0);
                if (modelTrans == null)
                    modelTrans = transform.Find("PlayerModel");
            }
        }
        if (aniControl == null)
        {
            aniControl = modelTrans.gameObject.AddComponent<PlayerAnimatorControl>();
            if (aniControl == null)
            {
                HowinLog.Error("AnimatorControl aniControl is null");
            }
        }

        // Group i holds the children tagged "Weapon" + (i + 1), so index 0 is Weapon1.
        weapons = new Transform[3][];
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i] = CommonTools.FindChildByTags(transform, "Weapon" + (i + 1));
        }

        brokenScreenEffect = CommonTools.FindChildByName(transform, "Broken screen");

        wingTrans = CommonTools.FindChildByTag(transform, "Wing");
        if (wingTrans != null)
        {
            wingParticles = wingTrans.GetComponentsInChildren<ParticleSystem>(true);
        }
        if (wingControl == null)
        {
            wingControl = modelTrans.gameObject.AddComponent<WingAnimatorControl>();
        }

        normalDress = CommonTools.FindChildByTags(transform, "NormalDress");
        goldDress = CommonTools.FindChildByTags(transform, "GoldDress");
        AdaptEffectScale(CommonTools.FindChildByTags(transform, "WingEffect"));

        //战损替换
        select1 = CommonTools.FindChildsByName(transform, "select1");
        select2 = CommonTools.FindChildsByName(transform, "select2");
        // Cancels wake-up, swing, level-up and preview waits left from an earlier setup, since
        // they read the fields reassigned above.
        StopAllCoroutines();

        AutoFit();
    }

    /// <summary>
    /// Initialises the body control and, in PK mode, attaches a PKAnimatorEventReceiver to the
    /// animator's object once, initialised with the GameControl player id rather than the id from
    /// SetPlayerId. The wing control gets the first Animator found under the wing.
    /// </summary>
    public void AutoFit()
    {
        if (aniControl != null)
        {
            aniControl.Init(null);
            if (GameControl.instance != null && GameControl.instance.isPKMode)
            {
                if (aniControl.animator.gameObject.GetComponent<PKAnimatorEventReceiver>() == null)
                    aniControl.animator.gameObject.AddComponent<PKAnimatorEventReceiver>().Init(GameControl.instance.playerId);
            }
        }
        if (wingControl != null && wingTrans != null)
        {
            wingControl.Init(wingTrans.GetComponentInChildren<Animator>());
        }
        
    }

    public void ChangeAnimatorController(int playerId)
    {
        // The id is zero-based, e.g. playerId 0 loads
        // "Players/AnimatorController/player1contorller"; if Resources finds nothing, null is
        // assigned and the animator is left without a controller.
        aniControl.animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Players/AnimatorController/player" + (playerId + 1) + "contorller");
    }

    /// <summary>
    /// Spawns the per-player and shared effect prefabs under the model; in PK mode it also keeps
    /// the end-skill and defend effects in the public fields.
    /// </summary>
    public void LoadAndShowEffect(int playerId)
    {
        if (GameControl.instance.isPKMode)
        {
            pkEndSkillEffect = CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/EndSkill");
            pkDefendEffect = CreatePlayerEffect("Players/Effect/All/Defend");
        }

        var hurtEffectPrefab = CreatePlayerEffect("Players/Effect/All/HurtEffect");
        // The hurt effect is activated and its particles are then stopped so it waits ready;
        // PlayHurtEffect restarts these same particles rather than spawning a new copy.
        hurtEffectPrefab.SetActive(true);

        hurtParticles = hurtEffectPrefab.GetComponentsInChildren<ParticleSystem>(true);
        CommonTools.StopEffect(hurtParticles);
        // The attack, hurt, baoqi and shadow prefabs are only parented to the model and are not
        // stored here.
        CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/AttackEffect");//加载攻击技能,目前参与爽点
        CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/Hurt_effec");
        CreatePlayerEffect("Players/Effect/All/baoqi");
        CreatePlayerEffect("Players/Effect/All/Yingzi");//加载脚部影子
    }

    public void ShowAttackEffect(int playerId)
    {
        CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/AttackEffect");//加载攻击技能,目前参与爽点
    }

    /// <summary>
    /// Returns null when the prefab is missing. Otherwise the copy keeps the prefab's name without
    /// the clone suffix and is parented to the model with zero offset, no rotation and unit local
    /// scale, so it follows the model.
    /// </summary>
    GameObject CreatePlayerEffect(string path)
    {
        var prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
            return null;
        var effect = GameObject.Instantiate(prefab);
        effect.name = prefab.name;
        effect.transform.parent = modelTrans;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;
        return effect;
    }

    //切换时装
    public void ShowGoldDress(bool showGold)
    {
        // If either set is empty nothing changes, so a model with only one kind of dress keeps its
        // current look.
        if (normalDress.Length == 0 || goldDress.Length == 0)
            return;

        for (int i = 0; i < normalDress.Length; i++)
        {
            normalDress[i].gameObject.SetActive(!showGold);
        }

        for (int i = 0; i < goldDress.Length; i++)
        {
            goldDress[i].gameObject.SetActive(showGold);
        }
    }

    public void PlayHurtEffect()
    {
        CommonTools.PlayEffect(hurtParticles);
    }

    /// <summary>
    /// True only when the wing exists, its own object is active and isWingShow is set; the mirror
    /// methods and onAnimatorEvent use it to decide whether the wing animator follows the body.
    /// </summary>
    public bool CheckWingShow() {
        return wingTrans != null && wingTrans.gameObject.activeSelf && isWingShow;
    }

    /// <summary>
    /// For each active effect root, multiplies the start speed and start size of its non-mesh
    /// particle systems by this object's world x scale, then plays them. Example: with lossyScale.x
    /// 0.5, a start size of 2 becomes 1. The current values are multiplied, so each call scales
    /// them again; inactive roots are left untouched.
    /// </summary>
    public void AdaptEffectScale(Transform[] effect)
    {
        if (effect != null)
        {
            for (int i = 0; i < effect.Length; i++)
            {
                if (effect[i].gameObject.activeSelf)
                {
                    ParticleSystem[] particles = effect[i].GetComponentsInChildren<ParticleSystem>(true);
                    foreach (var particle in particles)
                    {
                        //拖尾(Mesh)不需要处理
                        if (particle.GetComponent<ParticleSystemRenderer>().renderMode == ParticleSystemRenderMode.Mesh) continue;
                        //粒子的速率 粒子的尺寸 是基础的
                        particle.startSpeed *= transform.lossyScale.x;
                        particle.startSize *= transform.lossyScale.x;
                    }
                    CommonTools.PlayEffect(particles);
                }
            }
        }
    }

    public void playWakeUp(int weaponId)
    {
        // Stops an earlier wake-up wait so only one is pending and hides the wing particles until
        // the keyframe. StopCoroutine by name only stops routines started by name, which is how
        // this one is started.
        StopCoroutine("PlayWakeUpCoroutine");
        CommonTools.StopEffect(wingParticles);
        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.WakeUp, weaponId));
        StartCoroutine("PlayWakeUpCoroutine", playerId);
    }

    /// <summary>
    /// Waits two frames before the first read, then until the wing state's normalized time reaches
    /// wingEffectKeyframe[playerId]; e.g. with 0.5 the wing particles start halfway through the
    /// state's first loop.
    /// </summary>
    IEnumerator PlayWakeUpCoroutine(int playerId)
    {
        yield return 1;
        yield return 1;
        while (wingControl.GetCurrentStateNormalTime() < wingEffectKeyframe[playerId])
        {
            yield return 1;
        }
        CommonTools.PlayEffect(wingParticles);
    }

    public void playSelectRoleAni(int weaponId)
    {

        PlaySelect(weaponId);

        // The chosen weapon group is shown; weapon 1 picks select1 and any other id picks select2.
        PutOnWeapon(weaponId);
        Transform[] trans = weaponId == 1 ? select1 : select2;
        for (int i = 0; i < select1.Length; i++)
        {
            // In the chosen group each object is switched off and then on, so one that is already
            // active is enabled again; every object of the other group ends up inactive.
            if (weaponId == 1)
            {
                select1[i].gameObject.SetActive(false);
            }
            select1[i].gameObject.SetActive(weaponId == 1);
        }
        for (int i = 0; i < select2.Length; i++)
        {
            if (weaponId != 1)
            {
                select2[i].gameObject.SetActive(false);
            }
            select2[i].gameObject.SetActive(weaponId!=1);
        }

        // Plays the particles and the animation on every object of the chosen group.
        for (int i = 0; i < trans.Length; i++)
        {
            ParticleSystem[] particles = trans[i].GetComponentsInChildren<ParticleSystem>();
            if (particles != null)
            {
                CommonTools.PlayEffect(particles);
            }
            CommonTools.PlayAnimation(trans[i].gameObject);
        }

    }

    public void playGoldDressRoleAni(int weaponId)
    {
        // Shows the weapon, sends WingLevelUp and restarts the broken-screen wait in the same way
        // as playWingLevelUp.
        PutOnWeapon(weaponId);
        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.WingLevelUp, weaponId));

        if (brokenScreenEffect != null)
        {
            StopCoroutine("playWingLevelUpEffect");
            StartCoroutine("playWingLevelUpEffect");
        }

        if (!isGoldDressAni)
        {
            isGoldDressAni = true;
            // The refresh is scheduled only while the preview scene object is active.
            if (PreviewScenes.instance != null && PreviewScenes.instance.gameObject.activeSelf)
            {
                StopCoroutine("refreshPreviewScenesAfterAni");
                StartCoroutine("refreshPreviewScenesAfterAni", "WingLeveUp");
            }
        }
    }

    /// <summary>
    /// Waits for the named body state to begin and then to end, so previews refresh after the
    /// animation has finished; if the state is never entered, the wait does not end.
    /// </summary>
    IEnumerator refreshPreviewScenesAfterAni(string name)
    {
        while (!aniControl.IsName(name))
            yield return 1;

        while (aniControl.IsName(name))
            yield return 1;

        PreviewScenes.instance.RefreshPreviews();
    }

    public void playSwingWeapon(int weaponId)
    {
        StopCoroutine("SwingWeaponCoroutine");

        // The previous weapon is shown while the swing begins; e.g. weaponId 2 shows the Weapon1
        // group now and Weapon2 at the keyframe. With weaponId 1 the argument 0 hides every group.
        PutOnWeapon(weaponId-1);

        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.Swing,weaponId));
        StartCoroutine("SwingWeaponCoroutine", weaponId);
    }

    /// <summary>
    /// Waits for WeaponSwing to start, plays the pay UI weapon particles if that UI exists, then
    /// waits for weaponChangeKeyframe[playerId] before showing the new weapon.
    /// </summary>
    IEnumerator SwingWeaponCoroutine(int weaponId)
    {
        while (!aniControl.IsName("WeaponSwing"))
            yield return 1;

        if (PayTwiceInterfaceUI.instance) PayTwiceInterfaceUI.instance.PlayParticleWeapon();

        while (aniControl.GetCurrentStateNormalTime() < weaponChangeKeyframe[playerId])
        {
            yield return 1;
        }
        PutOnWeapon(weaponId);
    }

    /// <summary>
    /// Activates every transform of group weaponId-1 and deactivates all the others, so ids outside
    /// 1 to 3 hide all weapons; null groups are skipped.
    /// </summary>
    public void PutOnWeapon(int weaponId)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null)
            {
                for (int j = 0; j < weapons[i].Length; j++)
                {
                    weapons[i][j].gameObject.SetActive(weaponId == i + 1);
                }
            }
        }
    }

    /// <summary>
    /// The skill calls only send events; onAnimatorEvent routes them to the animators.
    /// </summary>
    public void playSkill(int skillId)
    {
        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.Skill, skillId));
    }
    public void playSkillNext(int skillId)
    {
        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillNext, skillId));
    }
    public void playSkillBQ()
    {
        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillBQ, 0));
    }


    //翅膀等级提升
    public void playWingLevelUp(int weaponId)
    {
        GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.WingLevelUp, weaponId));
        if (brokenScreenEffect != null)
        {
            StopCoroutine("playWingLevelUpEffect");
            StartCoroutine("playWingLevelUpEffect");
        }
    }

    //播放等级提升动画(结合动画关键帧出现一些效果)
    IEnumerator playWingLevelUpEffect()
    {
        // Waits for the WingLeveUp state, then for its keyframe; if the state ends before the
        // keyframe the loop still exits, and the shake and broken-screen effect fire anyway.
        while (!aniControl.IsName("WingLeveUp"))
        {
            yield return 1;
        }
        while (aniControl.IsName("WingLeveUp"))
        {
            if (aniControl.GetCurrentStateNormalTime() >= wingLevelUpKeyframe)
            {
                break;
            }
            yield return 1;
        }
        UIShakeManger.instance.ShakePanel();
        brokenScreenEffect.gameObject.SetActive(true);
        CommonTools.PlayEffect(brokenScreenEffect.gameObject);
    }

    public void ShowWing(bool show)
    {
        // Acts only when the requested state differs, so showing a wing that is already visible
        // does not replay its effect.
        if (wingTrans != null && wingTrans.gameObject.activeSelf != show)
        {
            wingTrans.gameObject.SetActive(show);
            if (show)
            {
                CommonTools.PlayEffect(wingTrans.gameObject);
            }
        }
    }

    //开场动画
    public void PlayOpenning(string openningName)
    {
        // The body always plays; the wing mirrors the call only when CheckWingShow holds. The
        // play, speed, trigger and integer methods below follow the same pattern.
        aniControl.Play(openningName);
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.Play(openningName);
    }

    //进场动画
    public void PlayEnterScene(string enterName)
    {
        aniControl.Play(enterName);
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.Play(enterName);
    }

    //武器-选中动画
    public void PlaySelect(int weaponId)
    {
        // State names are built from the id, e.g. weapon 2 plays "Weapon2Selected" and PlayUIStand
        // plays "Weapon2Stand".
        aniControl.Play("Weapon" + weaponId + "Selected");
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.Play("Weapon" + weaponId + "Selected");
    }

    //武器-待机动画
    public void PlayUIStand(int weaponId)
    {
        aniControl.Play("Weapon" + weaponId + "Stand");
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.Play("Weapon" + weaponId + "Stand");
    }

    public void SetAnimatorSpeed(float speed)
    {
        aniControl.animator.speed = speed;
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.animator.speed = speed;
    }

    public void ResetTrigger()
    {
        aniControl.ClearAllTrigger();
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.ClearAllTrigger();
    }

    public void SetInteger(string name, int value)
    {
        aniControl.SetInteger(name, value);
        if (wingControl == null || !CheckWingShow()) return;
        wingControl.SetInteger(name, value);
    }

    /// <summary>
    /// Paired with the registration in Awake, so a destroyed controller no longer receives
    /// dispatcher events.
    /// </summary>
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("Player_Animator_Evt", onAnimatorEvent);
    }

    void Awake()
    {
        GameEventDispatcher.addListener("Player_Animator_Evt", onAnimatorEvent);
    }

    /// <summary>
    /// Every controller hears every Player_Animator_Evt, so the sender check keeps only the events
    /// this instance dispatched. The body handles each event; the wing gets the same event only
    /// while CheckWingShow holds.
    /// </summary>
    public void onAnimatorEvent(object obj, GameEvent evt)
    {
        PlayerModelController modelCtrl = obj as PlayerModelController;
        if (modelCtrl == null || modelCtrl != this)
            return;
        PlayerAnimatorEvent animatorEvt = evt as PlayerAnimatorEvent;
        if (animatorEvt == null) return;
        if (aniControl == null) return;

        AnimatorEvent(this.aniControl, animatorEvt);
        if (wingControl == null || !CheckWingShow()) return;
        AnimatorEvent(this.wingControl, animatorEvt);
    }

    void AnimatorEvent(PlayerAnimatorControl aniControl, PlayerAnimatorEvent animatorEvt) {
        // Maps each event type to the matching control method, passing param1 and, for Attack,
        // also param2; types not listed are ignored.
        switch (animatorEvt.eventType)
        {
            case PlayerAnimatorEventType.Stand:
                aniControl.playStand();
                break;
            case PlayerAnimatorEventType.Run:
                aniControl.playRun();
                break;
            case PlayerAnimatorEventType.DefendMoveBack:
                aniControl.playBackRun();
                break;
            case PlayerAnimatorEventType.Attack:
                aniControl.playAttack(animatorEvt.param1, animatorEvt.param2);
                break;
            case PlayerAnimatorEventType.SpecialAttack:
                aniControl.playSpecialAttack(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Hurt:
                aniControl.playHurt(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Dead:
                aniControl.playDead();
                break;
            case PlayerAnimatorEventType.Skill:
                aniControl.playSkill(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.SkillBQ:
                aniControl.playSkillBQ();
                break;
            case PlayerAnimatorEventType.SkillNext:
                aniControl.playSkillNext(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Resurrect:
                aniControl.playResurrection();
                break;
            case PlayerAnimatorEventType.Success:
                aniControl.playSuccess();
                break;
            case PlayerAnimatorEventType.Select:
                aniControl.playSelectRoleAni(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.WakeUp:
                aniControl.playWakeUp(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Swing:
                aniControl.playSwing(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.CG:
                aniControl.playCG(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Fall:
                aniControl.playFall();
                break;
            case PlayerAnimatorEventType.FallGround:
                aniControl.playFallGround();
                break;
            case PlayerAnimatorEventType.Bounce:
                aniControl.playBounce();
                break;
            case PlayerAnimatorEventType.WingLevelUp:
                aniControl.playWingLevelUp(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Fail:
                aniControl.playFail();
                break;
            case PlayerAnimatorEventType.Push:
                aniControl.playPush();
                break;
            case PlayerAnimatorEventType.PKFinishHurt:
                aniControl.PlayPKFinishHurt(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.Roll:
                aniControl.playPKRoll(animatorEvt.param1);
                break;
            case PlayerAnimatorEventType.HurtFlyUp:
                aniControl.playHurtFlyUp();
                break;
            case PlayerAnimatorEventType.HurtFlyFall:
                aniControl.playHurtFlyFall();
                break;
            case PlayerAnimatorEventType.HurtFlyStand:
                aniControl.playHurtFlyStand();
                break;
            case PlayerAnimatorEventType.PKStart:
                aniControl.playPKStart();
                break;
            case PlayerAnimatorEventType.PKWin:
                aniControl.playPKWin();
                break;
            case PlayerAnimatorEventType.PKDead_Ground:
                aniControl.playPKDeadGround(animatorEvt.param1);
                break;
        }
    }

    /// <summary>
    /// These PK finish and hurt-fly calls go straight to the body control, without an event and
    /// without the wing.
    /// </summary>
    public void PlayPKFinishStart()
    {
        aniControl.PlayPKFinishStart();
    }

    public void PlayPKFinishAction()
    {
        aniControl.PlayPKFinishAction();
    }

    public void PlayPKFinishRush() {
        aniControl.PlayPKFinishRush();
    }

    public void PlayHurtFlyFall()
    {
        aniControl.playHurtFlyFall();
    }
}
