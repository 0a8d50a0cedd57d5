/// <summary>
/// Gives the data a main menu bottom button shows (UIMainBottomButton.init).
/// </summary>
public delegate UIMainBottomButtonData Callback_UIMainBottomButtonDta_V();
