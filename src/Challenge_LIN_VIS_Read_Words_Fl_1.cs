/*
 * Runs a picture-to-word multiple-choice game: each question shows an image and fills the card
 * buttons with candidate words. Start sets up asset lookup, shuffles each level's question set and
 * registers the level sizes with the level bar before calling NewLevel. NewLevel resets the
 * question counter and calls NewGame, which lays out one question. OnTouchCorrectCard then
 * advances the counters and either builds the next question, plays the level animation or ends the
 * challenge. levelIndex and questionIndex together pick the current Question.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Read_Words_Fl_1 : Challenge
{
    /// <summary>
    /// Hides the base slug member; the asset paths in Start use this string.
    /// </summary>
    public new string slug = "LIN_VIS_Read_Words_Fl_1";
    public string instructionText = "Selecciona la palabra que corresponde a la imagen.";
    public string instructionClipName = "LIN_VIS_Read_Words_Fl_1_Instruction";
    string UNAME_AC = "UAC_RWFL1";

    [System.Serializable]
    public class Question
    {
        public string[] words;
        public string audioId;
        public string spriteId;
    }
    [System.Serializable]
    public class LevelDef
    {
        public Question[] questionSet;
        /// <summary>
        /// How many questions of the shuffled set are asked, and it must not exceed the questionSet
        /// length; for example 5 questions with questionsCount 3 asks 3 random ones.
        /// </summary>
        public int questionsCount;
    }

    public LevelDef[] levels;
    public ChallengeCard[] cards;
    public Image image;
    public AudioSource audioSource;

    AudioClip introClip;
    int levelIndex = 0;
    int questionIndex = 0;
    public AudioSource rightAudio, wrongAudio;

    protected VFS vfs;
    Coroutine instructionCr = null;
    bool locked = false;

    // Current correct option
    string currentCorrectOption;
    /// <summary>
    /// Locks the cards, plays feedback and the image's touch response, then waits 2.5 s plus the
    /// congratulation clip length before advancing. When questionIndex reaches the level's
    /// questionsCount, the level advances. After the last level the challenge finishes; otherwise
    /// the level animation plays before NewLevel.
    /// </summary>
    IEnumerator OnTouchCorrectCard(string i18id)
    {
        Debug.Log("<challenge> - OnTouchCorrectCard " + currentCorrectOption);
        ChallengeController.instance.SetOptionInCard(currentCorrectOption, true, UNAME_AC);

        locked = true;
        rightAudio.Play();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        // Cards are disabled so no further touch reaches them during the feedback wait.
        foreach (ChallengeCard c in cards)
        {
            c.interaction = false;
        }
        yield return new WaitForSeconds(.5f);
        image.GetComponent<InteractiveElement>().OnTouch();
        yield return new WaitForSeconds(1f);
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length + 1f);
        questionIndex++;

        if (questionIndex >= levels[levelIndex].questionsCount)
        {
            levelIndex++;

            if (levelIndex == levels.Length)
            {
                ChallengeController.instance.finishChallenge = true;
                ChallengeController.instance.HideUICanvas();
                ChallengeController.instance.HideProgressBar();
                UIViewsController.instance.companionMsg.HideMessageNow();
                SetCameraElements3DInLevelCompleted(levels.Length, GetComponent<Canvas>());
                yield return new WaitForSeconds(timeShowLevelCompleted);
                FinishLevelCompleted(GetComponent<Canvas>(), levels.Length);
            }
            else
            {
                UIViewsController.instance.companionMsg.HideMessageNow();
                yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));
                NewLevel();
            }
        }
        else
        {
            NewGame();
        }
    }

    void OnTouchIncorrectCard(string i18id)
    {
        Debug.Log("<challenge> - OnTouchIncorrectCard() " + i18id + " " + currentCorrectOption);
        ChallengeController.instance.SetOptionInCard(currentCorrectOption, false, UNAME_AC);

        wrongAudio.Play();
        audioSource.clip = ChallengeController.instance.GetAudioClipTryAgain();
        // The try-again clip is delayed by the wrong clip's length plus 0.2 s, so it starts after
        // the wrong sound ends.
        audioSource.PlayDelayed(wrongAudio.clip.length + 0.2f);
    }
    IEnumerator PlayInstructionCR()
    {
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage();
        audioSource.clip = introClip;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length + 0.2f);
        instructionCr = null;
    }

    /// <summary>
    /// Stops any instruction still running before starting a new one, so only one instruction
    /// coroutine is held in instructionCr.
    /// </summary>
    void PlayInstruction()
    {
        if (instructionCr != null)
        {
            StopCoroutine(instructionCr);
            instructionCr = null;
        }

        instructionCr = StartCoroutine(PlayInstructionCR());
    }

    void NewLevel()
    {
        questionIndex = 0;
        ChallengeController.instance.ShowUICanvas();
        NewGame();
    }

    void NewGame()
    {
        locked = false;
        Question pq = levels[levelIndex].questionSet[questionIndex];
        //randomize options
        MathUtils.Mess(cards);
        //Set audioId
        currentCorrectOption = pq.audioId;

        // Fills one card per word: the first word is set up with "1" and the true flag, and the
        // rest with "0" and false. cards must hold at least as many entries as the question has
        // words.
        for (int i = 0; i < pq.words.Length; i++)
        {
            cards[i].GetComponentInChildren<Text>().text = pq.words[i].ToLower().UCFirst();
            cards[i].Set(gameObject, i == 0?"1":"0", null, i == 0, false, false);
            cards[i].checkmark.SetActive(false);
            cards[i].i18id = pq.audioId;
        }

        image.GetComponent<AudioSource>().clip = vfs.Get<AudioClip>(pq.audioId);

        image.sprite = vfs.Get<Sprite>(pq.spriteId);
        PlayInstruction();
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
        }
        //randomize the order of questions
        foreach (LevelDef ld in levels)
        {
            MathUtils.Mess(ld.questionSet);
        }

        introClip = vfs.Get<AudioClip>(instructionClipName);

        // Init components of the editor
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // One level-bar entry per LevelDef, numbered from 0 and sized by its questionsCount.
        ChallengeController.instance.leverBar.SetLevelInfo(levels.Select((LevelDef l, int i) => new NorriRex.Level(i, l.questionsCount)).ToArray());
        NewLevel();
    }
}
