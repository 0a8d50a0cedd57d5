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
}
