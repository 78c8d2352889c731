/*
 * Checks the bonus popup and its timed button: how often the button appears and how long it stays,
 * how each bonus type sizes its amount, and how collect and double pay it. Amounts are read back
 * by parsing the popup's currency label, and Until runs frames to time a show or a hide.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoldBonusTest : GameTest
{
    static CBonusView Popup()
    {
        return Live("BonusView")[0].GetComponent<CBonusView>();
    }

    static ulong Amount()
    {
        // The en-US culture parses a label such as "$86,200" to 86200.
        return ulong.Parse(Popup().moneyLbl.text, NumberStyles.Currency, new CultureInfo("en-US"));
    }

    /// <summary>Runs frames until the object is shown or hidden; gives the seconds that took.</summary>
    static float Until(GameObject o, bool shown)
    {
        float t = 0;
        // The 60 s cap stops the loop if the state never changes, and then about 60 is returned.
        while (o.activeSelf != shown && t < 60)
        {
            Host.Frame(FrameTime);
            t += FrameTime;
        }
        return t;
    }

    [Fact]
    public void TheBonusButtonShowsTheSoldBonusAndCollectPaysItWithAVideoAd()
    {
        Start();
        // 34.5 s is past the latest time the button can first appear.
        Wait(34.5f);

        Assert.True(Click("BonusBtn"));
        Assert.Equal("Bricks sold", Popup().titleLbl.text);
        string amount = Popup().moneyLbl.text;
        Assert.True(Click("CollectBtn"));

        Assert.Equal(amount, Manager.moneyLbl.text);
        Assert.Contains("Ads Show(\"video\")", Host.Calls);
        Assert.Empty(Live("BonusView"));
        Assert.False(Manager.bonusBtn.gameObject.activeSelf);
    }

    [Fact]
    public void TheBonusButtonComesEvery25To35SecondsAndHidesAfter10WithItsRingDraining()
    {
        Start();
        GameObject button = Manager.bonusBtn.gameObject;

        Assert.InRange(Until(button, true), 25f, 35f);
        Wait(5);
        // After 5 of its 10 shown seconds the ring is half drained.
        Assert.Equal(0.5f, button.GetComponent<CBonusBtn>().indicator.fillAmount, 2);
        float shownFor = 5 + Until(button, false);
        Assert.InRange(shownFor, 9.9f, 10.1f);
        // Shown time plus hidden time spans one appearance to the next, and that span must also
        // fall within 25 to 35 s.
        Assert.InRange(shownFor + Until(button, true), 25f, 35f);
    }

    // Level 101 and marketing 103 (primes, so each factor shows) make 10403; away and time warp pay 100 x 2 x 10403 x 1.5.
    [Theory]
    [InlineData(BONUS_TYPE.LEVEL_UP, 10, 99)]
    [InlineData(BONUS_TYPE.SOLD_BONUS, 100, 999)]
    [InlineData(BONUS_TYPE.SLEEP_AMOUNT, 300, 300)]
    [InlineData(BONUS_TYPE.TIME_WARP, 300, 300)]
    public void EachBonusTypeScalesWithLevelAndMarketing(BONUS_TYPE type, int low, int high)
    {
        Start();
        Data.level = 101;
        Data.marketing.current = 103;
        Data.management.reqMoney = 100;

        Manager.ShowBonusView(type, 1.5f);

        // A zero remainder shows that both the level and the marketing factor were applied.
        Assert.Equal(0UL, Amount() % 10403);
        Assert.InRange(Amount() / 10403, (ulong)low, (ulong)high);
    }

    [Theory]
    [InlineData(BONUS_TYPE.TIME_WARP, "CollectBtn", 1, null)]
    [InlineData(BONUS_TYPE.SOLD_BONUS, "DoubleBtn", 2, "Android ShowRewardVideo()")]
    public void CollectPaysTheAmountAndDoublePaysTwiceAfterARewardVideo(BONUS_TYPE type, string button, int times, string video)
    {
        Start();
        Manager.ShowBonusView(type);
        Wait(FrameTime);
        ulong amount = Amount();

        Assert.True(Click(button));

        Assert.Equal(amount * (ulong)times, Data.money);
        // LastOrDefault gives null when no video or ad call was made, which matches the collect
        // case.
        Assert.Equal(video, Host.Calls.LastOrDefault(c => c.Contains("Video") || c.StartsWith("Ads")));
        Assert.Empty(Live("BonusView"));
    }

    [Fact]
    public void OfflineTheDoubleIsDisabledUntilTheNetworkComesBack()
    {
        Start();
        Manager.ShowBonusView(BONUS_TYPE.SOLD_BONUS);
        Application.internetReachability = NetworkReachability.NotReachable;
        Wait(FrameTime);

        // The click is refused while the button is not interactable.
        Assert.False(Click("DoubleBtn"));
        Assert.Equal(0UL, Data.money);
        Assert.DoesNotContain("Android ShowRewardVideo()", Host.Calls);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Wait(FrameTime);
        Assert.True(Popup().doubleCollectBtn.interactable);
    }
}
