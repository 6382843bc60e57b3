using UnityEngine;
using UnityEngine.UI.ProceduralImage;

/// <summary>
/// Gives every ProceduralImage under this object the same border width and corner radius, so
/// rounded cards stay in proportion to the screen. Images with a Uniform, Free or Only One Edge
/// modifier take the radius; round ones keep their own shape.
/// </summary>
public class ProceduralImageGroup : MonoBehaviour
{
    public void Set(float borderWidth, float radius)
    {
        foreach (ProceduralImage image in GetComponentsInChildren<ProceduralImage>(true))
        {
            image.BorderWidth = borderWidth;

            UniformModifier uniform = image.GetComponent<UniformModifier>();
            if (uniform != null)
                uniform.Radius = radius;

            FreeModifier free = image.GetComponent<FreeModifier>();
            if (free != null)
                free.Radius = new Vector4(radius, radius, radius, radius);

            OnlyOneEdgeModifier oneEdge = image.GetComponent<OnlyOneEdgeModifier>();
            if (oneEdge != null)
                oneEdge.Radius = radius;

        }
    }

    /// <summary>
    /// Derives both from the canvas width, as a four-card row does: the card is a quarter of the
    /// width, its border 1/24 and its radius 1/5 of the card.
    /// </summary>
    public void Set(float widthCanvas)
    {
        float blockSize = widthCanvas / 4f;
        Set(blockSize / 24f, blockSize / 5f);
    }
}
