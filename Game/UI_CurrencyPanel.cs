/*
 * Currency bar panel that forwards its purchase buttons to ModelLevelUIController. It listens for
 * item count changes and refreshes only when the diamond or coin counts change.
 */
using UnityEngine;

public class UI_CurrencyPanel : MonoBehaviour
{
    void Awake()
    {

        RefreshCurrency();
        // Added in Awake and removed in OnDestroy, so the dispatcher does not keep calling a
        // destroyed panel.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }
    void OnDestroy()
    {
        
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }


    public void OnClickPurchaseDiamond()
    {
        ModelLevelUIController.ModelLevelImpl.PurchaseDiamond();

    }
    public void OnClickPurchaseCoin()
    {
        ModelLevelUIController.ModelLevelImpl.PurchaseCoin();
      
    }





    #region Message Handle
    void RefreshCurrency()
    {
    }
    #endregion

    public void OnItemCountChangeEvent(System.Object sender, GameEvent evet)
    {
        // A hard cast, so any other GameEvent type sent under this name throws
        // InvalidCastException.
        ItemCountChangeEvent itemCountEvt = (ItemCountChangeEvent)evet;
        if (itemCountEvt.itemId == ItemID.存档钻石 || itemCountEvt.itemId == ItemID.存档金币)
        {
            RefreshCurrency();
        }

    }


}
