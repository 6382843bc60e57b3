/*
 * Runs a shape tracing round on a single canvas. The five shape codes are shuffled and the first
 * one is traced, while currentLetter keeps the code for the card and for GetShapeInfo lookups.
 * Pre-win records successes, moves l to the next code and raises the level bar. The win routine
 * then either completes the level or loads shapes[l].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Challenge_C2_Level_4S : Challenge_C2_Level
{
    string[] shapes = { "13", "14", "16", "17", "20" };

    void Start()
    {

        // visual_help is set true here, so the difficulty branch below never runs and the canvas
        // keeps its own difficulty.
        visual_help = true;
        challengeC2 = GameObject.Find("CanvasChallengeDoubleView").GetComponent<Challenge_C2>();
        camera3D = challengeC2.camera3D;
        challengeC2.canvas = challengeC2.gameObject.GetComponent<Canvas>();

        cardImage = transform.Find("CardWord").gameObject;
        cardImage.transform.GetChild(0).gameObject.SetActive(false);
        cardImage.transform.GetChild(1).gameObject.SetActive(true);

        Instancer instancer = GetComponentInChildren<Instancer>();
        instancer.Load();

        letterCanvas = instancer.GetComponentInChildren<Challenge_C2_Draw>();

        if (!visual_help)
        {
            letterCanvas.difficulty = 3;
        }
        Challenge.DisorderStringOptions(shapes);
        letterCanvas.letter = currentLetter = shapes[0];

        AddInfoToNumberCard(cardImage, int.Parse(currentLetter));

        letterCanvas.SetPreFailCallback(FailIntent);
        letterCanvas.SetPreWinCallback(PreWinIntent);
        letterCanvas.SetWinCallback(WinIntent);

        companionLevelCompleted = GameObject.Find("ObjectsPreprocessed").transform.GetChild(0).gameObject;
    }

    void PreWinIntent()
    {
        for (int j = 0; j < Challenge_C2.successCount; j++)
        {
            ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, true, Challenge_C2.ID_S + currentLetter);
        }
        // Wraps across the five codes, so 4 becomes 0.
        l = (l + 1) % shapes.Length;
        StartCoroutine(PlaySoundCompanion(currentLetter));
        ChallengeController.instance.leverBar.IncreaseLevelBar();
    }

    void WinIntent()
    {
        StartCoroutine(WinIntentRoutine());
    }

    IEnumerator WinIntentRoutine()
    {
        // On a won level numLevel is raised first, so numLevel - 1 is the level just finished.
        // Otherwise the canvas, currentLetter and card all move to the code at l.
        if (Challenge_C2.level.CheckIfWin())
        {
            Challenge_C2.level.ReviewDoneChallenge();
            Challenge_C2.level.numLevel++;

            yield return new WaitForSeconds(0.5f);
            ChallengeController.instance.HideUICanvas();

            SetCameraElements3DInLevelCompleted(Challenge_C2.level.numLevel - 1, challengeC2.canvas);

            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

            FinishLevelCompleted(challengeC2.canvas, Challenge_C2.level.numLevel - 1);
        }
        else
        {
            letterCanvas.SetLetter(shapes[l]);
            currentLetter = shapes[l];
            AddInfoToNumberCard(cardImage, int.Parse(currentLetter));
        }
    }

    void FailIntent()
    {
        ChallengeController.instance.SetOptionInCard(challengeC2.GetShapeInfo(int.Parse(currentLetter)).ac, false, Challenge_C2.ID_S + currentLetter);
    }

}
