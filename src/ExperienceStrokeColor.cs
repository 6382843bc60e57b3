/*
 * Pairs a string id with a Color32, serializable so the pair can be edited in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class ExperienceStrokeColor
{
    public string id;
    public Color32 color;
    
    public ExperienceStrokeColor(string _id, Color32 _color)
    {
        id = _id;
        color = _color;
    }
}
