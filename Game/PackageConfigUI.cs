using System;

/// <summary>
/// One gift pack (Resources/packageConfig.json), bought once through its unlock pay config.
/// giftItemCount holds the counts the pack's panel shows (for the lucky pack: the pack itself,
/// gold, diamonds).
/// </summary>
[Serializable]
public class PackageConfigUI : PayDataConfig
{
    /// <summary>Whether the pay panels show their big buy button; this build does not.</summary>
    public static bool s_isBigButton = false;

    /// <summary>Whether the pay panels show their special buy text; this build does not.</summary>
    public static bool s_isShowSpecialText = false;

    public int[] giftItemCount;

    public int[] getGiftItemCount()
    {
        return this.giftItemCount;
    }
}
