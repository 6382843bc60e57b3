using UnityEngine;

/// <summary>
/// A series of utility methods for movement that help keep the code in other scripts simpler & cleaner.
/// </summary>
public class CanvasUtils
{
	/// <summary>
    /// Updates the line transform position & rotation to display the two points as a line.
    /// The line must be set in the center of the canvas with the right offset from itself for proper display.
    /// </summary>
    /// <param name="lineTransform">Transform of the Line object to be updated.</param>
    /// <param name="p0">Point 0.</param>
    /// <param name="p1">Point 1.</param>
    /// <param name="canvasScale">Canvas Scale.</param>
    public static void UpdateLineTransform(RectTransform lineTransform, Vector2 p0, Vector2 p1, float canvasScale)
    {
        // The pivot is placed on p0, so the line only reaches p1 when its pivot sits on the left
        // edge.
        lineTransform.position = p0; // Move the line to point one
        lineTransform.rotation = Quaternion.Euler( 0, 0, Mathf.Atan2( p1.y - p0.y, p1.x - p0.x ) * 180 / Mathf.PI ); // Rotate it accordingly
        // Screen distance is divided by the canvas scale to give the length in canvas units, e.g.
        // 200 px at scale 2 gives 100.
        lineTransform.sizeDelta = new Vector2( (p1 - p0).magnitude / canvasScale, lineTransform.sizeDelta.y ); // Define its length in the canvas accordingly
    }
}
