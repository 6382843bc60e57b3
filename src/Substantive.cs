/*
 * On a click, starts one coroutine per child object in child order, each delayed one
 * WelveLorGeneration.INTERVAL_LETTER later than the previous one, and plays this object's
 * AudioSource at once. isPlaying blocks further clicks until the last child's animation is
 * triggered.
 */
using System.Collections.Generic;
using UnityEngine;

public class Substantive : MonoBehaviour
{
    string substantive = "";
    float totalSeconds = 0;
    bool isPlaying = false;
    /// <summary>
    /// When mouse Down
    /// </summary>
    void OnMouseDown()
    {
        if (isPlaying == false)
        {
            PlaySubstantive();
        }
    }
    void PlaySubstantive()
    {
        float timeLocal = 0;
        isPlaying = true;
        // totalSeconds is the last child's delay: with 4 children and an interval of 0.5, delays
        // are 0, 0.5, 1 and 1.5, so totalSeconds is 1.5.
        totalSeconds = (this.transform.childCount * WelveLorGeneration.INTERVAL_LETTER) - WelveLorGeneration.INTERVAL_LETTER;
        foreach (Transform child in this.transform)
        {
            StartCoroutine(PlayLetter(child.gameObject, timeLocal));
            timeLocal = timeLocal + WelveLorGeneration.INTERVAL_LETTER;
            substantive = substantive + child.name;
        }
        this.gameObject.GetComponent<AudioSource>().Play();
    }
    System.Collections.IEnumerator PlayLetter(GameObject letter, float second)
    {
        yield return new WaitForSeconds(second);

        letter.GetComponent<Animator>().SetBool("play", true);
        if (second.ToString().Equals(totalSeconds.ToString()))
        {
            isPlaying = false;
        }

    }
}
