/*
 * Handles a shortfall of an item during a cost check by either approving at once or showing a
 * dialog that offers to buy the missing amount, or to watch a video for a free reward. The item id
 * is kept in a field so the later video callback knows which reward to grant.
 */
using UnityEngine;

public class CostCurrencyListener : OnCostCurrencyListener
{

    private ItemID itemId;
    public void OnCost(int reqCode, ItemID itemId, int requestCount, string message, CallBack_Void_B onResult)
    {
        // An empty message returns without calling onResult, so the caller gets no answer.
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        // Code 100 approves without a dialog only when a callback exists; otherwise the dialog
        // still opens.
        if (reqCode == 100)
        {
            if (onResult != null)
            {
                onResult(true);
                return;
            }
        }

        // A second OnCost before the video finishes replaces this value.
        this.itemId = itemId;
        Item item = ItemManager.instance.GetItem(itemId);
        int showZValue = UIManager.instance.GetTopPanelZ();
        StoreItemModel sim = StoreManager.instance.getStoreItemByItemIDCount((int)itemId, requestCount);
        string adFree = "";
        if (GameHelper.HasAdType(1))
        {
            adFree = itemId == ItemID.DIAMOND ? "免费钻石" : "免费金币";
        }
        UIUniversalView.Show("提 示", item.name + "不足，是否花费" + sim.price + "购买\n" + requestCount + item.name, sim.iconConfirm, "购 买", adFree, (type) => {
            switch (type)
            {
                case 0:
                    if (onResult != null)
                    {
                        onResult(true);
                        UIQuickToBuyView.Hide();
                    }
                    break;
                case 1:
                    // The video path never calls onResult.
                    GameHelper.ShowDomobVideo(DomobVideoPosType.kOnlyVideo, OnVideoSuccess);
                    break;
                default:
                    UIUniversalView.Hide();
                    if (onResult != null)
                    {
                        onResult(false);
                    }
                    break;
            }
        }, false, false, GameHelper.HasAdType(1), UIManager.instance.GetTopPanelZ() + 2000, false);
    }

    private void OnVideoSuccess()
    {
        // Only diamond and gold grant a reward; any other item gets nothing.
        if(itemId == ItemID.DIAMOND)
        {
            ItemManager.instance.AddItem(ItemID.DIAMOND, 10);
            UIManager.instance.showAlertTip("获得10钻石");
        }
        else if(itemId == ItemID.GOLD)
        {
            ItemManager.instance.AddItem(ItemID.GOLD, 500);
            UIManager.instance.showAlertTip("获得500金币");
        }
    }
}
