/*
 * Holds an experience's placement, scale, rotation, audio key and animation ids.
 */
using UnityEngine;

public class ExperienceDataObj
{
    public Vector3 position;
    public Vector3 scale;
    public Vector3 rotation;
    public string audio;
    public int[] animationId;
}
