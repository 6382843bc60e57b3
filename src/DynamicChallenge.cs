/*
 * Runs a challenge as an ordered list of child ChallengeDynamic components grouped into levels.
 * Start builds a VFS of asset locations and shares it with each dynamic: bundle roots when
 * ABManager exists, otherwise Resources folders under slug and language. It also sums each level's
 * options for the level bar and starts the first dynamic. NewDynamic wires callbacks so right
 * answers raise the bar and both kinds of answer are recorded on cards. onFinish leads to
 * GoNextDynamic, which advances, plays level-completed, or finishes the challenge. SendToBack
 * undoes a dynamic's progress and moves it later in its level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class DynamicChallenge : Challenge
{
    public enum CompanionType
    {
        PLEIQ,
        SYTARO,
        BETO
    }

    public CompanionType companionType;

    /// <summary>
    /// Order comes from GetComponentsInChildren and is rearranged in place by SendToBack.
    /// </summary>
    ChallengeDynamic[] dynamics;
    int dynamicIndex;
    VFS vfs;

    public string slug;

    /// <summary>
    /// Indexed by original position and never moved, so level boundaries stay at fixed indices
    /// while dynamics move.
    /// </summary>
    bool[] levelEnd;

    ChallengeDynamic currentDynamic;

    /// <summary>
    /// Bar increments made by the current dynamic; reset in NewDynamic and undone by SendToBack.
    /// </summary>
    int addedBars;
    int currentLevel;

    /// <summary>
    /// Undoes the current dynamic's bar increments, then shifts the following dynamics left until a
    /// level-end slot or the array end. With levelEnd only at 4 and the current dynamic at 2,
    /// entries 3 and 4 move to 2 and 3 and the current one lands at 4. If it already sits at a
    /// level-end slot, it stays and restarts.
    /// </summary>
    public void SendToBack()
    {
        for (int i = 0; i < addedBars; i++)
        {
            ChallengeController.instance.leverBar.DecreaseLevelBar();
        }

        int j;
        for (j = dynamicIndex; j < dynamics.Length - 1; j++)
        {
            if (levelEnd[j])
            {
                break;
            }
            dynamics[j] = dynamics[j + 1];
        }

        dynamics[j] = currentDynamic;

        // dynamicIndex is unchanged, so NewDynamic starts whichever dynamic now occupies it.
        NewDynamic();
    }

    void Start()
    {
        vfs = new VFS();
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/" + slug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            vfs.AddLocation("AssetBundle/Letters/Typo 2D/Filled/");
            vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Shapes/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Power/Power Icons/");
        }

        dynamics = GetComponentsInChildren<ChallengeDynamic>();

        levelEnd = dynamics.Select(d => d.levelEnd).ToArray();

        List<int> levels = new List<int>();

        // Option counts accumulate until a level-end dynamic closes the level. Totals 3, 2 (end),
        // 4 (end) give levels [5, 4]; dynamics after the last level end are not counted.
        int optins = 0;
        foreach (var dynamic in dynamics)
        {
            dynamic.vfs = vfs;

            optins += dynamic.GetTotalOptions();
            if (dynamic.levelEnd)
            {
                levels.Add(optins);
                optins = 0;
            }
        }

        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        if (companionType == CompanionType.SYTARO)
        {
            UIViewsController.instance.companionMsg.SetSytaroBanner();
        }
        else if (companionType == CompanionType.BETO)
        {
            UIViewsController.instance.companionMsg.SetBetoBanner();
        }

        ChallengeController.instance.challengeInitiated = true;

        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // Levels are numbered from 1, and each one's count is the sum computed above.
        ChallengeController.instance.leverBar.SetLevelInfo(levels.Select((oc, i) => new NorriRex.Level(i + 1, oc)).ToArray(), 0, false);

        // All dynamics start inactive; NewDynamic activates only the current one.
        foreach (var dynamic in dynamics)
        {
            dynamic.gameObject.SetActive(false);
        }

        NewDynamic();
    }

    /// <summary>
    /// Invokes the action directly.
    /// </summary>
    void SafeRun(System.Action action)
    {
        action();
    }

    void NewDynamic()
    {
        // Cleanup and deactivation of the previous dynamic happen before the next one is taken
        // from dynamicIndex. Callbacks are reassigned on each call.
        addedBars = 0;

        if (currentDynamic)
        {
            currentDynamic.Cleanup();
            currentDynamic.gameObject.SetActive(false);
        }

        currentDynamic = dynamics[dynamicIndex];
        currentDynamic.gameObject.SetActive(true);

        currentDynamic.onFinish = () =>
        {
            StartCoroutine(GoNextDynamic());
        };
        currentDynamic.onRightOption = (optionData) =>
        {
            Debug.Log("<challenge><ac><dynamic> CORRECT: " + optionData.optionId + " // " + optionData.achievementCardId);

            ChallengeController.instance.leverBar.IncreaseLevelBar();
            addedBars++;

            SafeRun(() =>
            {
                ChallengeController.instance.SetOptionInCard(optionData.optionId, true, optionData.achievementCardId);
            });
        };
        currentDynamic.onWrongOption = (optionData) =>
        {
            Debug.Log("<challenge><ac><dynamic> INCORRECT: " + optionData.optionId + " // " + optionData.achievementCardId);

            SafeRun(() =>
            {
                ChallengeController.instance.SetOptionInCard(optionData.optionId, false, optionData.achievementCardId);
            });
        };

        currentDynamic.Init();
    }

    /// <summary>
    /// The index advances first, so index-1 refers to the dynamic that just finished. At a level
    /// end after the last dynamic, the challenge is marked finished, level-completed shows for
    /// timeShowLevelCompleted, and the coroutine stops. If the finished dynamic was last but not
    /// flagged, no further dynamic starts.
    /// </summary>
    IEnumerator GoNextDynamic()
    {
        dynamicIndex++;
        if (levelEnd[dynamicIndex - 1])
        {
            currentLevel++;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();
            UIViewsController.instance.companionMsg.HideMessageNow();

            if (dynamicIndex >= dynamics.Length)
            {
                ChallengeController.instance.finishChallenge = true;

                SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
                yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
                FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
                yield break;
            }
            else
            {
                yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), currentLevel));
            }

            ChallengeController.instance.ShowUICanvas();
        }

        if (dynamicIndex < dynamics.Length)
        {
            NewDynamic();
        }
    }
}
