/*
 * Checks how a brick leaving through the exit barrier pays money and experience, how both are
 * scaled, and how money is formatted.
 */
using System.Linq;
using Xunit;

public class PayoutTest : PieceTest
{
    [Fact]
    public void ABrickLeavingThroughTheExitBarrierPaysAndAddsExperience()
    {
        Start();
        // Two seconds let the first brick drop before one is pushed out.
        Wait(2);

        Exit(Live("Brick").First());

        Assert.Equal("$1", Manager.moneyLbl.text);
        Assert.Equal("1", Manager.subMoneyLbl.text);
        Assert.Equal(0.01f, Manager.progressBar.progress, 4);
    }

    [Fact]
    public void APayoutIsBoosterTimesMultiplierPlusOneTimesMarketing()
    {
        Start();
        Data.booster = 3;
        Data.multiplier = 2;
        Data.marketing.current = 10;

        Exit(Drop(true));

        // Booster 3 times (multiplier 2 plus one) times marketing 10 gives 90.
        Assert.Equal(90ul, Data.money);
    }

    [Fact]
    public void ExperienceGrowsWithResearchUntilItReachesTheLevelCap()
    {
        Start();
        Data.level = 3;
        Data.research.current = 10;
        Data.exp = 399;

        Exit(Drop(true));
        // Research 10 gives the factor 1.1: 399 plus 12.1 fills the bar, and the next payout adds
        // nothing.
        Assert.Equal(399 + 11 * 1.1f, Data.exp, 3);
        Assert.True(Manager.lvlUpBtn.interactable);
        Exit(Drop(true));
        Assert.Equal(399 + 11 * 1.1f, Data.exp, 3);
    }

    [Theory]
    [InlineData(1499ul, "$1,500", "1.5k")]
    [InlineData(2499999ul, "$2,500,000", "2.5m")]
    [InlineData(2999999999ul, "$3,000,000,000", "3b")]
    [InlineData(3999999999999ul, "$4,000,000,000,000", "4t")]
    [InlineData(4999999999999999ul, "$5,000,000,000,000,000", "5p")]
    [InlineData(18446744073709551614ul, "$18,446,744,073,709,551,615", "18.4e")]
    public void MoneyShowsInFullAndInShortForm(ulong money, string full, string shortForm)
    {
        Start();
        Data.money = money;

        // Each case sits one short of a round value and the drop adds 1, so the last case lands on
        // ulong.MaxValue.
        Exit(Drop(true));

        Assert.Equal(full, Manager.moneyLbl.text);
        Assert.Equal(shortForm, Manager.subMoneyLbl.text);
    }
}
