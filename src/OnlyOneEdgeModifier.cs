/*
 * Procedural image modifier that rounds only the two corners along one chosen edge, both with the
 * same radius, and leaves the other two square.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Only One Edge")]
public class OnlyOneEdgeModifier : ProceduralImageModifier
{
    [SerializeField]
    private float radius;
    /// <summary>
    /// The edge side that will have radius.
    /// </summary>
    public enum ProceduralImageEdge { Top, Bottom, Left, Right };
    [SerializeField]
    private ProceduralImageEdge side;

    public float Radius { get { return radius; } set { radius = value; } }
    public ProceduralImageEdge Side { get { return side; } set { side = value; } }

    /// <summary>
    /// The cases pair the components as Top x,y; Right y,z; Bottom z,w; Left x,w, so x and y lie on
    /// the top edge and y and z on the right. For example, radius 8 with side Right gives (0, 8, 8,
    /// 0).
    /// </summary>
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        switch (side)
        {
            case ProceduralImageEdge.Top: return new Vector4(radius, radius, 0, 0);
            case ProceduralImageEdge.Right: return new Vector4(0, radius, radius, 0);
            case ProceduralImageEdge.Bottom: return new Vector4(0, 0, radius, radius);
            case ProceduralImageEdge.Left: return new Vector4(radius, 0, 0, radius);
            default: return new Vector4(0, 0, 0, 0);
        }
    }
}
