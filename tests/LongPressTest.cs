/*
 * Checks press-and-hold popups: holding an item past half a second opens the tab bar's alert with
 * its description, holding the multiplier badge opens its own alert, and releasing hides either at
 * once. Hold only sends the pointer-down and then runs frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LongPressTest : GameTest
{
    static Transform Alert { get { return Live("TabBar")[0].GetComponent<TabSelectController>().currentAlertDialog; } }

    static void Hold(GameObject target, float seconds)
    {
        Host.Pointer(target, "OnPointerDown");
        Wait(seconds);
    }

    [Fact]
    public void HoldingAnItemHalfASecondShowsItsDescriptionAndReleasingHidesIt()
    {
        Start();
        GameObject item = Item(ItemTag.ItemTagBooster3).gameObject;

        // 0.4 s runs 20 frames of 0.02 s, which falls short of the half second.
        Hold(item, 0.4f);
        Assert.False(Alert.gameObject.activeSelf);
        Host.Pointer(item, "OnPointerUp");
        // A further 0.2 s after release still shows nothing, so the held time does not carry past
        // a release.
        Wait(0.2f);
        Assert.False(Alert.gameObject.activeSelf);

        // 26 frames pass the half second.
        Hold(item, 0.52f);
        Assert.True(Alert.gameObject.activeSelf);
        Assert.Equal("Watch a video to triple all payouts for three minutes.", Alert.Find("Message").GetComponent<Text>().text);
        Host.Pointer(item, "OnPointerUp");
        Assert.False(Alert.gameObject.activeSelf);
    }

    [Fact]
    public void HoldingTheMultiplierBadgeShowsItsAlertUntilReleased()
    {
        Start();
        Data.diamonds = 10;
        Wait(FrameTime);
        // Ten diamonds pay for the multiplier, which makes its badge appear.
        Assert.True(Buy(ItemTag.ItemTagMultiplier2));
        GameObject badge = Manager.multiplierBtn.gameObject;
        GameObject alert = badge.GetComponent<CMultiplierBtn>().multiplierAlert;

        Hold(badge, 0.52f);
        // activeInHierarchy also needs the alert's parents to be active, not only the alert.
        Assert.True(alert.activeInHierarchy);
        Host.Pointer(badge, "OnPointerUp");
        Assert.False(alert.activeSelf);
    }

    // The alert (500 px wide) moves 70 px toward an item beyond its edge; the mark points at the item.
    [Theory]
    [InlineData(ItemTag.ItemTagBooster2, -70)]
    [InlineData(ItemTag.ItemTagBooster3, 0)]
    [InlineData(ItemTag.ItemTagUpgraderReducer, 70)]
    public void TheAlertMovesTowardAnItemNearTheScreenEdgeAndMarksIt(ItemTag tag, float shift)
    {
        Start();
        float home = Alert.position.x;
        Transform item = Item(tag).transform;

        Hold(item.gameObject, 0.52f);

        Assert.Equal(home + shift, Alert.position.x, 3);
        Assert.Equal(item.position.x, Alert.Find("Mark").position.x, 3);
    }
}
