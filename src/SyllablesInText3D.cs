/*
 * Reacts to a click by staggering the "play" animator flag across this object's children, one
 * WelveLorGeneration.INTERVAL_LETTER apart, while this object's own AudioSource plays immediately.
 * Further clicks are ignored until the final child has been triggered.
 */
using System.Collections.Generic;
using UnityEngine;

public class SyllablesInText3D : MonoBehaviour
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
        // Equals the delay handed to the last child: for 3 children with an interval of 0.4, the
        // delays are 0, 0.4 and 0.8, giving 0.8.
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
