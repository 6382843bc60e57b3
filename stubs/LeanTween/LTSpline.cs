// Stands in for LeanTween's LTSpline (a path through points; the first and last points only shape its ends).
using UnityEngine;

public class LTSpline
{
    public Vector3[] pts;

    public LTSpline(params Vector3[] pts)
    {
        this.pts = pts;
    }

    /// <summary>
    /// The point at ratio (0..1) along the Catmull-Rom path from pts[1] to pts[pts.Length - 2],
    /// each section between two points taking an equal share of the ratio.
    /// </summary>
    public Vector3 point(float ratio)
    {
        int sections = pts.Length - 3;
        if (sections < 1)
            return pts[pts.Length - 1];
        float s = Mathf.Clamp01(ratio) * sections;
        int i = Mathf.Min((int)s, sections - 1);
        float t = s - i;
        Vector3 p0 = pts[i], p1 = pts[i + 1], p2 = pts[i + 2], p3 = pts[i + 3];
        return 0.5f * ((2f * p1)
            + (p2 - p0) * t
            + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
            + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
    }
}
