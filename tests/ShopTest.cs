/*
 * Checks the real-money shop with the store that answers unpaid and with one that always pays.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// This store reports every purchase as paid straight away.
/// </summary>
class PaidStore : AppStore.Store
{
    public override void Purchase(string productId, System.Action<bool> onResult)
    {
        onResult(true);
    }
}

public class ShopTest : GameTest
{
    [Fact]
    public void TheStoreAnswersUnpaidSoABuyGrantsNothingAndOfflineTheShopIsShut()
    {
        Start();
        // The click goes through, but the unpaid answer grants no diamonds.
        Assert.True(Buy(ItemTag.ItemTagShopDiamonds55));
        Assert.Contains("Store Purchase(\"com.valrerix.crusher.diamonds55\") unpaid", Host.Calls);
        Assert.Equal(0u, Data.diamonds);

        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Frame(FrameTime);
        // Offline, the shop's buttons refuse the click.
        Assert.False(Buy(ItemTag.ItemTagShopRemoveAds));
    }

    [Theory]
    [InlineData(ItemTag.ItemTagShopDiamonds55, 55u)]
    [InlineData(ItemTag.ItemTagShopDiamonds115, 115u)]
    [InlineData(ItemTag.ItemTagShopDiamonds240, 240u)]
    [InlineData(ItemTag.ItemTagShopDiamonds625, 625u)]
    [InlineData(ItemTag.ItemTagShopDiamonds1300, 1300u)]
    public void APaidPackAddsItsDiamonds(ItemTag pack, uint diamonds)
    {
        Start();
        AppStore.Store.Current = new PaidStore();
        // Starting from 1 shows that the pack adds to the balance and does not replace it.
        Data.diamonds = 1;

        Buy(pack);
        Assert.Equal(diamonds + 1, Data.diamonds);
    }

    [Fact]
    public void APaidRemovalOfAdsHidesTheBanner()
    {
        Start();
        AppStore.Store.Current = new PaidStore();

        Buy(ItemTag.ItemTagShopRemoveAds);
        // Paying to remove ads sets the flag and hides the banner.
        Assert.True(Data.removeAds);
        Assert.Contains("Android HideBanner()", Host.Calls);
    }
}
