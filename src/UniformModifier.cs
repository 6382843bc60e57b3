/*
 * Procedural image modifier that applies one serialized radius to all four corners, whatever the
 * size of the image rect.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Uniform")]
public class UniformModifier : ProceduralImageModifier
{
    [SerializeField]
    private float radius;

    public float Radius { get { return radius; } set { radius = value; } }

    public override Vector4 CalculateRadius(Rect imageRect)
    {
        float r = radius;
        return new Vector4(r, r, r, r);
    }
}
