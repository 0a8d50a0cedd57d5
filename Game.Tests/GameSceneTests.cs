// The level (scene 2) built through the start's builder, entered as the level map enters it, and driven frame by frame.
using UnityEngine;
using Xunit;

public class GameSceneTests : EngineTest
{
    protected static void EnterLevel()
    {
        Program.RegisterScenes();
        StandInEngine.LoadScene(0);
        ModelLevelManager.instance.CurLevelID = 1;
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
        Assert.True(StandInEngine.RunUntil(() => Master.GameState == GameState.Running, 300));
    }

    [Fact]
    public void TheLevelBootsToRunning()
    {
        EnterLevel();
        Assert.Equal(1, LevelModelManager.Instance.levelID);
        Assert.NotNull(GroundManager.instance.curGround);
        Assert.NotNull(PlayerControl.Instance.characterModelCtrl);
    }
}
