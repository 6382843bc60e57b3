/*
 * Runs a syllable-ordering exercise: each level shows a 3D model for a word, and the player drags
 * shuffled syllables onto hidden slots in word order. NewLevel shuffles the level's word keys, and
 * NewGame loads one word's model and calls SetWord to build the source and destination syllables.
 * A pointer-down on a source calls SelectSyllable, Update follows the mouse and judges the drop on
 * release, and CompleteSyllable reveals the slot. After the last slot, NextWordTransition moves to
 * the next word, or NextLevelTransition moves on once levelIndex passes numOptions. The fields
 * levelIndex, optionIndex and syllableIndex carry the position in the game between these calls.
 */
using NorriRex;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Build_Words_Syllables_1 : Challenge {
    /// <summary>
    /// Maps each word key, which also names the model prefab and name audio, to its syllables in
    /// order; numOptions is how many of those words are played in the level.
    /// </summary>
    class LevelDef {
        public Dictionary<string, string[]> syllables;
        public int numOptions;
    }

    /// <summary>
    /// A syllable may be written as "letters#audio": "RÓN#ron" shows RÓN and loads the clip named
    /// ron.
    /// </summary>
    LevelDef[] levels = {
        new LevelDef {
            syllables = new Dictionary<string, string[]> {
                { "camel", new string[]{ "CA", "ME", "LLO" } },
                { "jellyfish", new string[]{ "ME", "DU", "SA" } },
                { "worm", new string[]{ "GU", "SA", "NO" } },
            },
            numOptions = 2,
        },
        new LevelDef {
            syllables = new Dictionary<string, string[]> {
                { "shark", new string[]{ "TI", "BU", "RÓN#ron" } },
                { "cookie", new string[]{ "GA", "LLE", "TA" } },
                { "tomato", new string[]{ "TO", "MA", "TE" } }
            },
            numOptions = 2,
        },
        new LevelDef {
            syllables = new Dictionary<string, string[]> {
                { "horse", new string[]{ "CA", "BA", "LLO" } },
                { "bill", new string[]{ "BI", "LLE", "TE" } },
                { "raccoon", new string[]{ "MA", "PA", "CHE" } }
            },
            numOptions = 3,
        }
    };

    /// <summary>
    /// Index into levels, advanced in NextWordTransition before NextLevelTransition runs.
    /// </summary>
    private int levelIndex;
    /// <summary>
    /// Position in the shuffled options of the current level.
    /// </summary>
    private int optionIndex;
    /// <summary>
    /// Next destination slot to fill, so drops must follow word order.
    /// </summary>
    private int syllableIndex;

    public GameObject modelContainer;
    string currentOptionId;

    const string acSlug = "UAC_CCPPS";
    public GameObject sourceSyllablesContainer;
    public GameObject destSyllablesContainer;

    public GameObject modelHighlight;
    GameObject model;

    public GameObject srcSyllablePrefab, dstSyllablePrefab;
    public Color lettersColor;

    public RectTransform draggedSyllable;
    RectTransform currentSyllable;
    GameObject selectedDst;

    string[] options;

    AudioClip instructionClip;
    public AudioSource rightAudio;
    public AudioSource wrongAudio;
    AudioClip instructionWrongClip;

    /// <summary>
    /// The instruction audio and companion text play only on the first word of a level, and the
    /// coroutine waits for the clip to end before calling OnTouch on the model container's
    /// InteractiveElement.
    /// </summary>
    IEnumerator PlayInstruction() {
        if(optionIndex == 0) {
            audioSource.clip = instructionClip;
            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instructionClip.name));
            UIViewsController.instance.companionMsg.ShowMessage(4f, false);
            audioSource.Play();
            yield return new WaitForSeconds(instructionClip.length);
        }
        modelContainer.GetComponent<InteractiveElement>().OnTouch();
    }

    /// <summary>
    /// Replaces the previous model, then fits the new one into a unit sphere before the syllables
    /// are built.
    /// </summary>
    void NewGame() {
        if(model)
            Destroy(model);
        var e = options[optionIndex];
        currentOptionId = e;
        modelContainer.transform.localScale = Vector3.one;
        model = Instantiate(Experience.GetExperiencePrefab(e), modelContainer.transform);
        modelContainer.GetComponent<AudioSource>().clip = Experience.GetExperienceNameAudio(e);
        MathUtils.FixObjectIntoSphere(model, 1f);
        SetWord(levels[levelIndex].syllables[e]);
        StartCoroutine(PlayInstruction());
    }

    /// <summary>
    /// Shuffles the level's word keys so the words come in random order; only the first numOptions
    /// of them are played, e.g. 2 of the 3 words in the first level.
    /// </summary>
    void NewLevel() {
        options = levels[levelIndex].syllables.Keys.ToArray();
        optionIndex = 0;
        MathUtils.Shuffle(options);
        NewGame();
    }

    VFS vfs;
    /// <summary>
    /// The clip lookups below need both VFS locations in place, and NewLevel must run last because
    /// it uses vfs and the loaded clips.
    /// </summary>
    void Start() {
        Challenge.complexity = TypeComplexity.Moderate;
        vfs = new VFS(new string[] { });
        vfs.useAB = ABManager.GetInstance() != null;
        vfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
        vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Build_Words_Syllables_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // Gives the level bar one entry per LevelDef, sized by its numOptions.
        ChallengeController.instance.leverBar.SetLevelInfo(levels.MapArray((element, index) => new Level(index + 1 , element.numOptions)));

        instructionClip = vfs.Get<AudioClip>("companion_LIN_VIS_Build_Words_Syllables_1_instruction");
        instructionWrongClip = vfs.Get<AudioClip>("companion_LIN_VIS_Build_Words_Syllables_1_drag_initial_syllable_first");
        NewLevel();
    }

    /// <summary>
    /// Only on the very first syllable of the first word does this turn on the first slot's "Hint"
    /// child, which Update turns off after a correct drop.
    /// </summary>
    void SelectSyllable(GameObject ob) {
        if(levelIndex == 0 && optionIndex == 0 && syllableIndex == 0) {
            lastSyllableHint = downSyllables[0].transform.Find("Hint").gameObject;
            lastSyllableHint.SetActive(true);
        }
        // A source with near-zero alpha is already picked up or placed, so it is ignored.
        if(ob.GetComponent<Text>().color.a < 0.1f)
            return;

        // Only one syllable can be held, so a held one goes straight back to its source first.
        if (currentSyllable != null) {
            Return();
        }

        var data = ob.GetComponent<RectTransform>();
        // The source is hidden, and the dragged copy takes its text and position so it seems to
        // lift off.
        ob.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        draggedSyllable.gameObject.SetActive(true);
        draggedSyllable.position = data.position;
        draggedSyllable.GetComponent<Text>().text = ob.GetComponent<Text>().text;
        currentSyllable = data;
        ob.GetComponent<AudioSource>().Play();

        draging = true;
    }

    //before the hashtag we have the letters, after we have the audio name
    string GetSyllableText(string s) {
        var separatorIndex = s.IndexOf("#");
        if(separatorIndex != -1) {
            return s.Substring(0, separatorIndex);
        }
        return s;
    }

    string GetSyllableAudio(string s) {
        var separatorIndex = s.IndexOf("#");
        if(separatorIndex != -1) {
            return s.Substring(separatorIndex + 1);
        }
        return s;
    }

    /// <summary>
    /// Source objects are added first and destinations after, so the second half of this list holds
    /// the destination slots, which NextWordTransition relies on.
    /// </summary>
    List<GameObject> addedSyllables = new List<GameObject>();
    List<Text> upSyllables = new List<Text>();
    List<Text> downSyllables = new List<Text>();

    /// <summary>
    /// Defers the hand hint by one frame after the syllable objects are created.
    /// </summary>
    IEnumerator ShowFirstHint(RectTransform a, RectTransform b) {
        yield return null;
        UIViewsController.instance.ShowHandHint(a, b, 2, 25, true, UIViewsController.HHMode.DRAG);
    }

    void SetWord(string[] syllables) {
        upSyllables.Clear();
        downSyllables.Clear();
        foreach (var s in addedSyllables) {
            Destroy(s);
        }
        addedSyllables.Clear();

        // The shuffle works on a clone so the original array keeps the word order used for the
        // destination slots.
        var upperSyllables = (string[])syllables.Clone();
        MathUtils.Shuffle(upperSyllables);

        //make sure the shuffled syllables are not in the original order
        var wronglyMatches = true;
        // The loop stops at the first position that differs; if none differs, the first and last
        // entries are swapped, e.g. TO MA TE shuffled back to TO MA TE becomes TE MA TO.
        for(int i = 0; wronglyMatches && i < syllables.Length; i++) {
            if(syllables[i] != upperSyllables[i])
            {
                wronglyMatches = false;
            }
        }

        if (wronglyMatches)
            MathUtils.Swap(ref upperSyllables[0], ref upperSyllables[upperSyllables.Length - 1]);

        GameObject firstUp = null;

        foreach (var syllable in upperSyllables) {
            var newSyllable = Instantiate(srcSyllablePrefab, sourceSyllablesContainer.transform);

            // The prefab's existing PointerDown entry receives the listener, so it must already
            // carry one.
            var dragHandler = newSyllable.GetComponent<EventTrigger>().triggers.Find((EventTrigger.Entry et) => et.eventID == EventTriggerType.PointerDown);
            newSyllable.GetComponent<Text>().text = GetSyllableText(syllable);
            newSyllable.GetComponent<Text>().color = lettersColor;
            newSyllable.GetComponent<AudioSource>().clip = vfs.Get<AudioClip>(GetSyllableAudio(syllable));
            dragHandler.callback.AddListener((BaseEventData data) => {
                SelectSyllable(newSyllable);
            });
            addedSyllables.Add(newSyllable);
            upSyllables.Add(newSyllable.GetComponent<Text>());

            // Remembers the source that shows the word's first syllable as the start of the
            // tutorial hand hint.
            if (newSyllable.GetComponent<Text>().text == syllables[0])
                firstUp = newSyllable;
        }
        foreach (var syllable in syllables) {
            var newSyllable = Instantiate(dstSyllablePrefab, destSyllablesContainer.transform);

            var dragEnterHandler = newSyllable.GetComponent<EventTrigger>().triggers.Find((EventTrigger.Entry et) => et.eventID == EventTriggerType.PointerEnter);
            var dragExitHandler = newSyllable.GetComponent<EventTrigger>().triggers.Find((EventTrigger.Entry et) => et.eventID == EventTriggerType.PointerExit);
            newSyllable.GetComponent<Text>().text = GetSyllableText(syllable);
            // Destination slots hold the right letters but start with zero alpha; Update compares
            // against that text and treats alpha below 0.1 as an unfilled slot.
            newSyllable.GetComponent<Text>().color = new Color(0, 0, 0, 0);
            dragEnterHandler.callback.AddListener((BaseEventData data) => {
                Debug.Log("Entered");
                selectedDst = newSyllable;
            });
            dragExitHandler.callback.AddListener((BaseEventData data) => {
                // PointerExit clears the target only when the mouse has really left the slot and
                // no other slot has taken over.
                if(!MathUtils.MouseOverRT(newSyllable.GetComponent<RectTransform>()) && selectedDst == newSyllable)
                    selectedDst = null;
            });
            addedSyllables.Add(newSyllable);
            downSyllables.Add(newSyllable.GetComponent<Text>());
        }
        // The hand hint runs only on the first word of the first level.
        if (levelIndex == 0 && optionIndex == 0)
            StartCoroutine(ShowFirstHint(firstUp.GetComponent<RectTransform>(), downSyllables[0].GetComponent<RectTransform>()));
        syllableIndex = 0;
    }

    /// <summary>
    /// Puts the held syllable back at its source and ends both dragging and the return animation.
    /// </summary>
    void Return() {
        currentSyllable.GetComponent<Text>().color = lettersColor;
        draggedSyllable.gameObject.SetActive(false);
        currentSyllable = null;
        returning = 0;
        draging = false;
    }

    /// <summary>
    /// Runs after levelIndex has been increased: past the last level it ends the challenge with the
    /// completion screen, and otherwise it plays the level animation before the next level starts.
    /// </summary>
    IEnumerator NextLevelTransition() {
        UIViewsController.instance.companionMsg.HideMessageNow();
        if (levelIndex >= levels.Length) {
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();
            UIViewsController.instance.companionMsg.HideMessageNow();
            SetCameraElements3DInLevelCompleted(3, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(this.GetComponent<Canvas>(), 3);
            yield break;
        }
        else {
            yield return StartCoroutine(LevelCompletedAnimation(this.GetComponent<Canvas>(), levelIndex));
            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.ShowProgressBar();
            NewLevel();
        }
    }

    IEnumerator NextWordTransition() {
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        modelHighlight.SetActive(true);
        // Starts at Count / 2 so that only the destination slots are touched, one after another,
        // each waiting for the clip that CompleteSyllable gave it.
        for(int i = addedSyllables.Count / 2; i < addedSyllables.Count; i++) {
            addedSyllables[i].GetComponent<InteractiveElement>().OnTouch();
            yield return new WaitForSeconds(addedSyllables[i].GetComponent<AudioSource>().clip.length);
        }
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioSource.Play();
        AnimateExperience(model);
        // The wait uses rightAudio's clip length plus one second, not the congratulation clip.
        yield return new WaitForSeconds(rightAudio.clip.length + 1f);
        modelHighlight.SetActive(false);
        optionIndex++;
        if (optionIndex >= levels[levelIndex].numOptions) {
            levelIndex++;
            StartCoroutine(NextLevelTransition());
        } else {
            NewGame();
        }
    }

    GameObject lastSyllableHint = null;
    IEnumerator CompleteSyllable() {

        // Shows the slot's letters and gives it the source's clip so the slot can voice the
        // syllable later.
        selectedDst.GetComponent<Text>().color = lettersColor;
        selectedDst.GetComponent<AudioSource>().clip = currentSyllable.GetComponent<AudioSource>().clip;

        var dstCheck = selectedDst.transform.Find("Checkmark");
        dstCheck.gameObject.SetActive(true);
        // Dragging stops before the first yield, so Update no longer moves or judges this syllable
        // while the checkmark shows.
        draging = false;
        draggedSyllable.gameObject.SetActive(false);
        currentSyllable = null;
        rightAudio.Play();
        yield return new WaitForSeconds(0.5f);
        dstCheck.gameObject.SetActive(false);

        syllableIndex++;
        // When every slot in the word is filled, the word ends.
        if (syllableIndex == downSyllables.Count) {
            StartCoroutine(NextWordTransition());
        }
    }

    bool draging = false;
    /// <summary>
    /// Runs from 1 down to 0 as the dragged copy flies back; above zero, Update animates it.
    /// </summary>
    float returning = 0;
    public AudioSource audioSource;
    Vector3 lastDrag;
    public float syllableReturnVelocity = 4;
    void Update() {
        if (draging) {
            draggedSyllable.position = Input.mousePosition;
            if (Input.GetMouseButtonUp(0)) {

                // A drop counts only on the next slot in order, with equal text, while that slot
                // is still hidden.
                if (selectedDst != null && selectedDst == downSyllables[syllableIndex].gameObject && selectedDst.GetComponent<Text>().text.Equals(currentSyllable.GetComponent<Text>().text) && selectedDst.GetComponent<Text>().color.a < 0.1f) {
                    UIViewsController.instance.HideHandHint();

                    if (lastSyllableHint != null) {
                        lastSyllableHint.SetActive(false);
                        lastSyllableHint = null;
                    }

                    // The first word of the first level is a tutorial and is not recorded on the
                    // card.
                    if (!(levelIndex == 0 && optionIndex == 0))
                        ChallengeController.instance.SetOptionInCard(currentOptionId, true, acSlug);
                   
                    StartCoroutine(CompleteSyllable());
                } else {
                    if (!(levelIndex == 0 && optionIndex == 0))
                        ChallengeController.instance.SetOptionInCard(currentOptionId, false, acSlug);

                    // If the player drops on a slot before placing anything and holds some
                    // syllable other than the first, the companion asks for the first syllable.
                    if (selectedDst != null && !downSyllables[0].text.Equals(currentSyllable.GetComponent<Text>().text)
                        && syllableIndex == 0)
                    {
                        audioSource.clip = instructionWrongClip;
                        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instructionWrongClip.name));
                        UIViewsController.instance.companionMsg.ShowMessage(4f, false);
                        audioSource.Play();
                    }

                    lastDrag = draggedSyllable.position;
                    wrongAudio.Play();
                    returning = 1;
                    draging = false;
                }
            }
        }
        if (returning > 0) {
            if (currentSyllable) {
                // Lerps from the source back toward the drop point as returning falls; with
                // velocity 4 the flight takes 0.25 s.
                returning -= Time.deltaTime * syllableReturnVelocity;
                draggedSyllable.position = Vector3.Lerp(currentSyllable.position, lastDrag, Mathf.Clamp01(returning));
                if (returning <= 0) {
                    Return();
                }
            }
        }
    }
}
