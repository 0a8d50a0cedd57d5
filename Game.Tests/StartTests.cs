using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void TheStartBuildsSceneZeroAndRunsItsFrames()
    {
        Assert.Equal(0, Program.Main(new string[0]));
        Assert.Equal(150, Time.frameCount);
        Assert.NotNull(Object.FindObjectOfType<DortanorSoundManager>());
    }
}
