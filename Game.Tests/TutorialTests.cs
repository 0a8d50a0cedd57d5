// Level 1's tutorial for a new player: its steps (Attack, Attacks, Skill) run to the end, once.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : EngineTest
{
    [Fact]
    public void TheLevelTutorialRunsToItsEndAndIsNotShownAgain()
    {
        string[] path = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "../../../../Host/tutorial-path.txt"));
        Program.Run(path.TakeWhile(line => !line.StartsWith("tap UISpeak")));
        Assert.False(TutorialManager.instance.isTutorial);
        Assert.Equal(0, PlayerPrefs.GetInt("IsTutorial", 1));
        Assert.NotNull(GameObject.Find(UISpeak.Name)); // the tutorial's end shows the level's story

        Program.RunLevel(1, 3f);
        Assert.False(TutorialManager.instance.isTutorial);
        Assert.DoesNotContain(GameRunUI.instance.m_teachUI.m_listTeaching, step => step.gameObject.activeSelf);
    }
}
