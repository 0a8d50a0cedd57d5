// The game core through the first-commit files that use it: Master's run state, WordConfigUI's awards
// (ItemManager, its events and PlayerPrefs), SpecialLevelConfig's reward list (ConfigAnalyse and the
// item table) and RewardItemUI's reward cell.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests : EngineTest
{
    /// <summary>
    /// Setting GameState is all the test does before each check, so the assignment alone has to
    /// switch Input.multiTouchEnabled on for Running and off for Pause.
    /// </summary>
    [Fact]
    public void MasterTurnsMultiTouchOnOnlyWhileTheGameRuns()
    {
        Master.GameState = GameState.Running;
        Assert.True(Master.IsGameRun());
        Assert.True(Input.multiTouchEnabled);

        Master.GameState = GameState.Pause;
        Assert.False(Master.IsGameRun());
        Assert.False(Input.multiTouchEnabled);
    }

    [Fact]
    public void AnAwardAddsCoinsAndDiamondsTellsTheListenersAndSurvivesARestart()
    {
        var changed = new List<ItemID>();
        // The cast assumes each ItemCountChangeEvent dispatched here carries the item id that
        // changed, and the list keeps the order in which the two parts of the award raise them.
        System.Action<object, GameEvent> listener = (sender, evt) => changed.Add(((ItemCountChangeEvent)evt).itemId);
        GameEventDispatcher.addListener("ItemCountChangeEvent", listener);
        try
        {
            WordConfigUI.GiveAward("1_1000, 2_100");
        }
        finally
        {
            // Removing the listener in finally keeps it from being called by later code, even when
            // GiveAward throws.
            GameEventDispatcher.removeListener("ItemCountChangeEvent", listener);
        }
        // One event is expected for each award part, in string order: 1_1000 raises Coin and 2_100
        // raises Gem.
        Assert.Equal(new[] { ItemID.Coin, ItemID.Gem }, changed);

        Application.persistentDataPath = TempDir; // the program starts again: PlayerPrefs read from the file
        // The counts are read after the prefs reload, so the award must have reached the saved
        // prefs: 1000 from 1_1000 and 100 from 2_100.
        Assert.Equal(1000, ItemManager.instance.GetItem(ItemID.GOLD).Count);
        Assert.Equal(100, ItemManager.instance.GetItem(ItemID.DIAMOND).Count);
    }

    [Fact]
    public void ExtraRewardsAreItemsOfTheTableApartFromThePlayersOwn()
    {
        // Entries here are split on #, unlike the comma list GiveAward took, and each entry is a
        // pair joined by an underscore.
        var config = new SpecialLevelConfig { ExtraRewards = "2_500#1_20" };
        config.InitData();

        var rewards = config.GetExtraRewards();
        // Items come back in string order: 2_500 gives the first table item with count 500, and
        // 1_20 gives the second with count 20.
        Assert.Equal(new[] { "金币", "钻石" }, rewards.ConvertAll(i => i.name));
        Assert.Equal(new[] { 500, 20 }, rewards.ConvertAll(i => i.Count));
        // Gold stays at 0, so building the reward list only makes table items and grants the
        // player nothing.
        Assert.Equal(0, ItemManager.instance.GetItem(ItemID.GOLD).Count);
    }

    [Fact]
    public void ARewardCellShowsTheItemsSpriteAndCount()
    {
        var cell = new GameObject("cell").AddComponent<RewardItemUI>();
        cell.m_icon = new GameObject("icon").AddComponent<Image>();
        cell.m_labNum = new GameObject("num").AddComponent<Text>();

        // init takes the item id as an int, so the enum is cast; 20 is the count to show.
        cell.init((int)ItemID.DIAMOND, 20);

        Assert.Equal("icon_diamond", cell.m_icon.sprite.name);
        // The label is the count with an X in front, so a count of 20 shows as X20.
        Assert.Equal("X20", cell.m_labNum.text);
    }
}
