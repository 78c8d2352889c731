/*
 * Checks diamond pieces: cutting into three half-width triangles, payment at the exit, the mesh
 * and collider each shape builds, and a piece that is neither cut nor ground. The mesh checks read
 * vertices in groups of three, since the triangles index them in order, and compare areas through
 * Area, a signed triangle area. Cuts are counted with Pieces(), where each cut replaces one piece
 * with three.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DiamondTest : PieceTest
{
    [Fact]
    public void ADroppedDiamondIsCutInHalvesUntilItsPiecesPayAtTheExit()
    {
        Random.InitState(5);
        Start();
        Data.oreQuality.current = 100;
        while (Pieces().Length == 0) Host.Frame(FrameTime);
        Data.oreQuality.current = 0;
        Diamond diamond = Pieces().First();
        float width = diamond.Width;

        Grind(diamond.gameObject, 10);
        Assert.Equal(3, Pieces().Length);
        Assert.All(Pieces(), p => Assert.Equal(width / 2, p.Width));
        Assert.All(Pieces(), p => Assert.Equal(ShapeType.Triangle, p.Type));
        Assert.NotEmpty(Live("BrickExplode"));

        while (Pieces().Any(p => p.Width >= p.minCutSize)) Grind(Pieces().First(p => p.Width >= p.minCutSize).gameObject, 10);
        Diamond[] pieces = Pieces();
        foreach (Diamond piece in pieces) Exit(piece.gameObject);
        Assert.Equal((ulong)pieces.Length, Data.money);
        Assert.Empty(Pieces());
    }

    [Theory]
    [InlineData(ShapeType.Triangle)]
    [InlineData(ShapeType.Shuttle)]
    [InlineData(ShapeType.Shuttle2)]
    [InlineData(ShapeType.Shuttle3)]
    [InlineData(ShapeType.Square)]
    [InlineData(ShapeType.FourTriangleOneSquare)]
    [InlineData(ShapeType.Pentagon)]
    [InlineData(ShapeType.Hexagon)]
    [InlineData(ShapeType.Octagon1)]
    [InlineData(ShapeType.TrueDiamond)]
    public void EachShapeBuildsAColouredMeshOfWholeTrianglesAndACollider(ShapeType shape)
    {
        Start();
        Diamond diamond = Make(shape);

        Mesh mesh = diamond.GetComponent<MeshFilter>().mesh;
        Vector3[] v = mesh.vertices;
        // The triangles are 0, 1, 2, … in order, so every triangle has three vertices of its own,
        // and each vertex has its own colour.
        Assert.Equal(Enumerable.Range(0, v.Length), mesh.triangles);
        Assert.True(v.Length >= 9 && v.Length % 3 == 0);
        for (int i = 0; i < v.Length; i += 3)
        {
            // Twice the triangle's signed area; nonzero to 4 places means no triangle collapses to
            // a line.
            Assert.NotEqual(0, (v[i + 1].x - v[i].x) * (v[i + 2].y - v[i].y) - (v[i + 2].x - v[i].x) * (v[i + 1].y - v[i].y), 4);
        }
        Assert.All(v, p => Assert.True(Mathf.Sqrt(p.x * p.x + p.y * p.y) <= diamond.Width));
        Assert.Equal(v.Length, mesh.colors.Length);
        Assert.DoesNotContain(mesh.colors, c => c.a == 0);
        Assert.True(diamond.GetComponent<PolygonCollider2D>().points.Length >= 3);
    }

    static float Area(Vector2 a, Vector2 b, Vector2 c)
    {
        // Half the cross product, positive for counterclockwise corners: (0,0), (1,0), (0,1) gives
        // 0.5.
        return ((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
    }

    [Theory]
    [InlineData(ShapeType.Pentagon, 5)]
    [InlineData(ShapeType.TrueDiamond, 5)]
    public void TheMeshCoversExactlyTheColliderOfItsShape(ShapeType shape, int corners)
    {
        Start();
        Diamond diamond = Make(shape);

        Vector3[] v = diamond.GetComponent<MeshFilter>().mesh.vertices;
        Vector2[] points = diamond.GetComponent<PolygonCollider2D>().points;
        Assert.Equal(corners, points.Length);
        float mesh = 0, collider = 0;
        for (int i = 0; i < v.Length; i += 3) mesh += System.Math.Abs(Area(v[i], v[i + 1], v[i + 2]));
        // A fan from corner 0 sums signed areas to the polygon's area, so the collider need not be
        // convex.
        for (int i = 1; i < points.Length - 1; i++) collider += Area(points[0], points[i], points[i + 1]);
        Assert.Equal(System.Math.Abs(collider), mesh, 4);
        // Each collider corner must match some mesh vertex within 0.0001 in |dx| + |dy|.
        Assert.All(points, p => Assert.Contains(v, m => System.Math.Abs(p.x - m.x) + System.Math.Abs(p.y - m.y) < 0.0001f));
    }

    [Fact]
    public void ToothHitsRecolourADiamondAndCutItWhenItsLifeIsSpent()
    {
        Random.InitState(8);
        Start();
        Data.level = 2;
        Diamond diamond = Make(ShapeType.Hexagon);

        var colours = new System.Collections.Generic.HashSet<Color>();
        for (int i = 0; i < 4; i++)
        {
            Hit(diamond.gameObject);
            colours.Add(diamond.GetComponent<MeshFilter>().mesh.colors[0]);
        }
        Assert.True(colours.Count > 1);
        Assert.Single(Pieces());
        Hit(diamond.gameObject);
        Assert.Equal(3, Pieces().Length);

        // At 159 power one hit leaves the piece whole and the second cuts it, so 3 pieces become
        // 5.
        Data.power.current = 159;
        GameObject piece = Pieces()[0].gameObject;
        Hit(piece);
        Assert.Equal(3, Pieces().Length);
        Hit(piece);
        Assert.Equal(5, Pieces().Length);
    }

    [Fact]
    public void APieceBelowTheMinimumCutSizeIsNeitherCutNorGroundAndOnlyItPays()
    {
        Start();
        Diamond diamond = Make(ShapeType.Triangle);
        // A width of 0.3 pays nothing at the exit and is still cut by the grinding below; the
        // pieces it yields are neither cut nor ground further.
        diamond.Width = 0.3f;
        Exit(diamond.gameObject);
        Assert.Equal(0ul, Data.money);

        Grind(diamond.gameObject, 10);
        Diamond piece = Pieces()[0];
        Data.power.current = 1000;
        Hit(piece.gameObject);
        Grind(piece.gameObject, 10);

        Assert.Equal(3, Pieces().Length);
        Assert.Equal(-60, Manager.leftGear.GetComponent<Rigidbody2D>().angularVelocity, 3);
        Exit(piece.gameObject);
        Assert.Equal(1ul, Data.money);
    }
}
