/// <summary>
/// A config row that can be bought and upgraded through GameHelper.dealPay: its item, its level
/// range, the pay config ids for each kind of purchase, and what a successful purchase does.
/// </summary>
public interface IPayData : IItemData
{
    void Init();
    bool isGet();
    int getMinLevel();
    int getMaxLevel();
    int getPayConfigIDUnlock();
    int getPayConfigIDUpgradeByLevel(int level);
    int getPayConfigIDQuickUpgrade();
    int getPayConfigIDQuickReborn();
    int getRebornMaxCount();
    void dealSuccess(DealReason reason, int toLevel);
}
