/*
 * Checks boosts bought with diamonds: a multiplier shows its badge and raises payouts, and a time
 * warp pays a lump sum through the bonus view without an ad.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplierTest : PieceTest
{
    [Fact]
    public void DiamondsBuyAMultiplierThatShowsItsBadgeAndRaisesPayouts()
    {
        Start();
        Data.diamonds = 19;
        Host.Frame(FrameTime);

        // The multiplier takes 10 of the 19 diamonds; with 9 left the second buy is refused.
        Assert.True(Buy(ItemTag.ItemTagMultiplier2));
        Assert.Equal(9u, Data.diamonds);
        Assert.True(Manager.multiplierBtn.gameObject.activeSelf);
        Assert.Equal("x2", Manager.multiplierText.text);
        Assert.False(Buy(ItemTag.ItemTagMultiplier2));

        Exit(Drop(true));
        // A payout is booster × (multiplier + 1) × marketing, so x2 with the other defaults gives
        // 1 × 3 × 1 = 3.
        Assert.Equal(3ul, Data.money);
    }

    [Theory]
    [InlineData(ItemTag.ItemTagMultiplier4Hours, 5u, "$86,200")]
    [InlineData(ItemTag.ItemTagMultiplier1Day, 20u, "$517,200")]
    [InlineData(ItemTag.ItemTagMultiplier7Days, 100u, "$3,620,400")]
    public void ATimeWarpShowsOnlyItsTitleAndAmountAndPaysItWithoutAnAd(ItemTag warp, uint diamonds, string amount)
    {
        Start();
        Data.diamonds = diamonds;
        Host.Frame(FrameTime);

        Assert.True(Buy(warp));
        // Each warp costs exactly the diamonds given; the amounts grow 6 times from 4 hours to a
        // day and 7 times from a day to a week.
        Assert.Equal(0u, Data.diamonds);
        CBonusView view = Live("BonusView").Single().GetComponent<CBonusView>();
        Assert.Equal("Time warp", view.titleLbl.text);
        Assert.Equal(amount, view.moneyLbl.text);
        Assert.False(view.contentLbl.gameObject.activeSelf);
        Assert.False(view.doubleCollectBtn.gameObject.activeSelf);

        Click("CollectBtn");
        Assert.Equal(amount, Manager.moneyLbl.text);
        Assert.DoesNotContain(Host.Calls, c => c.StartsWith("Ads"));
    }
}
