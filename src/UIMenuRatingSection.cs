/*
 * Decides whether to show an app-rating window by polling each frame from Update. A launch needs
 * all of these: the user has not opted out, is not a school and has not already rated; the static
 * zone flag is set; any earlier skip's back-off has passed; and all three usage thresholds are
 * met. A random roll then shows the window about a quarter of the time. Rated, disabled, skipped,
 * the skip count and the skip date are kept in PlayerPrefs, while the static launched flag allows
 * one attempt per run.
 */
using System;
using UnityEngine;

public class UIMenuRatingSection : MonoBehaviour
{
    public UIWindowsRate windowsRate;

    [HideInInspector] public bool autoLaunchWindows;
    /// <summary>
    /// Cleared whenever a check rules the window out, which stops Update from evaluating again for
    /// the rest of this component's life.
    /// </summary>
    private bool checkStatus = true;
    /// <summary>
    /// Base back-off in days, multiplied by the stored skip count: after the second skip the window
    /// waits 8 days from that skip's date.
    /// </summary>
    private int DAYS_SKIP = 4;

    private string SKIP_TIMES = "SKIP_TIMES";
    private string SKIP_TIME_DAY = "SKIP_TIME_DAY";
    private string SKIP_TIME_MONTH = "SKIP_TIME_MONTH";
    private string SKIP_TIME_YEAR = "SKIP_TIME_YEAR";

    /// <summary>
    /// Usage thresholds for HaveConditions: at least 10 visited experiences, a progress value of at
    /// least 25, and a total_time of at least 1500.
    /// </summary>
    private int LIMIT_TRACKABLES = 10;
    private int LIMIT_PROGRESS = 25;
    private int LIMIT_TIME = 1500;

    public static bool inZoneToDisplayWindows;
    /// <summary>
    /// Static, so once an attempt is made, even one whose roll fails, no instance tries again while
    /// the value holds.
    /// </summary>
    public static bool launched;

    private bool windowsDisplayed;
    private bool wasDisplayed;

    /// <summary>
    /// The &amp;&amp; chain short-circuits: EnableForLaunchWindows runs before the zone flag is
    /// read, so its changes to checkStatus happen even outside the zone.
    /// </summary>
    public void Update()
    {
        if (!DisabledUser() && checkStatus && EnableForLaunchWindows() && inZoneToDisplayWindows)
        {
            if (!WindowsSkipped())
            {
                TryLauch();
            }
            else if (ReadyPassTime())
            {
                TryLauch();
            }
            else
            {
                // Skipped and the back-off has not passed yet, so polling stops instead of
                // rebuilding the date every frame.
                checkStatus = false;
            }
        }
    }

    private void TryLauch()
    {
        if(!wasDisplayed && !windowsDisplayed && HaveConditions() && !launched) 
        {
            // Set before the roll, so a failed roll still uses up the attempt.
            launched = true;

            if(LaunchWindows())
            {
                ShowWindowsRate();
            }
        }
    }

    public bool LaunchWindows()
    {
        // The int overload excludes the maximum, so value runs from 0 to 99 and values 0 through
        // 25 show the window, 26 of the 100 outcomes.
        int value = UnityEngine.Random.Range(0, 100);
        Debug.Log("<rate> - LauchWindows() " + value);
        if (value > 25)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns true only for a non-school user who has not rated and has no attempt launched yet.
    /// The school and already-rated cases also clear checkStatus; the launched case leaves it set.
    /// </summary>
    public bool EnableForLaunchWindows()
    {
        if (!DataController.instance.IsASchool())
        {
            if (ReadyRate())
            {
                checkStatus = false;
                autoLaunchWindows = false;
            }
            else
            {
                if (launched)
                {
                    autoLaunchWindows = false;
                }
                else
                {
                    autoLaunchWindows = true;
                }
            }
        }
        else
        {
            checkStatus = false;
            autoLaunchWindows = false;
        }

        return autoLaunchWindows;
    }

    public void RateApp()
    {
        Debug.Log("<rate> - RateApp()");
        // Opens the store page for this app's identifier, then marks the app rated so that
        // EnableForLaunchWindows turns polling off from then on.
        Application.OpenURL("market://details?id=" + Application.identifier);
        SetReadyRate();
    }

    public void DisabledUserForRate()
    {
        // Sets both the rated and the disabled flag, and either one alone keeps Update from
        // launching.
        Debug.Log("<rate> - DisabledUserForRate()");
        SetReadyRate();
        PlayerPrefs.SetInt("RATE_DISABLED", 1);
    }

    public void ShowWindowsRate()
    {
        Debug.Log("<rate><windows> - ShowWindowsRate()");
        windowsRate.transform.parent.gameObject.SetActive(true);
        windowsDisplayed = true;
    }

    public void HideWindowsRate()
    {
        Debug.Log("<rate><windows> - HideWindowsRate()");
        // The faces are reset before hiding so the next display starts from their reset state;
        // wasDisplayed then blocks this instance from showing the window again.
        windowsRate.facesRate.ResetFaces();
        windowsRate.transform.parent.gameObject.SetActive(false);
        wasDisplayed = true;
        windowsDisplayed = false;
    }

    public void Feedback()
    {
        Debug.Log("<rate> - Feedback()");

        // Portuguese gets its own form, and every other language falls through to the default one.
        if(DataController.lang == DataController.LANGUAGE.PT)
        {
            Application.OpenURL("https://feedback.example/form-pt");
            return;
        }

        Application.OpenURL("https://feedback.example/form-en");
    }

    public void Skip()
    {
        Debug.Log("<rate><skip> - Skip()");
        PlayerPrefs.SetInt("RATE_SKIP", 1);
        autoLaunchWindows = false;
        // Stores the skip's calendar date as separate day, month and year ints, which
        // ReadyPassTime rebuilds into a DateTime at midnight.
        PlayerPrefs.SetInt(SKIP_TIME_DAY, DateTime.Now.Day);
        PlayerPrefs.SetInt(SKIP_TIME_MONTH, DateTime.Now.Month);
        PlayerPrefs.SetInt(SKIP_TIME_YEAR, DateTime.Now.Year);
        // With the default of 0, the first skip stores 1.
        int skipTimes = PlayerPrefs.GetInt(SKIP_TIMES, 0);
        skipTimes += 1;
        PlayerPrefs.SetInt(SKIP_TIMES, skipTimes);
        // Rebuilt from the stored ints only for the log line.
        DateTime date = new DateTime(PlayerPrefs.GetInt(SKIP_TIME_YEAR), PlayerPrefs.GetInt(SKIP_TIME_MONTH), PlayerPrefs.GetInt(SKIP_TIME_DAY));
        Debug.Log("<rate><skip> - date " + date);
        HideWindowsRate();
    }

    public bool ReadyPassTime()
    {
        DateTime date1 = new DateTime(PlayerPrefs.GetInt(SKIP_TIME_YEAR), PlayerPrefs.GetInt(SKIP_TIME_MONTH), PlayerPrefs.GetInt(SKIP_TIME_DAY));
        // Example: a skip count of 3 gives 4 * 3 = 12 days after the stored skip date. The default
        // of 1 applies only when no count is stored.
        DateTime date2 = date1.AddDays(DAYS_SKIP * PlayerPrefs.GetInt(SKIP_TIMES, 1));

        Debug.Log("<rate><skip> ReadyPassTime() - date " + date1 + " " + date2);

        // Compare is negative while Now is before date2. Zero and positive both return true, so
        // the window is due from midnight of date2 onward.
        int result = DateTime.Compare(DateTime.Now, date2);

        // Now is earlier than date
        if (result < 0)
        {
            Debug.Log("<rate><skip> -  is earlier than");
            return false;
        }
        // Now is the same time as date
        else if (result == 0)
        {
            Debug.Log("<rate><skip> - is the same time as");
            return true;
        }
        // Now is later than date
        else if (result > 0)
        {
            Debug.Log("<rate><skip> - is later than");
            return true;
        }

        return false;
    }

    public void SetReadyRate()
    {
        PlayerPrefs.SetInt("RATE_READY", 1);
    }

    /// <summary>
    /// GetInt returns 0 for an absent key, so a fresh install counts as not rated. DisabledUser and
    /// WindowsSkipped read their keys the same way.
    /// </summary>
    public bool ReadyRate()
    {
        if (PlayerPrefs.GetInt("RATE_READY") == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool DisabledUser()
    {
        if (PlayerPrefs.GetInt("RATE_DISABLED") == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool WindowsSkipped()
    {
        if(PlayerPrefs.GetInt("RATE_SKIP") == 0)
        {
            return false;
        }else
        {
            return true;
        }
    }

    /// <summary>
    /// All three thresholds must hold. A miss clears checkStatus, so the conditions are not checked
    /// again every frame.
    /// </summary>
    public bool HaveConditions()
    {
        Debug.Log("<rate><condition> - HaveConditions()");

        if(HaveTrackables() && HaveProgress() && HaveTimeInUse())
        {
            return true;
        }
        else
        {
            checkStatus = false;
            return false;
        }
    }

    /// <summary>
    /// Counts the parent's visited_experiences; a missing parent or list counts as not met.
    /// </summary>
    public bool HaveTrackables()
    {
        if(DataController.instance.parent != null)
        {
            Parent parent = DataController.instance.parent;
            
            if(parent.visited_experiences != null)
            {
                if(parent.visited_experiences.Count >= LIMIT_TRACKABLES)
                {
                    Debug.Log("<rate><condition> - Have Trackables");
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Met when any of the playing child's progress entries has proP of at least 25, or, when
    /// HaveAJCS is true, any progressByBook entry reaches 25. With no child playing it returns
    /// false.
    /// </summary>
    public bool HaveProgress()
    {
        if(ChildrensController.instance.childPlaying != null)
        {
            Children child = ChildrensController.instance.childPlaying;
            bool changeValue = false;
            
            if (child.progress != null)
            {
                foreach (GeneralProgress progress in child.progress)
                {
                    if (progress.proP >= LIMIT_PROGRESS)
                    {
                        changeValue = true;
                        break;
                    }
                }
            }
            
            if(DataController.instance.HaveAJCS())
            {
                if(ChildrensController.instance.childScores != null)
                {
                    if(ChildrensController.instance.childScores.progressByBook != null)
                    {
                        foreach(BravefenBookProgress progress in ChildrensController.instance.childScores.progressByBook)
                        {
                            if(progress.progress >= LIMIT_PROGRESS)
                            {
                                changeValue = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (changeValue)
            {
                Debug.Log("<rate><condition> - Have Progress");
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares the playing child's total_time with 1500; with no child playing it returns false.
    /// </summary>
    public bool HaveTimeInUse()
    {
        if(ChildrensController.instance.childPlaying != null)
        {
            Children playing = ChildrensController.instance.childPlaying;

            if(playing.total_time >= LIMIT_TIME)
            {
                Debug.Log("<rate><condition> - Have Time in Use");
                return true;
            }
        }

        return false;
    }
}
