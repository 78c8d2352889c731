/*
 * Drives bricks and diamonds through breaking without real physics: PieceTest sends collision and
 * trigger messages through Host.Contact and runs a frame after each round. Grind holds a piece
 * between the left gear and a tooth, Hit sends one tooth impact, and Exit passes a piece through
 * the ExitBarrier trigger. Drop places a brick at the origin with spawning stopped. CrushingTest
 * checks how many ticks or hits each brick size survives and what it breaks into.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Contacts as the physics would deliver them: grinding, tooth hits, leaving at the bottom.</summary>
public abstract class PieceTest : GameTest
{
    protected static GameObject Tooth(string tag = "RightTooth")
    {
        // First throws if no live tooth has the tag.
        return Live("Tooth").First(t => t.tag == tag);
    }

    protected static Diamond[] Pieces()
    {
        return Live("Diamond(Clone)").Select(d => d.GetComponent<Diamond>()).ToArray();
    }

    protected static Diamond Make(ShapeType shape)
    {
        Manager.GenerateDiamond(new Vector3(0, 0, 0), WICGameManager.DiamondSize.Big);
        // Single needs exactly one live diamond, so call this before any other is on the field.
        Diamond diamond = Pieces().Single();
        diamond.Type = shape;
        Host.Frame(FrameTime);
        return diamond;
    }

    /// <summary>Holds the piece between the left gear and a tooth for some frames.</summary>
    protected static void Grind(GameObject piece, int frames, string tooth = "RightTooth")
    {
        // Stops early once the piece compares equal to null, which is how a broken piece shows in
        // these tests.
        for (int i = 0; i < frames && piece != null; i++)
        {
            Host.Contact(piece, "OnCollisionStay2D", Manager.leftGear.gameObject, piece.transform.position);
            Host.Contact(piece, "OnCollisionStay2D", Tooth(tooth), piece.transform.position);
            Host.Frame(FrameTime);
        }
    }

    protected static void Hit(GameObject piece)
    {
        // The contact is one unit to the right of the piece, the side the hit test below expects
        // it to be pushed away from.
        Host.Contact(piece, "OnCollisionEnter2D", Tooth(), piece.transform.position + new Vector3(1, 0, 0));
        Host.Frame(FrameTime);
    }

    protected static void Exit(GameObject piece)
    {
        Host.Contact(piece, "OnTriggerExit2D", GameObject.Find("ExitBarrier"), piece.transform.position);
        Host.Frame(FrameTime);
    }

    /// <summary>Drops a brick (large or small) where nothing else falls, with spawning stopped.</summary>
    protected static GameObject Drop(bool small)
    {
        Manager.maxBricks = 0;
        Manager.GenerateBrick(small);
        // The newest brick is taken as the last entry, so GenerateBrick must append to
        // bricksArray.
        GameObject brick = (GameObject)Manager.bricksArray[Manager.bricksArray.Count - 1];
        brick.transform.position = new Vector3(0, 0, 0);
        Host.Frame(FrameTime);
        return brick;
    }
}

public class CrushingTest : PieceTest
{
    [Fact]
    public void GrindingBreaksALargeBrickIntoThreeSmallOnesAndThoseIntoFragments()
    {
        Random.InitState(3);
        Start();
        Wait(5);
        GameObject large = Live("Brick40").First();
        large.transform.position = new Vector3(0, 0, 0);

        Grind(large, 20);
        Assert.True(large == null);
        // Only bricks below y = 1 count, leaving out any spawned higher up during the wait.
        GameObject[] small = Live("Brick20").Where(b => b.transform.position.y < 1).ToArray();
        Assert.Equal(3, small.Length);
        Assert.Single(Live("BrickExplode"));

        Grind(small[0], 3);
        Assert.Equal(3, Live("Brick10").Length);
        Wait(1.1f);
        Assert.Empty(Live("BrickExplode"));
    }

    [Fact]
    public void ALargeBrickLosesPowerFromItsLevelTimesTenLifeEveryTickOfGrinding()
    {
        Start();
        Data.level = 2;
        Data.power.current = 5;
        GameObject large = Drop(false);

        // With level 2 and power 5 the large brick lasts 12 ticks and breaks on the 13th.
        Grind(large, 12);
        Assert.False(large == null);
        Grind(large, 1);
        Assert.True(large == null);
    }

    [Fact]
    public void ASmallBrickBreaksAfterGrindingOnlyAgainstTheOppositeTooth()
    {
        Start();
        GameObject small = Drop(true);

        Grind(small, 20, "LeftTooth");
        Assert.Empty(Live("Brick10"));
        Grind(small, 2);
        Assert.False(small == null);
        Grind(small, 1);
        Assert.Equal(3, Live("Brick10").Length);
    }

    [Theory]
    [InlineData("Brick20")]
    [InlineData("Brick40")]
    [InlineData("Diamond")]
    public void APieceThatLeftTheGearIsNotGroundByTheOppositeToothAlone(string kind)
    {
        Start();
        // Power is high, so it is the exit from the left gear, not low damage, that keeps the
        // piece whole.
        Data.power.current = 1000;
        GameObject piece = kind == "Diamond" ? Make(ShapeType.Triangle).gameObject : Drop(kind == "Brick20");

        Host.Contact(piece, "OnCollisionStay2D", Manager.leftGear.gameObject, piece.transform.position);
        Host.Contact(piece, "OnCollisionExit2D", Manager.leftGear.gameObject, piece.transform.position);
        for (int i = 0; i < 10; i++)
        {
            Host.Contact(piece, "OnCollisionStay2D", Tooth(), piece.transform.position);
            Host.Frame(FrameTime);
        }

        Assert.False(piece == null);
        Assert.Equal(-60, Manager.leftGear.GetComponent<Rigidbody2D>().angularVelocity, 3);
    }

    [Fact]
    public void ToothHitsPushABrickAwayAndBreakItWhenTheyTakeItsLife()
    {
        Start();
        GameObject large = Drop(false);

        // Hits come from the right, so four of them leave velocity.x negative but the brick whole;
        // the fifth breaks it into three.
        for (int i = 0; i < 4; i++) Hit(large);
        Assert.True(large.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Empty(Live("Brick20").Where(b => b.transform.position.y < 1));
        Hit(large);
        Assert.Equal(3, Live("Brick20").Where(b => b.transform.position.y < 1).Count());
    }
}
