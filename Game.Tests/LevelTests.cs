// The level module as scene 0 sets it up: the level, story and lucky tables, the entry check, the
// level end and its rewards, the result screen, the stories and the per-level rewards.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from the state the constructor leaves: scenes registered, scene 0 loaded and
/// one frame run, so the level, item and story managers answer from their tables.
/// </summary>
public class LevelTests : EngineTest
{
    public LevelTests()
    {
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
        StandInEngine.RunFrame();
    }

    static ModelLevelManager Levels { get { return ModelLevelManager.instance; } }

    static int Count(ItemID id) { return ItemManager.instance.GetItem(id).Count; }

    /// <summary>
    /// Wins level 1 against a target of 100, so the stars come from the score's share of 100; score
    /// 40 gives two stars.
    /// </summary>
    static GameOverMessage WinLevelOne(int basicScore)
    {
        Levels.CurLevelID = 1;
        GameDataManager.setVal(G_DataType.LEVEL_TARGET, 100);
        GameDataManager.setVal(G_DataType.BASIC_SCORE, basicScore);
        return Levels.gameOverAndGetReward(basicScore, true, true);
    }

    [Fact]
    public void TheLevelTableIsLoadedWithItsStarsAndRewards()
    {
        // The table holds seven levels.
        Assert.Equal(7, Levels.getLevelNumber());
        Levels.CurLevelID = 2;
        ModelLevelShowMessage show = Levels.getLevelShowMessage();
        Assert.Equal(new[] { "30秒", "60秒", "90秒" }, show.starTargets);
        Assert.Equal("保护动物30秒", show.target);
        Assert.Equal(new[] { 1, 2, 2 }, show.Star_Reward.Select(r => r.Count));
        Assert.Equal(new[] { 700, 701 }, Levels.getModelLevelMessage(2).getCompanionIDs());
    }

    [Fact]
    public void ALevelIsEnteredOnlyWhenOpenAndWithStaminaWhichItSpends()
    {
        Levels.CurLevelID = 3;
        // Level 3 is refused while level 2, the one before it, is not complete.
        Assert.Equal(EnterGameResult.Last_Level_Not_Complete, Levels.CheckCanGame(true));

        Levels.CurLevelID = 1;
        // Using 25 stamina leaves 5, so the check refuses entry and spends nothing.
        ItemManager.instance.UseItem(ItemID.Physical, 25);
        Assert.Equal(EnterGameResult.Lock_Physical, Levels.CheckCanGame(true));
        Assert.Equal(5, Count(ItemID.Physical));

        // Adding 25 back gives 30; the successful check with true spends 8, leaving 22.
        ItemManager.instance.AddItem(ItemID.Physical, 25);
        Assert.Equal(EnterGameResult.Success, Levels.CheckCanGame(true));
        Assert.Equal(22, Count(ItemID.Physical));
    }

    [Fact]
    public void AWonLevelSavesItsStarsOpensTheNextAndAddsTheStarRewards()
    {
        GameOverMessage message = WinLevelOne(40);

        Assert.Equal(2, message.starNumber);
        Assert.Equal(2, Levels.getModelLevelMessage(1).star);
        // A win with stars grants one Open_Level item, which lets level 2 pass the check.
        Assert.Equal(1, Count(ItemID.Open_Level));
        Levels.CurLevelID = 2;
        Assert.Equal(EnterGameResult.Success, Levels.CheckCanGame(false));
        // the Star_Reward tiers of the stars earned are granted (2_100 # 2_200,1_5 of 2_100 # 2_200,1_5 # 2_300,1_10)
        Assert.Equal((300, 5), (Count(ItemID.Coin), Count(ItemID.DIAMOND)));
        // a replay pays only for stars above the best: none for two again, the third tier for three
        WinLevelOne(40);
        Assert.Equal((300, 5), (Count(ItemID.Coin), Count(ItemID.DIAMOND)));
        WinLevelOne(60);
        // Three stars add only the third tier: coins 300 + 300 = 600, diamonds 5 + 10 = 15.
        Assert.Equal((600, 15), (Count(ItemID.Coin), Count(ItemID.DIAMOND)));
    }

    [Fact]
    public void TheResultScreenShowsAWinWithItsStarsAndDropsAndALossOnTheFailurePanel()
    {
        GameOverMessage message = WinLevelOne(40);
        UIGameResult.Show(message, true);
        // Two seconds run before the screen is read.
        StandInEngine.RunSeconds(2f);

        UIGameResult result = UIGameResult.instance;
        Assert.True(result.gameObject.activeInHierarchy);
        Assert.True(result.m_TitleSuccess.gameObject.activeSelf);
        Assert.Equal(2, result.m_listAniamtorStar.Count(star => star.gameObject.activeSelf));
        Assert.Equal("X300", result.m_listRewardItem2[0].m_labNum.text);
        Assert.Equal(300 + 50, Count(ItemID.Coin)); // the two stars' tiers and the level's drop, 50 coins
        Assert.True(result.m_listDropItemUI[0].gameObject.activeSelf);
        // The result music plays on the MusicManager's third audio source.
        Assert.Equal("Win", MusicManager.instance.GetComponents<AudioSource>()[2].clip.name);

        UIGameResult.Show(message, false);
        Assert.True(UIManager.instance.GetPanel(ModelLevelUIController.ModelLevelUI.c_failureName).activeSelf);
        Assert.Equal("Fail", MusicManager.instance.GetComponents<AudioSource>()[2].clip.name);
    }

    [Fact]
    public void ALevelsEntryStoryShowsOnceAndNotForALowerLevel()
    {
        StoryManager story = StoryManager.instance;
        Levels.CurLevelID = 1;
        Assert.True(story.IsShowStoryPanelBegin());
        Assert.True(UIManager.instance.GetPanel(ModelLevelUIController.ModelLevelUI.c_storyName).activeSelf);
        // A second call for the same level finds its story already shown.
        Assert.False(story.IsShowStoryPanelBegin());

        Levels.CurLevelID = 2;
        Assert.True(story.IsShowStoryPanelBegin());
        Levels.CurLevelID = 1;
        // After level 2's story, level 1's entry story no longer shows.
        Assert.False(story.IsShowStoryPanelBegin());
        Assert.Equal(new[] { "我们一起上吧", "冲啊" }, story.GetStory(1, 2).contentArry[1].contentArr);
    }

    [Fact]
    public void TheLuckyRewardMovesOnAndALevelRewardIsClaimedOnce()
    {
        LuckyReward lucky = LuckyMananger.instance.getCurLuckyReward();
        Assert.Equal(new[] { 500, 10 }, lucky.listItem.Select(i => i.Count));
        // Moving to the next lucky reward is saved, so after the restart the current one has ID 1.
        LuckyMananger.instance.setNextLuckReward();
        Application.persistentDataPath = TempDir; // a restart: PlayerPrefs read again
        Assert.Equal(1, LuckyMananger.instance.getCurLuckyReward().ID);

        var reward = new ModelLevelReward { LevelID = 1 };
        // init is called before isGet is read.
        reward.init();
        Assert.False(reward.isGet);
        reward.getReward();
        Assert.Equal(500, Count(ItemID.Coin));
        Assert.Equal(20, Count(ItemID.DIAMOND));
        // A fresh reward object for level 1 reads as claimed, so the claim outlives the object;
        // level 2's stays unclaimed.
        Assert.True(new ModelLevelReward { LevelID = 1 }.isGet);
        Assert.False(new ModelLevelReward { LevelID = 2 }.isGet);
    }

    [Fact]
    public void StarsFollowTheScoresShareOfTheTargetAndTheBestIsKept()
    {
        // A score of 0 earns no star and opens no level.
        Assert.Equal(0, WinLevelOne(0).starNumber);
        Assert.Equal(0, Count(ItemID.Open_Level));
        // With a target of 100, 30 gives one star, 50 two and 51 three.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { 30, 50, 51 }.Select(score => WinLevelOne(score).starNumber));
        // A one-star replay keeps the best of three.
        WinLevelOne(30);
        Assert.Equal(3, Levels.getModelLevelMessage(1).star);
    }

    [Fact]
    public void ATalkWithSeveralSoundsTakesTheFirstAsItsSound()
    {
        // The fourth argument lists the sounds split at '#'; "2#3" gives 2 as the talk's sound.
        var talk = new TalkContent("冲啊", 100, "1.5", "2#3", "悟空");
        Assert.Equal(2, talk.soundId);
        Assert.Equal(new[] { "2", "3" }, talk.soundArry);
    }
}
