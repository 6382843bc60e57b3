using UnityEngine;

/// <summary>
/// Progress bar of the challenges played over several scenes: one equal stretch per level
/// (NorriRex.Level.levelsInChallenge), filled by the share of the current scene's tasks done
/// (ChallengeController currentChallengeLevel, tasksCompleted, tasksInstance). The fill moves to
/// its new width in fillTime seconds. Shown and hidden through its CanvasGroup.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class LevelBarChallengeByScenes : MonoBehaviour
{
    public RectTransform barEmpty;
    public RectTransform barProgress;
    public float fillTime = 1f;

    private CanvasGroup canvasGroup;
    private float fromWidth, toWidth;
    private float t = 1f;

    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void ShowProgressBar()
    {
        SetVisible(true);
    }

    public void HideProgressBar()
    {
        SetVisible(false);
    }

    /// <summary>
    /// E.g. 4 levels, level 1, 2 of 4 tasks done: (1 + 0.5) / 4 of the bar.
    /// </summary>
    public void SetProgress()
    {
        ChallengeController cc = ChallengeController.instance;
        int levels = Mathf.Max(1, NorriRex.Level.levelsInChallenge);
        float inLevel = cc.tasksInstance > 0 ? Mathf.Clamp01((float)cc.tasksCompleted / cc.tasksInstance) : 0f;

        fromWidth = barProgress.sizeDelta.x;
        toWidth = barEmpty.rect.width * Mathf.Clamp01((cc.currentChallengeLevel + inLevel) / levels);
        t = 0f;
    }

    /// <summary>
    /// Empties the bar and clears the level and task counts at once, then hides it.
    /// </summary>
    public void ResetLevelBar()
    {
        ChallengeController cc = ChallengeController.instance;
        cc.currentChallengeLevel = 0;
        cc.tasksCompleted = 0;
        cc.tasksInstance = 0;
        cc.currentAction = 0;

        t = 1f;
        fromWidth = toWidth = 0f;
        barProgress.sizeDelta = new Vector2(0f, barProgress.sizeDelta.y);
        HideProgressBar();
    }

    void Update()
    {
        if (t >= 1f)
            return;

        t = Mathf.Min(1f, t + Time.deltaTime / fillTime);
        barProgress.sizeDelta = new Vector2(Mathf.Lerp(fromWidth, toWidth, t), barProgress.sizeDelta.y);
    }

    void SetVisible(bool visible)
    {
        if (canvasGroup == null)
            canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = visible ? 1f : 0f;
        canvasGroup.interactable = visible;
        canvasGroup.blocksRaycasts = visible;
    }
}
