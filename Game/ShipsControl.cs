/*
 * Builds the player character and the optional pet under their container objects, using loadout
 * ids from GameDataManager. It then hands them to PlayerControl, and hands the pet to PetControl,
 * or in PK mode to the player's pkPetCtrl. When GameHelper.isGame is true, models come from
 * GameModelHelper. Otherwise they are instantiated from Resources prefabs. Init stores a one-shot
 * callback, builds the player and then the pet, and only then initializes Healthy.
 * ResurrectionRefresh reapplies weapon, dress and wing to the existing player and rebuilds only
 * the pet.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipsControl : MonoBehaviour
{
	public Healthy healthy;
    [HideInInspector]
	public GameObject Player;
	public GameObject PlayerContainer;
    [HideInInspector]
	public DriverModelController driverModelCtrl;
    [HideInInspector]
	public GameObject Pet = null;
	public GameObject PetContainer = null;
	public GameObject DriverContainer = null;
	public GameObject shadowObj;

	public bool isHavePet = false;
	public bool isHaveDriver = false;
    public int playerId = -1;
    public int petId = -1;
    public int driverId = -1;
    public int weaponId = -1;
    public int skinId = -1;
    public int bagId = -1;

    public delegate void OnPlayerInitCallback();
    /// <summary>
    /// Fired once at the end of a successful createPlayer and then cleared. Later rebuilds, such as
    /// UpgradeRoleInGame, therefore do not re-run the caller's load chain.
    /// </summary>
    private OnPlayerInitCallback onPlayerInitCallback;

	public Dictionary<int, int> playerHealty;
    public void Init(OnPlayerInitCallback _callback)
    {
        onPlayerInitCallback = _callback;
        // The callback fires inside this call, before createPet runs and before healthy.Init, so
        // the caller sees a player but no pet yet.
        initShips();
        if (healthy == null)
            healthy = GetComponent<Healthy>();
        if (healthy != null)
            healthy.Init();
    }

    public void hideShadow()
	{
		if (shadowObj != null)
			shadowObj.SetActive (false);
	}

	public void showShadow()
	{
		if (shadowObj != null)
			shadowObj.SetActive (true);
	}
    void Awake()
    {
        playerHealty = new Dictionary<int, int>();
    }

    public void initShips()
    {
        playerId = GameDataManager.getCurrentRoleIndex();
        skinId = RoleManager.instance.getNewSkinID();
        bagId = GameDataManager.getVali(G_DataType.LEVEL_BAG, false);
        petId = GameDataManager.getVali(G_DataType.LEVEL_PET, false);
        // The stored driver value is offset by 930, so a stored 931 gives driverId 1.
        driverId = GameDataManager.getVali(G_DataType.LEVEL_DRIVER, false) - 930;
        weaponId = GameDataManager.getVali(G_DataType.LEVEL_WEAPON, false);

        HowinLog.Log("initShips.driverId",driverId, GameDataManager.getVali(G_DataType.LEVEL_DRIVER, false), 930);
        HowinLog.Log("initShips.PlayerId:" + playerId);
        HowinLog.Log("initShips.petId:" + petId);
        createPlayer();
        createPet();
        // In PK mode the pet is built and registered, then its container is hidden.
        if (isHavePet && GameControl.instance.isPKMode)
        {
            PetContainer.SetActive(false);
        }
    }
  
    /// <summary>
    /// Keeps the current playerId and player model and only refreshes the equipment on them. The
    /// pet, by contrast, is destroyed and recreated.
    /// </summary>
    public void ResurrectionRefresh()
    {
        skinId = RoleManager.instance.getNewSkinID();
        bagId = GameDataManager.getVali(G_DataType.LEVEL_BAG, false);
        petId = GameDataManager.getVali(G_DataType.LEVEL_PET, false);
        driverId = GameDataManager.getVali(G_DataType.LEVEL_DRIVER, false) - 930;
        weaponId = GameDataManager.getVali(G_DataType.LEVEL_WEAPON, false);

        HowinLog.Log("initShips.driverId", driverId, GameDataManager.getVali(G_DataType.LEVEL_DRIVER, false), 930);
        HowinLog.Log("initShips.PlayerId:" + playerId);
        HowinLog.Log("initShips.petId:" + petId);
        PlayerControl.Instance.characterModelCtrl.PutOnWeapon(weaponId);
        PlayerControl.Instance.characterModelCtrl.ShowGoldDress(GameDataManager.getVali(G_DataType.LEVEL_GOLDDRESS, false) == 1);
        if(GameHelper.isGame)
        {
            PlayerControl.Instance.characterModelCtrl.isWingShow = DataController.instance.GetWingStatus();
        }
        PlayerControl.Instance.characterModelCtrl.ShowWing(PlayerControl.Instance.characterModelCtrl.isWingShow);
        PlayerControl.Instance.playerAction.ChangeWeaponEffect(weaponId);
        createPet();
        if(isHavePet)
        {
            // A recreated pet gets the ground's current left and right limits so it stays within
            // the present lane bounds.
            PetControl.instance.SetPetLimited(GroundManager.instance.curLeftLimit, GroundManager.instance.curRightLimit);
        }
    }
    /// <summary>
    /// Full rebuild of player and pet. The init callback was already cleared, so it does not fire
    /// again.
    /// </summary>
    public void UpgradeRoleInGame()
    {
        initShips();
    }

    void createPlayer()
    {
        HowinLog.Log("createPlayer:" + playerId);
        if (Player != null)
        {
            // Destroy takes effect at the end of the frame, so the old model can still exist
            // briefly beside the new one.
            Destroy(Player);
            Player = null;
        }

        GameModelHelper gameModelHelper = null;
        GameObject model = null;
        if(GameHelper.isGame)
        {
            gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Players);
        }
        if (gameModelHelper == null)
        {
            Player = Instantiate(Resources.Load("Players/Prefab/PlayerPrefab", typeof(GameObject))) as GameObject;
            // Prefab names are one-based, so playerId 0 loads Player_1.
            model =  Instantiate(Resources.Load("Players/Model/Player_" + (playerId + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            model.transform.parent = Player.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            model.transform.localScale = Vector3.one;
        }
        else
        {
            // Ids below Constant.ROLE_ID_FIX get the offset added, so both the raw and the offset
            // form of a role id load the same model.
            ModelInfoItem player = gameModelHelper.loadModle(playerId < Constant.ROLE_ID_FIX ? (playerId + Constant.ROLE_ID_FIX) : playerId);
            if (player.modelObj == null)
            {
                HowinLog.Error("人物模型加载失败！！！");
                if (UIManager.instance != null)
                    UIManager.instance.showAlertTip("当前选择角色发生错误，使用默认角色进行游戏！");
               
                // Retries with role 0 and skin 0, unless role 0 itself failed. The return stops the
                // failed pass from continuing with a null model.
                if (playerId != 0)
                {
                    playerId = 0;
                    skinId = 0;
                    createPlayer();
                }
                return;
            }
            Player = player.modelObj;
            // The visible model is taken to be the first child of the loaded object, which is
            // where the Resources path parents it too.
            model = Player.transform.GetChild(0).gameObject;
        }

        Player.transform.parent = PlayerContainer.transform;
        Player.transform.localPosition = Vector3.zero;
        Player.transform.localRotation = Quaternion.identity;
        Player.transform.localScale = Vector3.one;
        ModelControl playerModelCtrl = model.GetComponent<ModelControl>();
        if (playerModelCtrl == null)
           playerModelCtrl = model.AddComponent<ModelControl>();
        // Stored one-based. The same number picks the XML file, so playerId 0 reads
        // data/PlayerModelData_1.
        playerModelCtrl.playerID = playerId + 1;
        ModelControlData data = XMLReader<ModelControlData>.ImportXMLDataInPlayingMode("data/PlayerModelData_" + playerModelCtrl.playerID);
        // Without an XML file the ModelControl keeps its existing values.
        if(data!=null)
        {
            data.Deserialize(playerModelCtrl);
        }
        PlayerControl.Instance.characterModelCtrl = Player.GetComponent<PlayerModelController>();
        if (PlayerControl.Instance.characterModelCtrl != null)
        {
            PlayerControl.Instance.characterModelCtrl.init();
            PlayerControl.Instance.characterModelCtrl.LoadAndShowEffect(playerId);
            PlayerControl.Instance.characterModelCtrl.ChangeAnimatorController(playerId);
            PlayerControl.Instance.characterModelCtrl.PutOnWeapon(weaponId);
            PlayerControl.Instance.characterModelCtrl.ShowGoldDress(GameDataManager.getVali(G_DataType.LEVEL_GOLDDRESS, false) == 1);
            if(GameHelper.isGame)
            {
                PlayerControl.Instance.characterModelCtrl.isWingShow = DataController.instance.GetWingStatus();
            }
            PlayerControl.Instance.characterModelCtrl.ShowWing(PlayerControl.Instance.characterModelCtrl.isWingShow);
            PlayerControl.Instance.characterModelCtrl.SetPlayerId(playerId);
        }
        PlayerControl.Instance.Init(playerModelCtrl);
        PlayerControl.Instance.characterModelCtrl.SetInteger("weaponId", weaponId);
		if(healthy)
        healthy.renders = this.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (onPlayerInitCallback != null)
            onPlayerInitCallback();
        // Cleared after firing. If the fallback to role 0 also fails, the callback never fires and
        // the caller's chain stalls.
        onPlayerInitCallback = null;
    }


    public void createPet()
    {   
        HowinLog.Log("createPet:" + petId);

        // Reset first so that every early return below leaves the flag false.
        isHavePet = false;
        if (Pet != null)
        {
            Destroy(Pet);
            Pet = null;
        }

        // A negative id means no pet. The container is hidden and LEVEL_PET is left unchanged.
        if (petId < 0)
        {
            PetContainer.SetActive(false);
            return;
        }
        else
        {
            GameModelHelper gameModelHelper = null;
            if (GameHelper.isGame)
               gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pets);

            if (gameModelHelper == null)
            {
                Pet = Instantiate(Resources.Load("Pets/Prefab/PetPrefab", typeof(GameObject))) as GameObject;
                GameObject model = Instantiate(Resources.Load("Pets/Model/Pet_" + (petId + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                model.transform.parent = Pet.transform;
                model.transform.localPosition = Vector3.zero;
                model.transform.localRotation = Quaternion.identity;
                model.transform.localScale = Vector3.one;
            }
            else
            {
                // Same offset rule as the player: ids below Constant.PET_ID_FIX get it added.
                ModelInfoItem pet = gameModelHelper.loadModle(petId < Constant.PET_ID_FIX ? petId + Constant.PET_ID_FIX : petId);
                if (pet.modelObj == null)
                {
                    // A failed managed load only hides the container. Unlike the Resources branch,
                    // it does not write -1 to LEVEL_PET.
                    PetContainer.SetActive(false);
                    return;
                }
                Pet = pet.modelObj;
            }
            
            if (Pet)
            {
                PetContainer.SetActive(true);
                Pet.transform.parent = PetContainer.transform;
                Pet.transform.localPosition = Vector3.zero;
                Pet.transform.localRotation = Quaternion.identity;
                Pet.transform.localScale = Vector3.one;

                // Decides which controller owns the pet. Pause and Resume in GameControl follow
                // the same split.
                if(GameControl.instance != null && GameControl.instance.isPKMode)
                {
                    PlayerControl.Instance.pkPetCtrl.petModelCtrl = Pet.GetComponent<PetModelController>();
                    if (PlayerControl.Instance.pkPetCtrl.petModelCtrl != null)
                    {
                        PlayerControl.Instance.pkPetCtrl.petModelCtrl.init();
                        PlayerControl.Instance.pkPetCtrl.petModelCtrl.ChangeSkin(DataSaveManger.instance.GetVal(GameData_Type.Data_PetUseSkin));
                    }
                    PlayerControl.Instance.pkPetCtrl.Init(petId);
                }
                else
                {
                    PetControl.instance.petModelCtrl = Pet.GetComponent<PetModelController>();
                    if (PetControl.instance.petModelCtrl != null)
                    {
                        PetControl.instance.petModelCtrl.init();
                        PetControl.instance.petModelCtrl.ChangeSkin(DataSaveManger.instance.GetVal(GameData_Type.Data_PetUseSkin));
                    }
                    PetControl.instance.Init(petId);
                }
                isHavePet = true;
                // Writes the id back so later reads of LEVEL_PET match the pet that actually
                // exists.
                GameDataManager.setVal(G_DataType.LEVEL_PET, petId);
                Pet.SetActive(true);
                if (GameControl.instance.isPKMode)//pk模式下宠物改层
                {
                    HowinMonoUtil.SetLayer(Pet, LayerMask.NameToLayer("Player"));
                }
            }
            else
            {
                // Reached when the Resources branch produced nothing. Storing -1 makes the next
                // createPet skip the pet.
                GameDataManager.setVal(G_DataType.LEVEL_PET, -1);
                PetContainer.SetActive(false);
            }
        }
    }
}
