using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the scripts, through the stand-in engine's frames.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void SpritePulsePingPongsScaleBetweenMinAndMax()
    {
        SpritePulse pulse = new GameObject("Pulse").AddComponent<SpritePulse>();
        pulse.speed = 2f;

        // 0.75 s at speed 2 is 1.5 into a ping-pong of length 1: back down to 0.5 above minScale.
        RunFrames(45);

        Assert.Equal(1.5f, pulse.transform.localScale.x, 3);
        Assert.Equal(1.5f, pulse.transform.localScale.y, 3);
        Assert.Equal(1f, pulse.transform.localScale.z);
    }
}
