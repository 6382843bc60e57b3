/*
 * Shows a bar that fills across the module over a fixed time, then continues to the next scene
 * unless the module was touched. SetSizeUI sizes the bars from the module rect and empties the
 * progress bar. RunTime chooses the duration and starts the fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIContinueChallengeBar : MonoBehaviour
{
    public ChallengeLevelCompleted challengeLevelCompleted;

    [Header("BARS")]
    private float timeToLoad;
    public RectTransform rectModule;
    public RectTransform barEmpty;
    public RectTransform barProgress;

    [HideInInspector]
    public bool touchedModule;

    public void SetSizeUI() {
        float wb = rectModule.rect.width * 0.9f;
        float hb = rectModule.rect.height * 0.3f;

        barEmpty.sizeDelta = new Vector2(wb, hb);
        barProgress.sizeDelta = new Vector2(0, hb);
        barEmpty.anchoredPosition = new Vector2(0, 0);
        barProgress.anchoredPosition = new Vector2(hb * 1.48f, 0);
    }


    public void RunTime() {
        if(DataController.appType == APPTYPE.CX)
            timeToLoad = 9;
        else
            timeToLoad = 7;
        
        // A coroutine cannot start on an inactive object, so the bar does not run while hidden.
        if(gameObject.activeInHierarchy)
            StartCoroutine (IncreaseWidth ());
    }

    private IEnumerator IncreaseWidth() {
        float currentWidth = barProgress.sizeDelta.x;
        float targetWidth = barEmpty.rect.width;

        float elapsedTime = 0f;

        while (elapsedTime < timeToLoad) {
            // Linear fill: with timeToLoad 7, at 3.5 seconds the width is halfway from its start
            // to the empty bar's width.
            barProgress.sizeDelta = new Vector2 ( Mathf.Lerp (currentWidth, targetWidth, elapsedTime / timeToLoad), barProgress.sizeDelta.y);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        if(!touchedModule)
            challengeLevelCompleted.continueChallenge.GoToNextScene();
    }

    public void ResetBar() {
        barProgress.sizeDelta = new Vector2(0, barProgress.sizeDelta.y);
    }
}
