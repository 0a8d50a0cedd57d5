using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's values by G_DataType. The player's choices and progress are kept in PlayerPrefs
/// (key "G_DataType_" + the key's name) as soon as they are set; the run's values (from
/// BASIC_SCORE on) live in memory and start again at ResetInGame. A value never set reads 0, the
/// role the first role (index 0) and the pet none (-1).
/// </summary>
public static class GameDataManager
{
    static readonly Dictionary<G_DataType, int> values = new Dictionary<G_DataType, int>();
    static bool loaded;

    /// <summary>
    /// The channel this build is made for.
    /// </summary>
    static GameChannel channel = GameChannel.None;

    static bool isSaved(G_DataType type)
    {
        return type < G_DataType.BASIC_SCORE;
    }

    static string prefsKey(G_DataType type)
    {
        return "G_DataType_" + type;
    }

    /// <summary>
    /// Reads the saved values again from PlayerPrefs.
    /// </summary>
    public static void Initialize()
    {
        values.Clear();
        for (G_DataType type = G_DataType.HERO; type < G_DataType.BASIC_SCORE; type++)
        {
            if (PlayerPrefs.HasKey(prefsKey(type)))
                values[type] = PlayerPrefs.GetInt(prefsKey(type));
        }
        loaded = true;
    }

    /// <summary>
    /// Starts the run's values again; the saved ones stay.
    /// </summary>
    public static void ResetInGame()
    {
        for (G_DataType type = G_DataType.BASIC_SCORE; type <= G_DataType.isInStory; type++)
            values.Remove(type);
    }

    /// <summary>
    /// isCheck logs a warning when the value was never set (the callers pass false for the
    /// player's choices, which may not be made yet).
    /// </summary>
    public static int getVali(G_DataType type, bool isCheck = true)
    {
        if (!loaded)
            Initialize();
        int value;
        if (values.TryGetValue(type, out value))
            return value;
        if (isCheck)
            Debug.LogWarning("GameDataManager: " + type + " was never set");
        switch (type)
        {
            case G_DataType.LEVEL_PLAYER:
                return Constant.ROLE_ID_FIX;
            case G_DataType.LEVEL_PET:
                return -1;
            default:
                return 0;
        }
    }

    public static void setVal(G_DataType type, int value)
    {
        if (!loaded)
            Initialize();
        values[type] = value;
        if (isSaved(type))
            PlayerPrefs.SetInt(prefsKey(type), value);
    }

    public static void addVal(G_DataType type, int value)
    {
        setVal(type, getVali(type, false) + value);
    }

    /// <summary>
    /// The 0-based index of the role in use: LEVEL_PLAYER holds its item id.
    /// </summary>
    public static int getCurrentRoleIndex()
    {
        return getVali(G_DataType.LEVEL_PLAYER, false) - Constant.ROLE_ID_FIX;
    }

    public static GameChannel getCurrentChannel()
    {
        return channel;
    }

    /// <summary>
    /// The mode the menus are in: 0 for the levels, Constant.GAMEMODE_PK from the PK's main panel
    /// on (PKGameMainPanel and UIMain set it).
    /// </summary>
    static int gameMode;

    public static int GetCurrentGameMode()
    {
        return gameMode;
    }

    public static void SetCurrentGameMode(int mode)
    {
        gameMode = mode;
    }
}
