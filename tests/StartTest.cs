/*
 * Checks a first start on an empty save: preferences are set, the social SDK starts, the banner
 * shows and the interface reads level 1 with no money.
 */
using System.IO;
using RaldaNo.GameObjects.Components;
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void StartSetsPreferencesLoadsANewSaveAndShowsTheBanner()
    {
        Start();

        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        // The default of -1 tells an unset key apart from a stored 0.
        Assert.Equal(0, PlayerPrefs.GetInt("remove_ad", -1));
        Assert.Contains("Facebook Init", Host.Calls);
        Assert.Contains("Facebook ActivateApp", Host.Calls);
        Assert.Contains("Android ShowBanner()", Host.Calls);
        Assert.Same(Manager, Singleton<WICGameManager>.Instance);
        Assert.Equal("Level 1", Manager.lvlTxt.text);
        Assert.Equal(0, Manager.progressBar.progress);
        Assert.Equal("$0", Manager.moneyLbl.text);
        Assert.Equal("0", Manager.subMoneyLbl.text);

        Wait(1);
        Assert.NotEmpty(Manager.bricksArray);
    }

    [Fact]
    public void AStartWithAdsRemovedAsksForNoBanner()
    {
        // A save with ads removed is written before startup, under the key and with the serializer
        // that startup reads.
        BayatGames.SaveGameFree.SaveGame.Save("PlayerData", new PlayerData { removeAds = true }, new BayatGames.SaveGameFree.Serializers.SaveGameBinarySerializer());

        Start();

        Assert.DoesNotContain("Android ShowBanner()", Host.Calls);
    }
}
