/*
 * Runs a word tracing round. Each word is the display text of an experience slug, and its letters
 * are traced one at a time on a single canvas while Chall2Word shows the word. nl indexes the
 * letter within the current word and nw the word within the shuffled list. Each traced letter
 * records successes on the card. WinIntentRoutine then moves to the next letter, moves to the next
 * word that avoids M, N and W, or completes the level after the last letter of a winning word.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Challenge_C2_Level_4 : Challenge_C2_Level
{
    public string[] words;

    int nl = 0;
    int nw = 0;

    protected Chall2Word word;

    void Start () {
        visual_help = false;
        challengeC2 = GameObject.Find ("CanvasChallengeDoubleView").GetComponent<Challenge_C2> ();
        camera3D = challengeC2.camera3D;
        challengeC2.canvas = challengeC2.gameObject.GetComponent<Canvas> ();

        cardImage = transform.Find ("CardWord").gameObject;
        cardImage.transform.GetChild (0).gameObject.SetActive (true);
        cardImage.transform.GetChild (1).gameObject.SetActive (false);

        Instancer instancer = GetComponentInChildren<Instancer>();
        instancer.Load();

        letterCanvas = instancer.GetComponentInChildren<Challenge_C2_Draw>();

        // Portuguese uses its own slug list and any other language gets all slugs. words[0] is
        // read below, so the list must not be empty.
        if (String.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", StringComparison.OrdinalIgnoreCase))
        {
            words = WelveLorInfo.instance.GetSlugsExperiencesForPT().ToArray();
        }
        else
        { 
            words = WelveLorInfo.instance.GetAllSlugsExperiences().ToArray();
        }
        
        DisorderWords();

        currentSlugExp = words[0];
        currentWord = DataController.instance.GetTextNameCharacter(currentSlugExp);
        letterCanvas.letter = currentWord[0].ToString();

        Debug.Log("<challenge>  currentWord: " + currentWord + " " + currentSlugExp + " " + letterCanvas.letter);

        SetImageCard(currentSlugExp);

        letterCanvas.SetPreFailCallback(FailIntent);
        letterCanvas.SetWinCallback(WinIntent);
        letterCanvas.SetPreWinCallback(PreWinIntent);
        letterCanvas.SetSegmentCompletedCallback(SegmentCompleted);

        word = GetComponentInChildren<Chall2Word>();
        word.SetWord(currentWord);

        letterCanvas.difficulty = 3;
        companionLevelCompleted = GameObject.Find("ObjectsPreprocessed").transform.GetChild(0).gameObject;
    }

    void PreWinIntent()
    {
        // Briefly increments nl to test whether the letter being finished is the last one in the
        // word, then restores it, so the bar rises only on a word's last letter. For example, in a
        // four-letter word nl 3 gives 4 >= 4.
        nl++;
        if (nl >= currentWord.Length)
        {
            ChallengeController.instance.leverBar.IncreaseLevelBar();
        }
        nl--;
        StartCoroutine(PlaySoundCompanion());
    }

    void WinIntent()
    {
        // The letter is accent-normalized, uppercased and passed through ReviewNN before it keys
        // the card option. The id prefix is chosen by isUppercase.
        string normalLetter = WelveLorInfo.ReviewLetterAcent(currentWord[nl]).ToString().ToUpper();
        normalLetter = ReviewNN(normalLetter);

        for (int i = 0; i < Challenge_C2.successCount; i++)
        {
            if (Challenge_C2_Level.isUppercase)
            {
                ChallengeController.instance.SetOptionInCard(normalLetter, true, Challenge_C2.ID_UL + normalLetter);
            }
            else
            {
                ChallengeController.instance.SetOptionInCard(normalLetter, true, Challenge_C2.ID_LL + normalLetter);
            }
        }
        Challenge_C2.successCount = 0;

        StartCoroutine(WinIntentRoutine());
    }

    IEnumerator WinIntentRoutine()
    {
       
        // nl reaching the word length means the whole word has been traced.
        nl++;
        if (nl >= currentWord.Length)
        {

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
                nl = 0;
                nw++;

                int breaker;
                // Tries at most 51 words and skips any whose text contains M, N or W. nw %
                // words.Length wraps, so with three words nw 4 picks index 1. If every try fails,
                // the last word looked up stays in use.
                for (breaker = 0; breaker <= 50; breaker++)
                {
                    currentSlugExp = words[nw % words.Length];
                    currentWord = DataController.instance.GetTextNameCharacter(currentSlugExp);

                    if (!currentWord.Contains("M") && 
                        !currentWord.Contains("N") && 
                        !currentWord.Contains("W")) break;
                    nw++;
                }

                string letter = WelveLorInfo.ReviewLetterAcent(currentWord[nl]).ToString().ToUpper();

                // In a Shapes challenge the card shows the letter itself. Otherwise it shows the
                // slug image, which changes only when a new word starts.
                if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
                {
                    SetImageCard(letter);
                }
                else
                {
                    SetImageCard(currentSlugExp);
                }

                word.SetWord(currentWord);
                letterCanvas.SetLetter(letter);
            }
        }
        else
        {
            // Within a word, Chall2Word advances its display and the canvas gets the next letter.
            word.Advance();
            string letter = WelveLorInfo.ReviewLetterAcent(currentWord[nl]).ToString().ToUpper();
            if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            {
                SetImageCard(letter);
            }

            letterCanvas.SetLetter(letter);
        }
    }

    /// <summary>
    /// Normalizes the letter the same way WinIntent does, so successes and misses land on the same
    /// card option.
    /// </summary>
    void FailIntent()
    {
        string normalLetter = WelveLorInfo.ReviewLetterAcent(currentWord[nl]).ToString().ToUpper();
        normalLetter = ReviewNN(normalLetter);
        if (Challenge_C2_Level.isUppercase)
        {
            ChallengeController.instance.SetOptionInCard(normalLetter, false, Challenge_C2.ID_UL + normalLetter);
        }
        else
        {
            ChallengeController.instance.SetOptionInCard(normalLetter, false, Challenge_C2.ID_LL + normalLetter);
        }
        PlayMustFollowPattern();
    }
    /// <summary>
    /// Shuffles in place by swapping each slot with a random one. UnityEngine.Random.Range with int
    /// bounds excludes its maximum, so the swap target runs from 0 to Length - 2, for example 0 to
    /// 2 for four words.
    /// </summary>
    void DisorderWords()
    {
        for (int i = 0; i < words.Length; i++)
        {
            int indexToSwap = UnityEngine.Random.Range(0, words.Length - 1);

            string c = words[i];
            words[i] = words[indexToSwap];
            words[indexToSwap] = c;
        }
    }
}
