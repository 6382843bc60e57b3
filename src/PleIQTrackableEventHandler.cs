/*
 * Reacts to Vuforia status changes for one marker. When the marker is found, it decides whether
 * its AR experience may show, enables renderers and colliders under this object, and launches or
 * resumes the experience. When it is lost, it hides them, pauses animators and audio, frees the
 * cube slot, and starts a countdown that destroys the experience unless the marker returns. Static
 * fields such as isTracking, generation, experience, TIME_LIMIT and the canvas flags are shared by
 * every handler instance, so whichever marker changed state last sets them. Start must register
 * with the TrackableBehaviour before any status callbacks arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

public class PleIQTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    /// <summary>
    /// Seconds that CountWaitTime waits before destroying a lost marker's experience.
    /// OnTrackingFound sets it to 1 for names containing "number" and 2 otherwise; at 0 the
    /// countdown loop never runs.
    /// </summary>
    public static int TIME_LIMIT = 0;
    /// <summary>
    /// Audio sources that PauseSoundsTrackable paused because they were playing. They are replayed
    /// and cleared on resume, and cleared when the experience is destroyed.
    /// </summary>
    List<AudioSource> soundsInPause = new List<AudioSource>();
    public static bool isTracking = false;
    public static bool canvasOperationsActived = false;
    public static bool canScanResource = false;
    /// <summary>
    /// Set once this marker's experience was allowed to display on the non-canvas path. It gates
    /// the lost path's resume bookkeeping and its countdown.
    /// </summary>
    bool playedFirstTracking = false;
    GameObject child;
    /// <summary>
    /// Cube slot parsed from the marker name in AlreadyExitExperienceInCube and reused by
    /// EnableCube on loss. It starts at 0, which matches no slot.
    /// </summary>
    int numCube = 0;
    AudioSource[] soundComponents;
    public static WelveLorGeneration generation;
    public TrackableBehaviour mTrackableBehaviour;
    public static GameObject experience;

    static UIController uicontroller;
    public static GameObject canvasUIMain;
    public static bool rotate90 = false;

    /// <summary>
    /// Per-instance flag, true from TrackingTheTrackable until the end of OnTrackingLost. It keeps
    /// status changes of a never-shown marker from running the loss cleanup, and it tells
    /// CountWaitTime that the marker came back.
    /// </summary>
    private bool wasTracked = false;

    /// <summary>
    /// Copy of the shared slugObjectTracking taken when the marker is shown, so the lost path
    /// removes this marker's slug even after another marker has changed the shared value.
    /// </summary>
    private string slugObjectInTrackable = "";

    void Start()
    {
        // An inspector-assigned behaviour wins; otherwise the one on this object is used. Without
        // either, no tracking callbacks are received.
        if (mTrackableBehaviour == null)
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        }

        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        else { Debug.LogWarning("<tracking><experience> - Need set mTrackableBehaviour"); }

        ReviewSetUIController();
    }


    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        // DETECTED, TRACKED and EXTENDED_TRACKED all count as visible. Any other status counts as
        // a loss, but only if this marker had been shown.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
           newStatus == TrackableBehaviour.Status.TRACKED ||
           newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            if (wasTracked)
            {
                OnTrackingLost();
            }
        }
    }

    /// <summary>
    /// Caches the UIController of the "CanvasUI" object in a static field, so the first handler
    /// that finds it serves all. It is called again before later uses because the canvas may not
    /// exist yet at Start.
    /// </summary>
    public void ReviewSetUIController()
    {
        if (uicontroller == null)
        {
            GameObject go = GameObject.Find("CanvasUI");
            if (go != null)
            {
                uicontroller = go.GetComponent<UIController>();
            }
        }
    }

    public void ReviewSetCanvasUI()
    {
        if (canvasUIMain == null)
        {
            canvasUIMain = GameObject.Find("CanvasUI");
        }
    }

    /// <summary>
    /// Returns true as soon as one of the cubes it checks still holds an experience; the loop index
    /// only picks which static cube field to test. OnTrackingLost calls it after EnableCube has
    /// freed this marker's cube.
    /// </summary>
    public static bool StillAreTracking()
    {
        for (int i = 1; i <= 8; i++)
        {
            switch (i)
            {
                case 1:
                    if (PleIQARController.Cube1 != null && PleIQARController.Cube1.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (PleIQARController.Cube2 != null && PleIQARController.Cube2.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                case 3:
                    if (PleIQARController.Cube3 != null && PleIQARController.Cube3.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                case 4:
                    if (PleIQARController.Cube4 != null && PleIQARController.Cube4.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                case 5:
                    if (PleIQARController.Cube5 != null && PleIQARController.Cube5.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                case 6:
                    if (PleIQARController.Cube6 != null && PleIQARController.Cube6.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                case 7:
                    if (PleIQARController.Cube7 != null && PleIQARController.Cube7.experienceInCube == true)
                    {
                        return true;
                    }
                    break;
                default: break;
            }
        }

        return false;
    }

    /// <summary>
    /// Frees the slot chosen by AlreadyExitExperienceInCube, clearing its flag and experience name
    /// so another marker on that cube can display. A numCube of 0 or above 8 does nothing.
    /// </summary>
    void EnableCube()
    {
        switch (numCube)
        {
            case 1:
                PleIQARController.Cube1.experienceInCube = false;
                PleIQARController.Cube1.currentExpInCube = "";
                break;
            case 2:
                PleIQARController.Cube2.experienceInCube = false;
                PleIQARController.Cube2.currentExpInCube = "";
                break;
            case 3:
                PleIQARController.Cube3.experienceInCube = false;
                PleIQARController.Cube3.currentExpInCube = "";
                break;
            case 4:
                PleIQARController.Cube4.experienceInCube = false;
                PleIQARController.Cube4.currentExpInCube = "";
                break;
            case 5:
                PleIQARController.Cube5.experienceInCube = false;
                PleIQARController.Cube5.currentExpInCube = "";
                break;
            case 6:
                PleIQARController.Cube6.experienceInCube = false;
                PleIQARController.Cube6.currentExpInCube = "";
                break;
            case 7:
                PleIQARController.Cube7.experienceInCube = false;
                PleIQARController.Cube7.currentExpInCube = "";
                break;
            case 8:
                PleIQARController.Cube8.experienceInCube = false;
                PleIQARController.Cube8.currentExpInCube = "";
                break;
            default: break;
        }
    }

    /// <summary>
    /// Takes the first digit 1 to 8 in the marker name as the cube number: "cube_06_number_3" maps
    /// to cube 6. With no digit, numCube keeps its previous value.
    /// </summary>
    bool AlreadyExitExperienceInCube(string name)
    {
        foreach (char c in name)
        {
            if (c >= '1' && c <= '8')
            {
                numCube = c - '0';
                break;
            }
        }

        // Returns true if the cube already holds an experience, which blocks this one; otherwise
        // it claims the slot with this marker's name and returns false. Example: the first cube 6
        // marker claims slot 6, and a second gets true until EnableCube frees it. numCube 0
        // matches no case and returns false without claiming.
        switch (numCube)
        {
            case 1:
                if (PleIQARController.Cube1.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube1.experienceInCube = true;
                PleIQARController.Cube1.currentExpInCube = name;
                break;
            case 2:
                if (PleIQARController.Cube2.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube2.experienceInCube = true;
                PleIQARController.Cube2.currentExpInCube = name;
                break;
            case 3:
                if (PleIQARController.Cube3.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube3.experienceInCube = true;
                PleIQARController.Cube3.currentExpInCube = name;
                break;
            case 4:
                if (PleIQARController.Cube4.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube4.experienceInCube = true;
                PleIQARController.Cube4.currentExpInCube = name;
                break;
            case 5:
                if (PleIQARController.Cube5.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube5.experienceInCube = true;
                PleIQARController.Cube5.currentExpInCube = name;
                break;
            case 6:
                if (PleIQARController.Cube6.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube6.experienceInCube = true;
                PleIQARController.Cube6.currentExpInCube = name;
                break;
            case 7:
                if (PleIQARController.Cube7.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube7.experienceInCube = true;
                PleIQARController.Cube7.currentExpInCube = name;
                break;
            case 8:
                if (PleIQARController.Cube8.experienceInCube)
                {
                    return true;
                }
                PleIQARController.Cube8.experienceInCube = true;
                PleIQARController.Cube8.currentExpInCube = name;
                break;
        }

        return false;
    }

    private void OnTrackingFound()
    {
        // Publishes this marker as the shared found trackable first; the rest of this method and
        // TrackingTheTrackable read trackableFound from there.
        PleIQDataTrackable.trackableFound = mTrackableBehaviour.TrackableName;
        PleIQDataTrackable.currentTrackableBehaviour = mTrackableBehaviour;
        UIViewsController.instance.OnlyHideMsgBarAR();

        // Markers failing IsPartOfItem skip all display work; unless an experience is already
        // displaying, the advice bar is shown instead.
        if (PleIQARController.instance.IsPartOfItem())
        {
            Debug.Log("<tracking><experience> - " + PleIQDataTrackable.trackableFound + " FOUND - SHOW");

            DataController.instance.ANA.LogEventFB("child", "exp_played", PleIQDataTrackable.trackableFound.ToLower(), 1);
            DataController.instance.ANA.LogScreenFB("exp_" + PleIQDataTrackable.trackableFound.ToLower());

            // Number markers get a 1 second grace period after loss and all others 2 seconds; see
            // CountWaitTime.
            if (PleIQDataTrackable.trackableFound.Contains("number")) TIME_LIMIT = 1;
            else TIME_LIMIT = 2;

            // With the sight-word setting on, number markers set the switcher flag false and all
            // others true; on loss, non-number markers set it back to true.
            if (PlayerPrefs.GetInt("SIGHT_WORD") == 1)
            {
                if (mTrackableBehaviour.TrackableName.Contains("number"))
                {
                    SightWordSwitcher.SWBoolChecker = false;
                }
                else
                {
                    SightWordSwitcher.SWBoolChecker = true;
                }
            }

            // With canvas operations active, display is always allowed. In standard AR mode, a
            // marker failing IsAExpCubeFIL2 must first claim its cube slot; when the slot is
            // taken, the ternary yields false without calling EnableExperience. Other modes ask
            // EnableExperience directly.
            bool continueDisplay = false;
            if (canvasOperationsActived) continueDisplay = true;
            else
            {
                Debug.Log("<tracking><experience> - InStandardARMode() " + DataController.instance.InStandardARMode());
                if (DataController.instance.InStandardARMode())
                {
                    if(PleIQARController.instance.IsAExpCubeFIL2())
                    {
                        continueDisplay = PleIQARController.instance.EnableExperience(PleIQDataTrackable.trackableFound);
                    }
                    else continueDisplay = (AlreadyExitExperienceInCube(PleIQDataTrackable.trackableFound)) ? false : PleIQARController.instance.EnableExperience(PleIQDataTrackable.trackableFound);
                }
                else continueDisplay = PleIQARController.instance.EnableExperience(PleIQDataTrackable.trackableFound);
            }

            if (continueDisplay)
            {
                // In canvas-operations mode, the tracking is handed to the challenge canvas
                // instead of showing content on the marker; the "CanvasChallengeEmptyView(Clone)"
                // object must exist.
                if (canvasOperationsActived)
                {
                    GameObject inChallengeObj = GameObject.Find("CanvasChallengeEmptyView(Clone)");
                    NumbersOperationsInCanvas canvasOp = inChallengeObj.GetComponent<NumbersOperationsInCanvas>();
                    canvasOp.ProcessTracking();
                }
                else
                {
                    if (!playedFirstTracking) playedFirstTracking = true;

                    // The marker's own WelveLorGeneration is reused when present: it counts
                    // another iteration and resumes a word left unfinished and paused. Otherwise
                    // one is added. The static generation then refers to this marker until another
                    // is found.
                    generation = mTrackableBehaviour.gameObject.GetComponent<WelveLorGeneration>();
                    if (generation != null)
                    {
                        generation.iteration++;
                        if (!generation.wordFinish && !generation.continueWord) generation.ContinueWord();
                    }
                    else generation = mTrackableBehaviour.gameObject.AddComponent<WelveLorGeneration>();

                    // Inactive children are included, so their components are already enabled when
                    // those objects are activated later.
                    Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
                    Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

                    // Enable rendering:
                    foreach (Renderer component in rendererComponents)
                        component.enabled = true;

                    // Enable colliders, except the loader's:
                    foreach (Collider component in colliderComponents)
                    {
                        // The loader object's collider, matched by name, stays disabled.
                        if (component.gameObject.name != "VisualLoaderExperience(Clone)")
                            component.enabled = true;
                    }

                    experience = mTrackableBehaviour.gameObject;

                    if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") &&
                     PleIQDataTrackable.trackableFound.Contains("letter_n"))
                    {
                        if (!PleIQDataTrackable.IsVAL1())
                        {
                            PleIQDataTrackable.displayButtonNN = true;
                            GameObject.Find("CanvasUI").GetComponent<UIController>().DisplayNN();
                        }
                    }

                    if (PleIQDataTrackable.trackableFound.Contains("cube_07_companion") || PleIQDataTrackable.trackableFound.Contains("ja_marker_girls_book"))
                    {
                        GameObject.Find("CanvasUI").GetComponent<UIController>().DisplayButtonsInterIntra();
                    }

                    // This stand marker dims the AR light to 0.2. Any other marker restores 0.8
                    // only if the intensity is exactly 0.2, so intensities set elsewhere are left
                    // alone.
                    if (PleIQDataTrackable.trackableFound.Contains("marker_stand_mx_2"))
                    {
                        PleIQARController.instance.lightAR.intensity = 0.2f;
                    }
                    else
                    {
                        if (PleIQARController.instance.lightAR.intensity == 0.2f)
                            PleIQARController.instance.lightAR.intensity = 0.8f;
                    }

                    // Once the kite experience exists, the main UI is swapped for the challenge
                    // canvas.
                    if (IsKiteExp() && LIN_VIS_Medial_Consonant_Exp_1.created)
                    {
                        uicontroller.HideUIInterface();
                        ChallengeController.instance.ShowUICanvas();
                    }

                    TrackingTheTrackable();
                }
            }
            else
            {
                Debug.Log("<tracking><experience> - NOT continueDisplay");
            }

            // The timer plays for every marker that passes IsPartOfItem, whether or not display
            // continued.
            DataController.instance.TIMER.Play();

            // Only the second entry in the covers' trackables shows the cover canvas.
            if (PleIQARController.CX_COVERS != null && PleIQARController.CX_COVERS.trackables[1].GetName() == PleIQDataTrackable.trackableFound)
            {
                ShowCoverTLN1(true);
            }

            // In trial mode, the first accepted find stops the resource reminder; canScanResource
            // stops this block from running again. TIME_LAPSE is doubled here, for example 10
            // becomes 20.
            if (DataController.instance.InTrialdMode() && !canScanResource)
            {
                ReviewSetUIController();
                canScanResource = true;
                PleIQRemindersTracking remindersTracking = uicontroller.reminderTracking.scriptVisualReminder.isTracking;
                uicontroller.reminderTracking.scriptVisualReminder.questionHaveResource.SetActive(false);
                remindersTracking.StopReminder();
                PleIQRemindersTracking.TIME_LAPSE += PleIQRemindersTracking.TIME_LAPSE;
                PleIQRemindersTracking.ResetCounterReminderPlay();
            }
        }
        else
        {
            if (!PleIQDataTrackable.displayingExp)
            {
                Debug.Log("<tracking><experience> - " + PleIQDataTrackable.trackableFound + " FOUND - NOT SHOW");
                UIViewsController.instance.DisplayBarAdviceMsg(DataController.instance.GetTextUI("ui_this_experience"), true, false, 0);
            }
        }

        // The continue-challenge prompt counter resets on every find, whether or not the marker
        // passed IsPartOfItem.
        UIContinueChallenge.timesDisplayed = 0; // reset question to continue challenge
    }

    /// <summary>
    /// Marks this marker as shown and hides the reminder or mask. If the marker's generation has
    /// not generated yet, it launches the experience; otherwise the experience was paused by
    /// OnTrackingLost, so animators and paused sounds resume. It relies on generation having just
    /// been set by OnTrackingFound.
    /// </summary>
    void TrackingTheTrackable()
    {
        wasTracked = true;
        isTracking = true;
        PleIQDataTrackable.trackableLost = false;

        ReviewSetUIController();
        // The reminder is used when a UIController exists; the mask only when it does not.
        if (uicontroller != null)
        {
            if (uicontroller.reminderTracking != null)
            {
                uicontroller.reminderTracking.HideVisualReminder();
            }
        }
        else if (PleIQARController.maskTargetAux != null)
        {
            PleIQARController.maskTargetAux.SetActive(false);
        }

        if (mTrackableBehaviour.gameObject != null)
        {
            if (!generation.generated)
            {
                DataController.instance.ANA.LogExperienceView(PleIQDataTrackable.trackableFound);
                generation = PleIQDataTrackable.LaunchExperience(generation, mTrackableBehaviour.gameObject);

                // With the front camera, the Text child's x position is mirrored, and the Text,
                // Character and Environment children are flipped.
                if (WelveLorInfo.camFrontActived)
                {
                    Transform t = generation.transform.Find("Text");

                    if (t != null)
                    {
                        t.transform.localPosition = new Vector3(t.transform.localPosition.x * (-1), t.transform.localPosition.y, t.transform.localPosition.z);
                        generation.flippedObject(t.gameObject);
                    }

                    t = generation.transform.Find("Character");

                    if (t != null) generation.flippedObject(t.gameObject);

                    t = generation.transform.Find("Environment");

                    if (t != null) generation.flippedObject(t.gameObject);
                }

                // Adding this experiment in visited experiences
                if (DataController.instance.IsAParent() && DataController.appMode == APPMODE.COMPLETED)
                {
                    List<string> visEx = DataController.instance.parent.visited_experiences;
                    if (visEx == null)
                        visEx = new List<string>();

                    if (!visEx.Contains(PleIQDataTrackable.trackableFound))
                    {
                        visEx.Add(PleIQDataTrackable.trackableFound);
                        DataController.instance.SaveUserData();

                        if (DataController.instance.logs.experiencesCollectedLogs.Count == 0)
                            DataController.instance.logs.experiencesCollectedLogs.Add(new ElvoNix.WelveLorLog_EXP());

                        DataController.instance.logs.experiencesCollectedLogs[0].experiences.Add(PleIQDataTrackable.trackableFound);
                        DataController.instance.SaveUserLogs();
                    }
                }
            }
            else
            {
                ContinueAnimationExperience();
                PlaySoundsInPauseTrackable();
            }

            slugObjectInTrackable = PleIQDataTrackable.slugObjectTracking;

            // check relation
            if (DataController.instance.InStandardARMode())
            {
                // In standard AR mode, relationships are reviewed again when cubes are in tracking
                // for this marker's slug.
                if (PleIQARController.AreCubesInTracking(slugObjectInTrackable))
                {
                    RalraRa.Relationship.NewReviewRelationship();
                }
            }
        }
    }

    public void OnTrackingLost()
    {
        // Later steps depend on order: cleanup runs first, then the cube slot is freed before
        // isTracking is recomputed, and wasTracked is cleared last. The countdown first checks
        // wasTracked after a second, so it sees true only if the marker was found again meanwhile.
        PleIQDataTrackable.trackableLost = true; // Used to reset the relationships
        // The static generation belongs to the last found marker, which may be another one still
        // shown, so the lost path works on this marker's own generation.
        WelveLorGeneration lostGeneration = mTrackableBehaviour.gameObject.GetComponent<WelveLorGeneration>();

        if (!mTrackableBehaviour.TrackableName.Contains("number") && PlayerPrefs.GetInt("SIGHT_WORD") == 1)
        {
            SightWordSwitcher.SWBoolChecker = true;
        }

        // An unfinished word that was continuing is marked as not continuing, so the found path's
        // ContinueWord call resumes it when the marker returns.
        if (lostGeneration != null && (!lostGeneration.wordFinish && lostGeneration.continueWord) == true ) lostGeneration.continueWord = false;

        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Disable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = false;

        // Disable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = false;


        // lastTrackable is recorded only once the experience has been shown; otherwise it keeps an
        // earlier marker's name, which the list removals below then use.
        if (playedFirstTracking)
        {
            //Info to resume experience
            PleIQDataTrackable.lastTrackable = mTrackableBehaviour.TrackableName;

            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && PleIQDataTrackable.lastTrackable.Contains("letter_n"))
            {
                PleIQDataTrackable.displayButtonNN = false;

                ReviewSetUIController();
                if (uicontroller != null)
                {
                    uicontroller.HideNN();
                }
            }

            if (PleIQDataTrackable.lastTrackable.Contains("cube_07_companion") || PleIQDataTrackable.lastTrackable.Contains("ja_marker_girls_book"))
            {
                if (!ChallengeController.instance.challengeInitiated)
                {
                    ReviewSetCanvasUI();
                    canvasUIMain.GetComponent<UIController>().ShowButtonsInterIntra(false);
                }
            }

            // Clears per-experience flags so they start over on the next show.
            PleIQDataTrackable.cal20PronounDone = false;
            PleIQDataTrackable.cal20IdentifyArticle = false;
            PleIQDataTrackable.valRelation = false;

            if (PleIQDataTrackable.cal11sVocalA)
            {
                PleIQDataTrackable.cal11sVocalA = false;
            }

            if (IsKiteExp())
            {
                uicontroller.ShowUIInterface();
                ChallengeController.instance.HideUICanvas();
            }
        }

        // The countdown needs this object active, because StartCoroutine fails on inactive
        // objects, and needs the experience to have been shown. The generation remembers which
        // marker it belonged to.
        if (gameObject.activeSelf && playedFirstTracking)
        {
            PleIQReminderPlayTracking.ResetCounterReminderPlay();
            if (lostGeneration != null) lostGeneration.trackable = PleIQDataTrackable.lastTrackable;

            if (this.mTrackableBehaviour != null && this.mTrackableBehaviour.gameObject != null && this.mTrackableBehaviour.gameObject.activeSelf)
            {
                StartCoroutine(CountWaitTime(this.mTrackableBehaviour.gameObject));
            }
        }
        else
        {
            // With canvas operations active, the play reminder counter resets even when no
            // experience was shown.
            if (canvasOperationsActived)
            {
                PleIQReminderPlayTracking.ResetCounterReminderPlay();
            }
        }

        // Animator speed goes to 0, and only the sources playing now are recorded, so the found
        // path resumes exactly those.
        PauseAnimationsExperience();
        PauseSoundsTrackable();

        if (DataController.instance.InStandardARMode())
        {
            EnableCube();
        }

        // isTracking is recomputed from the cube flags only after a shown experience; otherwise
        // the static keeps its previous value.
        if (playedFirstTracking)
        {
            isTracking = StillAreTracking();
        }

        // When nothing is tracked anymore, the visual reminder is shown, or the mask when there is
        // no UIController.
        if (!isTracking && uicontroller != null)
        {
            uicontroller.reminderTracking.ShowVisualReminder();
        }
        else if (!isTracking && PleIQARController.maskTargetAux != null)
        {
            PleIQARController.maskTargetAux.SetActive(true);
        }

        // Removes this marker and its slug from the shared lists, using the values captured when
        // it was shown.
        PleIQDataTrackable.EliminateTrackableInList(PleIQDataTrackable.lastTrackable);
        PleIQDataTrackable.EliminateSlugObjectInList(slugObjectInTrackable);

        if (PleIQDataTrackable.ExistRelationships())
        {
            PleIQDataTrackable.EliminateConnections(PleIQDataTrackable.lastTrackable);
        }

        Debug.Log("<tracking><experience> " + mTrackableBehaviour.TrackableName + " LOST");

        if (PleIQARController.CX_COVERS != null && PleIQARController.CX_COVERS.trackables[1].GetName() == PleIQDataTrackable.lastTrackable)
        {
            ShowCoverTLN1(false);
        }

        // The first loss of the ADIV1 cover in that Calbenix mode sets the first-time preference
        // to 1, so this block runs at most once.
        if ((DataController.instance.IsCalbenixMode() && DataController.calbenixMode == ARTELMODE.ADIV1) &&
         PleIQDataTrackable.lastTrackable.Contains("marker_calbenix_cover_adiv1") &&
          PlayerPrefs.GetInt("FIRST_TIME_ADIV1") == 0)
        {
            PlayerPrefs.SetInt("FIRST_TIME_ADIV1", 1);
        }

        wasTracked = false;
    }

    /// <summary>
    /// Speed 0 freezes every animator under this object, inactive ones included;
    /// ContinueAnimationExperience sets it back to 1.
    /// </summary>
    void PauseAnimationsExperience()
    {
        Animator[] anims = this.GetComponentsInChildren<Animator>(true);

        foreach (Animator itemAnim in anims)
        {
            itemAnim.speed = 0;
        }
    }

    void ContinueAnimationExperience()
    {
        Animator[] anims = this.GetComponentsInChildren<Animator>(true);

        foreach (Animator itemAnim in anims)
        {
            itemAnim.speed = 1;
        }
    }

    void PlayBaseSoundTrackable()
    {
        // Plays the first AudioSource found under this object, so at least one must exist.
        soundComponents = GetComponentsInChildren<AudioSource>(true);
        soundComponents[0].Play();
    }

    void PlaySoundsInPauseTrackable()
    {
        foreach (AudioSource s in soundsInPause)
        {
            s.Play();
        }

        soundsInPause.Clear();
    }

    /// <summary>
    /// Only sources playing now are paused and remembered; sources already stopped are not resumed
    /// later.
    /// </summary>
    void PauseSoundsTrackable()
    {
        soundComponents = GetComponentsInChildren<AudioSource>(true);

        foreach (AudioSource s in soundComponents)
        {
            if (s.isPlaying)
            {
                s.Pause();
                soundsInPause.Add(s);
            }
        }
    }

    /// <summary>
    /// Stops the first source under this object and forgets the paused list, so a later resume
    /// replays nothing.
    /// </summary>
    void StopSoundsTrackable()
    {
        soundComponents = GetComponentsInChildren<AudioSource>(true);
        soundComponents[0].Stop();

        soundsInPause.Clear();
    }

    /// <summary>
    /// Checks once per second, up to TIME_LIMIT times. Example with TIME_LIMIT 2: after 1 second, a
    /// camera change destroys the experience at once, and a returned marker with a generation ends
    /// the wait. Otherwise, at i == 2 the experience is destroyed and the loop ends.
    /// </summary>
    private IEnumerator CountWaitTime(GameObject obj)
    {
        int i = 1;

        if (obj != null)
        {
            while (i <= TIME_LIMIT)
            {
                yield return new WaitForSeconds(1);

                if (WelveLorInfo.instance != null && WelveLorInfo.instance.changeStatusCamera)
                {
                    WelveLorInfo.instance.changeStatusCamera = false;
                    DestroyExperience(obj);
                    break;
                }

                if (mTrackableBehaviour != null && mTrackableBehaviour.gameObject != null && wasTracked)
                {
                    WelveLorGeneration generationAux = mTrackableBehaviour.gameObject.GetComponent<WelveLorGeneration>();

                    // This marker's own wasTracked, set again when it is shown on return, means it
                    // came back, so the experience is kept (the static isTracking and found name
                    // belong to whichever marker came last).
                    if (generationAux != null)
                    {
                        break;
                    }
                }

                // Destruction happens on the last tick, after both early exits were checked.
                if (i == TIME_LIMIT && obj != null)
                {
                    DestroyExperience(obj);
                }


                i++;
            }
        }

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Removes the marker's generation with its letterScript, its Letter components and every child
    /// object. It also resets cover, pet, kite and NN state where they apply, and clears the paused
    /// sounds. It works on obj's own generation, so other markers still shown keep theirs.
    /// </summary>
    public void DestroyExperience(GameObject obj, bool resetGeneration = true)
    {
        Debug.Log("<tracking><experience> - DestroyExperience() " + TIME_LIMIT);

        PleIQDataTrackable.displayingExp = false; // desactived flag

        // obj's own generation: the static one may belong to another marker still shown.
        WelveLorGeneration objGeneration = obj.GetComponent<WelveLorGeneration>();
        if (objGeneration != null) Destroy(objGeneration.letterScript);
        Destroy(objGeneration);

        if (obj.name.Equals("Cover_TLN1"))
        {
            Destroy(PleIQDataTrackable.canvasConverTLN1);
            Cover_TLN1_Paper.grid = null;
        }

        if (UIGridShelfPetsSelection.needScanPet)
        {
            Destroy(PleIQDataTrackable.canvasCalbenixPetAR);
            UICalbenixPetControllerAR.currentPetRealistic = null;

            ReviewSetUIController();
            if (uicontroller != null)
            {
                uicontroller.ShowButtonsBottomInARView(true);
            }
        }

        if (IsKiteExp())
        {
            ChallengeController.instance.challengeFinished = false;
            LIN_VIS_Medial_Consonant_Exp_1.created = false;
            LIN_VIS_Medial_Consonant_Exp_1.DestroyElementsKites();

            ChallengeController.instance.HideProgressBar();
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.leverBar.InitializeLeverBar();
            ChallengeController.instance.levelBarUsed = false;
            ChallengeController.instance.finishChallenge = false;
        }

        if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && obj.name.Equals("Cube_3_N"))
        {
            PleIQDataTrackable.displayExpNN = false;
            PleIQDataTrackable.displayButtonNN = false;
        }

        Letter[] child = obj.GetComponents<Letter>();

        // Letter components are destroyed from last to first.
        for (int i = (child.Length - 1); i >= 0; i--)
        {
            Destroy(child[i]);
        }

        // Unity defers Destroy to the end of the frame, so childCount does not shrink during this
        // loop and every child is visited. The child field only holds the last one.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            this.child = obj.transform.GetChild(i).gameObject;
            if (this.child != null) Destroy(this.child);
        }

        if (soundsInPause.Count > 0)
        {
            soundsInPause.Clear();
        }

        if (resetGeneration && objGeneration != null) objGeneration.generated = false;
    }

    /// <summary>
    /// Creates the cover canvas from Resources only when it is shown. It toggles the bottom button
    /// containers to the opposite state of the canvas.
    /// </summary>
    private void ShowCoverTLN1(bool s)
    {
        if (PleIQDataTrackable.canvasConverTLN1 == null)
        {
            if (s) PleIQDataTrackable.canvasConverTLN1 = Instantiate(Resources.Load("Prefabs/UI/UICover_tln1_canvas") as GameObject);
        }

        if (PleIQDataTrackable.canvasConverTLN1 != null)
        {
            PleIQDataTrackable.canvasConverTLN1.SetActive(s);
            ReviewSetUIController();
            if (uicontroller != null)
            {
                uicontroller.contButtonsBottomLeft.SetActive(!s);
                uicontroller.contButtonsBottomRight.SetActive(!s);
            }
        }
        else
        {
            Debug.LogWarning("<canvas><ar> = PleIQDataTrackable.canvasConverTLN1 NULL");
        }
    }

    /// <summary>
    /// True only in BOOKS display mode for that exact marker name.
    /// </summary>
    bool IsKiteExp()
    {
        if (DataController.ARDisplay == ARDISPLAY.BOOKS &&
            mTrackableBehaviour.TrackableName == "marker_jcs3_76_medial_consonant_exp_1")
        {
            return true;
        }

        return false;
    }
}
