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
}
