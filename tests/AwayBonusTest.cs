/*
 * Checks that quitting or pausing writes the player's state through SaveGame, with the binary
 * serializer under the key PlayerData. It also checks that a later start shows the welcome-back
 * bonus after two hours away but not after one minute. StartAgain reads that save, clears the
 * host, pushes exitTime back by the wanted seconds and starts again, so the game sees an old exit
 * without the test waiting.
 */
using System;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;
using Xunit;

public class AwayBonusTest : GameTest
{
    static double MillisecondsNow()
    {
        // Milliseconds since the Unix epoch taken as local time and rounded, the scale the saved
        // exitTime is compared against below.
        return Math.Round((DateTime.Now - TimeZoneInfo.ConvertTimeFromUtc(DateTime.UnixEpoch, TimeZoneInfo.Local)).TotalMilliseconds);
    }

    static CBonusView Popup()
    {
        Host.Flush();
        GameObject view = Array.Find(Live("BonusView"), o => o.GetComponent<CBonusView>() != null);
        return view == null ? null : view.GetComponent<CBonusView>();
    }

    /// <summary>A new start on the same device, with the save left by the last run moved back in time.</summary>
    static void StartAgain(double secondsAgo)
    {
        string path = Application.persistentDataPath;
        ISaveGameSerializer serializer = new SaveGameBinarySerializer();
        PlayerData saved = SaveGame.Load<PlayerData>("PlayerData", null, serializer);
        Host.Clear();
        // Set again after Host.Clear so the restart reads from the folder that holds the save.
        Application.persistentDataPath = path;
        if (saved != null)
        {
            // exitTime is in milliseconds, so two hours back is 7,200 s × 1000 = 7,200,000 ms
            // subtracted.
            saved.exitTime -= secondsAgo * 1000;
            SaveGame.Save("PlayerData", saved, serializer);
        }
        Start();
    }

    [Fact]
    public void QuittingSavesTheExitTimeAndAStartAMinuteLaterShowsNoAwayBonus()
    {
        Start();
        Host.Quit();

        PlayerData saved = SaveGame.Load<PlayerData>("PlayerData", null, new SaveGameBinarySerializer());
        Assert.InRange(saved.exitTime, MillisecondsNow() - 5000, MillisecondsNow());

        StartAgain(60);
        Assert.Null(Popup());
    }

    [Fact]
    public void PausingSavesTheState()
    {
        Start();
        Data.money = 7;

        Host.Pause(false);
        // Pause(false) must write nothing; only Pause(true) below saves.
        Assert.Null(SaveGame.Load<PlayerData>("PlayerData", null, new SaveGameBinarySerializer()));

        Host.Pause(true);
        Assert.Equal(7ul, SaveGame.Load<PlayerData>("PlayerData", null, new SaveGameBinarySerializer()).money);
    }

    [Fact]
    public void AStartTwoHoursAfterTheLastShowsTheAwayBonusForTwoHours()
    {
        Start();
        Host.Quit();

        StartAgain(2 * 60 * 60);

        // management's reqMoney 43,100 x 2 x marketing 1 x level 1 x 2 hours / management 4
        CBonusView popup = Popup();
        Assert.Equal("Welcome back", popup.titleLbl.text);
        // Currency style accepts a symbol and group separators in the label; the range leaves a
        // little room above 43,100.
        ulong amount = ulong.Parse(popup.moneyLbl.text, System.Globalization.NumberStyles.Currency);
        Assert.InRange(amount, 43100ul, 43110ul);

        Host.Click(popup.transform.Find("CollectBtn").GetComponent<UnityEngine.UI.Button>());
        Assert.Equal(amount, Data.money);
    }
}
