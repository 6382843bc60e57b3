/*
 * Holds a floor height and a sky gradient.
 */
using UnityEngine;

public class EcosystemConfiguration
{
    public float floorPosition;
    public Gradient skyGradient;
}
