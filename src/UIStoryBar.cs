/*
 * Draws a story progress bar whose filled width eases toward the number of pages read, and slides
 * the bar in or out of view. Increase, Decrease, Reset and SetInfo only change the counters.
 * Update moves the shown value actualPages toward pagesRead each frame and sizes the fill from it.
 * Show and Hide keep only one position coroutine running.
 */
using System.Collections;
using UnityEngine;

public class UIStoryBar : MonoBehaviour {

    #region Variables
    public int pages;
    public int pagesRead;
    [HideInInspector]
    public UIStory uIStory;

    [Header ("UI")]
    public RectTransform rectBarRange;
    public RectTransform rectBarFilled;
    public RectTransform rectT;

    float widthBar;
    float fillWidth;
    float widthEachPage;
    bool increase;

    float actualPages;
    float fillTime = 0.5f;
    float restFillTime = 1f;

    /// <summary>
    /// Lets Start do its setup once, since SetInfo and BarPosition also call it directly, possibly
    /// before Unity does.
    /// </summary>
    bool started = false;
    IEnumerator barPositioner;
    #endregion

    #region General Methods
    void Start () {
        if (started) {
            return;
        }

        started = true;
        widthBar = rectBarRange.rect.width;
        rectT = GetComponent<RectTransform> ();
    }

    void Update () {
        // Rises by one page per fillTime (2 pages a second) and falls by one page per restFillTime
        // (1 page a second), clamped so it stops exactly at pagesRead.
        if (actualPages < pagesRead) {
            actualPages = Mathf.Min (this.pagesRead, actualPages + Time.deltaTime / fillTime);
        }
        if (actualPages > pagesRead) {
            actualPages = Mathf.Max (this.pagesRead, actualPages - Time.deltaTime / restFillTime);
        }

        // The fill is the read fraction of the full range: widthBar 600, pages 4 and actualPages
        // 1.5 give a fill 225 wide.
        rectBarFilled.sizeDelta = new Vector2 ((widthBar * actualPages) / pages, rectBarFilled.anchorMin.y);
    }
    #endregion

    /// <summary>
    /// Caches widthBar first, then zeroes the counters before storing the new page total.
    /// </summary>
    public void SetInfo (int pages, bool lost = false) {
        Start ();
        Reset ();
        this.pagesRead = 0;
        this.pages = pages;
    }

    public void Increase () {
        pagesRead++;
    }

    public void Decrease () {
        pagesRead--;
    }

    public void Reset () {
        fillWidth = 0;
        pagesRead = 0;
        actualPages = 0;
        rectBarFilled.sizeDelta = new Vector2 (fillWidth, rectBarFilled.anchorMin.y);
        increase = false;
    }

    public void SetProgress () {
        StartCoroutine (RefreshProgress ());
    }

    IEnumerator RefreshProgress () {
        double t = 0;
        float last_width = 0;
        float timeFinal = 0;

        last_width = rectBarFilled.rect.width;
        float multiplier = 1;
        if (increase) {
            timeFinal = fillTime;
        } else {
            multiplier = -1;
            timeFinal = restFillTime;
        }

        while (t < timeFinal) {
            t += Time.deltaTime;
            rectBarFilled.sizeDelta = new Vector2 (last_width + multiplier * (float) (fillWidth * (t / timeFinal)), rectBarFilled.anchorMin.y);
            yield return null;
        }

        rectBarFilled.sizeDelta = new Vector2 (last_width + fillWidth, rectBarFilled.anchorMin.y);
    }

    public void Show () {

        // StartCoroutine cannot run on an inactive object, so the slide is skipped while the bar
        // is disabled.
        if (!isActiveAndEnabled) {
            return;
        }

        // Stops a slide still in progress so two coroutines never move the bar at once.
        if (barPositioner != null) {
            StopCoroutine (barPositioner);
        }

        barPositioner = BarPosition (0);
        StartCoroutine (barPositioner);
    }

    public void Hide () {
        if (!isActiveAndEnabled) {
            return;
        }

        if (barPositioner != null) {
            StopCoroutine (barPositioner);
        }

        barPositioner = BarPosition (-40);
        StartCoroutine (barPositioner);
    }

    /// <summary>
    /// Moves the bar's y linearly from its current value to pos over one second, where 0 is shown
    /// and -40 hidden. It does nothing if the bar is already there.
    /// </summary>
    IEnumerator BarPosition (float pos) {
        if (rectT == null) {
            Start ();
        }

        if (!rectT.anchoredPosition.y.Equals (pos)) {
            float interpolator = 0;
            float duration = 1f;

            Vector2 currentPos = rectT.anchoredPosition;
            Vector2 toPos = new Vector2 (currentPos.x, pos);

            while (interpolator < 1) {
                interpolator += Time.deltaTime / duration;
                this.rectT.anchoredPosition = Vector2.Lerp (currentPos, toPos, interpolator);
                yield return null;
            }
        }
    }

}
