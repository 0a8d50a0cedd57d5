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
}
