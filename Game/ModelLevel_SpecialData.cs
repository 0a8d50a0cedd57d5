/// <summary>
/// Holds plain integer fields for one special-level entry and has no behavior.
/// </summary>
public class ModelLevel_SpecialData
{
    public int levelId;
    public int positionId;
    public int typeId;
    public int time;
    public int enterLevelId;
}
