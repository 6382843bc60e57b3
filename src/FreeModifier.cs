/*
 * Procedural image modifier that returns the serialized Vector4 radius unchanged, one component
 * per corner, ignoring the rect size.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Free")]
public class FreeModifier : ProceduralImageModifier
{
    [SerializeField]
    private Vector4 radius;

    public Vector4 Radius { get { return radius; } set { radius = value; } }

    public override Vector4 CalculateRadius(Rect imageRect)
    {
        return radius;
    }
}
