/*
 * Runs a two-digit number tracing round. The chosen number is split into its first and second
 * characters, and each is traced on its own drawing canvas: only the first canvas is drawable
 * until its digit is done, then drawing passes to the second. Start builds the number list, loads
 * both canvases through their Instancer components and shows the first number through SetNumber. A
 * miss on either canvas records a failure on the card. Finishing the second digit records
 * successes, moves l to the next number and raises the level bar. Its win routine then either ends
 * the level or calls SetNumber(l) for the next number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_C2_Level_3_4N : Challenge_C2_Level
{

    /// <summary>
    /// Containers whose Instancer children hold the two drawing canvases, one for each character of
    /// the number.
    /// </summary>
    GameObject digitCanvasOneObj, digitCanvasTwoObj;

    string[] numbers;

    /// <summary>
    /// Stays true until SetNumber has wired the canvas callbacks, so they are registered only once.
    /// </summary>
    bool firtsTime;

    void Start ()
    {

        firtsTime = true;
        visual_help = false;
        challengeC2 = GameObject.Find("CanvasChallengeDoubleView").GetComponent<Challenge_C2>();
        camera3D = challengeC2.camera3D;
        challengeC2.canvas = challengeC2.gameObject.GetComponent<Canvas> ();

        // In WELVELOR outside a school, the list depends on Challenge_C2.numLv: level 2 gets five
        // numbers and any other level six. Otherwise the round uses only the first grid option.
        if (DataController.appType.Equals(APPTYPE.WELVELOR) && !DataController.instance.IsASchool())
        {
            if(Challenge_C2.numLv == 2)
            {
                numbers = new string[] { "10", "11", "12", "13", "14" };
            }else
            {
                numbers = new string[] { "15", "16", "17", "18", "19", "20" };
            }
        }
        else
        {
            // SetNumber reads characters 0 and 1 of each entry, so this option must be at least
            // two characters long.
            numbers = new string[] { challengeC2.gridGeneric.options[0] };
        }
        

        cardImage = transform.Find("CardWord").gameObject;
        cardImage.transform.GetChild(0).gameObject.SetActive(false);
        cardImage.transform.GetChild(1).gameObject.SetActive(true);

        digitCanvasOneObj = gameObject.transform.Find("LetterCanvasContainer1").gameObject;
        digitCanvasTwoObj = gameObject.transform.Find("LetterCanvasContainer2").gameObject;

        // Load must run before the lookups below, because the Challenge_C2_Draw components are
        // found inside the instances that Load creates.
        Instancer instancerOne = digitCanvasOneObj.GetComponentInChildren<Instancer> ();
        instancerOne.Load ();

        Instancer instancerTwo = digitCanvasTwoObj.GetComponentInChildren<Instancer> ();
        instancerTwo.Load ();

        digitCanvasOne = instancerOne.GetComponentInChildren<Challenge_C2_Draw> ();
        digitCanvasTwo = instancerTwo.GetComponentInChildren<Challenge_C2_Draw> ();

        digitCanvasOne.displayBackgroundColor = false;
        digitCanvasTwo.displayBackgroundColor = false;

        // visual_help was set false at the top of Start, so in this branch both canvases always
        // get difficulty 3. In the other branch visual_help becomes true and the difficulty is
        // left unchanged.
        if (DataController.appType.Equals(APPTYPE.WELVELOR) && !DataController.instance.IsASchool())
        {
            if (!visual_help)
            {
                digitCanvasOne.difficulty = 3;
                digitCanvasTwo.difficulty = 3;
            }
        }
        else
        {
            visual_help = true;
        }
        
        // Shuffles the list in place, so SetNumber(0) shows a random first number.
        Challenge.DisorderStringOptions(numbers);
        SetNumber(0);
        companionLevelCompleted = GameObject.Find("ObjectsPreprocessed").transform.GetChild(0).gameObject;
    }

    void SetNumber(int num)
    {
        // currentLetter keeps the whole number string, and the fail and pre-win handlers use it
        // both as the card option and as the id suffix.
        currentLetter = numbers[num];
        Debug.Log("<challenge> - SetNumber() " + currentLetter);
        AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
        this.transform.Find("Background Letter").GetComponent<Image>().color = WelveLorInfo.GetNumberColorInCube(numbers[num]);
        // This is a static field, so every Challenge_C2_Draw sees the same number.
        Challenge_C2_Draw.numCaseNumber =  numbers[num];

        if (num == 0)
        {
            // The first call assigns letter directly and registers the callbacks, with
            // SegmentCompleted shared by both canvases. Later calls go through SetLetter instead.
            // For example, with "15" canvas one gets "1" and canvas two gets "5".
            if (firtsTime)
            {
                digitCanvasOne.letter = numbers[num][0].ToString();
                digitCanvasTwo.letter = numbers[num][1].ToString();

                digitCanvasOne.SetPreFailCallback(FailIntentOne);
                digitCanvasOne.SetPreWinCallback(PreWinIntentOne);
                digitCanvasOne.SetWinCallback(WinIntentOne);
                digitCanvasOne.SetSegmentCompletedCallback(SegmentCompleted);

                digitCanvasTwo.SetPreFailCallback(FailIntentTwo);
                digitCanvasTwo.SetPreWinCallback(PreWinIntentTwo);
                digitCanvasTwo.SetWinCallback(WinIntentTwo);
                digitCanvasTwo.SetSegmentCompletedCallback(SegmentCompleted);

                firtsTime = false;
            }
            else
            {
                // Later calls read numbers[l] rather than numbers[num]. WinIntentRoutineTwo passes
                // l itself, so the two indexes agree.
                digitCanvasOne.SetLetter(numbers[l][0].ToString());
                digitCanvasTwo.SetLetter(numbers[l][1].ToString());
            }
        }
        else
        {
            digitCanvasOne.SetLetter(numbers[l][0].ToString());
            digitCanvasTwo.SetLetter(numbers[l][1].ToString());
        }

        // Each new number starts with only the first canvas drawable, and PreWinIntentOne hands
        // drawing over to the second.
        digitCanvasOne.EnableDraw(false);
        digitCanvasTwo.DisableDraw();
        digitCanvasOne.sibling = digitCanvasTwo;
    }

    /// <summary>
    /// Records a miss for the whole number, with an id prefix chosen by IsLNN3. In WELVELOR outside
    /// a school it also resets the level bar.
    /// </summary>
    void FailIntentOne()
    {
        if (PleIQDataTrackable.IsLNN3())
        {
            ChallengeController.instance.SetOptionInCard(currentLetter, false, Challenge_C2.ID_L3 + currentLetter);
        }
        else
        {
            ChallengeController.instance.SetOptionInCard(currentLetter, false, Challenge_C2.ID_N + currentLetter);
        }

        if (DataController.appType.Equals(APPTYPE.WELVELOR) && !DataController.instance.IsASchool())
        {
            ChallengeController.instance.leverBar.ResetLevelBar();
        }
    }

    /// <summary>
    /// Runs when the first digit is traced and moves drawing from canvas one to canvas two.
    /// </summary>
    void PreWinIntentOne()
    {
        Debug.Log("<challenge> - PreWinIntentOne ()");
        digitCanvasOne.DisableDraw();
        digitCanvasTwo.EnableDraw(false);
    }

    void WinIntentOne()
    {
        Debug.Log("<challenge> - WinIntentOne ()");
    }

    /// <summary>
    /// Handles a miss the same way as FailIntentOne, so a miss on either digit counts against the
    /// whole number.
    /// </summary>
    void FailIntentTwo()
    {
        if (PleIQDataTrackable.IsLNN3())
        {
            ChallengeController.instance.SetOptionInCard(currentLetter, false, Challenge_C2.ID_L3 + currentLetter);
        }
        else
        {
            ChallengeController.instance.SetOptionInCard(currentLetter, false, Challenge_C2.ID_N + currentLetter);
        }

        if (DataController.appType.Equals(APPTYPE.WELVELOR) && !DataController.instance.IsASchool())
        {
            ChallengeController.instance.leverBar.ResetLevelBar();
        }
    }

    void PreWinIntentTwo()
    {
        Debug.Log("<challenge> - PreWinIntentTwo ()");
        // Credits the number once for each success counted in Challenge_C2.successCount. The
        // counter is then zeroed, so the next number starts from none.
        for (int i = 0; i < Challenge_C2.successCount; i++)
        {
            if (PleIQDataTrackable.IsLNN3())
            {
                ChallengeController.instance.SetOptionInCard(currentLetter, true, Challenge_C2.ID_L3 + currentLetter);
            }
            else
            {
                ChallengeController.instance.SetOptionInCard(currentLetter, true, Challenge_C2.ID_N + currentLetter);
            }
        }
        Challenge_C2.successCount = 0;
        if (DataController.appType.Equals(APPTYPE.WELVELOR) && !DataController.instance.IsASchool())
        {
            // Steps to the next number and wraps around; with five numbers, 4 becomes (4 + 1) % 5
            // = 0. The single-option list only has index 0.
            l = (l + 1) % numbers.Length;
        }
        else
        {
            l = 0;
        }
        
        StartCoroutine(PlaySoundCompanion());
        ChallengeController.instance.leverBar.IncreaseLevelBar();
    }

    void WinIntentTwo()
    {
        StartCoroutine(WinIntentRoutineTwo());
    }

    IEnumerator WinIntentRoutineTwo()
    {
        Debug.Log("<challenge> - WinIntentRoutineTwo ()");
        // On a won level, numLevel is incremented first, so numLevel - 1 names the level just
        // finished for both the completion display and FinishLevelCompleted. The UI returns and
        // the next level is set only if the challenge is not finished.
        if (Challenge_C2.level.CheckIfWin())
        {
            Debug.Log("<challenge> - WinIntentRoutineTwo WIN = " + Challenge_C2.level.numLevel + " " + Challenge_C2.level.timesToWin);

            Challenge_C2.level.ReviewDoneChallenge();
            Challenge_C2.level.numLevel++;            

            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(Challenge_C2.level.numLevel - 1, challengeC2.canvas);

            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(challengeC2.canvas, Challenge_C2.level.numLevel - 1);

            if (!ChallengeController.instance.finishChallenge)
            {
                challengeC2.SetLevel(Challenge_C2.level);
                ChallengeController.instance.ShowUICanvas();
            }
        }
        else
        {
            Debug.Log("<challenge> - WinIntentRoutineTwo NOT WIN = " + Challenge_C2.level.numLevel + " " + Challenge_C2.level.timesToWin);
            // Loads the number at l, which PreWinIntentTwo moved forward.
            SetNumber(l);
        }
    }

}
