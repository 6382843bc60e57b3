/*
 * A Unity challenge in which the player picks a strong or soft brush and paints over word
 * outlines, one word per canvas slot. Start builds one option pool per level from each Option's
 * level value, wires each canvas's stroke callbacks to its slot index, and calls NewLevel, which
 * swaps in that level's pool and calls NewGame to fill every slot. OnOptionSelectEnd checks each
 * finished stroke: a right color locks the slot, and once all slots are locked NextOption advances
 * the round; a wrong color locks every slot and OnError deals a fresh round. When a level's round
 * count is reached, NextLevelTransition either starts the next level or finishes the challenge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;



public class Challenge_LIN_VIS_Recognize_Strong_Soft_R_1 : Challenge {

    [Serializable]
    public class Option {
        public string sprite_id;
        public string sound_id;
        public bool strong;
        public int level;
    }


    public DrawingCanvas[] textCanvas;
    public Image[] textImages;
    public Image[] images;
    /// <summary>
    /// Parallel to textCanvas: the strong flag of the option shown in each slot, filled by NewGame.
    /// </summary>
    bool[] optionStrong;

    private const string instructionText = "Colorea con rojo las palabras que tienen sonido fuerte y con azul las que tienen sonido suave.";
	private const string instructionAudioName = "LIN_VIS_Recognize_Strong_Soft_R_1_Instruction";
	private AudioClip instructionClip;

    public AudioSource audioWrong;
    public AudioSource audioRight;

	private VFS vfs;

    public int[] optionsPerLevel = new int[] { 3, 3, 3 };

    public Option[] options;
    Option[][] levelOptions;
    public List<Option> currentOptions;
    /// <summary>
    /// Index of the next entry in options that NewGame will place.
    /// </summary>
    int optionCounter;

    public Color buttonSelectColor;
    
    Color brushColor;

    public GameObject buttonStrong;
    public GameObject buttonWeak;

    private enum ColorMode { NONE, STRONG, WEAK }
    ColorMode colorMode;
    public AudioSource audioSource;

    private void NewGame() {
        
        SelectButton(buttonStrong, false);
        SelectButton(buttonWeak, false);
        colorMode = ColorMode.NONE;
        // Resets when too few options remain to fill every slot; e.g. 5 options, 3 canvases,
        // counter at 3: 3 + 3 > 5, so the counter restarts at 0. The pool needs at least
        // textCanvas.Length entries.
        if (optionCounter + textCanvas.Length > options.Length) {
            optionCounter = 0;
            MathUtils.Shuffle(options);
        }
        currentOptions = new List<Option>();
        for (int i = 0; i < textCanvas.Length; i++) {
            Option op = options[optionCounter];
            images[i].sprite = Experience.GetExperienceCardSprite(op.sprite_id + "_1");
            textCanvas[i].SetTemplate(vfs.Get<Texture2D>(op.sprite_id + "_fill", true));
            textImages[i].sprite = vfs.Get<Sprite>(op.sprite_id + "_outline", true);

            // Matches the paintable canvas's shape to the outline sprite's width-to-height ratio
            // so the two line up.
            textCanvas[i].GetComponent<AspectRatioFitter>().aspectRatio = textImages[i].sprite.bounds.GetAspectRatioXY();

            images[i].GetComponent<AudioSource>().clip = Experience.GetExperienceNameAudio(op.sound_id);
            textCanvas[i].Clear();
            // Slots stay locked until a brush is chosen; SelectButton unlocks them only while
            // colorMode is NONE.
            textCanvas[i].locked = true;
            optionStrong[i] = op.strong;
            textCanvas[i].transform.Find("Checkmark").gameObject.SetActive(false);
            textCanvas[i].transform.Find("X").gameObject.SetActive(false);
            currentOptions.Add(op);
            optionCounter++;
        }
    }

    int levelIndex;
    /// <summary>
    /// Rounds completed in the current level, compared against optionsPerLevel[levelIndex].
    /// </summary>
    int optionIndex;

    private void NewLevel() {
        optionIndex = 0;
        optionCounter = 0;
        // Later calls to MathUtils.Shuffle in NewGame act on this level's array, not on the full
        // option list.
        options = levelOptions[levelIndex];
        audioSource.clip = instructionClip;
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage(0f, false);
        ChallengeController.instance.ShowUICanvas();
        audioSource.Play();
        NewGame();
    }

    IEnumerator NextLevelTransition() {
        UIViewsController.instance.companionMsg.HideMessageNow();
        // NextOption has already advanced levelIndex, so reaching the array length means the last
        // level is done.
        if (levelIndex >= optionsPerLevel.Length) {
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();
            SetCameraElements3DInLevelCompleted(optionsPerLevel.Length, GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), optionsPerLevel.Length);
        } else {
            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));
            NewLevel();
        }
    }

    void SelectButton(GameObject b, bool selected) {
        // Only the first brush press after a round starts unlocks the canvases. OnStrongSelect and
        // OnWeakSelect call this twice before setting colorMode, so both calls see NONE on that
        // first press.
        if (colorMode == ColorMode.NONE) {
            foreach (var item in textCanvas) {
                item.locked = false;
            }
        }
        if (selected) {
            brushColor = b.transform.Find("Color").GetComponent<Image>().color;
        }
        // The selected button gets buttonSelectColor and the other turns fully transparent.
        b.GetComponent<Image>().color = selected? buttonSelectColor : new Color(0, 0, 0, 0);
    }

    public void OnStrongSelect() {
        SelectButton(buttonStrong, true);
        SelectButton(buttonWeak, false);
        colorMode = ColorMode.STRONG;
    }

    public void OnWeakSelect() {
        SelectButton(buttonStrong, false);
        SelectButton(buttonWeak, true);
        colorMode = ColorMode.WEAK;
    }

    void OnOptionSelectStart(int index) {
        Debug.Log("canvas start " + index);
        // Strokes take the brush color at the moment they start.
        textCanvas[index].imageView.color = brushColor;
    }

    /// <summary>
    /// Sequence counter used only to number debug log lines.
    /// </summary>
    int n;

    IEnumerator OnError() {
        Debug.Log(n++ + " error start");
        audioWrong.Play();
        yield return new WaitForSeconds(1f);
        Debug.Log(n++ + " error end");
        NewGame();
    }

    IEnumerator NextOption() {
        Debug.Log(n++ + " next option start");
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        audioSource.Play();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        // Waits for the congratulation clip to finish plus one extra second before moving on.
        yield return new WaitForSeconds(audioSource.clip.length + 1);
        optionIndex++;
        // With optionsPerLevel {3, 3, 3}, the third completed round of level 0 sets levelIndex to
        // 1.
        if (optionIndex >= optionsPerLevel[levelIndex]) {
            optionIndex = 0;
            levelIndex++;
            Debug.Log(n++ + " next option end");
            
            StartCoroutine(NextLevelTransition());
        }
        else {
            Debug.Log(n++ + " next option end");
            NewGame();
        }
    }

    string UNAME_AC = "";
    /// <summary>
    /// Both branches set a non-empty code, so the IsNullOrEmpty checks below always pass.
    /// </summary>
    void SetACByType(bool strong) {
        if (strong) {
            UNAME_AC = "UAC_RESSR1STR";
        } else {
            UNAME_AC = "UAC_RESSR1SOF";
        }
    }

    void OnOptionSelectEnd(int index) {
        // A stroke covering less than 90% of the word is wiped; e.g. progress 0.85 clears the
        // canvas with no scoring.
        if (textCanvas[index].GetProgress() < 0.9f) {
            textCanvas[index].Clear();
            return;
        }
        textCanvas[index].Fill();
        Option op = currentOptions[index];
        SetACByType(op.strong);
        Debug.Log("<challenge> OnOptionSelectEnd() " + op.sprite_id + " " + UNAME_AC);
        // Correct when the word's strong flag equals whether the strong brush is active, so a soft
        // word painted with the weak brush counts as right.
        if (optionStrong[index] == (colorMode == ColorMode.STRONG)) {
            if (!string.IsNullOrEmpty(UNAME_AC))
			    ChallengeController.instance.SetOptionInCard(op.sprite_id, true, UNAME_AC);
            audioRight.Play();
            textCanvas[index].locked = true;
            textCanvas[index].transform.Find("Checkmark").gameObject.SetActive(true);
            // The round ends when every slot is locked, and only correctly painted slots lock
            // during play.
            bool completed = true;
            foreach (var item in textCanvas) {
                if (!item.locked)
                    completed = false;
            }
            Debug.Log(n++  + " completed " + index + " " + textCanvas[index].locked + " " + completed);
            if (completed) {
                StartCoroutine(NextOption());
            }
        } else {
            if (!string.IsNullOrEmpty(UNAME_AC))
			    ChallengeController.instance.SetOptionInCard(op.sprite_id, false, UNAME_AC);
            textCanvas[index].transform.Find("X").gameObject.SetActive(true);
            // Locking every slot blocks further strokes during the one-second error delay before
            // NewGame redraws the round.
            foreach (var item in textCanvas) {
                item.locked = true;
            }
            StartCoroutine(OnError());
        }
    }

    void Start()
    {
		Challenge.complexity = Challenge.TypeComplexity.Moderate;
        ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();

		ChallengeController.instance.ShowUICanvas();
		// One level-bar entry per optionsPerLevel element, numbered from 1 and carrying that
		// level's round count.
		ChallengeController.instance.leverBar.SetLevelInfo(optionsPerLevel.Select((o,i)=>new NorriRex.Level(i+1,o)).ToArray(), 0, false);

		vfs = new VFS();
        // With the asset-bundle manager present, assets are looked up in the language folder
        // first, then the root; otherwise local folder paths are used.
        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
        }
        else {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_1/words/");         
		    vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Recognize_Strong_Soft_R_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        for (int i = 0; i < textCanvas.Length; i++) {
            // A per-iteration copy, so each callback keeps its own slot index instead of the loop
            // variable's final value.
            int index = i;
            textCanvas[i].onStrokeStart = () => OnOptionSelectStart(index);
            textCanvas[i].onStrokeEnd = () => OnOptionSelectEnd(index);
        }

        instructionClip = vfs.Get<AudioClip>(instructionAudioName, true);
        optionStrong = new bool[textCanvas.Length];
        // levelOptions[l] holds the options whose level equals l, for each l from 0 to
        // optionsPerLevel.Length - 1; options with other level values are never shown.
        levelOptions = optionsPerLevel.Select((oc, l) => MathUtils.Mess(options.Where(o => o.level == l).ToArray())).ToArray();
        MathUtils.Shuffle(options);
        NewLevel();
    }
}
