/*
 * Checks drops under a fixed random seed: bricks fill up to a cap at the top bar's height and
 * refill after they leave, and higher ore quality and mining bring diamonds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawningTest : PieceTest
{
    static float TopBarY()
    {
        // The top bar's screen position is turned into world space to compare it with brick
        // heights.
        return Camera.main.ScreenToWorldPoint(Manager.topbar.position).y;
    }

    [Fact]
    public void BricksDropAtTheTopBarUntilTheScreenHoldsMaxBricksAndAgainWhenTheyLeave()
    {
        Random.InitState(1);
        Start();
        Wait(40);

        GameObject[] bricks = Live("Brick").ToArray();
        // After 40 s the count settles at 25 or 26 and matches the manager's own list.
        Assert.InRange(bricks.Length, 25, 26);
        Assert.Equal(bricks.Length, Manager.bricksArray.Count);
        Assert.All(bricks, b => Assert.Equal(TopBarY(), b.transform.position.y, 3));
        Assert.Empty(Live("Diamond(Clone)"));

        foreach (GameObject brick in bricks) Exit(brick);
        Wait(3);
        Assert.NotEmpty(Live("Brick"));
    }

    [Fact]
    public void OreQualityDropsBigAndNormalDiamondsOfTheFirstMiningShapes()
    {
        Random.InitState(2);
        Start();
        Data.oreQuality.current = 100;
        Data.mining.current = 3;
        Wait(30);

        Diamond[] diamonds = Live("Diamond(Clone)").Select(d => d.GetComponent<Diamond>()).ToArray();
        Assert.InRange(diamonds.Length, 8, 25);
        Assert.All(diamonds, d => Assert.InRange((int)d.Type, 1, 3));
        // Both widths, 0.8 and 0.4, must appear.
        Assert.Contains(diamonds, d => d.Width == 0.8f);
        Assert.Contains(diamonds, d => d.Width == 0.4f);
    }
}
