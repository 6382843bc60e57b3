/*
 * Cycles a UI Text through one, two and three dots every changeTime seconds while enabled. Each
 * enable restarts the loop. Start fetches the Text, and the first change only comes after a full
 * changeTime wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EllipsisAnimation : MonoBehaviour
{
    private Text _text;
    public float changeTime = 1;
    int dots;

    private void Start()
    {
        _text = GetComponent<Text>();
    }

    IEnumerator AnimateEllipsis()
    {
        while(true)
        {
            yield return new WaitForSeconds(changeTime);
            // The value is incremented before the switch. Starting from 0 the first text is "..",
            // then "...", which resets dots to -1 so the next step gives 0 and ".".
            switch (++dots)
            {
                case 0: _text.text = "."; break;
                case 1: _text.text = ".."; break;
                case 2: _text.text = "..."; dots = -1; break;
            }
        }
    }

    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(AnimateEllipsis());
    }

}
