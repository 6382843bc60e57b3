/*
 * Runs a phoneme-counting round: a frozen 3D object for a word is shown, the player drags across
 * squares in order, each filled square playing one phoneme of the word, and after the last phoneme
 * shuffled number buttons appear from which the phoneme count must be picked. Start wires Drag
 * listeners on every square and number button once, NewLevel shuffles a level's word list and
 * plays the instruction, and NewGame sets up each word. A correct number runs
 * NextOptionTransition, which animates the object and moves on; three of each level's four words
 * are played, over three levels.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Challenge_LIN_VIS_Phonemic_Synthesis_Cards_1 : Challenge
{
    /// <summary>
    /// Transform override for one word, matched on id and applied in NewGame after the object is
    /// fitted.
    /// </summary>
    [System.Serializable]
    public class CustomObjectTransform
    {
        public string id;
        public Vector3 position;
        public Vector3 scale;
        public Vector3 rotation;
    }


    public RectTransform squareContainer;
    Image[] squares;
    public Transform objectContainer;
    GameObject currentObject;
    public CustomObjectTransform[] customObjectTransforms;
    /// <summary>
    /// Phoneme asset names per word, one per square; the array length is the answer, e.g. "bread"
    /// has 3 and "cat" has 4.
    /// </summary>
    Dictionary<string, string[]> phonemes = new Dictionary<string, string[]>
    {
        {"frog", new string[] {"r", "a", "n", "a"}},
        {"cat", new string[] {"g_1", "a", "t", "o"}},
        {"table", new string[] {"m", "e", "s", "a"}},
        {"dice", new string[] {"d", "a", "d", "o"}},

        {"bread", new string[] {"p", "a", "n"}},
        {"bed", new string[] {"c", "a", "m", "a"}},
        {"bear", new string[] {"o", "s", "o"}},
        {"monkey", new string[] {"m", "o", "n", "o"}},

        {"salt", new string[] {"s", "a", "l"}},
        {"wave", new string[] {"o", "l", "a"}},
        {"magnet", new string[] {"i", "m", "a", "n"}},
        {"car", new string[] {"a", "u", "t", "o"}},
    };

    /// <summary>
    /// NewLevel shuffles the level's array in place and plays optionsPerLevel (3) of its four
    /// entries.
    /// </summary>
    string[][] levels = new string[][]{
        new string[]{"frog", "cat", "table", "dice"},
        new string[]{"bread", "bed", "bear", "monkey"},
        new string[]{"salt", "wave", "magnet", "car"},
    };
    public GameObject numbersContainer;
    GameObject[] numbers;

    const string acSlug = "UAC_ACFNP";

    bool canPlay;
    /// <summary>
    /// Index of the next square to fill; equals currentWordSounds.Length once the word is complete.
    /// </summary>
    int nextSyllable;
    string currentOptionId;

    private const int optionsPerLevel = 3;

    const int numberOfLevels = 3;
    int levelIndex;
    string[] words;
    int optionIndex;

    public AudioSource audioSource;
    public AudioSource wrongSound;
    public AudioSource rightSound;

    AudioClip[] currentWordSounds;
    AudioClip instructionClip;

    public Color squareFillColor = Color.magenta;

    /// <summary>
    /// Random permutation: number button i shows numbersOrdering[i] + 1.
    /// </summary>
    int[] numbersOrdering;

    /// <summary>
    /// Waits one frame, then shows a hand hint starting and ending at tx.
    /// </summary>
    IEnumerator ShowFirstHint(Transform tx)
    {
        yield return null;
        UIViewsController.instance.ShowHandHint(tx, tx, 2f, 0f, true);
    }

    void NewGame()
    {
        nextSyllable = 0;

        // Reshuffled per word; e.g. with ordering {2,0,3,1}, button 0 reads "3" and button 2 reads
        // "4".
        numbersOrdering = MathUtils.RandomPermut(numbers.Length);

        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i].GetComponentInChildren<Text>().text = (numbersOrdering[i] + 1).ToString();
            numbers[i].transform.Find("checkmark").gameObject.SetActive(false);
            numbers[i].GetComponent<AudioSource>().clip = GetAudioClipTeacherNumber((numbersOrdering[i] + 1).ToString());
        }

        // Loads one clip per phoneme from the teacher phonetics folder for the upper-cased
        // language.
        currentWordSounds = MathUtils.MapArray(phonemes[words[optionIndex]], (elem, index) => Experience.GetExperiencesAssetsGeneric<AudioClip>(elem, "/Sounds Teacher/Phonetics/" + DataController.lang.ToString().ToUpper() + "/"));
        for (int i = 0; i < squares.Length; i++)
        {
            squares[i].color = Color.white;
        }
        numbersContainer.SetActive(false);

        if(currentObject)
            Destroy(currentObject);

        currentOptionId = words[optionIndex];

        currentObject = Instantiate(Experience.GetExperiencePrefab(words[optionIndex]), objectContainer);

        // Animators stay frozen until the word is solved; NextOptionTransition restores speed 1.
        foreach(Animator anim in currentObject.GetComponentsInChildren<Animator>())
        {
            anim.speed = 0f;
        }

        MathUtils.FixObjectIntoSphere(currentObject, 1f);

        objectContainer.GetComponent<AudioSource>().clip = Experience.GetExperienceNameAudio(words[optionIndex]);

        // Applied after FixObjectIntoSphere so the stored position, scale and rotation take
        // effect.
        var obj = customObjectTransforms.FirstOrDefault(o => o.id == words[optionIndex]);
        if (obj != null)
        {
            currentObject.transform.localPosition = obj.position;
            currentObject.transform.localScale = obj.scale;
            currentObject.transform.localEulerAngles = obj.rotation;
        }

        canPlay = true;

        if(optionIndex == 0 &&levelIndex == 0)
        {
            StartCoroutine(ShowFirstHint(squares[0].transform));
        }

        // On a level's first word audioSource still holds the instruction NewLevel just started,
        // so the name plays after its length plus 0.24 s; later words play it at once.
        if(optionIndex == 0)
            objectContainer.GetComponent<AudioSource>().PlayDelayed(audioSource.clip.length + 0.24f);
            else objectContainer.GetComponent<AudioSource>().Play();
    }

    void NewLevel()
    {
        words = levels[levelIndex];
        MathUtils.Shuffle(words);
        optionIndex = 0;

        audioSource.clip = instructionClip;
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instructionClip.name));
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
        audioSource.Play();
        NewGame();
    }

    IEnumerator NextLevelTransition()
    {
        UIViewsController.instance.companionMsg.HideMessageNow();
        if (levelIndex >= numberOfLevels)
        {
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();
            UIViewsController.instance.companionMsg.HideMessageNow();

            SetCameraElements3DInLevelCompleted(numberOfLevels, GetComponent<Canvas>());

            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), numberOfLevels);
        }
        else
        {
            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));

            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.ShowProgressBar();
            NewLevel();
        }
    }

    IEnumerator NextOptionTransition()
    {
        foreach(Animator anim in currentObject.GetComponentsInChildren<Animator>())
        {
            anim.speed = 1f;
        }

        var wait = AnimateExperience(currentObject, 0, true);
        ChallengeController.instance.leverBar.IncreaseLevelBar();

        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioSource.Play();
        // Waits for the longer of the object animation and the congratulation, plus one second.
        yield return new WaitForSeconds(Mathf.Max(wait, audioSource.clip.length) + 1);

        optionIndex++;
        if (optionIndex >= optionsPerLevel)
        {
            levelIndex++;
            yield return StartCoroutine(NextLevelTransition());
        }
        else
            NewGame();
    }

    /// <summary>
    /// Shows the square's glow child for one second to point at the square expected next.
    /// </summary>
    IEnumerator PlayGlow(int i)
    {
        var glow = squares[i].transform.Find("glow").GetComponent<Image>();
        glow.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        glow.gameObject.SetActive(false);
    }

    void Start()
    {
        complexity = TypeComplexity.Moderate;

        instructionClip = Experience.GetExperiencesAssetsGeneric<AudioClip>("LIN_VIS_Phonemic_Synthesis_Cards_1_instruction",
                        "/Challenges/LIN_VIS_Phonemic_Synthesis_Cards_1/" + DataController.lang + "/Sounds/Instructions/");

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(MathUtils.MapArray(levels, (string[] element, int index) =>
        {
            return new NorriRex.Level(index + 1, optionsPerLevel);
        }), 0, false);

        // Squares come from squareContainer's children in order; currentIndex is copied so each
        // listener keeps its own index.
        squares = new Image[squareContainer.childCount];
        for (int i = 0; i < squares.Length; i++)
        {
            Image s = squareContainer.GetChild(i).GetComponent<Image>();
            squares[i] = s;
            int currentIndex = i;
            s.GetComponent<EventTrigger>().triggers.Find(et => et.eventID == EventTriggerType.Drag).callback.AddListener(data =>
            {
                if (!canPlay)
                    return;

                // While the word is incomplete any square drag hides the hand hint; once complete
                // the number hint stays up.
                if (nextSyllable != currentWordSounds.Length)
                {
                    UIViewsController.instance.HideHandHint();
                }

                // Squares up to the next one play their phoneme, so re-dragging filled squares
                // replays them.
                if (currentIndex <= nextSyllable)
                {
                    // The square just past the last phoneme is reachable only once the word is
                    // complete, and plays the wrong sound; e.g. "pan" has 3 phonemes, so square 3
                    // does.
                    if(currentIndex == currentWordSounds.Length)
                    {
                        wrongSound.Play();
                        return;
                    }

                    //Right next syllable
                    if (currentIndex == nextSyllable)
                    {
                        s.color = squareFillColor;
                        nextSyllable = currentIndex + 1;

                        if (nextSyllable == currentWordSounds.Length)
                        {
                            numbersContainer.SetActive(true);

							if(optionIndex == 0 && levelIndex == 0) {
								// Finds the button labelled with the phoneme count, e.g. for 4
								// phonemes the i where numbersOrdering[i] == 3.
								GameObject tx = numbers[System.Array.IndexOf(numbersOrdering, currentWordSounds.Length - 1)];
								StartCoroutine(ShowFirstHint(tx.transform));
							}
                        }
                    }

                    audioSource.clip = currentWordSounds[currentIndex];
                    audioSource.Play();
                }
                else
                {
                    // A square beyond the next one plays the wrong sound after completion, else
                    // makes the expected square glow.
                    if(nextSyllable == currentWordSounds.Length)
                    {
                        wrongSound.Play();
                    }
                    else
                    {
                        StartCoroutine(PlayGlow(nextSyllable));
                    }
                }
            });
        }

        numbers = new GameObject[numbersContainer.transform.childCount];
        for (int i = 0; i < numbers.Length; i++)
        {
            Transform t = numbersContainer.transform.GetChild(i);
            numbers[i] = t.gameObject;
            int currentIndex = i;
            t.GetComponent<EventTrigger>().triggers.Find(et => et.eventID == EventTriggerType.Drag).callback.AddListener(data =>
            {
                if (!canPlay)
                    return;

                // Correct when this button's label equals the phoneme count.
                if(numbersOrdering[currentIndex] + 1 == currentWordSounds.Length)
                {
                    OnCorrectNumberSelected(t.gameObject);
                }
                else
                {
                    OnIncorrectNumberSelected(t.gameObject);
                }
                UIViewsController.instance.HideHandHint();
            });
        }

        numbersOrdering = MathUtils.RandomPermut(numbers.Length);

        NewLevel();
    }

    /// <summary>
    /// Records a miss for the word; play stays on so another number can be tried.
    /// </summary>
    private void OnIncorrectNumberSelected(GameObject o)
    {
        wrongSound.Play();
        ChallengeController.instance.SetOptionInCard(currentOptionId, false, acSlug);
    }

    private void OnCorrectNumberSelected(GameObject o)
    {
        ChallengeController.instance.SetOptionInCard(currentOptionId, true, acSlug);
        rightSound.Play();
        // Cleared so no square or number reacts during the transition.
        canPlay = false;
        o.transform.Find("checkmark").gameObject.SetActive(true);
        StartCoroutine(NextOptionTransition());
    }

    void Update()
    {
    }
}
