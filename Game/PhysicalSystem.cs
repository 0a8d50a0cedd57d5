using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Stamina: the count of item Physical. Below the limit it comes back one point every
/// c_recoverSeconds of wall-clock time, also while the game is closed (the time of the last point
/// is kept in PlayerPrefs); at or above the limit it does not grow. Points are bought with
/// diamonds; unlimited stamina is bought with money, through the billing path.
/// </summary>
public class PhysicalSystem
{
    public const int c_limit = 30;
    public const int c_recoverSeconds = 300;
    public const int c_diamondPerPoint = 1;
    const string c_keyRecoverTime = "physical_recover_time";
    const string c_keyPermanent = "physical_permanent";

    static PhysicalSystem _instance;
    public static PhysicalSystem instance
    {
        get
        {
            if (_instance == null)
                _instance = new PhysicalSystem();
            return _instance;
        }
    }

    /// <summary>The wall clock, in seconds; a test may set another.</summary>
    public static Func<long> Now = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    long lastRecoverTime
    {
        get
        {
            long t;
            return long.TryParse(PlayerPrefs.GetString(c_keyRecoverTime), NumberStyles.Integer, CultureInfo.InvariantCulture, out t) ? t : Now();
        }
        set { PlayerPrefs.SetString(c_keyRecoverTime, value.ToString(CultureInfo.InvariantCulture)); }
    }

    /// <summary>
    /// Adds the points come back since the last one, up to the limit.
    /// </summary>
    void recover()
    {
        long now = Now();
        int point = ItemManager.instance.GetItem(ItemID.Physical).Count;
        if (point >= c_limit)
        {
            lastRecoverTime = now;
            return;
        }
        long last = Math.Min(lastRecoverTime, now);
        int gained = (int)Math.Min((now - last) / c_recoverSeconds, c_limit - point);
        if (gained > 0)
            ItemManager.instance.AddItem(ItemID.Physical, gained);
        lastRecoverTime = point + gained >= c_limit ? now : last + (long)gained * c_recoverSeconds;
    }

    public int getPhysicalPoint()
    {
        recover();
        return ItemManager.instance.GetItem(ItemID.Physical).Count;
    }

    public int getPhysicalLimit()
    {
        return c_limit;
    }

    /// <summary>
    /// Seconds until the next point comes back; 0 at the limit.
    /// </summary>
    public int getPhysicalRecoverRemainTime()
    {
        if (getPhysicalPoint() >= c_limit)
            return 0;
        return (int)(c_recoverSeconds - (Now() - lastRecoverTime));
    }

    /// <summary>
    /// Buys point stamina for c_diamondPerPoint diamonds each; false, and nothing bought, without
    /// the diamonds.
    /// </summary>
    public bool buyPhysicalByPoint(int point)
    {
        if (!ItemManager.instance.UseItem(ItemID.DIAMOND, point * c_diamondPerPoint))
            return false;
        recover();
        ItemManager.instance.AddItem(ItemID.Physical, point);
        return true;
    }

    /// <summary>
    /// Unlimited stamina is bought with money, through the billing path (PaymentManager), which is
    /// not in the game yet: nothing is bought.
    /// </summary>
    public bool buyPermanent()
    {
        Debug.Log("PhysicalSystem: no billing path, unlimited stamina not bought");
        return false;
    }

    /// <summary>
    /// Whether unlimited stamina was bought.
    /// </summary>
    public bool isPermanent()
    {
        return PlayerPrefs.GetInt(c_keyPermanent) == 1;
    }
}
