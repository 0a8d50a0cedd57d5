// Delay hides its object when enabled and shows it again after delayTime.
using UnityEngine;
using Xunit;

public class DelayTests : EngineTest
{
    [Fact]
    public void DelayHidesItsObjectOnEnableAndShowsItAfterDelayTime()
    {
        var go = new GameObject("Banner");
        go.AddComponent<Delay>(); // delayTime 1 s by default
        Assert.False(go.activeSelf);
        StandInEngine.RunFrames(45);
        Assert.False(go.activeSelf);
        StandInEngine.RunFrames(10);
        Assert.True(go.activeSelf);
        StandInEngine.RunSeconds(2); // shown for good: coming back from the delay doesn't hide it again
        Assert.True(go.activeSelf);

        // Turned off and on by others: hidden again, for its delayTime.
        go.GetComponent<Delay>().delayTime = 0.5f;
        go.SetActive(false);
        go.SetActive(true);
        Assert.False(go.activeSelf);
        StandInEngine.RunSeconds(0.6f);
        Assert.True(go.activeSelf);
    }
}
