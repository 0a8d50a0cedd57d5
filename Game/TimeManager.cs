using System;

/// <summary>
/// The date, by the device's clock.
/// </summary>
public static class TimeManager
{
    /// <summary>
    /// Today's day of the year, 1 to 366.
    /// </summary>
    public static int getTodayOfYear()
    {
        return DateTime.Now.DayOfYear;
    }

    /// <summary>
    /// The hour of the day from which the rank list (UserInfoManager) may be rolled again on a new
    /// day: midnight.
    /// </summary>
    public const int c_refreshListHour = 0;

    public static bool canRefreshList()
    {
        return DateTime.Now.Hour >= c_refreshListHour;
    }
}
