/*
 * Runs a two-choice picture quiz over levels. Start sets up an asset lookup, checks and logs each
 * question's assets, shuffles the questions and groups them by levelId, then NewLevel opens the
 * first level. NewGame shows one question's sprite with a right card and a wrong card, and swaps
 * at random which on-screen card holds the right answer. A first touch plays a card's sound and a
 * second touch judges it in OnSecondTouchCard, which counts down optionsLeft and then moves to the
 * next level or ends the challenge.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Select_Words_RR_1 : Challenge
{
    private string UNAME_AC = "UAC_SEWRR1";
    private string STATIC_OPT = "STATIC_OPT";

    public string slug = "LIN_VIS_Select_Words_RR_1";
    public string instructionText = "Selecciona el elemento según el  artículo que le corresponda";
    public string instructionClipName = "LIN_VIS_Select_Words_RR_1_Instruction";

    [System.Serializable]
    public class Question
    {
        public string spriteId;
        public string rightSoundId;
        public string rightText;
        public string wrongSoundId;
        public string wrongText;
        public int levelId;
    }

    /// <summary>
    /// Entry i is how many correct answers level i needs; the array length of 3 is also the level
    /// count, and its indices are the levelId values matched when questions are grouped.
    /// </summary>
    private int[] optionsPerLevel = { 2, 2, 2 };
    public Question[] questions;
    private Question[][] levelQuestions;

    protected VFS vfs;


    public ChallengeCard[] cards;
    public Text[] cardTexts;
    public Image image;
    public AudioSource audioSource;
    private AudioClip introClip;

    private int questionIndex;
    private int levelIndex;
    private int optionsLeft;

    ChallengeCard lastCard;

    //RIGHT - WRONG SOUND FX
    public AudioSource rightAudio;
    public AudioSource wrongAudio;

    private void NewGame()
    {
        // hide all checkmarks
        foreach (var card in cards)
        {
            card.checkmark.SetActive(false);
        }

        // questionIndex is never reset between levels and wraps by modulo: with 3 questions in a
        // level and questionIndex 4, question 1 is shown. Each level needs at least one question,
        // or the modulo by a zero Length throws.
        var question = levelQuestions[levelIndex][questionIndex++ % levelQuestions[levelIndex].Length];

        // swap positions for some random to vary the correct answer position
        if (Random.value > 0.5f)
        {
            // Swapping the array slots keeps cards[0] as the right-answer card below while
            // changing which on-screen card that is; the texts swap with them, and the swap
            // carries into later rounds.
            MathUtils.Swap(ref cards[0], ref cards[1]);
            MathUtils.Swap(ref cardTexts[0], ref cardTexts[1]);
        }

        cards[0].GetComponent<AudioSource>().clip = vfs.Get<AudioClip>(question.rightSoundId);
        cards[1].GetComponent<AudioSource>().clip = vfs.Get<AudioClip>(question.wrongSoundId);

        // The two Set calls differ only in the sound id and the fourth argument, which is true for
        // the right-answer card.
        cards[0].Set(
            gameObject,
            question.rightSoundId,
            null,
            true,
            false,
            true
        );

        cards[1].Set(
            gameObject,
            question.wrongSoundId,
            null,
            false,
            false,
            true
        );

        cardTexts[0].text = question.rightText;
        cardTexts[1].text = question.wrongText;

        image.sprite = vfs.Get<Sprite>(question.spriteId);
    }

    void OnFirstTouchCard(ChallengeCard card)
    {
        // The previous card's tween is reset before the new card is recorded, so only one card
        // keeps it.
        if (lastCard) lastCard.ResetTween();
        lastCard = card;
        card.GetComponent<AudioSource>().Play();
    }

    IEnumerator OnSecondTouchCard(ChallengeCard card)
    {
        if (card.IsCorrect())
        {
            ChallengeController.instance.SetOptionInCard(STATIC_OPT, true, UNAME_AC);
            card.AnimateCorrect();
            rightAudio.Play();
            ChallengeController.instance.leverBar.IncreaseLevelBar();
            audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
            // The congratulation starts 0.3 s after the success clip ends, e.g. 1.2 s after a 0.9
            // s clip.
            audioSource.PlayDelayed(rightAudio.clip.length + 0.3f);
            yield return new WaitForSeconds(1);
            optionsLeft--;
            if (optionsLeft == 0)
            {
                levelIndex++;
                if (levelIndex == optionsPerLevel.Length)
                {
                    ChallengeController.instance.finishChallenge = true;
                    ChallengeController.instance.HideUICanvas();
                    ChallengeController.instance.HideProgressBar();
                    UIViewsController.instance.companionMsg.HideMessageNow();
                    SetCameraElements3DInLevelCompleted (optionsPerLevel.Length, GetComponent<Canvas>());
                    yield return new WaitForSeconds (timeShowLevelCompleted);
                    FinishLevelCompleted (GetComponent<Canvas>(), optionsPerLevel.Length);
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
        else
        {
            // A wrong choice leaves the question, counters and cards as they are; after 1 s the
            // instruction replays so the same question can be tried again.
            ChallengeController.instance.SetOptionInCard(STATIC_OPT, false, UNAME_AC);
            card.AnimateIncorrect();
            wrongAudio.Play();
            yield return new WaitForSeconds(1);
            audioSource.clip = introClip;
            audioSource.Play();
        }
    }

    void NewLevel()
    {
        ChallengeController.instance.ShowUICanvas();
        // Reset at each level from optionsPerLevel; each correct answer lowers it.
        optionsLeft = optionsPerLevel[levelIndex];
        PlayInstr();
        NewGame();
    }

    void PlayInstr()
    {
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage();
        audioSource.clip = introClip;
        audioSource.Play();
    }

    void Start()
    {
        vfs = new VFS();

        // When an asset bundle manager exists, assets are looked up in bundle locations at the
        // root and per language; otherwise in local AssetBundle folders, with language folders
        // named by the upper-cased language code.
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

        var str = "ab: \n";

        foreach (var q in questions)
        {
            if (vfs.Get<AudioClip>(q.rightSoundId) == null) Debug.LogError("missing sound " + q.rightSoundId);
            if (vfs.Get<AudioClip>(q.wrongSoundId) == null) Debug.LogError("missing sound " + q.wrongSoundId);
            if (vfs.Get<Sprite>(q.spriteId) == null) Debug.LogError("missing sprite " + q.spriteId);

            // Each question adds two sound entries and one sprite entry to a logged listing; the
            // sprite entry drops the last two characters of spriteId, so "cat_1" becomes
            // "obj/cards/cat".
            str += "  - version: 0\n    bundle: obj/names/*/" + q.rightSoundId + "\n    variant: \n    filter: \n";
            str += "  - version: 0\n    bundle: obj/names/*/" + q.wrongSoundId + "\n    variant: \n    filter: \n";
            str += "  - version: 0\n    bundle: obj/cards/" + q.spriteId.Substring(0, q.spriteId.Length - 2) + "\n    variant: \n    filter: \n";
        }

        Debug.Log(str);

        // Shuffling before grouping keeps a random order inside each level's array.
        MathUtils.Shuffle(questions);

        introClip = vfs.Get<AudioClip>(instructionClipName);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(
            MathUtils.MapArray(optionsPerLevel, (int l, int i) => new Level(i, l)), 0, false);

        // One array per optionsPerLevel index, holding the questions whose levelId equals that
        // index: a levelId of 1 goes to levelQuestions[1], and a levelId outside 0 to 2 is left
        // out.
        levelQuestions = optionsPerLevel.Select((unused, level) => questions.Where(q => q.levelId == level).ToArray()).ToArray();

        NewLevel();
    }
}
