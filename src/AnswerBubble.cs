/*
 * Data component that pairs an answer string and a time of day with right and wrong sound clips,
 * and requires an AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AnswerBubble : MonoBehaviour
{
    public string answer;
    public TimeOfDay timeOfDay;
    public AudioClip sfxRight;
    public AudioClip sfxWrong;
}
