/*
 * Checks ProgressbarMenu's countdown. The front sprite starts hidden, and DoCountown shows it at
 * width 0 and grows it toward the 200 width it had at start, keeping its height. At the end both
 * sprites are hidden. Reset stops a running countdown and hides the bar.
 */
using UnityEngine;
using Xunit;

public class ProgressbarMenuTests
{
    private static ProgressbarMenu MakeBar()
    {
        Host.Clear();
        ProgressbarMenu bar = new GameObject("Bar").AddComponent<ProgressbarMenu>();
        bar.back = new GameObject("Back").AddComponent<tk2dSlicedSprite>();
        bar.front = new GameObject("Front").AddComponent<tk2dSlicedSprite>();
        bar.back.gameObject.AddComponent<Renderer>();
        bar.front.gameObject.AddComponent<Renderer>();
        bar.front.dimensions = new Vector2(200f, 20f);
        // Both sprites carry a Renderer so visibility can be checked, and one frame lets the bar
        // start, after which the front is hidden.
        Host.Frame(0.1f);
        return bar;
    }

    [Fact]
    public void CountdownGrowsTheFrontToFullWidthThenHides()
    {
        ProgressbarMenu bar = MakeBar();
        Assert.False(bar.front.GetComponent<Renderer>().enabled);

        bar.DoCountown(2f);
        Assert.True(bar.front.GetComponent<Renderer>().enabled);
        Assert.Equal(0f, bar.front.dimensions.x);
        Host.Run(1f);
        // Halfway through a two second countdown the width is near 100, half of 200; the range
        // allows for frame steps.
        Assert.InRange(bar.front.dimensions.x, 90f, 110f);
        Assert.Equal(20f, bar.front.dimensions.y);
        Host.Run(1.2f);
        Assert.False(bar.front.GetComponent<Renderer>().enabled);
        Assert.False(bar.back.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void ResetStopsARunningCountdownAndHides()
    {
        ProgressbarMenu bar = MakeBar();
        bar.DoCountown(4f);
        Host.Run(1f);
        bar.Reset();
        Host.Frame(0.1f);
        // The width read one frame after Reset must not change over the next second.
        float stoppedAt = bar.front.dimensions.x;
        Host.Run(1f);

        Assert.Equal(stoppedAt, bar.front.dimensions.x);
        Assert.False(bar.front.GetComponent<Renderer>().enabled);
    }
}
