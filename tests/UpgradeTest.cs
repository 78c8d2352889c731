/*
 * Checks the upgrade items: a purchase charges its price, updates the value label and shows the
 * next price, level gates or a maximum can hold an item back, and speed and reducer can be tuned
 * within what has been bought. Price reads the label on the item's upgrade button, which shows a
 * price, a required level or Max.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTest : GameTest
{
    static string Price(ItemTag tag)
    {
        return Item(tag).upgradeBtn.transform.Find("Text").GetComponent<Text>().text;
    }

    [Fact]
    public void BuyingSpeedTakesItsPriceAndRaisesIt()
    {
        Start();
        Data.money = 9;
        Host.Frame(FrameTime);
        // With $9 the $10 speed step cannot be bought.
        Assert.False(Buy(ItemTag.ItemTagUpgraderSpeed));

        Data.money = 15;
        Host.Frame(FrameTime);
        Assert.True(Buy(ItemTag.ItemTagUpgraderSpeed));

        // 15 - 10 leaves $5, the value goes from 10 to 11, and the next step costs 20, which $5
        // cannot pay.
        Assert.Equal("$5", Manager.moneyLbl.text);
        Assert.Equal("11", Item(ItemTag.ItemTagUpgraderSpeed).valueLabel.text);
        Assert.Equal("20", Price(ItemTag.ItemTagUpgraderSpeed));
        Assert.False(Item(ItemTag.ItemTagUpgraderSpeed).upgradeBtn.interactable);
    }

    [Theory]
    [InlineData(ItemTag.ItemTagUpgraderPower, 20ul, "2.4", "71")]
    [InlineData(ItemTag.ItemTagUpgraderReducer, 216000ul, "2:1", "15.1m")]
    [InlineData(ItemTag.ItemTagUpgraderOre, 800ul, "1%", "4.8k")]
    [InlineData(ItemTag.ItemTagUpgraderGravity, 10000ul, "10.4", "10k")]
    [InlineData(ItemTag.ItemTagUpgraderTooths, 10000ul, "5", "30k")]
    [InlineData(ItemTag.ItemTagUpgraderToothSize, 1000ul, "11", "2k")]
    [InlineData(ItemTag.ItemTagUpgraderManagement, 43100ul, "5", "1.7m")]
    [InlineData(ItemTag.ItemTagUpgraderMarketing, 184000ul, "10", "18.4m")]
    [InlineData(ItemTag.ItemTagUpgraderMining, 8700ul, "2 of 10", "435k")]
    [InlineData(ItemTag.ItemTagUpgraderResearch, 71ul, "+1%", "213")]
    public void EachUpgradeAppliesItsOwnFormula(ItemTag tag, ulong price, string value, string next)
    {
        Start();
        // Level 30 clears the level gates, and setting money to the exact price makes the 0 left
        // prove the exact charge.
        Data.level = 30;
        Data.money = price;
        Host.Frame(FrameTime);

        Assert.True(Buy(tag));
        Assert.Equal(0ul, Data.money);
        Assert.Equal(value, Item(tag).valueLabel.text);
        Assert.Equal(next, Price(tag));
    }

    [Fact]
    public void BuyingGravityGivesTheWorldTheNewGravity()
    {
        Start();
        Data.money = 10000;
        Host.Frame(FrameTime);

        Buy(ItemTag.ItemTagUpgraderGravity);
        // World gravity points down with the bought strength.
        Assert.Equal(-Data.gravity.current, Physics2D.gravity.y, 3);
    }

    [Fact]
    public void GravityKeepsRaisingItsPriceAfterFortyPurchases()
    {
        Start();
        Data.level = 100;
        Data.gravity.times = 40;
        ulong moneyStep = Data.gravity.moneyStep;
        Data.money = Data.gravity.reqMoney;
        Host.Frame(FrameTime);

        Assert.True(Buy(ItemTag.ItemTagUpgraderGravity));
        // Past forty buys, the price step itself still grows by the amount the test expects.
        Assert.Equal(moneyStep + 200000000000ul, Data.gravity.moneyStep);
    }

    [Theory]
    [InlineData(ItemTag.ItemTagUpgraderOre, "oreQuality")]
    [InlineData(ItemTag.ItemTagUpgraderTooths, "tooths")]
    [InlineData(ItemTag.ItemTagUpgraderToothSize, "toothSize")]
    [InlineData(ItemTag.ItemTagUpgraderMarketing, "marketing")]
    [InlineData(ItemTag.ItemTagUpgraderMining, "mining")]
    [InlineData(ItemTag.ItemTagUpgraderResearch, "research")]
    public void AnUpgradeAtItsMaximumSaysMaxAndCannotBeBought(ItemTag tag, string field)
    {
        Start();
        FieldInfo upgrade = typeof(PlayerData).GetField(field);
        object data = upgrade.GetValue(Data);
        // Copying max into currentMax puts the upgrade at its ceiling.
        data.GetType().GetField("currentMax").SetValue(data, data.GetType().GetField("max").GetValue(data));
        // For a struct field GetValue returns a boxed copy, so the changed value is written back.
        upgrade.SetValue(Data, data);
        Data.level = 100;
        // With level 100 and the largest ulong, only the maximum can block the buy.
        Data.money = ulong.MaxValue;
        Host.Frame(FrameTime);

        Assert.Equal("Max", Price(tag));
        Assert.False(Buy(tag));
    }

    [Fact]
    public void TheReducerAndTheEighthToothNeedALevel()
    {
        Start();
        Data.money = 10000000;
        Data.tooths.current = Data.tooths.currentMax = 7;
        Host.Frame(FrameTime);
        // At level 1 the reducer shows its required level instead of a price.
        Assert.Equal("Level 11", Price(ItemTag.ItemTagUpgraderReducer));
        Assert.False(Buy(ItemTag.ItemTagUpgraderReducer));

        // From 7 teeth one more can be bought, and the step after that needs level 30.
        Assert.True(Buy(ItemTag.ItemTagUpgraderTooths));
        Assert.Equal("Level 30", Price(ItemTag.ItemTagUpgraderTooths));
        Assert.False(Item(ItemTag.ItemTagUpgraderTooths).upgradeBtn.interactable);
    }

    [Theory]
    [InlineData(ItemTag.ItemTagUpgraderSpeed, "10", "11")]
    [InlineData(ItemTag.ItemTagUpgraderReducer, "1:1", "2:1")]
    public void SpeedAndReducerAreTunedWithinTheirRange(ItemTag tag, string low, string high)
    {
        Start();
        // Raising the bought maximums to 11 and 2 leaves room for exactly one step up.
        Data.speed.currentMax = 11;
        Data.reducer.currentMax = 2;
        Host.Frame(FrameTime);
        SettingButton item = Item(tag);
        // Both values start at their lowest, so stepping down is refused.
        Assert.False(Host.Click(item.downBtn));

        Assert.True(Host.Click(item.upBtn));
        Host.Frame(FrameTime);
        Assert.Equal(high, item.valueLabel.text);
        // At the bought maximum a further step up is refused.
        Assert.False(Host.Click(item.upBtn));
        Assert.True(Host.Click(item.downBtn));
        Host.Frame(FrameTime);
        Assert.Equal(low, item.valueLabel.text);
    }
}
