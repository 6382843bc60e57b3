/*
 * Replays the current letter's sound when the bubble is tapped, with a short grow-and-shrink
 * pulse; taps are ignored for 1.5 seconds after each accepted one, longer than the one-second
 * pulse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ML_BubbleButton : MonoBehaviour
{

    Vector3 initialScale;
    float delay;

    void Awake()
    {
        initialScale = transform.localScale;
    }

    void OnMouseDown()
    {
        if(delay < Time.time )
        {
            delay = Time.time + 1.5f;
            LeanTween.scale(gameObject, initialScale * 1.2f, 0.5f).setEaseInOutSine();
            LeanTween.scale(gameObject, initialScale, 0.5f).setEaseInOutSine().setDelay(0.51f);

            Challenge_LIN_VIS_1_Monster_Letters_2.instance.PlayAudioLetter(Challenge_LIN_VIS_1_Monster_Letters_2.instance.current.letter);
        }
    }
}
