/*
 * Checks the gear pair: each gear carries tagged teeth on a ring, the two spin opposite ways at a
 * rate set by speed over reducer, and both stop while a diamond is pinched between them. The
 * helpers find a gear's teeth as live Tooth objects parented to it. A gear's turn is read as its
 * rigidbody's angular velocity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GearTest : PieceTest
{
    static GameObject[] Teeth(GearScript gear)
    {
        return Live("Tooth").Where(t => t.transform.parent == gear.transform).ToArray();
    }

    static float Turn(GearScript gear)
    {
        return gear.GetComponent<Rigidbody2D>().angularVelocity;
    }

    [Fact]
    public void EachGearWearsTaggedTeethAroundItAndTheyTurnOppositeWays()
    {
        Start();

        foreach (GearScript gear in new[] { Manager.leftGear, Manager.rightGear })
        {
            GameObject[] teeth = Teeth(gear);
            Assert.Equal(4, teeth.Length);
            Assert.All(teeth, t => Assert.Equal(gear.isLeft ? "LeftTooth" : "RightTooth", t.tag));
            // At the default size every tooth sits 1.69 units from its gear's centre.
            Assert.All(teeth, t => Assert.Equal(1.69f, (t.transform.position - gear.transform.position).magnitude, 3));
        }
        // The left gear spins clockwise (negative) and the right one anticlockwise at the same
        // rate.
        Assert.Equal(-60, Turn(Manager.leftGear), 3);
        Assert.Equal(60, Turn(Manager.rightGear), 3);
        Assert.Equal(1, Manager.bottomSurface.speed);
    }

    [Fact]
    public void TeethAreRebuiltForANewCountAndRescaledForANewSize()
    {
        Start();
        Data.tooths.current = 6;
        // One frame is enough for the gear to notice the new count and rebuild its teeth.
        Wait(FrameTime);
        Assert.Equal(6, Teeth(Manager.rightGear).Length);

        Data.toothSize.current = 15;
        Wait(FrameTime);
        // Changing only the size keeps the six teeth and rescales them in place, which moves each
        // one out from 1.69 to 1.735.
        Assert.Equal(6, Teeth(Manager.rightGear).Length);
        Assert.All(Teeth(Manager.rightGear), t => Assert.Equal(1.5f, t.transform.localScale.x, 3));
        Assert.All(Teeth(Manager.rightGear), t => Assert.Equal(1.735f, (t.transform.position - Manager.rightGear.transform.position).magnitude, 3));
    }

    [Fact]
    public void GearsTurnAtSpeedOverReducerAndStopWhileADiamondGrinds()
    {
        Start();
        Data.speed.current = 20;
        Data.reducer.current = 4;
        Manager.GenerateDiamond(new Vector3(0, 0, 0), WICGameManager.DiamondSize.Big);
        GameObject diamond = Live("Diamond(Clone)").First();

        // Speed 20 over reducer 4 should halve the default rate of 60 (speed 10 over reducer 1) to
        // 30, which shows once the diamond is gone.
        Grind(diamond, 3);
        Assert.Equal(0, Turn(Manager.leftGear));
        Assert.Equal(0, Turn(Manager.rightGear));
        // The mask shows while the gears are held still by a diamond.
        Assert.True(Manager.leftGear.mask.gameObject.activeSelf);
        Grind(diamond, 5);
        // After eight grinds in all the big diamond is destroyed, so Unity's overloaded null check
        // on the stale reference is true.
        Assert.True(diamond == null);
        Assert.Equal(-30, Turn(Manager.leftGear), 3);
        Assert.Equal(30, Turn(Manager.rightGear), 3);
    }

    [Fact]
    public void GearsTurnAgainWhenAPinchedDiamondSlipsOutOrIsBrokenByAToothHit()
    {
        Start();
        Data.power.current = 10;
        GameObject diamond = Make(ShapeType.Triangle).gameObject;

        Grind(diamond, 1);
        Assert.Equal(0, Turn(Manager.leftGear));
        // A collision exit against a tooth releases the pinch, so the gears resume and the mask
        // hides.
        Host.Contact(diamond, "OnCollisionExit2D", Tooth(), diamond.transform.position);
        Host.Frame(FrameTime);
        Assert.Equal(-60, Turn(Manager.leftGear), 3);
        Assert.False(Manager.leftGear.mask.gameObject.activeSelf);

        Grind(diamond, 1);
        Assert.Equal(0, Turn(Manager.rightGear));
        // A tooth hit breaks the second pinched diamond, and both gears turn again.
        Hit(diamond);
        Assert.True(diamond == null);
        Assert.Equal(-60, Turn(Manager.leftGear), 3);
        Assert.Equal(60, Turn(Manager.rightGear), 3);
    }

    [Theory]
    [InlineData(9u, 1)]
    [InlineData(35u, 3)]
    [InlineData(500u, 10)]
    public void TheConveyorSpeedFollowsTheLevel(uint level, float speed)
    {
        Start();
        // The level is changed after startup, so the conveyor must follow it on the next frame,
        // not only at load.
        Data.level = level;
        Wait(FrameTime);

        Assert.Equal(speed, Manager.bottomSurface.speed);
    }
}
