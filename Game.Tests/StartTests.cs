/*
 * Runs the program from its start through input lines and checks the state it leaves: the first
 * scene's frames, the default path's saved results, a refused tap line, and level one's story,
 * which is said on the first entry only.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void TheStartBuildsSceneZeroAndRunsItsFrames()
    {
        Program.Run(new[] { "wait 3" });
        Assert.Equal(150, Time.frameCount);
        // Building scene zero must leave a DortanorSoundManager in the scene.
        Assert.NotNull(Object.FindObjectOfType<DortanorSoundManager>());
    }

    [Fact]
    public void TheDefaultPathPlaysLevelOneToItsEndAndItsResultIsSaved()
    {
        Program.Run(Program.DefaultPath);
        Assert.Equal("Menus", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name); // back on the map
        // Writes the prefs out before the data path moves, so the reads below see what was saved.
        PlayerPrefs.Save();
        Application.persistentDataPath = TempDir; // read back from the file, as a restarted program would
        Assert.Equal(30 - 8, ItemManager.instance.GetItem(ItemID.Physical).Count);
        Assert.Equal(1, ItemManager.instance.GetItem(ItemID.Open_Level).Count); // level 2 opens
        Assert.InRange(ModelLevelCompleteManager.instance.GetStarNum(1), 1, 3);
        Assert.True(ItemManager.instance.GetItem(ItemID.GOLD).Count > 0); // the chests and the stars' reward
    }

    [Fact]
    public void ATapLineRefusesAnEditorCommand()
    {
        Program.Run(new[] { "wait 3", "tap ModelLevelManager Test" });
        ModelLevelManager.instance.CurLevelID = 3;
        // Level 3 must still report its last level unfinished after the tap line.
        Assert.Equal(EnterGameResult.Last_Level_Not_Complete, ModelLevelManager.instance.CheckCanGame(false));
    }

    [Fact]
    public void LevelOnesOpeningPlaysAndItsStoryIsSaidOnTheFirstEntryOnly()
    {
        Program.Run(Program.DefaultPath.Take(12)); // into level 1, through its opening and tutorial
        Assert.Null(LevelModelManager.Instance.openning); // played and gone
        UISpeak speak = GameObject.Find(UISpeak.Name).GetComponent<UISpeak>();
        // The story's first line shows; three clicks on next close the story.
        Assert.Equal("小心前面的怪物！", speak.m_textContent.text);
        InputLines.Run(Enumerable.Repeat("tap UISpeak OnClickNext", 3));
        Assert.Null(GameObject.Find(UISpeak.Name));

        // A second entry into the level, run for four seconds, must reach Running with no story
        // shown.
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        StandInEngine.RunSeconds(4f);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Null(GameObject.Find(UISpeak.Name));
    }
}
