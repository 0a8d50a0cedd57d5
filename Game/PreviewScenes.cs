/*
 * Hosts a single preview stage, loaded from Resources on first use and placed 100 units up, whose
 * camera renders into DataController's render texture. Each init method clears leftover skill
 * effects, stores role, equipment, wing, gold dress, skill and pet settings, and rebuilds the
 * models. initRoleSkill and initPetSkill also start the preview loop. RefreshPreviews then chooses
 * a coroutine: with a skill set, it loops that skill on the role model; otherwise it loops a
 * four-step attack combo with its effect objects. Both coroutines repeat while m_isLoop stays
 * true, and every init call sets it back to true.
 */
using UnityEngine;
using System.Collections;
using System;

public class PreviewScenes : MonoBehaviour
{
    public static PreviewScenes instance;

    public ShakeEffect m_cameraShakeEffect;
    public CameraColorEffect m_cameraColorEffect;
    public Transform m_transformSkillParent;
    public Camera m_camera;
    protected int m_equipmentID;
    protected bool m_isWing;
    protected bool m_isGoldDress;

    int _skillType;
    int _skillMusicID = -1;
    /// <summary>
    /// Setting a skill ID stores that skill's config type in _skillType and keeps the ID itself in
    /// _skillMusicID for sound. Setting 5 therefore makes the getter return the config's skillType,
    /// not 5. Setting -1 clears both.
    /// </summary>
    protected int m_skillType
    {
        get { return _skillType; }
        set
        {
            if (value == -1)
            {
                _skillType = -1;
                _skillMusicID = -1;
            }
            else
            {
                SkillConfig config = SkillManager.instance.getSkillAttrsBySkillID(value);
                _skillType = config.skillType;
                _skillMusicID = value;
            }
        }
    }

    protected int m_roleID = -1;
    protected int m_petID = -1;


    protected int m_roleOldID;

    GameObject m_objectModelRole;
    public PositionInfo[] m_positionRole;
    public PositionInfo[] m_postionRoleBattle;

    GameObject m_objectModelPet;
    public PositionInfo[] m_positionPet;
    /// <summary>
    /// When true, the role model is loaded as role 0 at zero scale, so pet-only previews still have
    /// a role controller to drive skills.
    /// </summary>
    bool m_isShowHidePlayer = false;

    [HideInInspector]
    public PlayerModelController m_modelControlRole;
    [HideInInspector]
    public PetModelController m_modelControlPet;
    public Transform m_transformContainerRole;
    public Transform m_transformContainerPet;
    /// <summary>
    /// m_FdelayStart is waited once before the skill loop begins; m_Fdela is added to each skill's
    /// wait budget in coroutine_refreshSkill.
    /// </summary>
    public float m_FdelayStart;
    public float m_Fdela;

    /// <summary>
    /// The same pair for the attack combo loop: the initial wait, then the pause after each full
    /// combo.
    /// </summary>
    public float m_FdelayStartBatter;
    public float m_FdelaBatter;

    ModelControl m_modelControl;

    /// <summary>
    /// The attack group played next; it flips between 0 and 1 after each combo and is reset in
    /// init.
    /// </summary>
    int attackGroupId = 0;

    /// <summary>
    /// SetLoop(false) makes the running coroutine stop after its current cycle; init sets this back
    /// to true.
    /// </summary>
    bool m_isLoop = false;
    public static void Show(bool isShow)
    {
        if (instance == null)
        {
            // Created lazily, so Show(false) also instantiates the stage when none exists yet.
            instance = GameObject.Instantiate<PreviewScenes>(Resources.Load<PreviewScenes>("Previews/Previews"));
            instance.transform.localPosition = new Vector3(0, 100, 0);
        }

        if (isShow)
        {
            instance.gameObject.SetActive(isShow);
            instance.DestroySkill();
        }
        else
        {
            if (instance.gameObject.activeSelf)
            {
                instance.DestroySkill();
            }
            instance.gameObject.SetActive(isShow);
            MusicManager.StopUI();
        }
    }

    void DestroySkill()
    {
        // Children are gathered first, so the removal loop works from a fixed list even if
        // destroying them changes the child list.
        GameObject[] childParent = new GameObject[m_transformSkillParent.childCount];
        for (int i = 0; i < childParent.Length; i++)
        {
            childParent[i] = m_transformSkillParent.GetChild(i).gameObject;
        }
        for (int i = 0; i < childParent.Length; i++)
        {
            SkillHelper.DestroyObjectDelay(childParent[i], 0);
        }
        // Restores the camera and clears any colour or shake effect a skill left behind.
        m_camera.gameObject.SetActive(true);
        m_cameraColorEffect.StopColor();
        m_cameraShakeEffect.HideShakeEffect();
    }

    public static void DestroyScenes()
    {
        if (instance == null) return;

        if (instance.gameObject.activeSelf)
        {
            instance.DestroySkill();
        }
        GameObject.Destroy(instance.gameObject);
        // Clearing instance lets the next Show build a fresh stage.
        instance = null;
    }

    void init()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        DestroySkill();
        m_isShowHidePlayer = false;
        attackGroupId = 0;

        // Stopping by name works because RefreshPreviews starts both coroutines with the string
        // overload.
        StopCoroutine("coroutine_refreshSkill");
        StopCoroutine("coroutine_refreshBatter");


        m_camera.targetTexture = DataController.instance.m_render;
        m_isLoop = true;
    }

    public void SetLoop(bool isLoop)
    {
        m_isLoop = isLoop;
    }

    public void initRoleSkill(int roleID, int equipmentID, bool isWing, int skillType, bool isGoldDress)
    {
        init();
        m_roleOldID = m_roleID;
        m_roleID = roleID;
        m_equipmentID = equipmentID;
        m_isWing = isWing;
        m_skillType = skillType;
        m_petID = -1;
        m_isGoldDress = isGoldDress;
        // Loads the models and then starts the skill loop; initRole does the same setup but stops
        // after the models.
        Refresh();
    }

    public void initRoleBattle(int roleID, int equipmentID, bool isWing, bool isGoldDress)
    {
        init();
        m_roleOldID = m_roleID;
        m_roleID = roleID;
        m_equipmentID = equipmentID;
        m_isWing = isWing;
        m_skillType = -1;
        m_petID = -1;
        m_isGoldDress = isGoldDress;
        // No skill is set, so a later RefreshPreviews call would play the attack combo.
        RefreshModel();
    }

    public void initRole(int roleID, int equipmentID, bool isWing, int skillType, bool isGoldDress)
    {
        init();
        m_roleOldID = m_roleID;
        m_roleID = roleID;
        m_equipmentID = equipmentID;
        m_isWing = isWing;
        m_skillType = skillType;
        m_petID = -1;
        m_isGoldDress = isGoldDress;
        RefreshModel();
    }

    public void initPetSkill(int petID, int skillType)
    {
        init();
        // No role is chosen; m_isShowHidePlayer makes RefreshModelRole load an invisible role 0
        // instead.
        m_roleOldID = m_roleID = m_equipmentID = -1;
        m_isWing = false;
        m_skillType = skillType;
        m_petID = petID;
        m_isShowHidePlayer = true;
        m_isGoldDress = false;
        Refresh();
    }

    public void initPet(int petID, int skillType)
    {
        init();
        m_roleOldID = m_roleID = m_equipmentID = -1;
        m_isWing = false;
        m_skillType = skillType;
        m_petID = petID;
        m_isShowHidePlayer = true;
        m_isGoldDress = false;
        RefreshModel();
    }


    void Refresh()
    {

        RefreshModel();

        RefreshPreviews();
    }


    public void RefreshPreviews()
    {
        StopCoroutine("coroutine_refreshSkill");
        StopCoroutine("coroutine_refreshBatter");

        // A skill preview needs a role controller, and without one no coroutine starts. Without a
        // skill, the attack combo runs.
        if (m_skillType != -1)
        {

            if (m_modelControlRole != null)
            {
                StartCoroutine("coroutine_refreshSkill");
            }
        }
        else
        {
            StartCoroutine("coroutine_refreshBatter");
        }
    }


    IEnumerator coroutine_refreshBatter()
    {
        yield return new WaitForSeconds(m_FdelayStartBatter);
        string attackString = "Attack";
        AnimatorStateInfo animatorInfo = new AnimatorStateInfo();
        GameObject[][] ge = null;
        int geIndex = -1;
        int weaponIndex = 0;

        // Equipment IDs 1 to 3 select the matching weapon attack set; any other ID keeps set 0.
        if (m_equipmentID == 1)
            weaponIndex = m_modelControl.weapon1;
        else if (m_equipmentID == 2)
            weaponIndex = m_modelControl.weapon2;
        else if (m_equipmentID == 3)
            weaponIndex = m_modelControl.weapon3; 

        // The animator's attack set parameter is set only when the model has more than one set.
        if (m_modelControl.allAttacksData.Length > 1)
        {
            m_modelControlRole.SetInteger("attacksIndex", weaponIndex);
        }
        PlayerAttackDataConfig[] playerAttackDataCfg = m_modelControl.allAttacksData[weaponIndex].attackDataCfg;
        while (true)
        {
            // Clamps to the last configured group, so a weapon with one group keeps replaying
            // group 0 while attackGroupId still toggles between 0 and 1.
            int group = attackGroupId < playerAttackDataCfg.Length ? attackGroupId : playerAttackDataCfg.Length - 1;

            // Effect objects are found by name under the model once per group and cached, and
            // rebuilt only when the group changes. Names that are empty or not found stay null and
            // are skipped.
            if (ge == null || geIndex != group)
            {
                geIndex = group;
                ge = new GameObject[playerAttackDataCfg[group].attackDataArray.Length][];

                for (int i = 0; i < ge.Length; i++)
                {
                    ge[i] = new GameObject[playerAttackDataCfg[group].attackDataArray[i].effectName.Length];

                    for (int j = 0; j < ge[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(playerAttackDataCfg[group].attackDataArray[i].effectName[j]))
                        {
                            Transform tra = CommonTools.FindChildByName(m_modelControl.transform, playerAttackDataCfg[group].attackDataArray[i].effectName[j]);
                            if (tra)
                            {
                                ge[i][j] = tra.gameObject;
                                ge[i][j].SetActive(false);
                            }
                        }
                    }
                }
            }

            // Each combo has four steps: step 0 waits for state Attack1, and so on up to step 3
            // and Attack4, before firing that step's effects.
            for (int index = 0; index <= 3; index++)
            {
                m_modelControlRole.aniControl.playAttack(attackGroupId, index);
                while (!m_modelControlRole.aniControl.IsName(attackString + (index + 1)))
                {
                    yield return null;
                }

                for (int i = 0; i < ge.Length; i++)
                {
                    if (i == index)
                    {
                        for (int j = 0; j < ge[index].Length; j++)
                        {
                            if (ge[i][j] == null)
                                continue;
                            // Turning the object off and then on restarts an effect that is still
                            // active from the previous combo.
                            ge[i][j].SetActive(false);
                            ge[i][j].SetActive(true);
                            CommonTools.PlayEffect(ge[i][j]);
                        }
                    }
                }

                // Waits until the current animator state has played through once before starting
                // the next step.
                while (true)
                {
                    animatorInfo = m_modelControlRole.aniControl.animator.GetCurrentAnimatorStateInfo(0);
                    if (animatorInfo.normalizedTime >= 1)
                        break;
                    yield return null;
                }
            }

            // Groups alternate 0, 1, 0 and so on across combos.
            attackGroupId = 1 - attackGroupId;

            GameEventDispatcher.dispatcherEvent(m_modelControlRole, new PlayerAnimatorEvent(PlayerAnimatorEventType.Stand));


            yield return new WaitForSeconds(m_FdelaBatter);

            // m_isLoop is checked only after the pause, so SetLoop(false) still lets the current
            // combo and its pause finish.
            if (!m_isLoop)
                break;
        }
    }

    IEnumerator coroutine_refreshSkill()
    {
        yield return new WaitForSeconds(m_FdelayStart);
        bool songMusic = true;
        while (true)
        {
            // A new skill object is built every cycle. Its callback starts the role animation and,
            // when a pet is loaded, the pet's preview.
            SkillBase skillBase = SkillBase.create((SkillManage.TypeSkill)m_skillType, null, false, m_petID != -1, (param) =>
              {
                  m_modelControlRole.playSkill(param.m_animationID);

                  if (m_modelControlPet != null)
                      m_modelControlPet.playPreviews();
              });
            if (skillBase == null)
            {
                Debug.LogError("无此技能" + m_skillType);
                yield break;
            }
            skillBase.initSkill();

            // Sound plays only in the first cycle of each coroutine run.
            if (songMusic && MusicManager.instance)
            {
                songMusic = false;
                MusicManager.instance.PlaySkillSound(_skillMusicID);
                skillBase.playMusicEffect(_skillMusicID);
            }
            
            // The wait budget is 3.5 s for a duration of 2 and an m_Fdela of 0.5. Time from the
            // Skill-tagged state until the skill finishes is subtracted, so a finish after 2.5 s
            // leaves 1 s of pause, and a longer run leaves none.
            float delpay = skillBase.m_FdurationTime * 1.5f + m_Fdela;
            while (true)
            {
                if (m_modelControlRole.aniControl.IsTag("Skill"))
                    break;
                yield return null;
            }
            while (true)
            {
                if (skillBase.isFinish)
                    break;
                delpay -= Time.deltaTime;
                yield return null;
            }

            // Returns the model to standing after each cycle.
            GameEventDispatcher.dispatcherEvent(m_modelControlRole, new PlayerAnimatorEvent(PlayerAnimatorEventType.Stand));


            if (delpay > 0)
            {
                yield return new WaitForSeconds(delpay);
            }

            if (!m_isLoop)
                break;
        }
    }

    void RefreshModel()
    {
        RefreshModelRole();
        RefreshModelPet();

    }

    void RefreshModelPet()
    {
        // The previous pet model is destroyed before a new one loads.
        if (m_objectModelPet != null)
        {
            Destroy(m_objectModelPet);
        }
        if (m_petID == -1)
        {
            m_objectModelPet = null;
            m_modelControlPet = null;
        }
        else
        {

            GameModelHelper gameModeHelperPlayer = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pet);
            // The pet ID is offset by the Pet item ID base to form the model's item ID; the role
            // branch does the same with RoleId.
            ModelInfoItem modelInfoPet = gameModeHelperPlayer.loadModle(m_petID + (int)ItemIDCustom.Pet);
            m_objectModelPet = modelInfoPet.modelObj;

            if (m_objectModelPet == null)
            {
                return;
            }

            m_objectModelPet.transform.SetParent(m_transformContainerPet);
            m_objectModelPet.transform.localScale = Vector3.one;
            m_objectModelPet.transform.localRotation = Quaternion.identity;
            m_objectModelPet.transform.localPosition = Vector3.zero;

            m_modelControlPet = m_objectModelPet.GetComponentInChildren<PetModelController>();
            m_modelControlPet.init();
            m_modelControlPet.ChangeSkinMax();

            // The position index is capped at the last entry: with three positions, pet 5 uses
            // entry 2.
            m_transformContainerPet.localPosition = m_positionPet[Mathf.Min(m_petID, m_positionPet.Length - 1)].localPosition;
        }
    }

    void RefreshModelRole()
    {
        if (m_objectModelRole != null)
        {
            Destroy(m_objectModelRole);
        }

        int roleid = m_roleID;

        if (m_isShowHidePlayer)
        {
            roleid = 0;
        }

        if (roleid == -1)
        {
            m_objectModelRole = null;
            m_modelControlRole = null;
            m_modelControl = null;
        }
        else
        {

            GameModelHelper gameModeHelperPlayer = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.RoleId);
            ModelInfoItem modelInfoPet = gameModeHelperPlayer.loadModle(roleid + (int)ItemIDCustom.RoleId);
            m_objectModelRole = modelInfoPet.modelObj;

            if (m_objectModelRole == null)
            {
                return;
            }

            m_objectModelRole.transform.SetParent(m_transformContainerRole);
            m_objectModelRole.transform.localScale = m_isShowHidePlayer ? Vector3.zero : Vector3.one;
            m_objectModelRole.transform.localRotation = Quaternion.identity;
            m_objectModelRole.transform.localPosition = Vector3.zero;

            m_modelControlRole = m_objectModelRole.GetComponentInChildren<PlayerModelController>();
            m_modelControlRole.init();
            m_modelControlRole.ChangeAnimatorController(roleid);
            m_modelControlRole.ShowWing(m_isWing);
            m_modelControlRole.PutOnWeapon(m_equipmentID);

            m_modelControlRole.SetInteger("weaponId", m_equipmentID);
            m_modelControlRole.ShowGoldDress(m_isGoldDress);

            // Skill previews place the role by skill type, with type 1 at entry 0 and higher types
            // capped at the last entry. Attack previews use the role ID clamped into the array, so
            // role -1 uses entry 0.
            if (m_skillType != -1)
            {
                m_transformContainerRole.localPosition = m_positionRole[Mathf.Min(m_positionRole.Length - 1, m_skillType - 1)].localPosition;

            }
            else
            {
                m_transformContainerRole.localPosition = m_postionRoleBattle[Mathf.Clamp(m_roleID, 0, m_postionRoleBattle.Length - 1)].localPosition;
                m_modelControlRole.ShowAttackEffect(m_roleID);
            }

            // Each newly loaded role gets a fresh ModelControl. playerID is one-based, so role 0
            // reads data/PlayerModelData_1; if that data is missing, the component is not filled
            // from it.
            m_modelControl = m_modelControlRole.gameObject.AddComponent<ModelControl>();
            m_modelControl.playerID = roleid + 1;
            ModelControlData data = XMLReader<ModelControlData>.ImportXMLDataInPlayingMode("data/PlayerModelData_" + m_modelControl.playerID);
            if (data != null)
            {
                data.Deserialize(m_modelControl);
            }
        }
    }

    /// <summary>
    /// Serializable so the position arrays can be filled in the inspector.
    /// </summary>
    [Serializable]
    public class PositionInfo
    {
        public Vector3 localPosition;
    }
}
