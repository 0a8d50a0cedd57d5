/*
 * Holds the string keys that identify UI panels in one class, so callers name a panel by constant
 * instead of repeating literals. Most members are compile-time constants, so their values are
 * copied into any code that reads them. The last two are mutable static fields, so they can be
 * reassigned at run time.
 */
using UnityEngine;

public class PanelNames
{
    public const string MainPanel = "MainPanel";
    public const string ShopPanel = "ShopPanel";
    public const string UpgradeMaxPanel = "UpgradeMaxPanel";

    public const string UnlockRole = "UnlockRolePanel";
    public const string LoadGameScene = "LoadGameScenePanel";
    /// <summary>
    /// This has the same value as PKLoadingPanelName, so both constants name one panel; changing
    /// only one of them would make them point to different panels.
    /// </summary>
    public const string LoadPKGameScene = "PKLoadingPanel";
    public const string ChargePanel = "ChargePanel";
    public const string ExitGame = "ExitGamePanel";
    public const string UseGamePropsPanel = "UseGamePropsPanel";
    public const string NoNetworkAlertView = "NoNetworkAlertView";
    public const string ExchangePanel = "ExchangePanel";
    public const string ActivityPanel = "ActivityPanel";
    public const string LotteryPanel = "LotteryPanel";
    public const string PopAdPanel = "PopAdPanel";
    public const string GifPanel = "GifPanel";
    public const string SkipCGPanel = "SkipCGPanel";
    public const string UpdateNicknamePanel = "UpdateNicknamePanel";
    public const string BuyDiamondTipOnResurrection6 = "BuyDiamondTipOnResurrection6Panel";
    public const string BuyDiamondTipOnResurrection12 = "BuyDiamondTipOnResurrection12Panel";
    public const string ToyExchangePanel = "ToyExchangePanel";
    public const string RideChoosePanel = "RideChoosePanel";
    public const string PetChoosePanel = "PetChoosePanel";
    public const string PKLoadingPanelName = "PKLoadingPanel";

    public const string RoleChoosePanel = "RolesPanel";
    public const string LoadingAllPetAssetPanel = "LoadingAllPetAssetPanel";

	public const string TaskPanel = "BearTaskPanel";

    //Panel的名字，用于Load Panel Prefab使用
    public  static string Name = "BearPetAtlasPanel";

    //回城Panel
    public static string RetreatPanel = "GameRetreatPanel";
}
