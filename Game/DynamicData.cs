/// <summary>
/// Values of the run as it goes: RunTime is the wave now being fought, counted from 1.
/// </summary>
public static class DynamicData
{
    public static int RunTime;
}
