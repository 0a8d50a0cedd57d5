using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the models of one kind of item (one ItemIDCustom start) from Resources: the item at
/// start + i is the asset &lt;folder&gt;_&lt;i + 1&gt;, as the Resources fallbacks in ShipsControl and
/// PKAIControl number Players/Model/Player_1 and Pets/Model/Pet_1. Each kind also has a default
/// model, &lt;folder&gt;_Default, shown by callers that ask for it when an item has no model.
/// </summary>
public class GameModelHelper
{
    /// <summary>
    /// The loading screen's progress (0..1), set each frame by LoadingGameUI.
    /// </summary>
    public static float m_Progress;

    private const string c_pathGift = "Package/Model/Gift";

    private static Dictionary<ItemIDCustom, GameModelHelper> s_helpers;

    private int m_start;
    private string m_path;

    private GameModelHelper(ItemIDCustom start, string path)
    {
        m_start = (int)start;
        m_path = path;
    }

    /// <summary>
    /// The helper of the kind that starts at start; null for a start with no models.
    /// </summary>
    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom start)
    {
        if (s_helpers == null)
        {
            s_helpers = new Dictionary<ItemIDCustom, GameModelHelper>();
            add(ItemIDCustom.ITEM_ROLE_START, "Players/Model/Player");
            add(ItemIDCustom.ITEM_PET_START, "Pets/Model/Pet");
            add(ItemIDCustom.ITEM_WEAPON_START, "Weapons/Model/Weapon");
            add(ItemIDCustom.ITEM_WING_START, "Wings/Model/Wing");
            add(ItemIDCustom.ITEM_WING_MODEL, "Wings/Model/WingModel");
            add(ItemIDCustom.ITEM_SKIN_START, "Skins/Model/Skin");
            add(ItemIDCustom.ITEM_SHIP_START, "Ships/Model/Ship");
        }
        GameModelHelper helper;
        s_helpers.TryGetValue(start, out helper);
        return helper;
    }

    private static void add(ItemIDCustom start, string path)
    {
        s_helpers[start] = new GameModelHelper(start, path);
    }

    /// <summary>
    /// The gift box model, a new copy.
    /// </summary>
    public static GameObject loadModelGift()
    {
        return Object.Instantiate(Resources.Load<GameObject>(c_pathGift));
    }

    public bool HasModel(int itemID)
    {
        return Resources.Load<GameObject>(getPath(itemID)) != null;
    }

    /// <summary>
    /// A new copy of the item's model; when it has none, a copy of the kind's default model if
    /// isDefault, else nothing.
    /// </summary>
    public ModelInfoItem loadModle(int itemID, bool isDefault = false)
    {
        ModelInfoItem info = new ModelInfoItem();
        if (HasModel(itemID))
        {
            info.modelObj = Object.Instantiate(Resources.Load<GameObject>(getPath(itemID)));
        }
        else if (isDefault)
        {
            info.defaultObj = Object.Instantiate(Resources.Load<GameObject>(m_path + "_Default"));
        }
        return info;
    }

    private string getPath(int itemID)
    {
        return m_path + "_" + (itemID - m_start + 1);
    }
}
