using UnityEngine;

/// <summary>
/// Counts how often a stroke's distance from its pattern turns from growing to shrinking or back,
/// so a scribble that zigzags around the pattern can be told from a trace that follows it. A turn
/// counts only once the distance has come back by minChange (in units of the allowed error) from
/// its last peak or valley, so jitter and steps without movement add nothing.
/// </summary>
public class LimitedCurvatureCalculator
{
    public int dirChanges;

    /// <summary>
    /// How far the normalized error must come back from its last extreme before a turn counts.
    /// </summary>
    public float minChange = 0.25f;

    float extreme;
    int direction;
    bool started;

    public void Reset()
    {
        dirChanges = 0;
        direction = 0;
        started = false;
    }

    /// <summary>
    /// normalizedError is the distance to the pattern divided by the allowed error (limited here to
    /// 0..1); stepLength is how far the pen moved since the last value.
    /// </summary>
    public void AddValue(float normalizedError, float stepLength)
    {
        if (stepLength <= 0f)
            return;

        float x = Mathf.Clamp01(normalizedError);
        if (!started)
        {
            extreme = x;
            started = true;
            return;
        }

        if (direction == 0)
        {
            if (Mathf.Abs(x - extreme) >= minChange)
            {
                direction = x > extreme ? 1 : -1;
                extreme = x;
            }
        }
        else if (direction > 0)
        {
            if (x > extreme)
                extreme = x;
            else if (extreme - x >= minChange)
            {
                dirChanges++;
                direction = -1;
                extreme = x;
            }
        }
        else
        {
            if (x < extreme)
                extreme = x;
            else if (x - extreme >= minChange)
            {
                dirChanges++;
                direction = 1;
                extreme = x;
            }
        }
    }
}
