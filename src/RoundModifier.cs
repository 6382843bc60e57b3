/*
 * Procedural image modifier giving every corner half the shorter side, so a square becomes a
 * circle.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Round")]
public class RoundModifier : ProceduralImageModifier
{
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        // For example, a 200x80 rect gives a radius of 40 on all four corners.
        float r = Mathf.Min(imageRect.width, imageRect.height) * 0.5f;
        return new Vector4(r, r, r, r);
    }
}
