/*
 * Shows one item as a 3D model inside a UI panel, together with its background, grade sprite, name
 * and description, and plays the matching select, upgrade and treasure-box animations and sounds.
 * A caller passes an Item to init, which keeps the previous item and runs Refresh. A new or
 * changed item rebuilds the model through RefreshModel, which picks a loader by item tag and
 * places the result with a PosInfo chosen by pay UI, PK mode or fallback model; an unchanged item
 * only has a pet re-placed. Refresh then starts animations according to m_type, mostly through
 * SendMessage calls to scripts on the model, with the UpdateAnimation coroutine chaining follow-up
 * previews. The model, its effects and the item-upgrade listener exist only while the component is
 * enabled, and OnDisable tears them all down.
 */
using Com.Game.Data;
using Com.Game.Module;
using Com.Game.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Howin.Unity;

public class UIModelHelper : MonoBehaviour
{
    /// <summary>
    /// Callback that getPackage runs once the treasure-open wait scheduled by PlayTreasureAnimation
    /// has passed; each PlayTreasureAnimation call replaces it, including with null.
    /// </summary>
    private CallBack_Void m_callback;
    /// <summary>
    /// The single model currently shown. SetModelInfo sets it and destroyModel destroys it and
    /// resets it to null, so every rebuild replaces the model rather than adding a second one.
    /// </summary>
    protected GameObject m_model = null;
    /// <summary>
    /// Item now shown; when it is null, Refresh removes the model and leaves the labels, background
    /// and grade as they were.
    /// </summary>
    protected Item m_item = null;
    /// <summary>
    /// Item shown before the latest init; Refresh compares it with m_item to decide whether the
    /// model, background, grade and texts must be rebuilt.
    /// </summary>
    protected Item m_itemOld = null;

    /**
     * 模型图片及其变换信息
     */
    public Transform m_modelParent = null;
    /// <summary>
    /// Parent for upgrade effects. destroyModel clears its children, and RefreshPlayEffect falls
    /// back to this component's transform when it is unset.
    /// </summary>
    public Transform m_effectParent = null;

    //模型显示类型，默认为默认模型，特殊为选择界面,特殊装备专门为选择界面只显示装备用
    public TypeModelShow m_type = TypeModelShow.Default;

    //角色
    public PosInfo rolePos;
    /// <summary>
    /// Each category has a placement for its own loaded model and a default placement used when the
    /// loader only returns the fallback object; pay and pk variants replace them while the pay UI
    /// is active or in PK mode.
    /// </summary>
    public PosInfo defaultRolePos;

    //装备
    public PosInfo equipmentPos;
    public PosInfo defaultEquipmentPos;

    //付费用
    public PosInfo payEquipmentPos;//mini界面

    //武器
    public PosInfo weaponPos;
    public PosInfo defaultWeaponPos;

    //宠物
    //付费的描点
    public PosInfo petPos;
    public PosInfo defaultPetPos;
    public PosInfo payPetPos;//单局结束mini的描点

    //坐骑
    public PosInfo shipPos;
    public PosInfo defaultShipPos;

    /**
     * 鱼
     */
    public PosInfo fishPos;
    public PosInfo defaultFishPos;

    //礼包
    public PosInfo packagePos;
    public PosInfo texturePos;

    /// <summary>
    /// When false, item-upgrade events play no unlock or upgrade sounds.
    /// </summary>
    public bool m_isMusicUpgrade = true;
    /// <summary>
    /// When false, RefreshMusic and the default treasure-box animation stay silent.
    /// </summary>
    public bool m_isMusicModel = true;

    /**
     * 贴图及其变换信息
     */
    public Text m_labelDescription;
    public Text m_labelName;
    public Image m_spriteItem = null;
    public Image m_spriteGrade = null;
    public Image m_textureBackground = null;
    public Sprite m_backgroundRole;
    /// <summary>
    /// Each background sprite comes with the local position that RefreshBackGround gives
    /// m_textureBackground for that category.
    /// </summary>
    public Vector3 m_vec3Role;
    public Sprite m_backgroundEquipment;
    public Vector3 m_vec3Equipment;
    public Sprite m_backgroundHat;
    public Vector3 m_vec3Hat;
    public Sprite m_backgroundBackpack;
    public Vector3 m_vec3Backpck;
    public Sprite m_backgroundPet;
    public Vector3 m_vec3Pet;
    public Sprite m_backgoundCompanion;
    public Vector3 m_vec3Companion;
	/**
	 * 羽翼obj显示
	 */
	public PosInfo wingPos;
	public PosInfo defaultWingPos;
	public PosInfo payWingPos;
	/**
	 * 皮肤obj显示
	 */
	public PosInfo skinPos;
	public PosInfo defaultSkinPos;
	public PosInfo paySkinPos;
	/**
	 * 伴侣
	 */
	public UICompanionCard m_companionCard = null;

	//final game
	private bool m_isTouch = false;
	/// <summary>
	/// Role item id from the last ITEM_ROLE item shown. In Special mode getDefaultItemIDRole
	/// returns it, so later hats, backpacks and equipment are shown on this role rather than on the
	/// player's current one.
	/// </summary>
	private int m_lastRoleItemID = Constant.ROLE_ID_FIX;
    /// <summary>
    /// Set by init; makes RefreshAnimationSpecial and playUpgradeAnimation choose the higher weapon
    /// step for weapon items.
    /// </summary>
    private bool m_isHightWeapon = false;

    //pk
    public Sprite PKBackGround;
    /// <summary>
    /// Placements used only in PK mode, by RefreshCurRole for the role and by RefreshWeapon for
    /// weapon models.
    /// </summary>
    public PosInfo pkRolePos;
    public PosInfo pkDefaultRolePos;
    public PosInfo pkEquipmentPos;
    public PosInfo pkDefaultEquipmentPos;
    public PosInfo pkPayEquipmentPos;

    //升级特效
    public GameObject roleUpgradeEffect;
    /// <summary>
    /// Upgrade-effect placements that RefreshPlayEffect picks by item tag; tags without their own
    /// placement use roleUpgradePosInfo.
    /// </summary>
    public PosInfo roleUpgradePosInfo;
    public PosInfo wingUpgradePosInfo;
    public PosInfo petUpgradePosInfo;
    public PosInfo skinUpgradePosInfo;
    public PosInfo weaponUpgradePosInfo;

    /// <summary>
    /// Item id used by the editor context-menu entry below.
    /// </summary>
    public int itemID_test;

    /// <summary>
    /// ContextMenu adds this entry to the component's inspector menu, so the model for itemID_test
    /// can be built in the editor without any caller running init.
    /// </summary>
    [ContextMenu("产生模型")]
    public void test_modelByItemID()
    {
        init(itemID_test);
    }

    private GameObject getPackageModel()
    {
        return  GameModelHelper.loadModelGift();
    }

    /// <summary>
    /// 建立模型
    /// </summary>
    /// <param name="item"></param>
    public void init(Item item,bool isTouch = false,bool isHightWeapon = false)
    { 
        // The previous item must be saved before m_item is overwritten, because Refresh compares
        // the two to decide how much to rebuild.
        m_itemOld = m_item;
        m_item = item;
        // Both flags are stored before Refresh so the animation branches it runs already see the
        // new values.
        m_isTouch = isTouch;
        m_isHightWeapon = isHightWeapon;

        Refresh();
    }

    public void init(int itemID, bool isTouch = false)
    { 
        // Looks the Item up by id and forwards it; isHightWeapon keeps its default of false on
        // this path.
        init(ItemManager.instance.GetItem(itemID), isTouch);
    }

    /// <summary>
    /// 取得模型
    /// </summary>
    /// <returns></returns>
    public GameObject getModel()
    {
        return m_model;
    }

    /**
     * 刷新
     */
    private void Refresh()
    {
        // With no item there is nothing to show, so the model and its effects go and nothing else
        // is refreshed.
        if (m_item == null)
        {
            destroyModel();
            return;
        }

        // Rebuild when there is no model yet or a different item was passed. Passing the same item
        // again keeps the current model and only re-places it if it is a pet, since the pet anchor
        // depends on whether the pay UI is active at this moment.
        if ((m_model == null) || (m_item != m_itemOld))
        {
            RefreshModel();
            RefreshMusic();
        }
        else
        {            
            if (DataController.instance.DistinguishPayUI())//付费的宠物改变描点=================
            {
                RefreshPetPos(payPetPos);
            }
            else
            {
                RefreshPetPos(petPos);             
            }
        }

        // Special runs no animation here; its branch in RefreshAnimation is reached only through
        // the public RefreshAnimation(bool). SpecielEquipment goes straight to
        // RefreshAnimationSpecial because the m_type switch in RefreshAnimation has no case for
        // it.
        switch (m_type)
        {
            case TypeModelShow.Special:

                break;
            case TypeModelShow.SpecielEquipment:
                RefreshAnimationSpecial();
                break;
            default:
                RefreshAnimation();
                break;
        }

        // Background, grade and texts depend only on the item, so a repeated refresh of the same
        // item skips them.
        if (m_item != m_itemOld)
        {
            RefreshBackGround();
            RefreshGrade();
            RefreshInfo();
        }
    }

    /// <summary>
    /// Only reached from Refresh's else branch, where m_model is non-null; items other than pets
    /// are left where they are. size scales all three axes alike, so a size of 1.5 gives a scale of
    /// (1.5, 1.5, 1.5).
    /// </summary>
    private void RefreshPetPos(PosInfo posInfo) {

        if (m_item.tag != Constant.ITEM_PET) return;

        m_model.transform.localPosition = posInfo.pos;
        m_model.transform.localEulerAngles = posInfo.rotate;
        m_model.transform.localScale = Vector3.one * posInfo.size;
    }

    /**
     * 刷新背景
     */
    private void RefreshBackGround()
    {
        // The background image is optional. Tags without a case below, such as equipment, wing,
        // skin or ship, leave the previous sprite and position in place.
        if (m_textureBackground == null) return;

        switch (m_item.tag)
        {
            case Constant.ITEM_WEAPON:
                m_textureBackground.sprite = m_backgroundEquipment;
                m_textureBackground.transform.localPosition = m_vec3Equipment;
                break;

            case Constant.ITEM_ROLE:
                // In PK mode the role background is swapped for PKBackGround but keeps the role
                // position.
                if(GameDataManager.GetCurrentGameMode() == Constant.GAMEMODE_PK ){
                    m_textureBackground.sprite = PKBackGround;
                }else{
                    m_textureBackground.sprite = m_backgroundRole;
                }
                m_textureBackground.transform.localPosition = m_vec3Role;
                break;
            case Constant.ITEM_HAT:
                m_textureBackground.sprite = m_backgroundHat;
                m_textureBackground.transform.localPosition = m_vec3Hat;
                break;
            case Constant.ITEM_PET:
                m_textureBackground.sprite = m_backgroundPet;
                m_textureBackground.transform.localPosition = m_vec3Pet;
                break;
            case Constant.ITEM_PACKAGE:
                // Gift packages reuse the role background and its position.
                m_textureBackground.sprite = m_backgroundRole;
                m_textureBackground.transform.localPosition = m_vec3Role;
                break;
            case Constant.ITEM_BACKPACK:
                m_textureBackground.sprite = m_backgroundBackpack;
                m_textureBackground.transform.localPosition = m_vec3Backpck;
                break;
            case Constant.ITEM_COMPANION:
                m_textureBackground.sprite = m_backgoundCompanion;
                m_textureBackground.transform.localPosition = m_vec3Companion;
                break;
        }
    }

    /**
     * 刷新等级
     */
    private void RefreshGrade()
    {
        // The grade image is optional. Pets enable it without setting a sprite, so it shows
        // whatever sprite was set last; tags without a case hide it.
        if (m_spriteGrade == null) return;
        EquipmentConfig config;
        RoleAttr roleAttr;
        HatConfig hatConfig;
        BackpackConfig backPackConfig;
        switch (m_item.tag)
        {
            case Constant.ITEM_WEAPON:
                m_spriteGrade.enabled = true;
                config = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, config.gradeSprite);
                break;

            case Constant.ITEM_ROLE:
                m_spriteGrade.enabled = true;
                roleAttr = RoleManager.instance.getRoleAttr(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, roleAttr.gradeSpriteName);
                break;
            case Constant.ITEM_HAT:
                m_spriteGrade.enabled = true;
                hatConfig = HatManager.instance.getHatConfigByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, hatConfig.gradeSprite);
                break;
            case Constant.ITEM_PET:
				m_spriteGrade.enabled = true;
                break;
            case Constant.ITEM_BACKPACK:
                m_spriteGrade.enabled = true;
                backPackConfig = BackpackManager.instance.getBackpackConfigByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, backPackConfig.gradeSprite);
                break;
            default :
                m_spriteGrade.enabled = false;
                break;
        }
    }

    /**
     * 刷新模型
     */
    private void RefreshModel()
    {
        if (m_modelParent == null)
        {
            // Without an explicit parent, models are placed under this component's own transform.
            m_modelParent = transform;
        }

        // Each branch loads and places a model through SetModelInfo, which also destroys the
        // previous one. The companion card is hidden for most categories and shown only for
        // companions, which use the card instead of a 3D model; the equipment, wing, wing-model
        // and skin branches leave the card as it is.
        switch (m_item.tag)
        {
            case Constant.ITEM_WEAPON:
                RefreshWeapon();
                if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                break;

            case Constant.ITEM_EQUIPMENT:
                RefreshEquipment();
                break;

            case Constant.ITEM_ROLE:
                // Recorded before RefreshRole so that, in Special mode, a later hat, backpack or
                // equipment item is shown on this role.
                m_lastRoleItemID = m_item.itemId;
				if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshRole();
                break;
			
			case Constant.ITEM_WING:
				RefreshWing();
				break;

			case Constant.ITEM_WINGMODEL:
				RefreshWingModel();
				break;
			
			case Constant.ITEM_SKIN:
				RefreshSkin();
				break;

            case Constant.ITEM_HAT:
				if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshHat();
                break;
            case Constant.ITEM_PET:
				if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshPet();
                break;
            case Constant.ITEM_BACKPACK:
				if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshBackpack();
                break;
            case Constant.ITEM_SHIP:
                if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshShip();
                break;
            case Constant.ITEM_FISH:
				if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshFish();
                break;

            case Constant.ITEM_PACKAGE:
                if (m_companionCard != null) m_companionCard.gameObject.SetActive(false);
                RefreshPackage();
                break;
			case Constant.ITEM_COMPANION:
				// Companions have no 3D model here, so the previous model is removed and the card
				// is initialised with the companion's item id.
				destroyModel();
				if (m_companionCard != null) 
				{
					m_companionCard.gameObject.SetActive(true);
					m_companionCard.initByItemID(m_item.itemId,true);
				}
			break;	
            default:
				// Unknown tags hide the card and leave no model, so RefreshAnimation then finds
				// nothing to animate.
				if (m_companionCard != null) {
					m_companionCard.gameObject.SetActive(false);
				}
                destroyModel();
                break;
        }
    }

    /**
     * 刷新鱼
     */
    private void RefreshFish()
    {

    }

    /**
     * 刷新坐骑
     */
    private void RefreshShip()
    {
        ShipConfig config = ShipManager.instance.getShipConfigByItemID(m_item.itemId);
        GameObject obj = null;
        PosInfo posInfo;
        // The loader is chosen by the category's start id. The returned ModelInfoItem carries
        // either the item's own modelObj or a defaultObj; the fallback gets its own placement, and
        // if both are null SetModelInfo leaves no model.
        ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_SHIP_START).loadModle(m_item.itemId);
        if (temp.modelObj != null)
        {
            obj = temp.modelObj;
            posInfo = shipPos;
        }
        else
        {
            obj = temp.defaultObj;
            posInfo = defaultShipPos;
        }

        SetModelInfo(obj, posInfo, m_modelParent);
    }

    /**
     * 刷新背包
     */
    private void RefreshBackpack()
    {
        // Backpacks are shown worn by a role model rather than as a separate object.
        RefreshCurRole();
    }

    /**
     * 刷新帽子
     */
    private void RefreshHat()
    {
        // Hats are shown worn by a role model rather than as a separate object.
        RefreshCurRole();
    }

    /**
     * 刷新装备
     */
    private void RefreshEquipment()
    {
		// On the equipment-only screen the weapon model itself is loaded; everywhere else
		// equipment is shown on the role.
		switch(m_type)
		{
			case TypeModelShow.SpecielEquipment:
			RefreshEquipmentSpecial();
			break;
			default:
			RefreshCurRole();
			break;
		}
    }

    /**
     * 刷新武器
     */
    private void RefreshWeapon()
    {
		GameObject obj = null;
		PosInfo posInfo;

		// For a loaded model the placement depends on two switches, pay UI and PK mode, giving
		// four anchors; the fallback object varies only by PK mode.
		ModelInfoItem tempItem = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_EQUIPMENT_START).loadModle(m_item.itemId, true);
		if (tempItem.modelObj != null)
		{
			obj = tempItem.modelObj;

			if(DataController.instance.DistinguishPayUI())
			{
				if(GameDataManager.GetCurrentGameMode() == Constant.GAMEMODE_PK){
					posInfo = pkPayEquipmentPos;
				}else{
					posInfo = payEquipmentPos;
				}
				

			}else{

				if(GameDataManager.GetCurrentGameMode() == Constant.GAMEMODE_PK){
					posInfo = pkEquipmentPos;
				}else{
					posInfo = equipmentPos;
				}				
			}
		}
		else
		{
			obj = tempItem.defaultObj;
            if (GameDataManager.GetCurrentGameMode() == Constant.GAMEMODE_PK)
            {
                posInfo = pkDefaultEquipmentPos;
            }
            else
            {
                posInfo = defaultEquipmentPos;
            }
		}

		SetModelInfo(obj, posInfo, m_modelParent);
    }

	/**
	 *刷新羽翼模型
	*/
	private void RefreshWingModel()
	{
		GameObject obj = null;
		PosInfo posInfo;

		// Wing models use the regular wing placements, without the pay variant that RefreshWing
		// uses.
		ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_WING_MODEL).loadModle(m_item.itemId, true);
		if (temp.modelObj != null)
		{
			obj = temp.modelObj;
			posInfo = wingPos;
		}
		else
		{
			obj = temp.defaultObj;
			posInfo = defaultWingPos;
		}

		SetModelInfo(obj, posInfo, m_modelParent);
	}

	/**
	 * 刷新装备 角色选择界面不显示装备外观
	 * */
	private void RefreshEquipmentSpecial()
	{
		GameObject obj = null;
		PosInfo posInfo;
		// Loaded through the weapon loader and placed with the weapon anchors, so only the
		// equipment object is shown, not a role wearing it.
		ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_WEAPON_START).loadModle(m_item.itemId, true);
		if (temp.modelObj != null)
		{
			obj = temp.modelObj;
			posInfo = weaponPos;
		}
		else
		{
			obj = temp.defaultObj;
			posInfo = defaultWeaponPos;
		}
		
		SetModelInfo(obj, posInfo, m_modelParent);
	}

    /**
     * 打开宝箱
     */
    private void playTreasureAnimationDefault()
    {
        // A box without an Animation component is left static and silent.
        Animation animation = m_model.GetComponentInChildren<Animation>();
        if (animation == null) return;
        // The true argument includes inactive children, so every particle object is hidden and the
        // default clip plays without effects.
        ParticleSystem[] particles = m_model.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].gameObject.SetActive(false);
        }

        animation.Play();

        if (m_isMusicModel)
        {
            MusicManager.instance.PlayTreasureBoxEffect();
        }
    }

    /// <summary>
    /// Plays the "open" clip on the current model and calls callback after the longest of the clip
    /// and every particle system's duration plus start delay. It needs m_model to hold an Animation
    /// with an "open" clip; isParticle shows or hides the particles for this playback.
    /// </summary>
    public void PlayTreasureAnimation(CallBack_Void callback = null, bool isStopAnimation = true, bool isParticle = true)
    {
         
        m_isStopTreasure = isStopAnimation;

        Animation animation = m_model.GetComponentInChildren<Animation>();
        animation.Play("open");
        float time = animation.GetClip("open").length;
        ParticleSystem[] particles = m_model.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].gameObject.SetActive(isParticle);
            // For example, a 1.2 s clip and one particle system with duration 1.0 and start delay
            // 0.5 give a wait of 1.5 s.
            time = Mathf.Max(time, particles[i].duration + particles[i].startDelay);
        }
        m_callback = callback;

        // Cancelling first makes repeated calls reschedule a single getPackage instead of queuing
        // several.
        CancelInvoke("getPackage");
        Invoke("getPackage", time);
    }

    /// <summary>
    /// Set by PlayTreasureAnimation; tells getPackage whether to rewind the box once the wait is
    /// over.
    /// </summary>
    bool m_isStopTreasure = false;

    /// <summary>
    /// Rewinds "open" to its first frame: Sample applies that pose at once and Stop keeps it, so
    /// the box looks closed again; the particles are hidden as well.
    /// </summary>
    protected void StopTreasureAnimation()
    {
        if (m_model == null) return;
        Animation animation = m_model.GetComponentInChildren<Animation>();
        animation["open"].time = 0;
        animation.Play("open");
        animation.Sample();
        animation.Stop();
        ParticleSystem[] particles = m_model.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Undoes everything tied to being enabled: the pending getPackage, the preview coroutine, the
    /// model with its effects, and the upgrade listener. UpdateAnimation is started by name
    /// everywhere, which is what lets StopCoroutine with its name stop it.
    /// </summary>
    public void OnDisable() {
        
        CancelInvoke("getPackage");
        StopCoroutine("UpdateAnimation");
        destroyModel();
        GameEventDispatcher.removeListener(Constant.EVT_ITEMUPGRADE, OnItemUpgradeEvent);
    }
	/// <summary>
	/// Registers here and unregisters in OnDisable, so a disabled helper hears no upgrade events
	/// and re-enabling does not add a second listener.
	/// </summary>
	public void OnEnable()
	{
		GameEventDispatcher.addListener(Constant.EVT_ITEMUPGRADE, OnItemUpgradeEvent);
	}
	/// <summary>
	/// Only plays upgrade sounds; events for items other than the shown one are filtered out in
	/// RefreshUpgradeMusic. The event must be an ItemUpgradeEvent, or the cast throws.
	/// </summary>
	public void OnItemUpgradeEvent(object sender, GameEvent evt)
	{
		if(!m_isMusicUpgrade || m_item == null) return;
		ItemUpgradeEvent upgradeEvt = (ItemUpgradeEvent)evt; 

		RefreshUpgradeMusic(upgradeEvt);
	}
    /// <summary>
    /// Plays in-place upgrade animations on the model for the shown item when the event names it;
    /// weapons and roles get no animation here. For wings, the wake-up level comes from the weapon
    /// step of the role the wing belongs to.
    /// </summary>
    void RefreshUpgradeAnimation(ItemUpgradeEvent iEvt)
    {
        HowinLog.Log(new object[]{"itemId",iEvt.itemId});
        if (iEvt.itemId == m_item.itemId) {

            switch (m_item.tag) {
                case Constant.ITEM_WEAPON:
                    {
                        break;
                    }
                case Constant.ITEM_ROLE:
                    {
                        break;
                    }
                case Constant.ITEM_WING:
                    {
                        WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(m_item.itemId);
                        RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(wingConfig.showIndex);
                        int weaponLv = EquipmentManage.instance.getEquipmentByItemID(roleAttr.getCurWeaponItemID()).getWeaponStepLv();
                        m_model.SendMessage("playWakeUp", weaponLv, SendMessageOptions.DontRequireReceiver); 
                        break;
                    }
                case Constant.ITEM_PET:
                    {
                        int index = PetManger.instance.getPetAttrsByItemID(m_item.itemId).getPetEvolutionStep();
                        // Evolution steps above PET_EVOLUTION_STEP_2 are clamped to it, so the
                        // skin index sent to the model never goes past that step.
                        if (index > Constant.PET_EVOLUTION_STEP_2)index = Constant.PET_EVOLUTION_STEP_2;
                        //进化动画
                        m_model.SendMessage("playLevelUp", SendMessageOptions.DontRequireReceiver);
                        //换肤
                        m_model.SendMessage("ChangeSkin", index, SendMessageOptions.DontRequireReceiver);
                        break;
                    }
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// In each category, reaching the config's minimum level counts as an unlock and any other
    /// level as an upgrade. The sound index is the item id minus that category's id offset, so item
    /// ROLE_ID_FIX + 3 plays role sound 3. Skins reuse the role sounds; hats, ships and other tags
    /// play nothing.
    /// </summary>
    void RefreshUpgradeMusic(ItemUpgradeEvent iEvt)
    {
        if (iEvt.itemId == m_item.itemId) {
            EquipmentConfig config;
            switch (m_item.tag) {
            case Constant.ITEM_WEAPON:
                config = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
                if (config.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayEquipmentUnlock(m_item.itemId - Constant.EQUIPMENT_ID_FIX);
                }
                else
                {
                    MusicManager.instance.PlayEquipmentUpgrade(m_item.itemId - Constant.EQUIPMENT_ID_FIX);
                }
                
                break;

            case Constant.ITEM_EQUIPMENT:
                config = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
                if (config.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayEquipmentUnlock(m_item.itemId - Constant.WEAPON_ID_FIX);
                }
                else
                {
                    MusicManager.instance.PlayEquipmentUpgrade(m_item.itemId - Constant.WEAPON_ID_FIX);
                }
                
                break;

            case Constant.ITEM_ROLE:
                RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemID(m_item.itemId);
                if (roleAttr.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayRoleUnlock(m_item.itemId - Constant.ROLE_ID_FIX);
                }
                else
                {
                    MusicManager.instance.PlayUpgradeRole(m_item.itemId - Constant.ROLE_ID_FIX);
                }
                
                break;

            case Constant.ITEM_WING:
                WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(m_item.itemId);
                if (wingConfig.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayWingUnlock(m_item.itemId - Constant.WING_ID_FIX);
                }
                else
                {
                    MusicManager.instance.PlayWingUpgrade(m_item.itemId - Constant.WING_ID_FIX);
                }
                
                break;

            case Constant.ITEM_PET:
                PetAnimalConfigs petConfig = PetManger.instance.getPetAttrsByItemID(m_item.itemId);
                if (petConfig.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayPetUnlock(m_item.itemId - Constant.PET_ID_FIX);
                }
                else
                {
                    MusicManager.instance.PlayUpgradePet(m_item.itemId - Constant.PET_ID_FIX);
                }
                
                break;
            case Constant.ITEM_SKIN:
                GoldenSkinConfig skinConfig = GoldenSkinManger.instance.getSkinAttrsByItemID(m_item.itemId);
                if (skinConfig.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayRoleUnlock(m_item.itemId - Constant.SKIN_ID_FIX);
                }
                else
                {   
                    MusicManager.instance.PlayUpgradeRole(m_item.itemId - Constant.SKIN_ID_FIX);
                }
                
                break;
            case Constant.ITEM_BACKPACK :
                BackpackConfig backpackConfig = BackpackManager.instance.getBackpackConfigByItemID(m_item.itemId);
                if (backpackConfig.getMinLevel() == m_item.Level)
                {
                    MusicManager.instance.PlayBackpackUnlock(m_item.itemId - Constant.BACKPACK_ID_FIX);
                }
                else
                {
                    MusicManager.instance.PlayBackpackUpgrade(m_item.itemId - Constant.BACKPACK_ID_FIX);
                }
                
                break;
			case Constant.ITEM_COMPANION:
				CompanionConfig companionConfig = CompanionManager.instance.getCompanionByItemID(m_item.itemId);
				if (companionConfig.getMinLevel() == m_item.Level)
				{
					MusicManager.instance.PlayCompanionUnlock(m_item.itemId - Constant.COMPANION_ID_FIX);
				}
				else
				{
					MusicManager.instance.PlayCompanionUpgrade(m_item.itemId - Constant.COMPANION_ID_FIX);
				}

				break;
            }
        }
    }

    /**
     * 销毁模型
     */
    private void destroyModel()
    {
        if (m_model != null)
        {

            // Unity's Destroy takes effect at the end of the frame, but the reference is cleared
            // now, so later code already treats the helper as having no model.
            Destroy(m_model);
            m_model = null;

        }

        // SetUpgradeEffectInfo parents upgrade effects here, so clearing its children removes them
        // together with the model.
        if (m_effectParent != null)
        {
            m_effectParent.transform.DeleteAllChild();
        }
    }

    /// <summary>
    /// Normally run through Invoke from PlayTreasureAnimation. It cancels again in case it was
    /// called directly, rewinds the box if asked, then runs the stored callback.
    /// </summary>
    private void getPackage()
    {
        CancelInvoke("getPackage");
        if (m_isStopTreasure) StopTreasureAnimation();
        if (m_callback != null) m_callback();
    }

    private void RefreshPackage()
    {
        // Gift packages always use the one gift model, whatever the item id.
        GameObject obj = getPackageModel();

        SetModelInfo(obj, packagePos, m_modelParent);
        // The box plays its default clip as soon as it is placed.
        playTreasureAnimationDefault();
    }

    /**
     * 刷新宠物
     */
    private void RefreshPet()
    {
        HowinLog.Log(new System.Object[]{"=======RefreshPet==========="});
        PetAnimalConfigs petConfig = PetManger.instance.getPetAttrsByItemID(m_item.itemId);
        GameObject obj = null;
        PosInfo posInfo;

        // Pet models are loaded by the config's itemID rather than by m_item.itemId.
        ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_PET_START).loadModle(petConfig.itemID);
        if (temp.modelObj != null)
        {
            obj = temp.modelObj;
            //修改描点
            if (DataController.instance.DistinguishPayUI())
            {
                HowinLog.Log(new System.Object[]{"payPetPos=",payPetPos});
                posInfo = payPetPos;
            }
            else
            {
                 HowinLog.Log(new System.Object[]{"petPos=",petPos});
                 posInfo = petPos;   
            } 
        }
        else
        {
            obj = temp.defaultObj;
            posInfo = defaultPetPos;
        }
       
        SetModelInfo(obj, posInfo, m_modelParent);
    }

    /**
     * 刷新角色
     */
    private void RefreshCurRole()
    {
        // In Special mode getDefaultItemIDRole returns m_lastRoleItemID, so the id test always
        // holds there; switching from a backpack or weapon item therefore keeps the model already
        // shown instead of reloading the role.
        if (m_type == TypeModelShow.Special)
        {
            if (m_itemOld != null && m_lastRoleItemID == getDefaultItemIDRole() && (m_itemOld.tag == Constant.ITEM_BACKPACK || m_itemOld.tag == Constant.ITEM_WEAPON))
            {
                return;
            }
        }

        // Default mode shows the player's current role and Special the last role item shown; any
        // other mode asks for role 0.
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(getDefaultItemIDRole());
        GameObject obj = null;
        PosInfo posInfo;

        ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_ROLE_START).loadModle(roleAttr.itemID);
        if (temp.modelObj != null)
        {
            obj = temp.modelObj;
            if (GameDataManager.GetCurrentGameMode() == Constant.GAMEMODE_PK)
            {
                posInfo = pkRolePos;
            }
            else
            {
                posInfo = rolePos;
            }
        }
        else
        {
            obj = temp.defaultObj;
            if (GameDataManager.GetCurrentGameMode() == Constant.GAMEMODE_PK)
            {
                posInfo = pkDefaultRolePos;
            }
            else
            {
                posInfo = defaultRolePos;
            }
        }

        SetModelInfo(obj, posInfo, m_modelParent);
    }
	
	/**
	 * 刷新羽翼Obj
	 * */
	private void RefreshWing()
	{
		// Wing models are loaded by the config's itemID, and the pay anchor is used while the pay
		// UI is active.
		WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(m_item.itemId);
		GameObject obj = null;
		PosInfo posInfo;
		ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_WING_START).loadModle(wingConfig.itemID);
		if (temp.modelObj != null)
		{
			obj = temp.modelObj;
			//修改描点
			if (DataController.instance.DistinguishPayUI())
			{
				posInfo = payWingPos;
			}
			else
			{
				posInfo = wingPos;
			} 
		}
		else
		{
			obj = temp.defaultObj;
			posInfo = defaultWingPos;
		}
		
		SetModelInfo(obj, posInfo, m_modelParent);
	}

	/**
	 * 刷新皮肤Obj
	 * */
	private void RefreshSkin()
	{
		// Skins are loaded by the config's itemID, and the pay anchor is used while the pay UI is
		// active.
		GoldenSkinConfig goldenSkinConfig = GoldenSkinManger.instance.getSkinAttrsByItemID(m_item.itemId);
		GameObject obj = null;
		PosInfo posInfo;
		ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_SKIN_START).loadModle(goldenSkinConfig.itemID);
		if (temp.modelObj != null)
		{
			obj = temp.modelObj;
			//修改描点
			if (DataController.instance.DistinguishPayUI())
			{
				posInfo = paySkinPos;
			}
			else
			{
				posInfo = skinPos;
			} 
		}
		else
		{
			obj = temp.defaultObj;
			posInfo = defaultSkinPos;
		}
		
		SetModelInfo(obj, posInfo, m_modelParent);
	}
	
	/**
     * 刷新角色
     */
	//这边没有将Role对应的pet包括在内
    private void RefreshRole()
    {
        // Unlike RefreshCurRole, the placement chosen here does not switch to the pk anchors in PK
        // mode.
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(m_item.itemId);

        int skinID = RoleManager.instance.getSkinIDWithRoleID(m_item.itemId);
        GameObject obj = null;
        PosInfo posInfo;
        ModelInfoItem temp = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.ITEM_ROLE_START).loadModle(roleAttr.itemID);
        if (temp.modelObj != null)
        {
            obj = temp.modelObj;
            posInfo = rolePos;
        }
        else
        {
            obj = temp.defaultObj;
            posInfo = defaultRolePos;
        }

        SetModelInfo(obj, posInfo, m_modelParent);
    }

    public void PlayEquipmentUpgradeEffect()
    {
        HowinLog.Log(new System.Object[] { "UIModelShow:PlayEquipmentUpgradeEffect" });

    }

    /**
     * 刷新信息
     */
    private void RefreshInfo()
    {
        if (m_labelDescription != null) m_labelDescription.text = m_item.description;
		if (m_labelName != null) m_labelName.text = m_item.name;
        // The flat item sprite gets spriteName only when no model is shown; when a model is shown
        // an empty name is passed instead.
        if (m_spriteItem != null)
        {
			GameHelper.SetSpriteCustom(m_spriteItem,m_model==null? m_item.spriteName:"");
        }
    }

    /**
     * 建立模型
     */
    protected void SetModelInfo(GameObject model, PosInfo posInfo, Transform parent)
    {
        // Destroying first keeps at most one model; a null model leaves the helper with none, and
        // m_model stays null.
        destroyModel();

        if (model == null) return;
        m_model = model;
        m_model.SetLayer(LayerMask.NameToLayer("UI"));
        // Assigning parent keeps the world transform, so local position, rotation and scale are
        // overwritten from posInfo right after it.
        model.transform.parent = parent;
        model.transform.localPosition = posInfo.pos;
        model.transform.localEulerAngles = posInfo.rotate;
        model.transform.localScale = Vector3.one * posInfo.size;
        
        // Has to come after parenting and scaling, because AdaptEffectScale reads lossyScale,
        // which includes the parent's scale.
        AdaptEffectScale(model.transform);
        // Sends init to the freshly placed model before any animation message from Refresh reaches
        // it.
        InitSelectAnimaition();
    }

    IEnumerator DestoryEffect(GameObject obj, float ts)
    {
        // Waits the particle duration passed by SetUpgradeEffectInfo, then destroys that effect
        // object.
        yield return new WaitForSeconds(ts);
        Destroy(obj);
        StopCoroutine("DestoryEffect");
    }

    /// <summary>
    /// The effect is not stored in m_model, so a new model does not replace it; it goes after its
    /// particle duration, or earlier when destroyModel clears m_effectParent. The effect root
    /// itself must carry a ParticleSystem.
    /// </summary>
    protected void SetUpgradeEffectInfo(GameObject model, PosInfo posInfo, Transform parent)
    {
        model.SetLayer(LayerMask.NameToLayer("UI"));
        model.transform.parent = parent;
        model.transform.localPosition = posInfo.pos;
        model.transform.localEulerAngles = posInfo.rotate;
        model.transform.localScale = Vector3.one * posInfo.size;

        ParticleSystem particleSystemTemp = model.GetComponent<ParticleSystem>();
        particleSystemTemp.Play();
        StartCoroutine(DestoryEffect(model, particleSystemTemp.duration));
    }

    //播放进化特效
    public void PlayRoleUpgradeEffect()
    {
        if (roleUpgradeEffect == null) 
            return;
        // A new instance of the prefab is made for each call, so several effects can overlap.
        GameObject obj = GameObject.Instantiate(roleUpgradeEffect);
        RefreshPlayEffect(obj);
    }

    private void RefreshPlayEffect(GameObject obj)
    {
        if (m_effectParent == null) m_effectParent = transform;
        // Effects are placed only while a model is shown. Weapons and equipment share
        // weaponUpgradePosInfo, and unlisted tags use roleUpgradePosInfo.
        if (m_model != null)
        {
            switch (m_item.tag)
            {
                case Constant.ITEM_ROLE:
                    SetUpgradeEffectInfo(obj, roleUpgradePosInfo, m_effectParent);
                    break;

                case Constant.ITEM_PET:
                    SetUpgradeEffectInfo(obj, petUpgradePosInfo, m_effectParent);
                    break;

                case Constant.ITEM_WING:
                    SetUpgradeEffectInfo(obj, wingUpgradePosInfo, m_effectParent);
                    break;

                case Constant.ITEM_WEAPON:
                    SetUpgradeEffectInfo(obj, weaponUpgradePosInfo, m_effectParent);
                    break;
                case Constant.ITEM_EQUIPMENT:
                    SetUpgradeEffectInfo(obj, weaponUpgradePosInfo, m_effectParent);
                    break;
                case Constant.ITEM_SKIN:
                    SetUpgradeEffectInfo(obj, skinUpgradePosInfo, m_effectParent);
                    break;
                default:
                    SetUpgradeEffectInfo(obj, roleUpgradePosInfo, m_effectParent);
                    break;
            }
        }

    }

    /// <summary>
    /// Lets a caller switch the current model between touch and idle animations without reloading
    /// it.
    /// </summary>
    public void RefreshAnimation(bool isTouch)
    {
        m_isTouch = isTouch;


        RefreshAnimation();
    }

    /**
     * 刷新动画
     */
    private void RefreshAnimation()
    {
        // Stops any running preview first; the branches below may start a new one, so this path
        // never leaves two running.
        StopCoroutine("UpdateAnimation");

        if (m_model != null)
        {
            // SpecielEquipment has no case here, so this call does nothing for it; Refresh calls
            // RefreshAnimationSpecial for it directly.
            switch (m_type)
            {
                case TypeModelShow.Default:
                    RefreshAnimationDefault();
                    break;

                case TypeModelShow.Special:
                    RefreshAnimationSpecial();
                    break;
				case TypeModelShow.SpeciclPet:
					RefreshAnimationSpecialPet();
					break;
				case TypeModelShow.SpeciclPetTrue:
					RefreshAnimationSpecialPetTrue();
					break;
			}
		}
    }

    private void InitSelectAnimaition()
    {
        if (m_model != null) {
        	// Gives the new model's scripts a chance to reset; a model without an init receiver is
        	// ignored.
        	m_model.SendMessage("init", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Drives the selection preview by item tag through messages to the model and, for roles,
    /// wings, pets, weapons and skins, starts UpdateAnimation for the follow-up preview. It expects
    /// m_model to be non-null.
    /// </summary>
    protected void RefreshAnimationSpecial() {
        HowinLog.Error(new object[] { m_item.tag });
        switch (m_item.tag)
        {
            case Constant.ITEM_ROLE:
                {
                    RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemID(m_item.itemId);
                    int roleID = RoleManager.instance.getOldRoleID(m_item.itemId);
                    int equipmentID = Mathf.Max(-1, getDefaultItemIDEquipment() - Constant.WEAPON_ID_FIX);
                    int equipmentLev;
                    // The animation level follows how far the role's current weapon is past its
                    // base weapon id: a difference of 0 gives 1, 1 gives 2, and 2 or more gives 3.
                    if (roleAttr.getCurWeaponItemID() - roleAttr.weaponID >= 2)
                    {
                        equipmentLev = 3;
                    }
                    else
                    {
                        equipmentLev = roleAttr.getCurWeaponItemID() - roleAttr.weaponID + 1;
                    }

					GoldenSkinConfig config = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(roleAttr.showIndex);
					
					WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(roleAttr.wingID);

                    /*
                     * 选中 判定当前是否全服最大
                     * */

                    GameObject PrepareForMatchPanel = UIManager.instance.GetPanel("PrepareForMatchPanel");
                    // Each panel counts as on only when it exists and its own object is active.
                    bool prepareForMatchPanelON = (PrepareForMatchPanel == null || !PrepareForMatchPanel.activeSelf) ? false : true;

                    
                    GameObject PKGameMainPanel = UIManager.instance.GetPanel("PKGameMainPanel");
                    bool PKGameMainPanelON = (PKGameMainPanel == null || !PKGameMainPanel.activeSelf) ? false : true;

                    GameObject UIMainPanel = UIManager.instance.GetPanel("UIMain");
                    bool uIMainPanelON = (UIMainPanel == null || !UIMainPanel.activeSelf) ? false : true;

                    // The gold dress shows when the gold skin is owned; otherwise a max-level role
                    // shows it only when none of the match-prepare, PK main and main panels is
                    // active.
                    bool isShowGold = false;
                    if (config.isGet())
                        isShowGold = true;
                    else if (GameHelper.isMaxLevel(roleAttr))
                    {
                        if(!uIMainPanelON && !prepareForMatchPanelON && !PKGameMainPanelON)
                        {
                            isShowGold = true;
                        }else if(uIMainPanelON ||  prepareForMatchPanelON ||  PKGameMainPanelON)
                        {
                            isShowGold = false;
                        }
                    }
                            

                    // The global s_isShowGoldSkin switch can force the dress off. SetPlayerId is
                    // zero-based, so showIndex 1 becomes player 0.
                    m_model.SendMessage("ShowGoldDress", GoldenSkinManger.s_isShowGoldSkin?isShowGold:false, SendMessageOptions.DontRequireReceiver);
                    m_model.SendMessage("SetPlayerId", roleAttr.showIndex - 1, SendMessageOptions.DontRequireReceiver);
                    m_model.SendMessage("ShowWing", wingConfig.isGet(), SendMessageOptions.DontRequireReceiver);
                    m_model.SendMessage("playSelectRoleAni", equipmentLev, SendMessageOptions.DontRequireReceiver);
                    // For roles UpdateAnimation waits 6 s and calls back into this method, so the
                    // preview repeats while the model exists.
                    StartCoroutine("UpdateAnimation");
                }
                break;
			case Constant.ITEM_WING:
				{
					WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(m_item.itemId);
					// The wing preview is played on the role the wing belongs to, found by the
					// wing's showIndex, with that role's gold dress and weapon step.
					RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(wingConfig.showIndex);
					GoldenSkinConfig config = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(roleAttr.showIndex);
					m_model.SendMessage("ShowGoldDress", GoldenSkinManger.s_isShowGoldSkin?config.isGet():false, SendMessageOptions.DontRequireReceiver);
					m_model.SendMessage("SetPlayerId", roleAttr.showIndex - 1, SendMessageOptions.DontRequireReceiver);
					int equipmentLev = EquipmentManage.instance.getEquipmentByItemID(roleAttr.getCurWeaponItemID()).getWeaponStepLv();
					m_model.SendMessage("playWakeUp", equipmentLev, SendMessageOptions.DontRequireReceiver); 
                    m_model.SendMessage("PutOnWeapon", equipmentLev, SendMessageOptions.DontRequireReceiver);
					StartCoroutine("UpdateAnimation");
				}
				break;
			
			case Constant.ITEM_PET:
				{
					PetAnimalConfigs petConfig = PetManger.instance.getPetAttrsByItemID(m_item.itemId);

					int index = petConfig.getPetEvolutionStep();
					if (index > Constant.PET_EVOLUTION_STEP_2)index = Constant.PET_EVOLUTION_STEP_2;
					// A pet not yet owned is shown at the first evolution step, whatever its
					// stored step.
					index = petConfig.isGet() ? index : Constant.PET_EVOLUTION_STEP_0;
					m_model.SendMessage("playSelectAni", index, SendMessageOptions.DontRequireReceiver);
					StartCoroutine("UpdateAnimation");
				}
				break;
            case Constant.ITEM_WEAPON:
                {
                    CallBack_Void callback = null;
                    RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByWeaponModelID(m_item.itemId);
                    // Same mapping as for roles: a difference of 0, 1 or 2 and more gives 1, 2 or
                    // 3.
                    int weaponID = roleAttr.getCurWeaponItemID() - roleAttr.weaponID >= 2 ? 3 : roleAttr.getCurWeaponItemID() - roleAttr.weaponID + 1;
                    if (m_isHightWeapon)
                    {
                        // The high variant is one step up and still capped at 3: a difference of 0
                        // gives 2, 1 gives 3, and 2 or more gives 3.
                        weaponID = roleAttr.getCurWeaponItemID() - roleAttr.weaponID < 2 ? roleAttr.getCurWeaponItemID() - roleAttr.weaponID + 2 : 3;
                    }
                    CallBack_Void fun = delegate()
                    {
                        m_model.SendMessage("playSelectRoleAni", weaponID, SendMessageOptions.DontRequireReceiver);
                    };

                    GoldenSkinConfig config = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(roleAttr.showIndex);
                    m_model.SendMessage("ShowGoldDress", GoldenSkinManger.s_isShowGoldSkin ? config.isGet() : false, SendMessageOptions.DontRequireReceiver);
                    m_model.SendMessage("SetPlayerId", roleAttr.showIndex - 1, SendMessageOptions.DontRequireReceiver);
                    HowinLog.Log(new object[] { "m_isHightWeapon", m_isHightWeapon, weaponID });
                    WingConfig wingConfig = WingManger.instance.getWingAttrsByItemIDByIndex(roleAttr.showIndex);
                    m_model.SendMessage("ShowWing", wingConfig.isGet(), SendMessageOptions.DontRequireReceiver);
                    // In the pay UI with a transition panel present, the select animation is
                    // handed to the panel's callBack instead of playing now; callback is null, so
                    // fun is what gets handed over.
                    if (DataController.instance.DistinguishPayUI() && TransitionsPanel.instance != null)
                    {
                        TransitionsPanel.instance.callBack = callback ?? fun;
                    }
                    else
                    {
                        m_model.SendMessage("playSelectRoleAni", weaponID, SendMessageOptions.DontRequireReceiver);
                    }
                    StartCoroutine("UpdateAnimation");    
                }
                break;
            case Constant.ITEM_EQUIPMENT:
                {
                    HowinLog.Error(new object[]{"Equipment"});
                    int equipmentLev = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId).getWeaponStepLv();
                    // In the pay UI the weapon animator always runs; outside it, only for item ids
                    // divisible by 3, so 30 runs it and 31 does not. No preview coroutine is
                    // started for equipment.
                    if (DataController.instance.DistinguishPayUI())
                    {
                        m_model.SendMessage("PlayWeaponAnimator", true, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        int equipmentID = m_item.itemId;
                        m_model.SendMessage("PlayWeaponAnimator", equipmentID % 3 == 0, SendMessageOptions.DontRequireReceiver);
                    }
                    
                }
                break;
			case Constant.ITEM_SKIN:
				{
					GoldenSkinConfig config = GoldenSkinManger.instance.getSkinAttrsByItemID(m_item.itemId);
					RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(config.showIndex);
					int equipmentID = Mathf.Max(-1, getDefaultItemIDEquipment() - Constant.WEAPON_ID_FIX);
					int equipmentLev = EquipmentManage.instance.getEquipmentByItemID(roleAttr.getCurWeaponItemID()).getWeaponStepLv();
					WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(roleAttr.wingID);

					// Skins always show the gold dress, whatever s_isShowGoldSkin says.
					m_model.SendMessage("ShowGoldDress", true, SendMessageOptions.DontRequireReceiver);
					m_model.SendMessage("SetPlayerId", roleAttr.showIndex - 1, SendMessageOptions.DontRequireReceiver);
					m_model.SendMessage("ShowWing", wingConfig.isGet(), SendMessageOptions.DontRequireReceiver);

					m_model.SendMessage("playGoldDressRoleAni", equipmentLev, SendMessageOptions.DontRequireReceiver);
					StartCoroutine("UpdateAnimation");
				}
				break;
			default:
				HowinLog.Log(new object[]{"UIModelHelper: " + m_item.tag + " 无动画!"});
				break;
        }
    }

    //播放做音效
    public void RefreshMusic()
    {
        // Plays the selection sound for a newly shown item; the index is the item id minus the
        // category's offset, and skins reuse the role sounds.
        if (!m_isMusicModel) return;

        switch (m_item.tag)
        {
            case Constant.ITEM_ROLE:
                MusicManager.instance.PlayerRoleSelect(m_item.itemId - Constant.ROLE_ID_FIX);
                break;
			case Constant.ITEM_SKIN:
				MusicManager.instance.PlayerRoleSelect(m_item.itemId - Constant.SKIN_ID_FIX);
				break;
            case Constant.ITEM_PET:
                MusicManager.instance.PlaySelectPet(m_item.itemId - Constant.PET_ID_FIX);
                break;
            case Constant.ITEM_WEAPON:
                HowinLog.Log(new object[]{"Weapon"});
                // The pay UI plays one generic equipment sound; otherwise the sound follows the
                // role's current weapon, not the weapon item itself.
                if (DataController.instance.DistinguishPayUI())//付费
                {
                    MusicManager.instance.PlayEquipmentOnly();
                }
                else//免费
                {
                    RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByWeaponModelID(m_item.itemId);
                    MusicManager.instance.PlayEquipmentSelect(roleAttr.getCurWeaponItemID() - Constant.WEAPON_ID_FIX);
                }
                break;
            case Constant.ITEM_BACKPACK :
                MusicManager.instance.PlayBackpackSelect(m_item.itemId - Constant.BACKPACK_ID_FIX);
                break;
			case Constant.ITEM_COMPANION:
				MusicManager.instance.PlayCompanionSelect(m_item.itemId - Constant.COMPANION_ID_FIX);
				break;
			case Constant.ITEM_WING:
				MusicManager.instance.PlaySelectWing(m_item.itemId - Constant.WING_ID_FIX);
				break;
			default:
				HowinLog.Log(new object[]{"UIModelHelper: " + m_item.tag + " 无音效!"});
				break;
        }
    }

	/// <summary>
	/// Behaves like RefreshAnimationSpecialPet except that pets get no UpdateSkin message.
	/// </summary>
	private void RefreshAnimationSpecialPetTrue()
	{
		switch(m_item.tag)
		{
		case Constant.ITEM_ROLE:
			RefreshAniamtionDefaultRole();
			break;
		case Constant.ITEM_PET:
			m_model.SendMessage("stopAllParticle", SendMessageOptions.DontRequireReceiver);
			// A touch plays the touch animation only; otherwise the preview coroutine starts and
			// idle 1 plays, unlike the default pet path, which picks an idle at random.
			if(m_isTouch)
			{
				m_model.SendMessage("playTouch", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				StartCoroutine("UpdateAnimation");
				m_model.SendMessage("playIdleAni", 1, SendMessageOptions.DontRequireReceiver);
			}
			break;
		case Constant.ITEM_WEAPON:
			RefreshAnimationDefaultEquipment();
			break;
		case Constant.ITEM_BACKPACK:
			RefreshAnimationDefaultBackpack();
			break;
		default:
			HowinLog.Log(new object[]{"UIModelHelper:" + m_item.tag + " 无动画!"});
			break;
		}
	}

	/// <summary>
	/// Pet selection animations with a fixed idle 1; after either the touch or the idle animation
	/// the model is also told to update its skin to 1.
	/// </summary>
	protected void RefreshAnimationSpecialPet()
	{
		switch(m_item.tag)
		{
		case Constant.ITEM_ROLE:
			RefreshAniamtionDefaultRole();
			break;
		case Constant.ITEM_PET:
			m_model.SendMessage("stopAllParticle", SendMessageOptions.DontRequireReceiver);
			if(m_isTouch == true)
			{
				m_model.SendMessage("playTouch", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				StartCoroutine("UpdateAnimation");
				m_model.SendMessage("playIdleAni", 1, SendMessageOptions.DontRequireReceiver);
			}
        		m_model.SendMessage("UpdateSkin", 1, SendMessageOptions.DontRequireReceiver);
            break;
		case Constant.ITEM_WEAPON:
			RefreshAnimationDefaultEquipment();
			break;
		case Constant.ITEM_BACKPACK:
			RefreshAnimationDefaultBackpack();
			break;
		default:
			HowinLog.Log(new object[]{"UIModelHelper:" + m_item.tag + " 无动画!"});
			break;
		}
	}
	#region 直接升级屏幕界面动画可消
	/// <summary>
	/// Messages carry underscore-joined ids in which -1 marks an empty slot, and the last field is
	/// 1 here, 2 for equipment and 3 for backpack previews. Role id 4 gives "4_-1_-1_1", and a
	/// touch sends "-1_-1".
	/// </summary>
	private void RefreshAniamtionDefaultRole()
	{
		int roleID = RoleManager.instance.getOldRoleID(m_item.itemId);
		int equipmentID = -1;
		int backpackID = -1;
		if(m_isTouch)
		{
			m_model.SendMessage("playTouch", equipmentID + "_" + backpackID, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			if(m_item.Count>0){
				m_model.SendMessage("playSelectRoleAni", roleID + "_" + equipmentID + "_" + backpackID+ "_" +1, SendMessageOptions.DontRequireReceiver);
			}else{
				m_model.SendMessage("playSelectRoleAni", roleID + "_" + equipmentID + "_" + backpackID+ "_" +1, SendMessageOptions.DontRequireReceiver);
			}
		}
		
    		// Sent after both touch and select, so the water particles are hidden either way.
    		m_model.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
	}
	#endregion

    private void RefreshAnimationDefaultPet()
    {
        m_model.SendMessage("stopAllParticle", SendMessageOptions.DontRequireReceiver);
        if (m_isTouch)//touch暂定
        {
            m_model.SendMessage("playTouch", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            StartCoroutine("UpdateAnimation");
            // Random.Range with int bounds excludes the upper bound, so idle 1, 2 or 3 is picked.
            m_model.SendMessage("playIdleAni", UnityEngine.Random.Range(1, 4), SendMessageOptions.DontRequireReceiver);
        }

    }

    private void RefreshAnimationDefaultEquipment()
    {
		RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemID(getDefaultItemIDRole());
        int roleID = RoleManager.instance.getOldRoleID(roleAttr.itemID);
        // The item's offset within the weapon ids; it is added back when the config is looked up
        // below. The role shown comes from getDefaultItemIDRole, not from the item.
        int equipmentID = m_item.itemId - Constant.WEAPON_ID_FIX;
        int backpackID = -1;
        if (m_isTouch)
        {
            m_model.SendMessage("playTouch", equipmentID + "_" + backpackID, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            m_model.SendMessage("playSelectRoleAni", roleID + "_" + equipmentID + "_" + backpackID + "_" + 2, SendMessageOptions.DontRequireReceiver);
        }

        if (equipmentID != -1)
        {
            EquipmentConfig equiAttr = EquipmentManage.instance.getEquipmentByItemID(equipmentID + Constant.WEAPON_ID_FIX);
            // Sent without SendMessageOptions, so Unity reports an error if nothing on the model
            // receives initWeaponByLevel.
            m_model.SendMessage("initWeaponByLevel",GameHelper.getRebornCount(equiAttr));
        }
    		m_model.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
    }

    private void RefreshAnimationDefaultBackpack()
    {
        RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemID(getDefaultItemIDRole());
        int roleID = RoleManager.instance.getOldRoleID(roleAttr.itemID);
        int equipmentID = -1;
        // The item's offset within the backpack ids fills the backpack slot, and the equipment
        // slot stays -1.
        int backpackID = m_item.itemId - Constant.BACKPACK_ID_FIX;
        if (m_isTouch)
        {
            m_model.SendMessage("playTouch", equipmentID + "_" + backpackID, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            m_model.SendMessage("playSelectRoleAni", roleID + "_" + equipmentID + "_" + backpackID + "_" + 3, SendMessageOptions.DontRequireReceiver);
        }
    		m_model.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
    }

    protected void RefreshAnimationDefault()
    {
		// Wings, skins, equipment and other tags have no default animation and only log.
		switch(m_item.tag)
		{
			case Constant.ITEM_ROLE:
				RefreshAniamtionDefaultRole();
				break;
			case Constant.ITEM_PET:
				RefreshAnimationDefaultPet();
				break;
			case Constant.ITEM_WEAPON:
                {
                    RefreshAnimationDefaultEquipment();
                    break;
                }
            case Constant.ITEM_BACKPACK:
                RefreshAnimationDefaultBackpack();
                break;
            default:
                HowinLog.Log(new object[]{"UIModelHelper:" + m_item.tag + " 无动画!"});
                break;
		}
    }

    /// <summary>
    /// Runs the follow-up preview after a selection animation, chosen by the shown item's tag;
    /// other tags end at once.
    /// </summary>
    IEnumerator UpdateAnimation()
    {
        if (m_item.tag == Constant.ITEM_ROLE)
        {
            // The role preview is replayed every 6 s through RefreshAnimationSpecial, which starts
            // this coroutine again, until the model is gone.
            yield return new WaitForSeconds(6);
            if (m_model != null) RefreshAnimationSpecial();
        }
        else if (m_item.tag == Constant.ITEM_WING)
        {
            // Polls each frame until the idle animation is playing, then waits the longer of the
            // wing select sound and the idle time, so a 2.5 s clip and 1.8 s of idle wait 2.5 s
            // before the skill preview.
            do
            {
                yield return null;
            } while (!LTUIInterface.instance.mInf.IsIdlePlaying(m_model));

            AudioClip audioClip = MusicManager.getAudioClip("wingSelect", m_item.itemId - Constant.WING_ID_FIX);
            if (m_model != null)
            {
                yield return new WaitForSeconds(Mathf.Max(audioClip == null ? 0f : audioClip.length, LTUIInterface.instance.mInf.getIdleTimePlaying(m_model)));
                LTUIInterface.instance.mInf.PreviewScenes_playSkill();
            }
        }
        else if (m_item.tag == Constant.ITEM_PET)
        {
            // Same wait as for wings, using the pet idle check and the pet select sound before the
            // pet skill preview.
            do
            {
                yield return null;
            } while (!LTUIInterface.instance.mInf.IsIdlePetPlaying(m_model));

            AudioClip audioClip = MusicManager.getAudioClip("petSelect", m_item.itemId - Constant.PET_ID_FIX);
            if (m_model != null)
            {
                yield return new WaitForSeconds(Mathf.Max(audioClip == null ? 0f : audioClip.length, LTUIInterface.instance.mInf.getIdleTimePlaying(m_model)));
                LTUIInterface.instance.mInf.PreviewScenes_playPetSkill();
            }
        }
        else if (m_item.tag == Constant.ITEM_WEAPON)
        {
            // Waits for the weapon idle to start and then to end before playing the weapon
            // preview; while the model is missing, the second loop keeps waiting.
            do
            {
                yield return null;
            } while (!LTUIInterface.instance.mInf.IsIdleWeaponPlaying(m_model));

            while (m_model == null || LTUIInterface.instance.mInf.IsIdleWeaponPlaying(m_model))
            {
                yield return null;
            }
            LTUIInterface.instance.PreviewScenes_playWeapon();
        }
        else if (m_item.tag == Constant.ITEM_SKIN)
        {
            // Skins reuse the weapon idle wait and play the weapon preview.
            do
            {
                yield return null;
            } while (!LTUIInterface.instance.mInf.IsIdleWeaponPlaying(m_model));

            while (m_model == null || LTUIInterface.instance.mInf.IsIdleWeaponPlaying(m_model))
            {
                yield return null;
            }
            LTUIInterface.instance.PreviewScenes_playWeapon();
        }
    }


    /// <summary>
    /// Replays upgrade animations on the current model by tag without reloading it; returns at once
    /// when no item is shown, and otherwise expects m_model to exist.
    /// </summary>
    public void playUpgradeAnimation()
    {
        if (m_item == null)
            return;

		if(m_item.tag == Constant.ITEM_ROLE)
        {
            RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemID(m_item.itemId);
            GoldenSkinConfig config = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(roleAttr.showIndex);
            GameObject PrepareForMatchPanel = UIManager.instance.GetPanel("PrepareForMatchPanel");
            // Same test as in RefreshAnimationSpecial, written differently: the panel counts as on
            // only when it exists and is active.
            bool prepareForMatchPanelON = (PrepareForMatchPanel == null) ? false : PrepareForMatchPanel.activeSelf;
            
            
            GameObject PKGameMainPanel = UIManager.instance.GetPanel("PKGameMainPanel");
            bool PKGameMainPanelON = (PKGameMainPanel == null || !PKGameMainPanel.activeSelf) ? false : true;
            
            GameObject UIMainPanel = UIManager.instance.GetPanel("UIMain");
            bool uIMainPanelON = (UIMainPanel == null || !UIMainPanel.activeSelf) ? false : true;
            
            bool isShowGold = false;
            if (config.isGet())
                isShowGold = true;
            else if (GameHelper.isMaxLevel(roleAttr))
            {
                if (!uIMainPanelON && !prepareForMatchPanelON && !PKGameMainPanelON)
                {
                    isShowGold = true;
                }
                else if (uIMainPanelON || prepareForMatchPanelON || PKGameMainPanelON)
                {
                    isShowGold = false;
                }
            }
			m_model.SendMessage("ShowGoldDress", GoldenSkinManger.s_isShowGoldSkin? isShowGold : false, SendMessageOptions.DontRequireReceiver);
			return;
		}
		else if(m_item.tag == Constant.ITEM_PET)
		{
            int index = PetManger.instance.getPetAttrsByItemID(m_item.itemId).getPetEvolutionStep();
            if (index > Constant.PET_EVOLUTION_STEP_2)index = Constant.PET_EVOLUTION_STEP_2;
            //进化动画
            m_model.SendMessage("playLevelUp", SendMessageOptions.DontRequireReceiver);
            //换肤
            m_model.SendMessage("ChangeSkin", index, SendMessageOptions.DontRequireReceiver);
			return;
		} else if (m_item.tag == Constant.ITEM_WEAPON)
        {
            RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByWeaponModelID(m_item.itemId);
            //换回最高级
            int weaponID = roleAttr.getCurWeaponItemID() - roleAttr.weaponID >= 2 ? 3 : roleAttr.getCurWeaponItemID() - roleAttr.weaponID + 1;
            // Unlike RefreshAnimationSpecial, the pay UI on its own also selects the higher weapon
            // step here.
            if (DataController.instance.DistinguishPayUI() || m_isHightWeapon)
            {
                weaponID = roleAttr.getCurWeaponItemID() - roleAttr.weaponID < 2 ? roleAttr.getCurWeaponItemID() - roleAttr.weaponID + 2 : 3;
            }  
            m_model.SendMessage("playSwingWeapon",weaponID,SendMessageOptions.DontRequireReceiver);
            return;
        } else if (m_item.tag == Constant.ITEM_WING)
        {
            WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(m_item.itemId);
            RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(wingConfig.showIndex);
            // The wing level-up plays at the weapon step of the role the wing belongs to.
            int weaponLv = EquipmentManage.instance.getEquipmentByItemID(roleAttr.getCurWeaponItemID()).getWeaponStepLv();
            m_model.SendMessage("playWingLevelUp", weaponLv, SendMessageOptions.DontRequireReceiver); 
            return;
        } else if (m_item.tag == Constant.ITEM_SKIN)
        {
            GoldenSkinConfig goldenSkinConfig = GoldenSkinManger.instance.getSkinAttrsByItemID(m_item.itemId);
            RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(goldenSkinConfig.showIndex);
			m_model.SendMessage("ShowGoldDress", GoldenSkinManger.s_isShowGoldSkin? goldenSkinConfig.isGet() : false, SendMessageOptions.DontRequireReceiver);
			int weaponLv = EquipmentManage.instance.getEquipmentByItemID(roleAttr.getCurWeaponItemID()).getWeaponStepLv();
			m_model.SendMessage("playGoldDressRoleAni", weaponLv, SendMessageOptions.DontRequireReceiver); 
			return;
		} else if (m_item.tag == Constant.ITEM_EQUIPMENT)
        {
            EquipmentConfig equipmentConfig = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
            // The role is found through the equipment config's index, and the animator plays only
            // when this item is that role's current weapon.
            RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(equipmentConfig.index);
            HowinLog.Error(new object[]{"itemId",m_item.itemId,roleAttr.getCurWeaponItemID()});
            if (m_item.itemId == roleAttr.getCurWeaponItemID())
            {
                m_model.SendMessage("PlayWeaponAnimator", true, SendMessageOptions.DontRequireReceiver);
            }
            return;
            
        }
    }


    /**
     * 获取当前图片角色
     */
    private int getDefaultItemIDRole() {
        // Modes other than Default and Special fall through and return 0.
        int itemIDRole = 0;
        switch (m_type) {
            case TypeModelShow.Default:
                itemIDRole = RoleManager.instance.getCurRoleItemID();
                break;
            case TypeModelShow.Special:
                itemIDRole = m_lastRoleItemID;
                break;
        }

        return itemIDRole;
    }
	
	/**
	 * 获取当前装备
	 */
    private int getDefaultItemIDEquipment()
    {	
		return EquipmentManage.instance.getCurEquipmentItemID();
    }

    /// <summary>
    /// Scales start size and start speed of every particle system under an equipment model by the
    /// model's world x-scale, so effects match the model's size: with lossyScale.x of 0.5 a
    /// constant size 2 becomes 1 and a range of 1 to 3 becomes 0.5 to 1.5. Other tags and inactive
    /// objects are untouched; other curve modes are logged and left as they are.
    /// </summary>
    public void AdaptEffectScale(Transform effect)
    {
        string str1 = m_item.tag;
        if ((effect != null) && (str1 == Constant.ITEM_EQUIPMENT))
        {
            if (effect.gameObject.activeSelf)
            {
				ParticleSystem[] ps =effect.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i < ps.Length; i++)
                {
					// MainModule is a view onto the particle system, so assigning startSize and
					// startSpeed through it changes the system itself.
					ParticleSystem.MainModule main =ps[i].main;
					ParticleSystem.MinMaxCurve curve = ps[i].main.startSize;

					if(curve.mode ==ParticleSystemCurveMode.Constant){
						curve.constant *= effect.lossyScale.x;
					}else if(curve.mode ==ParticleSystemCurveMode.TwoConstants){
						curve.constantMax*= effect.lossyScale.x;
						curve.constantMin*= effect.lossyScale.x;
					}else{
						Debug.Log("曲线暂不处理"+curve.mode);
					}
					main.startSize= curve;

					curve = ps[i].main.startSpeed;
					if(curve.mode ==ParticleSystemCurveMode.Constant){
						curve.constant *= effect.lossyScale.x;
					}else if(curve.mode ==ParticleSystemCurveMode.TwoConstants){
						curve.constantMax*= effect.lossyScale.x;
						curve.constantMin*= effect.lossyScale.x;
					}else{
						Debug.Log("曲线暂不处理"+curve.mode);
					}
					main.startSpeed= curve;
                }
                // Restarts the scaled systems so the new values take effect from their first
                // particle.
                this.PlayEffect(ps);
            }
        }
    }

    /// <summary>
    /// Systems already playing are stopped and cleared first, so every system restarts from empty
    /// instead of keeping particles emitted at the old scale.
    /// </summary>
    private void PlayEffect(ParticleSystem[] particles)
    {
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i].isPlaying)
                {
                    particles[i].Stop();
                    particles[i].Clear();
                }
                particles[i].Play();
            }
        }
    }
    #region 界面表演专用unity调用方法
    /// <summary>
    /// Does nothing without a model; the message is sent without options, so a model lacking a
    /// PlayUIStand receiver makes Unity report an error.
    /// </summary>
    public void playUIStand()
    {
        if (m_model == null) return;
        m_model.SendMessage("PlayUIStand", 1);
    }
	#endregion
}

/// <summary>
/// Display modes read by Refresh and RefreshAnimation to pick an animation branch; Default and
/// Special also decide in getDefaultItemIDRole which role hats, backpacks and equipment are shown
/// on.
/// </summary>
public enum TypeModelShow {
    //全部
    Default,
    //根据选中来
    Special,
    SpeciclPet,
    //选中
    SpeciclPetTrue,
    //特殊附属装备界面 只显示装备
    SpecielEquipment
}
