/*
 * Counts a child's screen time in whole seconds, stores it in PlayerPrefs under a key built from
 * the playing child's id, and opens a time-up window once the limit is reached in the Main scene.
 * LoadChildTimes must finish first: until its coroutine sets ready, Play, Stop, Reset and the
 * scene-load hook return at once. Each scene load restarts the timer, except in Intro, Login and
 * Synchronization, where it is stopped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WelveLorScreenTimer : MonoBehaviour
{
    private string childId;
    private bool ready;
    private string currentSceneName;
    private int screenTimeLimit;
    private int savedTime;

    public void LoadChildTimes()
    {
        ready = false;
        StartCoroutine(LoadChildTimesCR());
    }

    private IEnumerator LoadChildTimesCR()
    {
        // Checks every frame until the ChildrensController singleton exists, then reads the
        // playing child's id and the limit before marking ready.
        yield return new WaitUntil(() => ChildrensController.instance != null);
        ChildrensController.instance.GetChildPlaying();
        childId = ChildrensController.instance.childPlaying.id;
        SetScreenTimeLimit();
        ready = true;
    }

    private string PlayerPrefChildId()
    {
        return "SCREEN_TIME" + childId;
    }

    /// <summary>
    /// Unity calls this after a scene loads, and the active scene's name decides whether the timer
    /// plays or stops.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        if (!ready) return;
        currentSceneName = SceneManager.GetActiveScene().name;
        CheckTimerScene();
    }

    private void CheckTimerScene()
    {
        switch (currentSceneName)
        {
            case "Intro":
            case "Login":
            case "Synchronization":
                Debug.Log("<timer> Scene ignored for timer: " + currentSceneName);
                Stop();
                break;

            default:
                Debug.Log("<timer> Timer Enabled on " + currentSceneName);
                Play();
                break;
        }
    }

    /// <summary>
    /// Each second it adds one to savedTime and stores it while under the limit. At or over the
    /// limit it acts only in Main: it shows the window, zeroes the stored count (savedTime itself
    /// is left unchanged) and stops. In other scenes it keeps looping without counting.
    /// </summary>
    private IEnumerator Timer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (savedTime < screenTimeLimit)
            {
                savedTime++;
                PlayerPrefs.SetInt(PlayerPrefChildId(), savedTime);
            }
            else if (currentSceneName == "Main")
            {
                UIViewsController.instance.DisplayWindowsTimerToPlay();
                PlayerPrefs.SetInt(PlayerPrefChildId(), 0);
                Stop();
                Debug.Log("<timer> - Screen Time reached!!");
            }
        }
    }

    public void Play()
    {
        if (!ready) return;
        Debug.Log("<timer> - Play");
        // A stored value of 2 disables the timer. Any other value, including the default 0, lets
        // it run.
        if (PlayerPrefs.GetInt("BREAK_TIME_ACTIVED") == 2)
        {
            Debug.Log("<timer> - Timer is not enabled by user choice");
            return;
        }
        // Stopping first keeps repeated Play calls from leaving two Timer coroutines counting at
        // once. StopAllCoroutines ends every coroutine on this component.
        Stop();
        // Resumes from the stored count, which is 0 when nothing has been stored.
        savedTime = PlayerPrefs.GetInt(PlayerPrefChildId());
        StartCoroutine(Timer());
    }

    public void Stop()
    {
        if (!ready) return;
        Debug.Log("<timer> - Stop");
        StopAllCoroutines();
    }

    public void Reset()
    {
        if (!ready) return;
        Debug.Log("<timer> - Reset");
        // Reloads only the limit and leaves the used time as it is.
        SetScreenTimeLimit();
    }

    private void SetScreenTimeLimit()
    {
        screenTimeLimit = PlayerPrefs.GetInt("SCREEN_TIME_LIMIT");
        // A value of 0 means unset and falls back to 2700 seconds, which is 45 minutes.
        screenTimeLimit = (screenTimeLimit == 0) ? 2700 : screenTimeLimit;
    }

    /// <summary>
    /// t is in minutes, so 30 becomes 1800 seconds. A t of 0 stores 0, which SetScreenTimeLimit
    /// turns back into the 2700 default. The current child's used time is also reset to 0.
    /// </summary>
    public void ChangeScreenTimeLimit(int t)
    {
        t *= 60;
        Debug.Log("<timer> - ChangeScreenTimeLimit to " + t);
        PlayerPrefs.SetInt("SCREEN_TIME_LIMIT", t);
        SetScreenTimeLimit();
        savedTime = 0;
        PlayerPrefs.SetInt(PlayerPrefChildId(), 0);
    }
}
