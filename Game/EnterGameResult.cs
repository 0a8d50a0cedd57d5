/// <summary>
/// Whether a level can be entered (ModelLevelManager.CheckCanGame).
/// </summary>
public enum EnterGameResult
{
    Success,
    Last_Level_Not_Complete,
    Lock_Physical,
}
