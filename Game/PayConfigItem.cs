using System;

/// <summary>
/// One pay config (Resources/payConfig.json): what a purchase costs in coins, diamonds, money or
/// fragments of item buyInFragmentId (-1 for none); a price of 0 is not asked. priceInLess is
/// the coin pack offered when the player has too few coins.
/// </summary>
[Serializable]
public class PayConfigItem
{
    public int id;
    public int priceInCoin;
    public int priceInDiamond;
    public int priceInMoney;
    public int priceInLess;
    public int priceInFragment;
    public int buyInFragmentId = -1;
}
