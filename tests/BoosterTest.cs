/*
 * Checks that buying a booster asks for a reward video, turns the gear rims red and multiplies
 * each payout until its time runs out, and that boosters cannot be bought offline.
 */
using UnityEngine;
using Xunit;

public class BoosterTest : PieceTest
{
    [Theory]
    [InlineData(ItemTag.ItemTagBooster2, 2ul, 60)]
    [InlineData(ItemTag.ItemTagBooster3, 3ul, 180)]
    public void ARewardVideoBoostsPayoutsForAWhileWithARedRim(ItemTag booster, ulong pay, float seconds)
    {
        Start();
        Assert.True(Buy(booster));
        Assert.Contains("Android ShowRewardVideo()", Host.Calls);
        Assert.Equal(Color.red, Manager.leftGear.donutOutside.color);

        Exit(Drop(true));
        Assert.Equal(pay, Data.money);
        // For Booster2 the rim is still red one second short of 60; 1.1 more passes the end, so
        // the next brick adds 1, giving 3.
        Wait(seconds - 1);
        Assert.Equal(Color.red, Manager.rightGear.donutOutside.color);
        Wait(1.1f);
        Exit(Drop(true));
        Assert.Equal(pay + 1, Data.money);
        Assert.Equal(Color.white, Manager.rightGear.donutOutside.color);
    }

    [Fact]
    public void BoostersAreDisabledWhileOffline()
    {
        Start();
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Frame(FrameTime);
        Assert.False(Buy(ItemTag.ItemTagBooster2));
        Assert.False(Buy(ItemTag.ItemTagBooster3));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Frame(FrameTime);
        Assert.True(Buy(ItemTag.ItemTagBooster3));
    }
}
