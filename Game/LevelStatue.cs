/// <summary>
/// A level's saved state (ModelLevelMessage.mStatue); 0, the saved default, is a level not open yet.
/// </summary>
public enum LevelStatue
{
    Open = 1,
}
