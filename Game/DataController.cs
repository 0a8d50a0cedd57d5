using UnityEngine;

/// <summary>
/// The manager of the player's data that lives through every scene: it sets itself up when it
/// wakes (kept across scene loads, the saved data read), keeps the texture the model previews are
/// drawn into and the switches the server sends for the pay screens.
/// </summary>
public class DataController : MonoBehaviour
{
    public static DataController instance;

    /// <summary>
    /// The texture the preview camera draws the models into, the size of the screen.
    /// </summary>
    public RenderTexture m_render;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        if (m_render == null)
            m_render = new RenderTexture(Screen.width, Screen.height, 24);
        initGameData();
    }

    /// <summary>
    /// Frees what scenes no longer use.
    /// </summary>
    public static void GCCollect()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Reads the saved data, the item table and the skill table.
    /// </summary>
    public void initGameData()
    {
        GameDataManager.Initialize();
        SkillManager.instance.Initialize();
        Debug.Log("DataController: " + ItemManager.instance.ItemCount + " items from " + ItemManager.c_fileName
            + ", stamina " + PhysicalSystem.instance.getPhysicalPoint() + "/" + PhysicalSystem.instance.getPhysicalLimit());
    }

    /// <summary>
    /// PlayerPrefs writes every value as it is set; this writes them out once more. isUpload asks
    /// for a copy on the game's server, which there is none of here.
    /// </summary>
    public void SaveGameData(bool isUpload)
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Whether the pay build's layout of the model screens is used (server switch, off by default).
    /// </summary>
    public bool DistinguishPayUI()
    {
        return GameHelper.GetIntParamNet("distinguishPayUI", 0) == 1;
    }

    /// <summary>
    /// Whether the review layout is used: no upgrade tips and no push-to-buy buttons (server
    /// switch, off by default).
    /// </summary>
    public bool UseValidateUI()
    {
        return GameHelper.GetIntParamNet("useValidateUI", 0) == 1;
    }

    /// <summary>
    /// Whether the models wear their wings in a run (server switch, on by default).
    /// </summary>
    public bool GetWingStatus()
    {
        return GameHelper.GetIntParamNet("showWing", 1) == 1;
    }

    /// <summary>
    /// Hides the unlock, skin-unlock and upgrade buttons in the review layout.
    /// </summary>
    public void HidePushButtons(GameObject unlock, GameObject unlockSkin, GameObject upgrade)
    {
        if (!UseValidateUI())
            return;
        unlock.SetActive(false);
        unlockSkin.SetActive(false);
        upgrade.SetActive(false);
    }

    /// <summary>
    /// The power of a blood, attack and defense: their sum.
    /// </summary>
    public int CalculatePowerAddition(int blood, int attack, int defense)
    {
        return blood + attack + defense;
    }
}
