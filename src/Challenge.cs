/*
 * Base class for challenge screens, with helpers for shuffling and layout plus the level-completed
 * and close flows. LevelCompletedAnimation hides the UI and builds a 3D celebration camera and
 * canvas. It waits timeShowLevelCompleted seconds, then FinishLevelCompleted removes them unless
 * the last level was reached. CloseChallenge resets shared state on ChallengeController,
 * DataController and other static holders, and sends results according to the user's role. It then
 * returns to the main scene or opens the next activity. Static fields such as imageChallenge,
 * complexity and timeShowLevelCompleted are shared by every challenge instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Challenge
/// </summary>
public class Challenge : Experience
{
    [HideInInspector]
    public int OPTIONS_BY_TIME = 3;
    [HideInInspector]
    public int OPTIONS_BY_TIME_SCHOOL_PLEIQ = 5;

    public enum TypeComplexity { Low, Moderate, High };

    [Header("COMPANION VOICE (Challenge.cs)")] // ************************** challenge
    public GameObject companion;
    public Speak speaker;
    public VoiceSeq companionVoice;

    [Header("VIEW LEVEL COMPLETED (Challenge.cs)")] // ************************** challenge
    public GameObject companionLevelCompleted; //Companion Display in Level Completed
    public GameObject camera3DLevelCompleted;
    Camera cameraLevelCompleted;
    GameObject canvasLevelCompleted;

    [Header("CAMERA (Challenge.cs)")] // ************************** challenge
    public GameObject camera3D;
    public Camera camComp;

    public GameObject lightObjectOutsideCamera;
    /// <summary>
    /// Sprite name inside Images/Logos Activities/ that both level-completed setups load into the
    /// progress bar's challenge image.
    /// </summary>
    public static string imageChallenge;

    public float widthCanvas;
    public float heightCanvas;

    public GraphicRaycaster canvasRaycaster;

    [HideInInspector]
    public int numView;
    public static TypeComplexity complexity;
    public static Canvas canvasTestModule;

    [HideInInspector]
    public int maxLevels;
    // Change: included to reduce the visual noise with lights and sounds 
    public static float timeShowLevelCompleted = 4.75f;

    /// <summary>
    /// Copies the canvas RectTransform size into widthCanvas and heightCanvas. rect is in local
    /// units, so a scaled canvas reports its unscaled size.
    /// </summary>
    public void GetSizesCanvas(GameObject canvas)
    {
        RectTransform rt = canvas.GetComponent<RectTransform>();
        widthCanvas = rt.rect.width;
        heightCanvas = rt.rect.height;
    }

    /// <summary>
    /// Shuffles in place by swapping each index with a random index. Random.Range with int
    /// arguments excludes the upper bound, so rand is always a valid index. Empty and one-element
    /// lists come out unchanged.
    /// </summary>
    public static void Randomize<T>(List<T> options)
    {
        for (int i = 0; i < options.Count; ++i)
        {
            int rand = Random.Range(0, options.Count);
            T temp = options[i];
            options[i] = options[rand];
            options[rand] = temp;
        }
    }

    /// <summary>
    /// Same swap shuffle as the list version, applied to an array.
    /// </summary>
    public void Randomize<T>(T[] options)
    {
        for (int i = 0; i < options.Length; ++i)
        {
            int rand = Random.Range(0, options.Length);
            T temp = options[i];
            options[i] = options[rand];
            options[rand] = temp;
        }
    }

    /// <summary>
    /// Same swap shuffle, for string arrays.
    /// </summary>
    public static void DisorderStringOptions(string[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            int rand = Random.Range(0, options.Length);
            string temp = options[i];
            options[i] = options[rand];
            options[rand] = temp;
        }
    }

    /// <summary>
    /// Same swap shuffle, for char arrays.
    /// </summary>
    public void DisorderCharOptions(char[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            int rand = Random.Range(0, options.Length);
            char temp = options[i];
            options[i] = options[rand];
            options[rand] = temp;
        }
    }

    /// <summary>
    /// Same swap shuffle, for int arrays.
    /// </summary>
    public static void DisorderIntOptions(int[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            int rand = Random.Range(0, options.Length);
            int temp = options[i];
            options[i] = options[rand];
            options[rand] = temp;
        }
    }

    /// <summary>
    /// Wraps an index back to 0 once it equals length. For length 3, iter 2 stays 2 and iter 3
    /// becomes 0. Values above length come back unchanged, so callers must step by one.
    /// </summary>
    public int CheckStatusOptionsUsed(int length, int iter)
    {
        int res = iter; //return the same iter
        if (length == iter)
        {
            res = 0; //Back to the initial position
        }
        return res;
    }

    public void SetPositionCompanionUpBarLevel(GameObject obj, Camera cam)
    {
        // Depth of 95% of the far clip plane. A far plane of 100 gives z = 95.
        float z = cam.farClipPlane * 95 / 100;
        float a = 0.3029f; //To Position in the Upper Button
        float hCanvas = 2.259195f;
        // Distance from the view centre to the top or bottom edge at depth z, z·tan(fov/2). With
        // FOV 60 and z 95, h ≈ 54.85.
        float h = 2.0f * z * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad) / 2;
        float yCam = WelveLorInfo.screenHeight / 2; //To Position in the Upper Button
        float y = (yCam * a) * -1f;
        // Scale follows the visible height at depth z. For h ≈ 54.85, scale ≈ 24.28.
        float scale = 1f * h / hCanvas;
        // Puts the object 10 units inside the lower edge of the view: for h ≈ 54.85, y ≈ -44.85.
        y = (-h) + 10;

        SetScale(obj, scale, scale, scale );
        SetPosition(obj, 0, y, z);
        SetRotation(obj, 7, 0, 0);
    }

    /// <summary>
    /// Runs the same steps as SetCameraElements3DInLevelCompleted. LevelCompletedAnimation calls
    /// that method, not this one.
    /// </summary>
    public void SetCameraElements3DInLevelCompletedTest(int level, Canvas canvas)
    {
        Debug.Log("<challenge><bar> = SetCameraElements3DInLevelCompleted() " + level);
        canvas.enabled = false;

        camera3DLevelCompleted = Instantiate(Resources.Load("Prefabs/Challenges/CameraChallengeLevelCompletedWin3D")) as GameObject;
        // DisplayCompanionInLevelCompletedCoroutine reads cameraLevelCompleted to size the
        // companion, so it has to be set before that coroutine starts below.
        cameraLevelCompleted = camera3DLevelCompleted.GetComponent<Camera>();


        if (ChallengeController.instance.challengePlayed == "LIN_VIS_2_Space")
        {
            camera3DLevelCompleted.transform.Find("Lights").gameObject.SetActive(true);
        }

        ActiveCameraLightsSecundary(false);

        StartCoroutine(DisplayCompanionInLevelCompletedCoroutine());



        canvasLevelCompleted = Instantiate(Resources.Load("Prefabs/Challenges/CanvasChallengeLevelCompleted")) as GameObject;
        string pathImagesLogos = "Images/Logos Activities/";
        canvasLevelCompleted.transform.Find("RadialProgressBar").transform.Find("Image_Challenge").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(pathImagesLogos + imageChallenge);
        canvasLevelCompleted.GetComponent<ChallengeLevelCompleted>().PlaySoundEffectLevel(level);
    }

    public void SetCameraElements3DInLevelCompleted(int level, Canvas canvas)
    {
        Debug.Log("<challenge><bar> = SetCameraElements3DInLevelCompleted() " + level);
        canvas.enabled = false;

        camera3DLevelCompleted = Instantiate(Resources.Load("Prefabs/Challenges/CameraChallengeLevelCompletedWin3D")) as GameObject;
        cameraLevelCompleted = camera3DLevelCompleted.GetComponent<Camera>();


        // Only this challenge slug turns on the Lights child inside the celebration camera prefab.
        if (ChallengeController.instance.challengePlayed == "LIN_VIS_2_Space")
        {
            camera3DLevelCompleted.transform.Find("Lights").gameObject.SetActive(true);
        }

        // Turns off the challenge camera's lights and lightObjectOutsideCamera while the
        // celebration shows. FinishLevelCompleted turns them back on.
        ActiveCameraLightsSecundary(false);

        // The coroutine parents the companion under camera3DLevelCompleted, so the camera must
        // exist before this call.
        StartCoroutine(DisplayCompanionInLevelCompletedCoroutine());



        canvasLevelCompleted = Instantiate(Resources.Load("Prefabs/Challenges/CanvasChallengeLevelCompleted")) as GameObject;
        string pathImagesLogos = "Images/Logos Activities/";
        // Resources.Load returns null when no sprite matches the path, which leaves the image with
        // no sprite.
        canvasLevelCompleted.transform.Find("RadialProgressBar").transform.Find("Image_Challenge").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(pathImagesLogos + imageChallenge);
        canvasLevelCompleted.GetComponent<ChallengeLevelCompleted>().PlaySoundEffectLevel(level);
    }

    /// <summary>
    /// Undoes SetCameraElements3DInLevelCompleted only while lv is below levelsInChallenge. With 4
    /// levels, lv 1 to 3 tear the celebration down, and lv 4 only logs and leaves it on screen.
    /// </summary>
    public void FinishLevelCompleted(Canvas canvas, int lv)
    {
        Debug.Log("<challenge><bar> = FinishLevelCompleted() " + lv + " " + NorriRex.Level.levelsInChallenge);
        if (lv < NorriRex.Level.levelsInChallenge)
        {
            //Find
            GameObject objPre = GameObject.Find("ObjectsPreprocessed");
            // Uses the same fallback as the coroutine, the first child of ObjectsPreprocessed,
            // when no companion is assigned.
            if (companionLevelCompleted == null)
            {
                companionLevelCompleted = objPre.transform.GetChild(0).gameObject;
            }
            
            // The companion sits under the celebration camera, and destroying a GameObject
            // destroys its children. Moving it back under ObjectsPreprocessed first keeps it alive
            // for later levels.
            SetParent(companionLevelCompleted, objPre, false);

            //Desactivate
            companionLevelCompleted.SetActive(false);

            //Destroy
            Destroy(camera3DLevelCompleted);
            Destroy(canvasLevelCompleted);

            // Restores the lights turned off during the celebration and shows the challenge canvas
            // again.
            ActiveCameraLightsSecundary(true);
            canvas.enabled = true;
            PleIQReminderPlayChallenge.ResetCounterReminderPlay();
        }
        else
        {
            Debug.Log("<challenge><bar> - Final Finish Level Completed");
        }
    }


    /// <summary>
    /// Call order matters: the UI is hidden, then the celebration is built, then it stays for
    /// timeShowLevelCompleted seconds, and only then is it removed.
    /// </summary>
    protected IEnumerator LevelCompletedAnimation(Canvas canvas, int lv)
    {
        ChallengeController.instance.HideUICanvas();

        SetCameraElements3DInLevelCompleted(lv, canvas );
        yield return new WaitForSeconds(timeShowLevelCompleted);
        FinishLevelCompleted(canvas, lv);
    }

    /// <summary>
    /// camComp is always enabled, even when status is false; only the Lights child and
    /// lightObjectOutsideCamera follow status. When camera3D is null nothing changes apart from a
    /// warning.
    /// </summary>
    void ActiveCameraLightsSecundary(bool status)
    {
        if (camera3D != null)
        {
            camComp = camera3D.GetComponent<Camera>();
            camComp.enabled = true;

            Transform transformLights = camera3D.transform.Find("Lights");
            if (transformLights != null)
            {
                transformLights.gameObject.SetActive(status);
            }
         
            if (lightObjectOutsideCamera != null)
            {
                lightObjectOutsideCamera.SetActive(status);
            }
        }
        else
        {
            Debug.LogWarning("<camera> camera3D NULL");
        }
    }

    /// <summary>
    /// Logs the activity as uncompleted before CloseChallenge, which later clears challengePlayed
    /// to an empty string.
    /// </summary>
    public void CloseChallengeUncompleted()
    {
        DataController.instance.ANA.LogActivityUncompleted(ChallengeController.instance.challengePlayed);
        CloseChallenge();
    }

    /// <summary>
    /// Results are sent before the ChallengeController data, card lists and challengePlayed are
    /// reset further down. ProcessAttempt runs synchronously, so it reads the values of the
    /// finished challenge.
    /// </summary>
    public void CloseChallenge(bool nextActivity = false)
    {
        Debug.Log("<challenge><data> = CloseChallenge() " + ChallengeController.instance.challengePlayed);
        PleIQReminderPlayChallenge.dontResetUntilClose = false;
        PleIQReminderPlayChallenge.TIME_LAPSE = 60.0f;
        PleIQDataTrackable.trackableFound = "";
        ChallengeController.instance.ResetValuesModuleContinue();

        PleIQARController.arInChallenge = false;
        if (DataController.instance.InTrialdMode())
        {
            UIGridShelfPreviewRow.canTouch = true;
        }

        ChallengeController.instance.needCaseBalloon = false;
        ChallengeController.instance.needCaseXylo = false;


        WelveLorInfo.fromChallenge = true;
        if (!DataController.instance.IsSmartBookMode())
        {
            PleIQARController.needSetTrackables = true;
        }
        UIViewsController.instance.companionMsg.HideMessageNow();
        UIViewsController.instance.companionMsg.SetBannerNormalColours();
        UIViewsController.instance.companionMsg.currentMode = UICompanionMessage.CHARACTER_CIRCLE.PLEIQ;
        ChallengeController.instance.HideUICanvas();
        UIViewsController.instance.ShowButtonsExit(false);
        ChallengeController.instance.ResetTimer();


        // Observers in school mode send nothing. Other school roles and every non-school user
        // start ProcessInfoChallenge.
        if (DataController.instance.IsASchool())
        {
            if (DataController.instance.IsAObserver())
            {
                Debug.Log("<role><challenge><data> Not send");
            }
            else
            {
                StartCoroutine(ChallengeController.instance.ProcessInfoChallenge());
            }
        }
        else
        {
            StartCoroutine(ChallengeController.instance.ProcessInfoChallenge());
        }


        ChallengeController.instance.challengeFinished = false;
        // Each bar is reset only if the challenge used it, and its flag is cleared so the next
        // challenge starts clean.
        if (ChallengeController.instance.levelBarByScenesUsed)
        {
            ChallengeController.instance.progressBar.ResetLevelBar();
            ChallengeController.instance.levelBarByScenesUsed = false;
        }

        if (ChallengeController.instance.levelBarUsed)
        {
            ChallengeController.instance.leverBar.InitializeLeverBar();
            ChallengeController.instance.levelBarUsed = false;
            ChallengeController.instance.finishChallenge = false;
        }


        Debug.Log("<challenge><data> = CloseChallenge() - playQuestionInChallenge: " + ChallengeController.instance.playQuestionInChallenge);
        // Attempts are saved only for challenges that played questions, with the same rule that
        // observers send nothing.
        if (ChallengeController.instance.playQuestionInChallenge)
        {
            if (DataController.instance.IsASchool())
            {
                Debug.Log("<role><challenge><data> - School "+DataController.instance.IsAObserver());
                if (DataController.instance.IsAObserver()) {
                    Debug.Log("<role><challenge><data> Not send");
                }
                else
                {
                    ProcessAttempt();
                }
            }
            else { //Parent
                Debug.Log("<role><challenge><data> - Parent");
                ProcessAttempt();
            }
        }

        // Replaces the per-challenge data with fresh empty objects so nothing carries into the
        // next challenge.
        ChallengeController.instance.challengeData = new ChallengeData("");
        ChallengeController.instance.intelligenceData = new IntelligenceData();

        ChallengeController.instance.challengePlayed = "";
        ChallengeController.instance.challengeIntelligence = "";
        ChallengeController.instance.cardsUnique = new List<ACUnique>();
        ChallengeController.instance.cardsComposed = new List<ACComposed>();
        ChallengeController.instance.generalCard = null;
        ChallengeController.instance.haveComposed = false;
        ChallengeController.instance.playQuestionInChallenge = false;
        ChallengeController.instance.uniqueCard = null;
        AchievementCardInfo.totalQuestionsByCard = null;
        LevelManager.usedLevelManager = false;
        CoinsController.instance.Clear();
        ChallengeController.instance.HideUIElements();
        PleIQReminderPlayTracking.beginPlayReminder = true;
        // Calls a different DataController setter for each ARDisplay value. The flag is cleared
        // afterwards so this runs once per request.
        if (DataController.instance.returnLastARDisplay)
        {
            if (DataController.ARDisplay == ARDISPLAY.BOOKS)
            {
                DataController.instance.SetCUBESByTouchActivities();
            }
            else if (DataController.ARDisplay == ARDISPLAY.CUBES)
            {
                DataController.instance.SetBOOKSByTouchActivities();
            }
            else if (DataController.ARDisplay == ARDISPLAY.CALBENIX)
            {
                DataController.instance.SetCalbenixByTouchActivities();
            }

            DataController.instance.returnLastARDisplay = false;
        }

        // Without nextActivity the main scene loads; with it, the activity selected on the
        // continue screen opens instead.
        if (!nextActivity)
        {
            StartCoroutine(CloseChallengeCoroutineFromScene());
        }
        else
        {
            StartCoroutine(CloseNextActivity());
        }
    }

    /// <summary>
    /// Saves achievements, challenge data, coins won by the playing child and logs. Only after
    /// these saves are the success attempts reset.
    /// </summary>
    void ProcessAttempt()
    {
        Debug.Log("<role><challenge><data> - ProcessAttempt()");
        ChallengeController.instance.SaveAchievementsCardsChallenge();
        ChallengeController.instance.SaveNewChallengeData();
        CoinsChild coinsChild = new CoinsChild(ChildrensController.instance.childPlaying.id, CoinsController.instance.coinsWon);
        DataController.instance.restChildren.AddCoinsChildToLog(coinsChild);
        ChallengeController.instance.SaveLogs();
        ChallengeController.instance.ResetTotalSuccessAttempts();
    }

    /// <summary>
    /// Waits for a zero-second WaitForSeconds before loading the main scene, so the current frame
    /// finishes first.
    /// </summary>
    public IEnumerator CloseChallengeCoroutineFromScene()
    {
        yield return new WaitForSeconds(0);
        ChallengeController.instance.LoadMainScene();
    }

    /// <summary>
    /// Opens the selected activity only when one exists; otherwise the coroutine just ends.
    /// </summary>
    public IEnumerator CloseNextActivity()
    {
        if (UIContinueChallenge.activityInfoSelected != null)
        {
            Debug.Log("<ui><module> - CloseNextActivity() "+UIContinueChallenge.activityInfoSelected.slugActivity);
            WelveLorInfo.instance.HubAccessActivities.OpenActivity(UIContinueChallenge.activityInfoSelected, true);
        }

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Wraps the companion in a new "Character" object parented to the celebration camera, and sets
    /// scale, position and rotation on that wrapper. It runs after a zero-second wait.
    /// </summary>
    public IEnumerator DisplayCompanionInLevelCompletedCoroutine()
    {
        yield return new WaitForSeconds(0);
        GameObject character = new GameObject("Character");
        if (character == null)
        {
            Debug.Log("NULL character");
        }
        if(companionLevelCompleted == null)
        {
            Debug.Log("NULL companionLevelCompleted");
        }

        // Looked up only when companionLevelCompleted is unset. The first child of ObjectsPreprocessed is
        // taken to be the celebration companion.
        if (companionLevelCompleted == null)
        {
            //Find
            GameObject objPre = GameObject.Find("ObjectsPreprocessed");
            companionLevelCompleted = objPre.transform.GetChild(0).gameObject;
        }

        SetParent(companionLevelCompleted, character, false);
        SetParent(character, camera3DLevelCompleted, false);

        // Scale follows the camera's viewport width: a full-width camera (rect.width 1) gives 2.5.
        float width = cameraLevelCompleted.rect.width * 2.5f;
        SetScale(character, width, width, width);
        SetPosition(character, 0, -4.1f, 7);
        SetRotation(character, 8, 0, 0);

        //Add
        companionLevelCompleted.SetActive(true);
    }

    /// <summary>
    /// Spawns the level bar under this object. For heightCanvas 800 the bar is 392 wide, 363.6
    /// below its anchor, and each checkmark is 36 square.
    /// </summary>
    public void AddLevelsBar(GameObject levelsBar, float heightCanvas)
    {
        levelsBar = Instantiate(Resources.Load("Prefabs/Challenges/Level Bar/LevelsBar")) as GameObject;
        levelsBar.transform.SetParent(gameObject.transform, false);
        RectTransform rectLevelsBar = levelsBar.GetComponent<RectTransform>();
        rectLevelsBar.sizeDelta = new Vector2((heightCanvas / 2) - 8, 10);
        rectLevelsBar.anchoredPosition = new Vector2(0, -(heightCanvas / 2.2f));
        rectLevelsBar.localScale = new Vector2(1, 1);

        // Resizes Checkmark_Level_1 to Checkmark_Level_4, found by name anywhere in the scene. If
        // one of them is missing, GetComponent on null throws a NullReferenceException.
        for (int i = 1; i < 5; i++)
        {
            GameObject cm = GameObject.Find("Checkmark_Level_" + i);
            float badge = ((heightCanvas * 4.5f) / 100);
            cm.GetComponent<RectTransform>().sizeDelta = new Vector2(badge, badge);
        }
    }

    /// <summary>
    /// Same layout as the other overload, but the bar is parented under the given parent instead of
    /// this object.
    /// </summary>
    public void AddLevelsBar(GameObject parent, GameObject levelsBar, float heightCanvas)
    {
        levelsBar = Instantiate(Resources.Load("Prefabs/Challenges/Level Bar/LevelsBar")) as GameObject;
        levelsBar.transform.SetParent(parent.transform, false);
        RectTransform rectLevelsBar = levelsBar.GetComponent<RectTransform>();
        rectLevelsBar.sizeDelta = new Vector2((heightCanvas / 2) - 8, 10);
        rectLevelsBar.anchoredPosition = new Vector2(0, -(heightCanvas / 2.2f));
        rectLevelsBar.localScale = new Vector2(1, 1);

        for (int i = 1; i < 5; i++)
        {
            GameObject cm = GameObject.Find("Checkmark_Level_" + i);
            float badge = ((heightCanvas * 4.5f) / 100);
            cm.GetComponent<RectTransform>().sizeDelta = new Vector2(badge, badge);
        }
    }

    /// <summary>
    /// Returns the text before the first "_ar": "shapes_ar" gives "shapes" and "a_arb_ar" gives
    /// "a". RemoveEmptyEntries drops a leading empty piece, so "_arfoo" gives "foo". The match is
    /// case-sensitive.
    /// </summary>
    public string ReviewARSlug(string s)
    {
        if (s.Contains("_ar"))
        {
            string[] words = s.Split(new string[] { "_ar" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (words != null)
            {
                return words[0];
            }
        }
        return s;
    }

    /// <summary>
    /// The exit button calls CloseChallenge directly, so this path does not log the activity as
    /// uncompleted.
    /// </summary>
    public void AddEventOnClickButtonExit(GameObject bt)
    {
        bt.GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseChallenge();
        });
    }

    /// <summary>
    /// Spawns the reminder prefab and registers it on ChallengeController. The companion's Speak is
    /// connected only when a companion is passed.
    /// </summary>
    public void AddPleIQReminderChallenge(GameObject companion)
    {
        GameObject reminderGo = Instantiate(Resources.Load("Prefabs/Challenges/PleIQReminderChallenge")) as GameObject;
        ChallengeController.instance.reminderChallenge = reminderGo.GetComponent<PleIQReminderPlayChallenge>();
        if (companion != null)
        {
            ChallengeController.instance.reminderChallenge.speakCompanion = companion.GetComponent<Speak>();
        }
    }
}
