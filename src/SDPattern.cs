/*
 * Serializable pattern name from which ShapeDrawC builds its resource paths.
 */
using UnityEngine;

[System.Serializable]
public class SDPattern {
    public string pattern;
}
