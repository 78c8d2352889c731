/*
 * Checks that scale and physical inches follow the reported dpi, or 160 when it is zero: at 320
 * dpi the scale is 2 and 640 px spans 2 inches.
 */
using RaldaNo.Display.Placement;
using UnityEngine;
using Xunit;

public class DisplayMetricsTest : GameTest
{
    // A 640 x 960 screen; with no dpi reported the metrics take 160 dpi.
    [Theory]
    [InlineData(320f, 2f, 2f, 3f)]
    [InlineData(0f, 1f, 4f, 6f)]
    public void ScaleAndInchesComeFromTheDpiOr160WhenNoneIsReported(float dpi, float scale, float width, float height)
    {
        Screen.dpi = dpi;

        Assert.Equal(scale, DisplayMetrics.GetScale());
        Assert.Equal(width, DisplayMetrics.GetPhysicalWidth());
        Assert.Equal(height, DisplayMetrics.GetPhysicalHeight());
    }
}
