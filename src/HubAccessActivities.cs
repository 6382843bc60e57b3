using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElvoNix;

public class HubAccessActivities : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// The activity conclude, it's from hub view or not.
    /// </summary>
    private bool fromView;
    /// <summary>
    /// Explanation of the challenge for children.
    /// </summary>
    private GameObject explanation;
    /// <summary>
    /// The activity is doing, transition.
    /// </summary>
    private bool doing;
    #endregion

    #region Methods
    /// <summary>
    /// Open a activity.
    /// </summary>
    /// <param name="activityInfo">The info the activity.</param>
    /// <param name="fromView">If it is from the view or not.</param>
    public void OpenActivity(ActivityInfo activityInfo, bool fromView = false)
    {
        Debug.Log("<challenge><hub><button> - " +
            "OpenActivity() " + activityInfo.slugActivity);

        // Stored for the coroutines, which read it after their wait; a later call overwrites it.
        this.fromView = fromView;

        // If it isn't from the view it performs the animation and hides the canvas.
        if (!fromView)
        {
            GameObject.Find("CanvasUI").GetComponent<Canvas>().enabled = false;
        }

        // The static image and the controller fields below must be set before the story or
        // challenge starts, because those paths read currentAccessInfo.
        Challenge.imageChallenge = activityInfo.imgActivity;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.currentAccessInfo = activityInfo;
        
        // The activity events analytics.
        DataController.instance.ANA.LogEventFB("child", "activity_played",
            activityInfo.slugActivity.ToLower(), 1);
        // The screen name is "act_" plus the lowercased slug, so "K_MUS_First_Instrument" logs as
        // "act_k_mus_first_instrument".
        DataController.instance.ANA.LogScreenFB("act_" + activityInfo.slugActivity.ToLower());

        // Start the activity depending of the type.
        if (activityInfo.typeActivity == TYPE_ACTIVITY.STORY)
        {
            DisplayStory();
        }
        else if (activityInfo.typeActivity == TYPE_ACTIVITY.CHALLENGE)
        {
            DisplayChallenge();
        }
    }

    /// <summary>
    /// Start the activity with transition.
    /// </summary>
    public void DisplayChallenge()
    {
        Debug.Log("<challenge><hub><button> - " +
            "DisplayChallenge()");

        // Blocked while an explanation object is set or a transition is running, so repeated taps
        // don't start a second transition and coroutine.
        if (explanation == null && !doing)
        {
            // If it isn't from the view it performs the animation and hides the canvas.
            if (!fromView)
            {
                RunTransitions();
            }

            DataController.instance.ANA.BeginEventTime(WelveLorAnalytics.TIME.Activity);
            StartCoroutine(DisplayChallengeExplanation());
        }
    }

    /// <summary>
    /// Wait a few seconds and start the activity.
    /// </summary>
    private IEnumerator DisplayChallengeExplanation()
    {
        Debug.Log("<challenge><hub><button> - " +
            "DisplayChallengeExplanation()");

        // If it isn't from the view wait a time.
        if (!fromView)
        {
            // The one-second wait lets the transition play; doing is cleared only on this path
            // because RunTransitions sets it only when fromView is false.
            yield return new WaitForSeconds(1.0f);
            doing = false;
        }

        // If the activity is about sight word, re inicialize the boolean.
        if (PlayerPrefs.GetInt("SIGHT_WORD") == 1)
        {
            SightWordSwitcher.SWBoolChecker = false;
        }

        // When fromView is true this runs in the same frame as the tap, with no wait.
        ChallengeController.instance.LoadChallengeExplanation();
    }

    /// <summary>
    /// Start the story with transition.
    /// </summary>
    public void DisplayStory()
    {
        if (!doing)
        {
            ActivityInfo activityInfo = ChallengeController.instance.currentAccessInfo;
            // Must run before the switch and LoadIntelligenceData, which read challengePlayed and
            // challengeIntelligence.
            SetInfo(activityInfo.slugActivity, activityInfo.slugIntelligence);

            // Select the story.
            switch (activityInfo.slugActivity)
            {
                case "K_INTER_My_Pink_Skateboard":
                    Story.acSlug = "UAC_KIMPS";
                    break;
                case "K_INTRA_A_Day_Of_Bad_Mood":
                    Story.acSlug = "UAC_KIADBM";
                    break;
                case "K_MUS_First_Instrument":
                    Story.acSlug = "UAC_KMFI";
                    break;
                case "K_NAT_Extinction_Dinosaurs":
                    Story.acSlug = "UAC_KNED";
                    break;
                case "K_VIS_Trembling_Girl":
                    Story.acSlug = "UAC_KVTG";
                    break;
                case "PK_KIN_First_Olympics":
                    Story.acSlug = "UAC_PKKFO";
                    break;
                case "PK_LIN_First_Day_School":
                    Story.acSlug = "UAC_PKLFDS";
                    break;
                case "PK_MAT_Numbers_Cookies":
                    Story.acSlug = "UAC_PKMNC";
                    break;
                default:
                    Debug.LogError("<story> - Not found " + activityInfo.slugActivity);
                    break;
            }

            // Loads the child's intelligence and card data and creates the played log before the
            // transition, so they are ready when LoadStory runs.
            LoadIntelligenceData();

            // If it isn't from the view it performs the animation and hides the canvas.
            if (!fromView)
            {
                RunTransitions();
            }

            DataController.instance.ANA.BeginEventTime(WelveLorAnalytics.TIME.Activity);
            StartCoroutine(DisplayLoaderStory());
        }
    }

    /// <summary>
    /// Wait a few seconds and start the story.
    /// </summary>
    private IEnumerator DisplayLoaderStory()
    {
        // If it isn't from the view wait a time.
        if (!fromView)
        {
            // Wait a transition.
            yield return new WaitForSeconds(1.0f);
            doing = false;
        }

        // If the activity is about sight word, re inicialize the boolean.
        if (PlayerPrefs.GetInt("SIGHT_WORD") == 1)
        {
            SightWordSwitcher.SWBoolChecker = false;
        }

        // Passes the slug stored by SetInfo.
        ChallengeController.instance.LoadStory(ChallengeController.instance.challengePlayed);
    }

    #region Set/Loads Methods
    /// <summary>
    /// Set the info for the story.
    /// </summary>
    /// <param name="slugChallenge">Slug of the challenge.</param>
    /// <param name="slugIntelligence">Slug of the intelligence.</param>
    private void SetInfo(string slugChallenge, string slugIntelligence)
    {
        ChallengeController.instance.challengePlayed = slugChallenge;
        ChallengeController.instance.challengeIntelligence = slugIntelligence;
        ChallengeController.instance.intelligenceData.name = slugIntelligence;
    }

    /// <summary>
    /// Load the intelligence data for the child.
    /// </summary>
    private void LoadIntelligenceData()
    {
        // Requires a child in childPlaying; its id keys both loads and the log entry.
        DataController.instance.LoadIntelligenceData(ChallengeController.instance.challengeIntelligence,
            ChildrensController.instance.childPlaying.id);

        DataController.instance.LoadArchievementsCardsData(
            ChildrensController.instance.childPlaying.id,
            ChallengeController.instance.challengePlayed, false);

        ChallengeController.instance.SetChallengeData();
        ChallengeController.instance.challengeInfoPlayed = new WelveLorLog_CHALLENGE_PLAYED(
            ChildrensController.instance.childPlaying.id,
            ChallengeController.instance.challengePlayed);
    }
    #endregion

    /// <summary>
    /// Start the transition only once.
    /// </summary>
    private void RunTransitions()
    {
        // Set first so DisplayChallenge and DisplayStory ignore taps until the delayed coroutine
        // clears it.
        doing = true;
        GameObject whiteCircle;
        // An existing WhiteCircleIntro clone under ARCamera is reused so only one transition
        // object exists; otherwise one is instantiated and parented there.
        if (GameObject.Find("ARCamera").transform.Find(
            "WhiteCircleIntro(Clone)") != null)
        {
            whiteCircle = GameObject.Find("ARCamera").transform.Find(
                "WhiteCircleIntro(Clone)").gameObject;
        }
        else
        {
            whiteCircle = Instantiate(Resources.Load("Prefabs/Transitions/WhiteCircleIntro"))
                as GameObject;
            // Passing false keeps the prefab's local transform relative to the camera.
            whiteCircle.transform.SetParent(GameObject.Find("ARCamera").transform, false);
        }

        whiteCircle.GetComponent<WhiteCircleIntro>().DisplayIntro();
    }
    #endregion
}
