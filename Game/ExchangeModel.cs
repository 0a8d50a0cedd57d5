/// <summary>
/// 每次兑换碎片的数据模型
/// </summary>
public class ExchangeModel
{
    /// <summary>
    /// 兑换的物品
    /// </summary>
    public Item exchangeItem;

    /// <summary>
    /// 物品
    /// </summary>
    public Item debrisItem;

    /// <summary>
    /// 本次兑换数量
    /// </summary>
    public int exchangeNum;

    /// <summary>
    /// 是否还能兑换
    /// </summary>
    public bool isExchangeAgain;
}
