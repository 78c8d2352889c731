/*
 * Checks that a full experience bar enables level up, which raises the level, grants one diamond,
 * resets the bar and reports the new level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelUpTest : PieceTest
{
    [Fact]
    public void AFullBarLightsTheButtonThatRaisesTheLevelAndGivesADiamond()
    {
        Start();
        Data.exp = 98;
        // At level 1 a payout adds 1 experience, so 98 becomes 99 and the bar is not yet full.
        Exit(Drop(true));
        Assert.False(Click("LvlUpBtn"));

        Exit(Drop(true));
        Assert.True(Click("LvlUpBtn"));

        Assert.Equal("Level 2", Manager.lvlTxt.text);
        Assert.Equal(1u, Data.diamonds);
        Assert.Equal(0, Manager.progressBar.progress);
        Assert.False(Manager.lvlUpBtn.interactable);
        Assert.Equal("Level up!", Live("BonusView").Single().transform.Find("Title").GetComponent<Text>().text);
        Assert.Contains("Android SetLevel(\"2\")", Host.Calls);
        Assert.Contains("Facebook LogAppEvent(\"fb_mobile_level_achieved\", fb_level=2)", Host.Calls);
    }
}
