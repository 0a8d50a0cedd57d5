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
        Assert.NotNull(Object.FindObjectOfType<DortanorSoundManager>());
    }

    [Fact]
    public void TheDefaultPathEntersLevelOneAndItsCostIsSaved()
    {
        Program.Run(Program.DefaultPath);
        Assert.Equal("Game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        PlayerPrefs.Save();
        Application.persistentDataPath = TempDir; // read back from the file, as a restarted program would
        Assert.Equal(30 - 8, ItemManager.instance.GetItem(ItemID.Physical).Count);
    }

    [Fact]
    public void ATapLineRefusesAnEditorCommand()
    {
        Program.Run(new[] { "wait 3", "tap ModelLevelManager Test" });
        ModelLevelManager.instance.CurLevelID = 3;
        Assert.Equal(EnterGameResult.Last_Level_Not_Complete, ModelLevelManager.instance.CheckCanGame(false));
    }

    [Fact]
    public void LevelOnesOpeningPlaysAndItsStoryIsSaidOnTheFirstEntryOnly()
    {
        Program.Run(Program.DefaultPath.Take(7)); // into level 1 and 4 s of its start
        Assert.Null(LevelModelManager.Instance.openning); // played and gone
        UISpeak speak = GameObject.Find(UISpeak.Name).GetComponent<UISpeak>();
        Assert.Equal("小心前面的怪物！", speak.m_textContent.text);
        Assert.False(PlayerControl.Instance.EnableInput);
        InputLines.Run(Enumerable.Repeat("tap UISpeak OnClickNext", 3));
        Assert.Null(GameObject.Find(UISpeak.Name));
        Assert.True(PlayerControl.Instance.EnableInput);

        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        StandInEngine.RunSeconds(4f);
        Assert.Equal(GameState.Running, Master.GameState);
        Assert.Null(GameObject.Find(UISpeak.Name));
    }
}
