/*
 * Tracks where a UI RectTransform sits on screen and in world space, and converts points between
 * screen pixels, a normalized canvas space and world units. SetRectTransform must be called first,
 * because it supplies the transform that ComputeScreenRect measures. Both converters recompute the
 * rects on every call, so they follow layout changes.
 */
using UnityEngine;

public class DDrawingArea
{
    /// <summary>
    /// Scale factors for the normalized canvas space: Screen2Canvas multiplies by them and
    /// Canvas2World divides by them.
    /// </summary>
    private float aspectRatioX = 1.0f;
    private float aspectRatioY = 1.0f;

    public Rect screenRec; // in pixels
    public Rect worldRec; // in game wolrd units
    private RectTransform imageRT; // the current rect transform for the main areacamera transform
    Canvas canvas;

    public int canvasWidth;
    public int canvasHeight;

    public float aspectRatio;



    /// <summary>
    /// Sets the rect transform.
    /// </summary>
    /// <param name="rt">RT.</param>
    public void SetRectTransform(RectTransform rt)
    {
        imageRT = rt;
        // Canvas size and aspectRatio are cached from the pixel rect only here. Later conversions
        // refresh screenRec but not these.
        ComputeScreenRect();
        canvasWidth = (int)screenRec.width;
        canvasHeight = (int)screenRec.height;
        aspectRatio = (float)canvasWidth / canvasHeight;
    }

    /// <summary>
    /// Computes the screen rect.
    /// </summary>
    protected void ComputeScreenRect()
    {
         // GetWorldCorners fills the four corners, and the loop keeps the min and max of each
         // axis. The result is an axis-aligned bounding box in both pixel and world units.
         Vector3[] corners = new Vector3[4];

        imageRT.GetWorldCorners(corners);

        float minx = Mathf.Infinity;
        float maxx = Mathf.NegativeInfinity;
        float miny = Mathf.Infinity;
        float maxy = Mathf.NegativeInfinity;
        float minwx = Mathf.Infinity;
        float maxwx = Mathf.NegativeInfinity;
        float minwy = Mathf.Infinity;
        float maxwy = Mathf.NegativeInfinity;

        for (int i = 0; i < 4; i++)
        {
            if (corners[i].x < minwx)
            {
                minwx = corners[i].x;
            }
            if (corners[i].x > maxwx)
            {
                maxwx = corners[i].x;
            }
            if (corners[i].y < minwy)
            {
                minwy = corners[i].y;
            }
            if (corners[i].y > maxwy)
            {
                maxwy = corners[i].y;
            }
            
            // A null camera projects the corner with no camera, as for an overlay canvas.
            Vector3 p = RectTransformUtility.WorldToScreenPoint(null, corners[i]);
            if (p.x < minx)
            {
                minx = p.x;
            }
            if (p.x > maxx)
            {
                maxx = p.x;
            }
            if (p.y < miny)
            {
                miny = p.y;
            }
            if (p.y > maxy)
            {
                maxy = p.y;
            }

            corners[i] = p;
        }
        screenRec = new Rect(minx, miny, maxx - minx, maxy - miny);
        worldRec = new Rect(minwx, minwy, maxwx - minwx, maxwy - minwy);

    }

    /// <summary>
    /// Canvas2s the world.
    /// </summary>
    /// <returns>The world.</returns>
    /// <param name="p">P.</param>
    /// <param name="z">The z coordinate.</param>
    public Vector3 Canvas2World(Vector3 p, float z)
    {
        ComputeScreenRect();
        Vector3 r = new Vector3();
        // Example: with worldRec x 2, width 8 and p.x 0.25, r.x = 0.25 * 8 / 1 + 2 = 4.
        r.x = (p.x * worldRec.width) / aspectRatioX + worldRec.x;
        r.y = (p.y * worldRec.height) / aspectRatioY + worldRec.y;
        r.z = z;
        return r;
    }

    /// <summary>
    /// Screens the 2 canvas.
    /// </summary>
    /// <returns>The 2 canvas.</returns>
    /// <param name="p">P.</param>
    public Vector2 Screen2Canvas(Vector3 p)
    {
        ComputeScreenRect();
        // Example: screenRec x 100, width 200 and p.x 150 give (150 - 100) / 200 * 1 = 0.25.
        // Points outside the rect fall outside 0 to 1.
        return new Vector2((p.x - screenRec.x)/screenRec.width * aspectRatioX, (p.y - screenRec.y)/screenRec.height * aspectRatioY);
    }
}
