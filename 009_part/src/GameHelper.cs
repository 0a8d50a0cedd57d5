using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's shared helpers: what build this is, the server's parameters, the levels of pay rows
/// and of their tables, and small object and sprite helpers.
/// </summary>
public static class GameHelper
{
    /// <summary>
    /// True in the game as the player runs it, from the loading scene on; a scene tried out alone
    /// takes its inspector values instead (GameControl).
    /// </summary>
    public static bool isGame = true;

    /// <summary>The TV-box build; this is not one.</summary>
    public static bool IsIPTV = false;

    /// <summary>A carrier (operator) build; this is not one.</summary>
    public static bool isOperator = false;

    public static bool IsIOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    /// <summary>
    /// The server's int parameter key; def when the server sent none or not a number.
    /// </summary>
    public static int GetIntParamNet(string key, int def)
    {
        int value;
        return int.TryParse(ServerData.GetStringParam(key, null), out value) ? value : def;
    }

    public static int GetIntParam(string key, int def)
    {
        return GetIntParamNet(key, def);
    }

    /// <summary>
    /// The index-th part of str split at separator ("10,20,30" and 1 give "20").
    /// </summary>
    public static string SplitByIndex(string str, int index, char separator = ',')
    {
        return str.Split(separator)[index];
    }

    /// <summary>
    /// Whether the behaviour is enabled on an active object.
    /// </summary>
    public static bool isOnEnable(MonoBehaviour behaviour)
    {
        return behaviour != null && behaviour.isActiveAndEnabled;
    }

    /// <summary>
    /// A shown copy of template beside it (same parent, same local place).
    /// </summary>
    public static GameObject InstantiateObject(GameObject template)
    {
        GameObject obj = Object.Instantiate(template, template.transform.parent, false);
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Destroys a copy made by InstantiateObject (after delay seconds); the template stays.
    /// </summary>
    public static void DestroyObject(GameObject obj, GameObject template, float delay = 0f)
    {
        if (obj != template)
            Object.Destroy(obj, delay);
    }

    public static void SetSpriteCustom(Image image, string spriteName)
    {
        ImageUtil.SetSprite(image, spriteName);
    }

    public static void SetSpriteCustom(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    /// <summary>
    /// The row's level: its item's level, and its first level while it has none (not owned yet).
    /// </summary>
    public static int getLevel(IPayData data)
    {
        return Mathf.Max(data.Iitem.Level, data.getMinLevel());
    }

    public static bool isMaxLevel(IPayData data)
    {
        return getLevel(data) >= data.getMaxLevel();
    }

    public static IPayData getDataByItemID(IPayDataManager manager, int itemID)
    {
        return manager.getDataByItemID(itemID);
    }

    public static IPayData getDataCurrent(IPayDataManager manager)
    {
        return manager.getDataCurrent();
    }

    public static bool isEmptyCurrent(IPayDataManager manager)
    {
        return manager.getDataCurrent() == null;
    }

    /// <summary>
    /// The rows the player can still unlock (not owned).
    /// </summary>
    public static List<IPayData> getListAvailableUnlock(IPayDataManager manager)
    {
        return manager.getListData().FindAll(data => !data.isGet());
    }

    /// <summary>
    /// The rows the player owns.
    /// </summary>
    public static List<IPayData> getListAvailableIsGet(IPayDataManager manager)
    {
        return manager.getListData().FindAll(data => data.isGet());
    }
}
