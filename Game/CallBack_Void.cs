/// <summary>
/// A callback with no argument and no result (a finished move, animation or delay).
/// </summary>
public delegate void CallBack_Void();
