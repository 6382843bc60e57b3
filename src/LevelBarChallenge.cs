/*
 * Drives a segmented progress bar across a run of challenge levels. SetLevelInfo splits the empty
 * bar's width into one segment per level, places a marker at each segment end and shows the bar.
 * IncreaseLevelBar, DecreaseLevelBar and ResetLevelBar change the current level's win count and
 * call SetProgress, and Update then animates the filled width toward it. When a level's wins reach
 * its timesToWin, its marker is lit and animated, and RunAnimPoint advances the shared
 * ChallengeController.instance.currentLevel, so the next fill starts at the following segment.
 */
using System.Collections;
using System.Collections.Generic;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;

public class LevelBarChallenge : MonoBehaviour
{
    public Level[] infoLevels;

    [Header("BARS LEVEL")]
    public RectTransform barEmpty;

    public RectTransform barProgress;
    public float fillTime;
    public float restFillTime;
    private float fillWidth;
    /// <summary>
    /// Width of one level's segment, in the same units as barEmpty's rect width.
    /// </summary>
    private float spaceByLevel;
    private bool increase, decrease;

    private Animator _animator;

    [Header("ANIMATOR LEVEL POINTS")]
    public Animator[] animatorsLevelsPoints;

    [Header("SPRITES LEVEL POINTS")]
    public Sprite levelActive;

    public Sprite levelInactive;
    public Sprite levelCompleted;

    [Header("MIDDLE POINTS")]
    public GameObject levelBarChallenge;

    public GameObject pointMiddleObj;
    public GameObject pointEnd;
    [HideInInspector]
    public List<GameObject> points;

    private int lvsChallenge;
    private float currentIncrement = 0f;
    /// <summary>
    /// Countdown from 1 to 0 set by SetProgress; Update animates only while it is above zero.
    /// </summary>
    private float incrementTime = 0f;
    /// <summary>
    /// Value currentIncrement had when the current animation started, used as the Lerp origin.
    /// </summary>
    private float prevIncrement = 0f;
    private float last_width;
    private int increments;

    void Awake()
    {
        // Show/HideLevelBar use this, so Awake must run before SetLevelInfo.
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Sets up the bar for the given levels and starts at level nlv. Outside normal mode with
    /// repeatOptions, one segment spans the whole bar; otherwise the width is split evenly, e.g.
    /// 600 wide over 3 levels gives 200 per level. The animation state is zeroed last so the first
    /// SetProgress starts from an empty bar.
    /// </summary>
    public void SetLevelInfo(Level[] lvi, int nlv = 0, bool repeatOptions = false)
    {
        lvsChallenge = lvi.Length;
        Debug.Log("<bar> - SetLevelInfo() " + lvsChallenge);
        this.infoLevels = lvi;

        if (DataController.instance.IsNormalMode())
        {
            spaceByLevel = barEmpty.rect.width / lvsChallenge;
            Level.levelsInChallenge = lvsChallenge;
        }
        else
        {
            if (repeatOptions)
            {
                spaceByLevel = barEmpty.rect.width;
            }
            else
            {
                spaceByLevel = barEmpty.rect.width / lvsChallenge;
            }

            Level.levelsInChallenge = lvsChallenge;
        }

        ChallengeController.instance.currentLevel = nlv;
        ChallengeController.instance.levelBarUsed = true;
        BuildPointsLevelsMiddle();
        ShowLevelBar();
        incrementTime = 0;
        last_width = 0;
        currentIncrement = 0;
    }

    /// <summary>
    /// Creates lvsChallenge - 1 marker clones at spaceByLevel * i and then appends the scene's
    /// pointEnd, so points[k] marks the end of level k. With 3 levels and 200 per level, the clones
    /// sit at 200 and 400 and pointEnd is the third entry.
    /// </summary>
    public void BuildPointsLevelsMiddle()
    {
        int pointLevels = lvsChallenge - 1;
        points = new List<GameObject>();

        Debug.Log("<bar> - BuildPointsLevelsMiddle() " + pointLevels + " "
                                                       + lvsChallenge + " "
                                                       + spaceByLevel);

        for (int i = 1; i <= pointLevels; i++)
        {
            GameObject clone = (GameObject)Instantiate(pointMiddleObj);
            clone.name = "pointLvl" + (i + 1);
            clone.transform.SetParent(levelBarChallenge.transform, false);
            clone.GetComponent<CanvasGroup>().alpha = 1f;
            clone.GetComponent<RectTransform>().anchoredPosition = new Vector2(spaceByLevel * i, 0);
            points.Add(clone);
        }

        points.Add(pointEnd);
    }

    public void InitializeLeverBar()
    {
        HideLevelBar();
        ChallengeController.instance.currentLevel = 0;
        barProgress.sizeDelta = new Vector2(0f, barProgress.sizeDelta.y);

        // Walks backwards so the last entry, the scene's pointEnd, is only reset to its inactive
        // look; every cloned marker is destroyed.
        for (int i = points.Count - 1; i >= 0; i--)
        {
            GameObject point = points[i];

            if (i == points.Count - 1)
            {
                SetPointNormal(point);
            }
            else
            {
                GameObject.Destroy(points[i]);
            }
        }

        points = new List<GameObject>();
    }

    public void IncreaseLevelBar()
    {
        try
        {
            // Wins are capped at timesToWin, so extra calls after a level is full only replay the
            // animation.
            if (ChallengeController.instance.currentLevel < infoLevels.Length
                && infoLevels[ChallengeController.instance.currentLevel].wins
                < infoLevels[ChallengeController.instance.currentLevel].timesToWin)
            {
                infoLevels[ChallengeController.instance.currentLevel].wins += 1;
            }

            // Once currentLevel has passed the last level this indexing throws, and the catch
            // below just logs it.
            fillWidth = spaceByLevel / infoLevels[ChallengeController.instance.currentLevel].timesToWin;
            SetProgress();
        }
        catch (System.IndexOutOfRangeException e)
        {
            Debug.LogError("<bar> - Can't Increase Bar: " + e.Message);
        }
    }

    public void DecreaseLevelBar()
    {
        // Wins never go below zero. Past the last level the method returns without starting an
        // animation.
        if (ChallengeController.instance.currentLevel < infoLevels.Length
            && infoLevels[ChallengeController.instance.currentLevel].wins > 0)
        {
            infoLevels[ChallengeController.instance.currentLevel].wins -= 1;
        }

        if (ChallengeController.instance.currentLevel >= infoLevels.Length)
        {
            return;
        }

        fillWidth = spaceByLevel / infoLevels[ChallengeController.instance.currentLevel].timesToWin;

        SetProgress();
    }

    /// <summary>
    /// Sets the current level's wins back to zero and starts an animation. Because currentIncrement
    /// is then not below the target, Update uses restFillTime to shrink the segment back to its
    /// start.
    /// </summary>
    public void ResetLevelBar()
    {
        int last_wins = 0;
        last_wins = infoLevels[ChallengeController.instance.currentLevel].wins;
        fillWidth = spaceByLevel / infoLevels[ChallengeController.instance.currentLevel].timesToWin;

        float last_fill = fillWidth * last_wins;

        if (last_fill == 0)
        {
            fillWidth = 0f;
        }
        else
        {
            fillWidth = (-1) * last_fill;
            increase = true;
            decrease = false;
        }

        infoLevels[ChallengeController.instance.currentLevel].wins = 0;
        SetProgress();
    }

    /// <summary>
    /// Snaps the bar to empty with no animation and returns every marker to its inactive state. The
    /// wins stored in infoLevels are left as they are.
    /// </summary>
    public void ResetLevelBarAll()
    {
        incrementTime = 0f;
        last_width = 0f;
        currentIncrement = 0f;

        ChallengeController.instance.currentLevel = 0;
        barProgress.sizeDelta = new Vector2(0f, barProgress.sizeDelta.y);
        ResetStateLevelsPoints();
    }

    /// <summary>
    /// Starts a new animation from the current value. Update reads the target from the current
    /// level's wins, so the wins must be changed before this call.
    /// </summary>
    public void SetProgress()
    {
        prevIncrement = currentIncrement;
        incrementTime = 1f;
    }

    void Update()
    {
        try
        {
            if (incrementTime > 0)
            {
                int tempWin = infoLevels[ChallengeController.instance.currentLevel].wins;

                // incrementTime runs from 1 down to 0. It takes fillTime seconds while filling
                // toward more wins and restFillTime seconds while draining.
                incrementTime -= Time.deltaTime / ((currentIncrement < tempWin) ? fillTime : restFillTime);
                currentIncrement = Mathf.Lerp(prevIncrement, tempWin, Mathf.Clamp01(1 - incrementTime));

                if (incrementTime <= 0)
                {
                    incrementTime = 0f;

                    // When the animation ends on a full level, RunAnimPoint lights that level's
                    // marker and increments currentLevel. currentIncrement restarts at 0 so the
                    // next level's segment begins empty.
                    if (tempWin >= infoLevels[ChallengeController.instance.currentLevel].timesToWin)
                    {
                        SetPointWinned(points[ChallengeController.instance.currentLevel]);
                        RunAnimPoint(points[ChallengeController.instance.currentLevel]);
                        currentIncrement = 0f;
                        tempWin = 0;
                    }
                }

                // Width is the completed levels plus the current partial fill. For example, with
                // width 600, 3 points, currentLevel 1, timesToWin 2 and currentIncrement 1, the
                // width is 600*1/3 + 1*(200/2) = 300. Mathf.Min keeps the index valid after the
                // last level has advanced currentLevel past the end.
                barProgress.sizeDelta =
                    new Vector2(
                        (ChallengeController.instance.currentLevel * barEmpty.rect.width) / points.Count
                        + (currentIncrement * (spaceByLevel / infoLevels[
                                   Mathf.Min(ChallengeController.instance.currentLevel, infoLevels.Length - 1)]
                               .timesToWin)), barProgress.sizeDelta.y);
            }
        }
        catch (System.IndexOutOfRangeException e)
        {
            // Reading infoLevels at currentLevel throws once every level is done, and this only
            // logs it.
            Debug.Log("<level><bar> " + e.Message);
        }
    }

    private IEnumerator RefreshProgress()
    {
        float t = 0f;
        float last_width = 0f;

        last_width = barProgress.sizeDelta.x;
        float timeFinal;

        if (increase || decrease)
        {
            timeFinal = fillTime;
        }
        else
        {
            timeFinal = restFillTime;
        }

        if (increase)
        {
            while (t < timeFinal)
            {
                t += Time.deltaTime;
                barProgress.sizeDelta = new Vector2((last_width + fillWidth * (t / timeFinal)), barProgress.sizeDelta.y);
                ReviewStateLevelsPoints();
                yield return null;
            }

            barProgress.sizeDelta = new Vector2((last_width + fillWidth), barProgress.sizeDelta.y);
        }
        else if (decrease)
        {
            while (t < timeFinal)
            {
                t += Time.deltaTime;
                barProgress.sizeDelta = new Vector2((last_width - fillWidth * (t / timeFinal)), barProgress.sizeDelta.y);
                ReviewStateLevelsPoints();
                yield return null;
            }

            barProgress.sizeDelta = new Vector2((last_width - fillWidth), barProgress.sizeDelta.y);
        }
    }

    /// <summary>
    /// Lights every marker whose threshold the filled width has reached. The thresholds are width /
    /// count * (i + 1), e.g. 200, 400 and 600 for a 600-wide bar with 3 points.
    /// </summary>
    void ReviewStateLevelsPoints()
    {
        for (int i = 0; i < points.Count; i++)
        {
            GameObject point = points[i];
            var pointValue = (barEmpty.rect.width / points.Count) * (i + 1);
            if (barProgress.sizeDelta.x >= pointValue)
            {
                SetPointWinned(point);
                RunAnimPoint(point);
            }
        }
    }

    void ResetStateLevelsPoints()
    {
        for (int i = 0; i < points.Count; i++)
        {
            GameObject point = points[i];
            SetPointNormal(point);
        }
    }

    public void SetPointWinned(GameObject point)
    {
        point.GetComponent<Image>().sprite = levelActive;
    }

    public void SetPointNormal(GameObject point)
    {
        point.GetComponent<Image>().sprite = levelInactive;
        // Turning the Animator off is what lets RunAnimPoint fire for this marker again.
        point.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// The Animator's enabled flag marks an already-completed point. Because of it, currentLevel
    /// advances at most once per marker until SetPointNormal disables the Animator again.
    /// </summary>
    public void RunAnimPoint(GameObject point)
    {
        Animator animator = point.GetComponent<Animator>();

        if (animator == null || animator.enabled)
        {
            return;
        }

        animator.enabled = true;
        ChallengeController.instance.currentLevel++;
    }

    public void ShowLevelBar()
    {
        Debug.Log("<level><bar> = ShowLevelBar()");
        _animator.SetBool("visible", true);
    }

    public void HideLevelBar()
    {
        Debug.Log("<level><bar> = HideLevelBar()");
        _animator.SetBool("visible", false);
    }
}
