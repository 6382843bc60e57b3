/*
 * Component that holds an AnswerBubble, an AudioSource and a maximum distance.
 */
using UnityEngine;

public class ActivityInterLin1a : MonoBehaviour
{
    AudioSource audioSource;
    public AnswerBubble answerBubble;
    public float maxDistance = 0.5f;
}
