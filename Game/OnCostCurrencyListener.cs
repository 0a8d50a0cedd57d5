/// <summary>
/// Asked when the player lacks count of a currency for the request reqCode: it offers a way to
/// get it (with message) and tells onResult whether the player got it.
/// </summary>
public interface OnCostCurrencyListener
{
    void OnCost(int reqCode, ItemID itemId, int count, string message, CallBack_Void_B onResult);
}
