/*
 * Tags an emotion object with its type and face expression.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class EmotionShape3D : MonoBehaviour
{
    public EmotionType emotionType;
    public FaceExpression expression;
}
