/*
 * Checks that progress survives a quit: every upgrade and the multiplier are bought, the game
 * restarts on the same save folder, and every public PlayerData field must match.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveLoadTest : GameTest
{
    /// <summary>Quits, then starts again on the same device.</summary>
    static void Restart()
    {
        Host.Quit();
        string path = Application.persistentDataPath;
        Host.Clear();
        // The path is kept across Host.Clear, so the restart reads the save that was just written.
        Application.persistentDataPath = path;
        Start();
    }

    [Fact]
    public void MoneyLevelExperienceDiamondsMultiplierAndEveryUpgradeSurviveAQuit()
    {
        Start();
        Data.money = 10000000;
        Data.level = 12;
        Data.exp = 33.5f;
        Data.diamonds = 25;
        Wait(FrameTime);
        foreach (ItemTag tag in Enum.GetValues<ItemTag>().Where(t => t.ToString().Contains("Upgrader")).Append(ItemTag.ItemTagMultiplier2))
        {
            Assert.True(Buy(tag), tag.ToString());
        }
        // One speed step down changes a tuned value, not only purchase counts, before the save.
        Assert.True(Host.Click(Item(ItemTag.ItemTagUpgraderSpeed).downBtn));
        PlayerData before = Data;

        Restart();

        Assert.NotSame(before, Data);
        foreach (FieldInfo field in typeof(PlayerData).GetFields())
        {
            Assert.Equal(field.GetValue(before), field.GetValue(Data));
        }
        Assert.Equal("Level 12", Manager.lvlTxt.text);
        Assert.Equal("$9,526,299", Manager.moneyLbl.text);
    }
}
