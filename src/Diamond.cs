/*
 * Builds a procedural 2D gem on its own GameObject and colors each of its triangles from a fixed
 * palette. Start fills the palette, then GenerateMesh turns Width and Type into vertices, a
 * triangle list and a PolygonCollider2D outline. VertsColor then gives every triangle corner its
 * own vertex, so RandomPickColors can paint whole triangles in flat colors that cycle from a
 * random start. The colors are re-rolled on every 2D collision. When the sibling Cuttable reports
 * a cut, Cutted configures each resulting piece as a triangle of half the width and stops pieces
 * below minCutSize from being cut again.
 */
using System.Collections.Generic;
using UnityEngine;
using RaldaNo.GameObjects.Components;

/// <summary>
/// Implements CutDelegate so that the Cuttable on the same object hands the pieces it produces to
/// Cutted.
/// </summary>
public class Diamond : MonoBehaviour,CutDelegate
{
    /// <summary>
    /// Overall size read by GenerateMesh; every shape is built around the local origin within a
    /// Width-by-Width box, except Triangle, whose base sits on y = 0.
    /// </summary>
    public float Width;
    /// <summary>
    /// Selects which case of GenerateMesh builds the vertices, triangles and collider outline.
    /// </summary>
    public ShapeType Type;
    /// <summary>
    /// A piece whose halved Width falls below this becomes uncuttable in Cutted.
    /// </summary>
    public float minCutSize = 0.2f;
    public bool Blink = true;
    Color[] Colors;
    
    /// <summary>
    /// Palette of ten colors that RandomPickColors walks through in order, wrapping around.
    /// </summary>
    Color[] AllBlinkColors;
    /// <summary>
    /// Triangle indexes that reuse the previous triangle's color instead of taking the next palette
    /// entry; GenerateMesh resets it for every shape.
    /// </summary>
    int[] SameColorIndexes;
    /// <summary>
    /// The order matters: RandomPickColors, reached through VertsColor, indexes AllBlinkColors from
    /// initial and reads SameColorIndexes from GenerateMesh, and VertsColor rearranges the mesh
    /// that GenerateMesh has just filled.
    /// </summary>
    void Start()
    {
        initial();
        GenerateMesh();
        VertsColor(this.gameObject);
      

    }
    /// <summary>
    /// Runs before Start, so this object is registered as the cut delegate before anything can cut
    /// it; the object must carry a Cuttable, or the field access throws.
    /// </summary>
    private void Awake() {
        Cuttable cuttable = GetComponent<Cuttable>();
        cuttable.cutDelegate = this;
    }

    /// <summary>
    /// Each piece is set up through its own Diamond and Cuttable, and its new Width is derived from
    /// this object's Width, so each generation of cutting halves the size.
    /// </summary>
    public void Cutted(List<GameObject> objs){
        foreach(GameObject gameObject in objs){
            Diamond d = gameObject.GetComponent<Diamond>();
            d.Type = ShapeType.Triangle;
            d.Width = Width/2f;
            Cuttable c = gameObject.GetComponent<Cuttable>();
            // Uses this object's Type rather than the piece's new Triangle type; for example, at
            // level 2 with a Type whose integer value is 3, Life = 2 * 10 * 3 = 60.
            c.Life = Singleton<WICGameManager>.Instance.playerData.level * 10f * (int)Type;
            // Example: a parent of Width 0.3 yields pieces of Width 0.15, which is below the
            // default 0.2, so those pieces can no longer be cut and move to layer 15.
            if(d.Width<minCutSize){
                c.isCuttable = false;
                d.Blink = false;
                gameObject.layer = 15;
            }
        }
    }


    /// <summary>
    /// Channels are given as 0–255 values and divided by 255 into Unity's 0–1 range; the
    /// three-argument Color constructor leaves alpha at 1.
    /// </summary>
    void initial(){
        List<Color> colors = new List<Color>();
        colors.Add(new Color(244f / 255f, 216f / 255f, 34f / 255f));
        colors.Add(new Color(254f / 255f, 120f / 255f, 119f / 255f));
        colors.Add(new Color(253f / 255f, 168f / 255f, 36f / 255f));
        colors.Add(new Color(253f / 255f, 247f / 255f, 36f / 255f));
        colors.Add(new Color(96f / 255f, 253f / 255f, 36f / 255f));
        colors.Add(new Color(36f / 255f, 253f / 255f, 207f / 255f));
        colors.Add(new Color(29f / 255f, 192f / 255f, 253f / 255f));
        colors.Add(new Color(36f / 255f, 70f / 255f, 253f / 255f));
        colors.Add(new Color(103f / 255f, 36f / 255f, 253f / 255f));
        colors.Add(new Color(255f / 255f, 120f / 255f, 254f / 255f));
        AllBlinkColors = colors.ToArray();
    }

      Color ColorFromHtml( string htmlValue) 
 { 
     Color color = Color.white; 
     ColorUtility.TryParseHtmlString(htmlValue, out color); 
     return color; 
 } 


    /// <summary>
    /// Every 2D collision repaints the triangles starting from a freshly chosen random palette
    /// entry.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
       RandomPickColors();
    }

    /// <summary>
    /// In the triangle-list cases, each group of three consecutive vertices is one triangle that
    /// meets a shared interior point, so the shape is split into facets. The fan cases instead put
    /// that point last and index around it. collPoints is only the outer outline handed to the
    /// PolygonCollider2D.
    /// </summary>
    private void GenerateMesh()
    {
        // Placeholders that every listed ShapeType case overwrites before the mesh is assigned.
        Vector3[] verts = new Vector3[1];
        int[] tris = new int[1];
        Vector2[]  collPoints = new Vector2[1];
        // Both default to Width, so a case that does not reassign them builds a shape that is
        // Width wide and Width tall.
        float tinH = Width;
        float triHeight,anotherX,floatW;
        float twoTrinagleHeight = Width;

        // Cleared here so that a shape with no shared-color triangles does not inherit indexes
        // from an earlier build.
        SameColorIndexes = new int[]{};
        switch(Type){
            case ShapeType.Triangle:
                // Equilateral triangle of side Width with its apex at sqrt(3)/2 * Width. The
                // interior point sits at half that height and at x = 3W/7 − W/2 = −W/14; for W = 1
                // that is about (−0.071, 0.433), against an apex at 0.866.
                triHeight = Mathf.Sqrt(3) / 4 * Width;
                anotherX = (Width*3/7) - Width / 2;
                verts = new Vector3[]{ new Vector3(-Width / 2, 0),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(Width / 2, 0),
                                        new Vector3(-Width / 2, 0),
                                        new Vector3(0,Mathf.Sqrt(3) / 2 * Width),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(0,Mathf.Sqrt(3) / 2 * Width),
                                        new Vector3(Width / 2, 0)      
                };
                tris = new int[] { 0, 1, 2 , 3, 4, 5, 6, 7, 8 };
                collPoints = new Vector2[] { new Vector2(-Width / 2, 0), new Vector3(0,Mathf.Sqrt(3) / 2 * Width),new Vector2(Width / 2, 0) };
                break;
            case ShapeType.Shuttle:
                // Rhombus Width wide and Width/2 tall, with corners at (±W/2, 0) and (0, ±W/4).
                // The interior point has y = 0.3W − 0.25W = 0.05W and x = −W/14, so four facets
                // meet just off center.
                tinH = Width;
                twoTrinagleHeight = tinH / 2;
                triHeight = twoTrinagleHeight * 3 / 5 - twoTrinagleHeight/2;
                anotherX = (Width*3/7) - Width / 2;
                verts = new Vector3[]{   new Vector3(-tinH / 2, 0),
                                        new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(tinH / 2, 0),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(tinH / 2, 0),
                                        new Vector3(0, -twoTrinagleHeight/2),
                                        new Vector3(-tinH / 2, 0),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(0, -twoTrinagleHeight/2)
                                        

                };
                tris = new int[] {   0, 1, 2 , 3, 4, 5,  6,7,8,  9,10,11 };
                collPoints = new Vector2[] { new Vector2(-tinH / 2, 0),
                                        new Vector3(0, twoTrinagleHeight/2),
                                        new Vector2(tinH / 2, 0),
                                        new Vector2(0, -twoTrinagleHeight/2) 
                                        };
                break;
            case ShapeType.Square:
                 
                // Square with corners at ±W/2. The interior point is (W/14, −0.1W), from 4W/7 −
                // W/2 and 2W/5 − W/2, so the four edge facets differ in size.
                anotherX = (Width*4/7) - Width / 2;
                triHeight = twoTrinagleHeight * 2 / 5 - twoTrinagleHeight/2;
                verts = new Vector3[]{ new Vector3(-tinH / 2, -twoTrinagleHeight / 2),
                                        new Vector3(-tinH / 2, twoTrinagleHeight / 2),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(-tinH / 2, twoTrinagleHeight/2),
                                        new Vector3(tinH / 2, twoTrinagleHeight/2),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(tinH / 2, twoTrinagleHeight/2),
                                        new Vector3(tinH / 2, -twoTrinagleHeight/2),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(tinH / 2, -twoTrinagleHeight/2),
                                        new Vector3(-tinH / 2, -twoTrinagleHeight/2)
                                        
                };
                tris = new int[] { 0, 1, 2 , 3, 4, 5,  6,7,8,  9,10,11 };
                collPoints = new Vector2[] { new Vector2(-tinH / 2, -twoTrinagleHeight / 2),
                                        new Vector2(-tinH / 2, twoTrinagleHeight / 2),
                                        new Vector2(tinH / 2, twoTrinagleHeight/2),
                                        new Vector2(tinH / 2, -twoTrinagleHeight/2) };
                break;
            case ShapeType.FourTriangleOneSquare:
                // Inner square with corners at ±W/4, plus a triangular tip on each side reaching
                // (±W/2, 0) and (0, ±W/2). The last two triangles use vertices 12–15 to cover the
                // inner square. Vertices 16 and 17 are never indexed, so VertsColor drops them
                // when it rebuilds the vertex list from the triangles.
                floatW = tinH/2;
                verts = new Vector3[]{ new Vector3(-tinH / 2, 0),new Vector3(-floatW/2,floatW/2),new Vector3(-floatW/2,-floatW/2),
                                        new Vector3(-floatW/2,floatW/2),new Vector3(0, twoTrinagleHeight/2),new Vector3(floatW/2,floatW/2),
                                        new Vector3(floatW/2,floatW/2),new Vector3(tinH / 2, 0),new Vector3(floatW/2,-floatW/2),
                                        new Vector3(floatW/2,-floatW/2),new Vector3(0,-tinH / 2),new Vector3(-floatW/2,-floatW/2),
                                        new Vector3(-floatW/2,-floatW/2),new Vector3(-floatW/2,floatW/2),
                                        new Vector3(floatW/2,floatW/2),new Vector3(floatW/2,-floatW/2),
                                        new Vector3(floatW/2,-floatW/2),new Vector3(floatW/2,-floatW/2),
                                        
                };
                tris = new int[] { 0, 1, 2,
                                    3, 4, 5,
                                    6,7,8,
                                    9,10,11,
                                    13,14,12,
                                    12,14,15
                };
                // The collider follows the four tips as a rhombus, so the notches between the tips
                // count as solid.
                collPoints = new Vector2[] { new Vector2(-tinH / 2, 0),
                                        new Vector2(0, twoTrinagleHeight/2), 
                                        new Vector2(tinH / 2, 0),
                                        new Vector2(0, -twoTrinagleHeight/2) };
                // Triangle 5, the second half of the inner square, takes triangle 4's color, so
                // the square is painted in one color.
                SameColorIndexes = new int[]{5};
                break;
            case ShapeType.Shuttle2:
                // Kite with tinH = W/2: shoulders at (±W/4, W/4), top at (0, W/2) and bottom at
                // (0, −W/2). The interior point is (−W/28, 0.1W), from (W/2)*3/7 − W/4 and 3W/5 −
                // W/2.
                tinH = Width/2;
                triHeight = twoTrinagleHeight * 3 / 5 - twoTrinagleHeight/2;
                anotherX = (tinH*3/7) - tinH / 2;
                verts = new Vector3[]{   new Vector3(-tinH / 2, twoTrinagleHeight/4),
                                        new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(tinH / 2, twoTrinagleHeight/4),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(tinH / 2, twoTrinagleHeight/4),
                                        new Vector3(0, -twoTrinagleHeight/2),
                                        new Vector3(-tinH / 2, twoTrinagleHeight/4),
                                        new Vector3(anotherX,triHeight),
                                        new Vector3(0, -twoTrinagleHeight/2)
                                        

                };
                tris = new int[] {   0, 1, 2 , 3, 4, 5,  6,7,8,  9,10,11 };
                collPoints = new Vector2[] { new Vector2(-tinH / 2, twoTrinagleHeight/4),
                                        new Vector2(0, twoTrinagleHeight/2), 
                                        new Vector2(tinH / 2, twoTrinagleHeight/4),
                                        new Vector2(0, -twoTrinagleHeight/2) 
                                        };
                break;
            case ShapeType.Shuttle3:
                // Six-sided outline with points at (0, ±W/2) and (±W/4, ±W/4), fanned around
                // vertex 6 at (W/28, W/14), from (W/4)*8/7 − W/4 and 4W/7 − W/2.
                floatW = tinH/4;
                anotherX = (floatW*8/7) - floatW;
                triHeight = twoTrinagleHeight * 4 / 7 - twoTrinagleHeight/2;
                verts = new Vector3[]{ new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(floatW,tinH/4),
                                        new Vector3(floatW, -tinH/4),
                                        new Vector3(0,-(twoTrinagleHeight/2),0),
                                        new Vector3(-floatW,-(tinH/4)),
                                        new Vector3(-floatW,tinH/4),
                                        new Vector3(anotherX,triHeight)
                };
                tris = new int[] {  0,1,6,
                                    1,2,6,
                                    2,3,6,
                                    3,4,6,
                                    4,5,6,
                                    5,0,6
                };
                // The Vector3 vertices convert implicitly to Vector2, dropping z; only the six
                // outline vertices are used, not the fan center.
                collPoints = new Vector2[] { verts[0],
                                        verts[1], 
                                        verts[2],
                                        verts[3],
                                        verts[4],
                                        verts[5] 
                                        }; 
                break;
            case ShapeType.Hexagon:
            // With floatW = W*sqrt(3)/4, each corner such as (floatW, W/4) lies W/2 from the
            // origin, so this is a regular pointy-top hexagon with circumradius W/2, fanned around
            // the origin.
            floatW = tinH*Mathf.Sqrt(3)/4;
            verts = new Vector3[]{ new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(floatW,tinH/4),
                                        new Vector3(floatW, -tinH/4),
                                        new Vector3(0,-(twoTrinagleHeight/2),0),
                                        new Vector3(-floatW,-(tinH/4)),
                                        new Vector3(-floatW,tinH/4),
                                        new Vector3(0,0)
                };
                tris = new int[] {  0,1,6,
                                    1,2,6,
                                    2,3,6,
                                    3,4,6,
                                    4,5,6,
                                    5,0,6
                };
                collPoints = new Vector2[] { verts[0],
                                        verts[1], 
                                        verts[2],
                                        verts[3],
                                        verts[4],
                                        verts[5] 
                                        };  
                break;
            case ShapeType.Pentagon:
            // Radius W/2, with the top at 90° and the other corners at 18°, −54°, −126° and 162°,
            // which are 72° apart; the result is a regular pentagon fanned around the origin.
            floatW = tinH/2;
            verts = new Vector3[]{ new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(floatW*Mathf.Cos(18*Mathf.Deg2Rad),floatW*Mathf.Sin(18*Mathf.Deg2Rad)),
                                        new Vector3(floatW*Mathf.Cos(54*Mathf.Deg2Rad), -floatW*Mathf.Sin(54*Mathf.Deg2Rad)),
                                        new Vector3(-floatW*Mathf.Cos(54*Mathf.Deg2Rad),-floatW*Mathf.Sin(54*Mathf.Deg2Rad)),
                                        new Vector3(-floatW*Mathf.Cos(18*Mathf.Deg2Rad),floatW*Mathf.Sin(18*Mathf.Deg2Rad)),
                                        new Vector3(0,0)
                };
                tris = new int[] {  0,1,5,
                                    1,2,5,
                                    2,3,5,
                                    3,4,5,
                                    4,0,5
                };
                collPoints = new Vector2[] { verts[0],
                                        verts[1], 
                                        verts[2],
                                        verts[3],
                                        verts[4]
                                        };
                break;
            case ShapeType.Octagon1:
                // With floatW = W/(2*sqrt(2)), the diagonal corners lie W/2 from the origin like
                // the axis corners, so this is a regular octagon. It is fanned around (0.3W/7,
                // −0.06W), which is slightly off center.
                floatW = tinH/2/Mathf.Sqrt(2);
                anotherX = (Width*3.8f/7) - Width / 2;
                triHeight = twoTrinagleHeight * 2.2f / 5 - twoTrinagleHeight/2;
                verts = new Vector3[]{ new Vector3(0, twoTrinagleHeight/2),
                                        new Vector3(floatW,floatW),
                                        new Vector3(tinH/2,0),
                                        new Vector3(floatW,-floatW),
                                        new Vector3(0,-twoTrinagleHeight/2),
                                       
                                        new Vector3(-floatW,-floatW),
                                        new Vector3(-tinH/2,0),
                                         new Vector3(-floatW,floatW),
                                         new Vector3(anotherX,triHeight)
                };
                tris = new int[] {
                                    0,1,8,
                                    1,2,8,
                                    2,3,8,
                                    3,4,8,
                                    4,5,8,
                                    5,6,8,
                                    6,7,8,
                                    7,0,8
                };
                collPoints = new Vector2[] { verts[0],
                                        verts[1], 
                                        verts[2],
                                        verts[3],
                                        verts[4],
                                        verts[5],
                                        verts[6],
                                        verts[7] 
                                        };
                                        
                break;
            case ShapeType.TrueDiamond:
                // Crown band: the outer corners are at (±W/2, W/6), the top corners at (±W/3,
                // W/2), the inner points at (±W/6, W/6) and the top middle at (0, W/2). The last
                // three triangles join the band's lower edge to the point at (0, −W/2).
                floatW = tinH/3;
                verts = new Vector3[]{ new Vector3(-tinH / 2, twoTrinagleHeight/2-floatW),
                                        new Vector3(-tinH / 2+floatW/2,twoTrinagleHeight/2),
                                        new Vector3(-floatW/2,twoTrinagleHeight/2-floatW),
                                        new Vector3(0,twoTrinagleHeight/2),
                                        new Vector3(floatW/2, twoTrinagleHeight/2-floatW),
                                        new Vector3(tinH/2-floatW/2, twoTrinagleHeight/2),
                                        new Vector3(tinH/2,twoTrinagleHeight/2-floatW),
                                        new Vector3(0,-twoTrinagleHeight/2),
                                        
                                       
                };
                tris = new int[] {
                                    0,1,2,
                                    1,3,2,
                                    2,3,4,
                                    3,5,4,
                                    4,5,6,
                                    6,7,4,
                                    4,7,2,
                                    2,7,0
                };
                // The outline skips the inner points and the top middle vertex, which lies on the
                // straight top edge between (−W/3, W/2) and (W/3, W/2).
                collPoints = new Vector2[] {new Vector2(-tinH / 2, twoTrinagleHeight/2-floatW),
                                        new Vector2(-tinH / 2+floatW/2,twoTrinagleHeight/2), 
                                        new Vector2(tinH / 2-floatW/2,twoTrinagleHeight/2),
                                        new Vector2(tinH / 2, twoTrinagleHeight/2-floatW),
                                        new Vector3(0,-twoTrinagleHeight/2)
                                        };
                                        
                break;
        }
        // Clear comes first so that the old triangle indices never point past the end of a shorter
        // new vertex array while the new arrays are assigned.
        Mesh mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
        mesh.Clear();
        mesh.vertices = verts;
        mesh.triangles = tris;
        mesh.RecalculateBounds();

        PolygonCollider2D polygonCollider2D = this.gameObject.GetComponent<PolygonCollider2D>();
        polygonCollider2D.points = collPoints;
    }

    /// <summary>
    /// Unwelds the mesh. Every entry of the triangle list gets its own copied vertex and the new
    /// triangle list is just 0, 1, 2, …, so no vertex is shared between triangles and a vertex
    /// color can tint exactly one triangle. For example, the Hexagon's 7 vertices and 18 indices
    /// become 18 vertices.
    /// </summary>
    public void VertsColor(GameObject gameObject) {
        Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;
        int[] tris = mesh.triangles;
        Vector3[] verts = mesh.vertices;
        // Vertices that no triangle references are not copied, so they disappear from the rebuilt
        // mesh.
        Vector3[] newVerts = new Vector3[tris.Length];
        for (int i = 0; i < tris.Length; i++) {
            newVerts[i] = verts[tris[i]];
        }

        int[] newTris = new int[tris.Length];
        for (int i = 0; i < newTris.Length; i++) {
            newTris[i] = i;
        }

        mesh.vertices = newVerts;
        mesh.triangles = newTris;

        // assign colors
        Color[] colors = new Color[mesh.vertices.Length];
        // Sizes the color array to the new vertex count, so that RandomPickColors reads back and
        // writes an array of matching length.
        mesh.colors = colors;
        RandomPickColors();
    }

    /// <summary>
    /// Relies on the unwelded layout from VertsColor, where vertices 3k, 3k+1 and 3k+2 form
    /// triangle k. A new color is chosen at each triangle's first vertex and applied to all three
    /// of its vertices.
    /// </summary>
    void RandomPickColors(){
        Mesh mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
        Color[] colors = mesh.colors;
        Color useColor = Color.gray;
        // The integer overload of Random.Range excludes the maximum, so the start index is 0–9 for
        // the ten-color palette.
        int i= Random.Range(0,AllBlinkColors.Length);
        for (int colorIndex = 0; colorIndex< colors.Length;colorIndex++) {
            if(colorIndex%3==0){
                bool anotherTringle = false;
                // Triangle k is listed when colorIndex equals k*3. For FourTriangleOneSquare,
                // vertex 15 matches entry 5, so useColor keeps triangle 4's color and the palette
                // index does not advance.
                foreach(int index in SameColorIndexes){
                    if(colorIndex == index*3){
                        anotherTringle = true;
                        break;
                    }
                }
                if(!anotherTringle){
                    Debug.Log("i:"+i);
                    useColor = AllBlinkColors[i];
                    // Wraps to the start of the palette. Example: a four-triangle Shuttle starting
                    // at i = 8 gets palette colors 8, 9, 0 and 1.
                    if(i<AllBlinkColors.Length-1){
                        i++;
                    }else{
                        i=0;
                    }
                }
            }
            colors[colorIndex] = useColor;
        }
        mesh.colors = colors;
    }
}
