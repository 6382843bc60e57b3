using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drawing surface shown in a RawImage. Lines take coordinates in units of the canvas' shorter
/// side (0..1 across it) and are painted with the colour of SetColor. Draw calls between Begin
/// and End are shown together at End. Blit paints another canvas' strokes over this one in this
/// canvas' colour.
/// </summary>
public class RTCanvas : MonoBehaviour
{
    public RawImage image;

    /// <summary>
    /// Line half-width, as a fraction of the shorter side.
    /// </summary>
    public float lineWidth = 0.03f;

    private DCanvas canvas;
    private Texture2D texture;
    private float scale;
    private bool drawing;

    public void Init(int w, int h)
    {
        if (image == null)
        {
            image = GetComponent<RawImage>();
        }

        canvas = new DCanvas();
        canvas.Resize(w, h);
        scale = Mathf.Min(w, h);
        DPen pen = new DPen();
        pen.w = pen.h = Mathf.Max(1, Mathf.RoundToInt(lineWidth * scale));
        canvas.pen = pen;

        texture = new Texture2D(w, h, TextureFormat.RGBA32, false);
        image.texture = texture;
        Clear();
    }

    public void SetColor(Color color)
    {
        canvas.pen_color = color;
    }

    public void Begin()
    {
        drawing = true;
    }

    public void End()
    {
        drawing = false;
        Upload();
    }

    public void DrawLineF(Vector2 a, Vector2 b)
    {
        canvas.DrawLine(a.x * scale, a.y * scale, b.x * scale, b.y * scale);
        if (!drawing)
        {
            Upload();
        }
    }

    public void Clear()
    {
        canvas.Clear();
        Upload();
    }

    /// <summary>
    /// Paints where source has strokes, with source's coverage as alpha and this canvas' colour.
    /// Both canvases must have the same size.
    /// </summary>
    public void Blit(RTCanvas source)
    {
        Color32 c = canvas.pen_color;
        Color32[] dst = canvas.pixels;
        Color32[] src = source.canvas.pixels;
        for (int i = 0; i < dst.Length && i < src.Length; i++)
        {
            float a = src[i].a / 255f;
            if (a <= 0f)
                continue;
            dst[i].r = (byte)(dst[i].r * (1f - a) + c.r * a);
            dst[i].g = (byte)(dst[i].g * (1f - a) + c.g * a);
            dst[i].b = (byte)(dst[i].b * (1f - a) + c.b * a);
            dst[i].a = (byte)(dst[i].a * (1f - a) + c.a * a);
        }
        Upload();
    }

    void Upload()
    {
        texture.SetPixels32(canvas.pixels);
        texture.Apply(false);
    }
}
