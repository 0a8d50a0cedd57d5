/// <summary>
/// The graphics quality: isLow leaves out the costly effects (the fog).
/// </summary>
public static class QualityManager
{
    public static bool isLow = false;
}
