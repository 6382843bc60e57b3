/*
 * Holds the settings for one traced curve: its level, id, pattern string, allowed error, start and
 * goal offsets, animation ids, speed multiplier and rotation, plus runtime state in animationState
 * and picked. The constructor defaults maxError to 0.15, rotation to 90 and the speed multiplier
 * to 1. It always creates the entry with picked false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ExperienceInCurve
{
    public enum AnimStateEIC
    {
        idle,
        moving,
        complete
    }
    public int level;
    public string id = "";
    public string pattern = "";
    public float maxError = 0.15f;
    public int animationId;
    public int animationIdGoal;
    public float animationSpeedMultiplier;
    public float rotation;
    public Vector2 startOffset;
    public Vector2 goalOffset;
    public AnimStateEIC animationState;
    public bool picked;
    
    public ExperienceInCurve(int _level, string _id, string _pattern, Vector2 _startOffset, Vector2 _goalOffset, float _maxError = 0.15f, int _animationId = 0, int _animationIdGoal = 0, float _rotation = 90.0f, float _animationSpeedMultiplier = 1.0f)
    {
        level = _level;
        id = _id;
        pattern = _pattern;
        maxError = _maxError;
        startOffset = _startOffset;
        goalOffset = _goalOffset;
        animationId = _animationId;
        animationIdGoal = _animationIdGoal;
        animationSpeedMultiplier = _animationSpeedMultiplier;
        rotation = _rotation;
        picked = false;
    }
}
