/// <summary>
/// A callback told whether the deal or panel it waited for succeeded.
/// </summary>
public delegate void CallBack_Void_B(bool result);
