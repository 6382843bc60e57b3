/*
 * Runs a coloring round in which the target color is chosen first. After that, both pictures are
 * named aloud with their final part split off, and the player taps the one whose word belongs to
 * the announced group. Start filters wordMap by region and makes two shuffled copies of it.
 * SetStep pairs each good word with a distractor from a different group and hands both to NewGame.
 * The palette callback starts ShowObjects, which previews both words through ShowObject and then
 * lets taps through. SelectImage runs the same ShowObject, but with scoring. A correct tap starts
 * the fill pattern, whose progress drives the bar, and completing it advances through TOTAL_STEPS
 * rounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Coloring_Final_Syllable_1 : Challenge
{
    public WordSyllabeView syllabeView;

    public GameObject wordContainer;
    public LinearProgressBar progressBar;
    public Challenge_VIS_NAT_1.ColorPalette colorPalette;
    public Challenge_VIS_NAT_1.FillView fillView;
    public Transform fillOverlay;
    private Texture2D pattern;

    public RawImage[] images;
    public RectTransform[] split_rects;
    public RectTransform single_rect;

    public RectTransform[] containers;

    public Transform drawingView;
    private VFS vfs;
    private VFS soundsVfs;

    public RawImage over_image;

    /// <summary>
    /// Holds a word split into its shown stem and final part, both upper-cased, plus the group that
    /// SetStep compares and the player hears. For example, "Bamb", "ú", "u" shows BAMB and Ú but
    /// shares the group of "Ñand", "u".
    /// </summary>
    class WI
    {
        public string name0;
        public string name1;
        public string group;

        public WI(string name0, string name1, string group)
        {
            this.name0 = name0.ToUpper();
            this.name1 = name1.ToUpper();
            this.group = group;
        }
    }

    private class Word
    {
        public string[] syllabes;
    }

    /// <summary>
    /// Keys name the image, fill pattern and sound assets, and each key also needs an entry in
    /// colorsForObject.
    /// </summary>
    Dictionary<string, WI> wordMap = new Dictionary<string, WI>() {
        {"fox",new WI("Zorr", "o", "o")},
        {"avocado",new WI("Palt", "a", "a")},
        {"ball",new WI("Pelot", "a", "a")},
        {"bamboo",new WI("Bamb", "ú", "u")},
        {"chili",new WI("Aj", "í", "i")},
        {"crocodile",new WI("Cocodril", "o", "o")},
        {"igloo",new WI("Igl", "ú", "u")},
        {"nnandu",new WI("Ñand", "u", "u")},
        {"peanut",new WI("Man", "í", "i")},
        {"rhino",new WI("Rinoceront", "e", "e")},
        {"rocket",new WI("Cohet", "e", "e")},
        {"tomato",new WI("Tomat", "e", "e")},
        {"broccoli",new WI("Brocol", "i", "i")},
        {"chair",new WI("Sill", "a", "a")},
        {"yeti",new WI("Yet", "i", "i")}
    };
    /// <summary>
    /// Start drops the chileOnly words when FromChile is false and the latamOnly words when it is
    /// true, which leaves twelve of the fifteen words either way.
    /// </summary>
    string[] latamOnly = new string[] { "broccoli", "chair", "yeti" };
    string[] chileOnly = new string[] { "chili", "avocado", "peanut" };

    /// <summary>
    /// Target color for each word, as an index into colorPalette.colors.
    /// </summary>
    Dictionary<string, int> colorsForObject = new Dictionary<string, int>() {
        {"ball", Red},
        {"avocado", Coffee},
        {"rocket", Yellow},
        {"tomato", Red},
        {"peanut", LightBrown},
        {"crocodile", Green},
        {"nnandu", Coffee},
        {"bamboo", Green},
        {"igloo", Blue},
        {"fox", Orange},
        {"rhino", Pink},
        {"chili", Green},
        {"chair", LightBrown},
        {"yeti", Blue},
        {"broccoli", Green}
    };
    /// <summary>
    /// After NewGame, wrongImage is the slot that is not correctImage.
    /// </summary>
    int correctImage, wrongImage;
    /// <summary>
    /// Word data and clip for each slot, filled in slot order by NewGame so that a tapped id
    /// indexes them directly.
    /// </summary>
    WI[] words = new WI[ 2 ];
    AudioClip[] audios = new AudioClip[ 2 ];

    /// <summary>
    /// Set by ShowObjects after its delay. Until then, SelectImage replays the instructions.
    /// </summary>
    bool colorSelected = false;
    int correctColor = 0;

    /// <summary>
    /// Indices into colorPalette.colors.
    /// </summary>
    const int Blue = 0;
    const int Green = 1;
    const int Orange = 2;
    const int Purple = 3;
    const int Pink = 9;
    const int Red = 4;
    const int Yellow = 5;
    const int Brown = 6;
    const int Black = 7;
    const int Coffee = 8;
    const int Gray = 9;
    const int LightBrown = 10;

    /// <summary>
    /// The round's correct word, reported with each scored tap.
    /// </summary>
    string currentOptionId;

    #region Instructions

    AudioClip instructionClip0_SelectColor;
    AudioClip instructionClip1_Color;
    AudioClip instructionClip2_PaintObject;
    AudioClip instructionClip3_PaintObject;
    /// <summary>
    /// Teacher clip for the round's group, played last in both instruction sequences.
    /// </summary>
    AudioClip instructionClip_Letter;

    public AudioSource audioSource;
    Coroutine playingInstruction = null;
    #endregion

    bool disabl;
    public AudioSource sound_wrong;
    public AudioSource sound_right;

    /// <summary>
    /// Sizes the level bar in Start.
    /// </summary>
    const int TOTAL_STEPS = 5;

    /// <summary>
    /// True while a word is being shown, so taps are ignored until ShowObject releases it.
    /// </summary>
    bool selectingImage;

    private void Swap<T>(ref T first, ref T second)
    {
        T temp = second;
        second = first;
        first = temp;
    }

    /// <summary>
    /// Loads clips named "Sounds/&lt;word&gt;_&lt;i&gt;" for i from 0 to n - 1; for "fox" and n = 2
    /// that is "Sounds/fox_0" and "Sounds/fox_1".
    /// </summary>
    private AudioClip[] LoadSyllabeAudios(string word, int n)
    {
        AudioClip[] result = new AudioClip[ n ];
        for (int i = 0; i < n; i++)
        {
            result[ i ] = vfs.Get<AudioClip>("Sounds/" + word + "_" + i);
        }
        return result;
    }
    /// <summary>
    /// Gives dst the same layout as src, so each round starts with both containers in the split
    /// layout.
    /// </summary>
    void CopyTransform(RectTransform dst, RectTransform src)
    {
        dst.position = src.position;
        dst.sizeDelta = src.sizeDelta;
        dst.localScale = src.localScale;
        dst.anchorMin = src.anchorMin;
        dst.anchorMax = src.anchorMax;
        dst.offsetMin = src.offsetMin;
        dst.offsetMax = src.offsetMax;
    }
    /// <summary>
    /// Resets the per-round state: it shows the overlay and containers again, rerolls the correct
    /// slot, assigns the pictures, words and clips to matching slots, and prepares the group clip
    /// and message.
    /// </summary>
    void NewGame(string word_right, string word_wrong, int color)
    {
        this.currentOptionId = word_right;
        colorSelected = false;
        correctColor = color;
        fillOverlay.gameObject.SetActive(true);
        containers[ wrongImage ].gameObject.SetActive(true);
        containers[ correctImage ].gameObject.SetActive(true);
        // Random.value above 0.5 puts the correct picture in slot 0, otherwise in slot 1.
        correctImage = (UnityEngine.Random.value > 0.5 ? 0 : 1);
        wrongImage = 1 - correctImage;
        images[ correctImage ].texture = vfs.Get<Texture>("Images/" + word_right);
        images[ wrongImage ].texture = vfs.Get<Texture>("Images/" + word_wrong);
        words[ correctImage ] = wordMap[ word_right ];
        words[ wrongImage ] = wordMap[ word_wrong ];
        audios[ correctImage ] = soundsVfs.Get<AudioClip>(word_right);
        audios[ wrongImage ] = soundsVfs.Get<AudioClip>(word_wrong);

        // Choosing the color starts the preview of both words instead of unlocking taps directly.
        // The second callback restarts the instructions after 1.5 seconds.
        colorPalette.GenerateColors(color, 3, new int[] { Blue, Green, Orange }, () => {
            StartCoroutine(ShowObjects());
        }, () => {
            PlayInstruction(1.5f);
        });
        wordContainer.SetActive(false);

        // Must come after GenerateColors, which supplies the spoken name of this round's color.
        instructionClip1_Color = colorPalette.colorNameCorrect;

        pattern = vfs.Get<Texture2D>("Images/" + word_right + "_fill");

        CopyTransform(containers[ 0 ], split_rects[ 0 ]);
        CopyTransform(containers[ 1 ], split_rects[ 1 ]);

        // The group comes from the correct word and is upper-cased for both the teacher letter
        // clip and the $2$ placeholder, while $1$ receives the localized color name.
        string group = words[ correctImage ].group.ToUpper();
        instructionClip_Letter = GetAudioClipTeacherLetter(group);

        UIViewsController.instance.companionMsg.SetLinesByLeght(
            DataController.instance.GetTextActivities("companion_coloring_final_syllable_1")
                .Replace("$1$", DataController.instance.GetTextWords(colorPalette.colors[ correctColor ].color_name.ToLower()).ToLower())
                .Replace("$2$", group)
        );
        UIViewsController.instance.companionMsg.ShowMessage();

        progressBar.SetProgressImmediate(0);
        progressBar.gameObject.SetActive(false);

        PlayInstruction(0);
    }

    private void StopInstruction()
    {
        if (playingInstruction != null)
        {
            StopCoroutine(playingInstruction);
            audioSource.Stop();
            playingInstruction = null;
        }
    }
    private void PlayInstruction(float delay = 0f)
    {
        StopInstruction();

        playingInstruction = StartCoroutine(PlayInstructionCR(delay));
    }
    private void PlayInstruction2()
    {
        StopInstruction();

        playingInstruction = StartCoroutine(PlayInstruction2CR());
    }

    /// <summary>
    /// Plays four clips in order after the optional delay, waiting the length of each one, and ends
    /// with the group clip.
    /// </summary>
    IEnumerator PlayInstructionCR(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        audioSource.clip = instructionClip0_SelectColor;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        audioSource.clip = instructionClip1_Color;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        audioSource.clip = instructionClip2_PaintObject;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        audioSource.clip = instructionClip_Letter;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        playingInstruction = null;
    }
    /// <summary>
    /// Plays the retry prompt and then repeats the group clip, so the player hears which group to
    /// look for again.
    /// </summary>
    IEnumerator PlayInstruction2CR() // When fails
    {
        audioSource.clip = instructionClip3_PaintObject;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        audioSource.clip = instructionClip_Letter;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        playingInstruction = null;
    }

    /// <summary>
    /// The fill view reports progress as a fraction and the bar takes percent, so 0.5 becomes 50.
    /// </summary>
    void OnDrawingProgressChange(float progress)
    {
        progressBar.SetProgress(progress * 100);
    }

    void OnDrawingCompleted()
    {
        sound_right.Play();
        fillView.GetComponent<AnimatedScaleHL>().Bump();

        StartCoroutine(this.NextLevelTransition());
    }

    /// <summary>
    /// Waits for the congratulation clip plus one second before ending the challenge or moving to
    /// the next step.
    /// </summary>
    IEnumerator NextLevelTransition()
    {
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        audioSource.Play();

        yield return new WaitForSeconds(audioSource.clip.length + 1);

        // Ends after TOTAL_STEPS (5) rounds, as many as the level bar shows, even though
        // steps holds more words. The modulo in SetStep allows any length.
        if (current_step == TOTAL_STEPS - 1)
        {
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();
            UIViewsController.instance.companionMsg.HideMessageNow();
            SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), 1);
        }
        else
        {
            SetStep(current_step + 1);
        }
    }

    /// <summary>
    /// Shows and plays one word, then judges it against correctImage. This parameter shadows the
    /// field, and its default of -1 never matches a slot, so preview calls skip all scoring and
    /// just clear the word afterwards.
    /// </summary>
    IEnumerator ShowObject(int id, int correctImage = -1)
    {
        selectingImage = true;
        StopInstruction();
        disabl = true;

        wordContainer.SetActive(true);

        // The stem and final part are passed as two syllables, so "fox" appears as ZORR and O with
        // the word's single clip.
        syllabeView.SetWord(new string[] { words[ id ].name0, words[ id ].name1 }, new AudioClip[] { audios[ id ] });
        images[ id ].GetComponent<AnimatedScaleHL>().PushUp();
        // Waits for the word view's final-letter sequence to finish before releasing the tap lock.
        yield return StartCoroutine(syllabeView.PlayLastLetterSequence(null));
        selectingImage = false;
        disabl = false;
        images[ id ].GetComponent<AnimatedScaleHL>().PushDown();
        // On a match, both containers hide and the picture moves to over_image, where the fill
        // pattern is painted in the target color.
        if (id == correctImage)
        {
            containers[ wrongImage ].gameObject.SetActive(false);
            containers[ correctImage ].gameObject.SetActive(false);

            over_image.texture = images[ correctImage ].texture;
            fillOverlay.gameObject.SetActive(false);
            fillView.StartPattern(pattern, colorPalette.colors[ correctColor ].color, OnDrawingCompleted, OnDrawingProgressChange);

            sound_right.Play();

            progressBar.gameObject.SetActive(true);

            ChallengeController.instance.SetOptionInCard(currentOptionId, true, "UAC_RSVFV");
        }
        else
        {
            syllabeView.Clear();
            wordContainer.SetActive(false);
            // Only scored taps report a miss and play the retry prompt; previews just clear the
            // word.
            if (correctImage != -1)
            {
                ChallengeController.instance.SetOptionInCard(currentOptionId, false, "UAC_RSVFV");
                sound_wrong.Play();

                PlayInstruction2();
            }
        }
    }
    /// <summary>
    /// Blocks taps, waits 1.5 seconds, and then previews slot 0 and slot 1 in turn, each through
    /// ShowObject.
    /// </summary>
    IEnumerator ShowObjects()
    {
        selectingImage = true;
        yield return new WaitForSeconds(1.5f);
        // Set before the previews; while each preview runs, taps are still blocked by
        // selectingImage.
        colorSelected = true;
        yield return StartCoroutine(ShowObject(0));
        yield return StartCoroutine(ShowObject(1));
    }
    #region Game code

    public void SelectImage(int id)
    {
        if (selectingImage)
        {
            return;
        }

        // A tap before a color is chosen replays the instructions and bumps the palette as a hint.
        if (!colorSelected)
        {
            PlayInstruction();
            colorPalette.GetComponent<AnimatedScaleHL>().Bump();
            sound_wrong.Play();
            return;
        }

        selectingImage = true;
        // Passing the field turns this showing into a scored one.
        StartCoroutine(ShowObject(id, correctImage));
    }
    #endregion

    #region Game cycle
    /// <summary>
    /// Index of the current round into steps.
    /// </summary>
    int current_step = 0;
    string[] steps = null;

    string[] bads = null;

    /// <summary>
    /// Picks the round's word by id modulo the count and scans bads from the same index for the
    /// first word in a different group. The good word also appears in bads, but it is skipped
    /// because its group matches; for example, "fox" (group o) skips "crocodile" and takes the next
    /// word outside group o.
    /// </summary>
    void SetStep(int id)
    {
        current_step = id;
        string ok = steps[ id % steps.Length ];
        string bad = "";
        // Tries at most steps.Length candidates, which equals bads.Length because both arrays come
        // from the same filtered keys.
        for (int i = id; bad == "" && i < id + steps.Length; ++i)
        {

            string key = bads[ i % bads.Length ];
            if (wordMap[ key ].group != wordMap[ ok ].group)
                bad = key;
        }
        NewGame(ok, bad, colorsForObject[ steps[ id % steps.Length ] ]);
        // NewGame has already started the instructions. This call restarts them, because
        // PlayInstruction stops any running sequence first.
        PlayInstruction(0);
    }
    IEnumerator Start()
    {
        UIViewsController.instance.ShowButtonsExit(true);
        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();
        // When an asset bundle manager exists, assets load from bundle paths by language folder;
        // otherwise they load from AssetBundle folders, with word sounds taken from the shared
        // object-name folder.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Final_Syllable_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Final_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Final_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // Only these three instruction clips are fixed; the color clip and letter clip are set per
        // round in NewGame.
        instructionClip0_SelectColor = vfs.Get<AudioClip>("Sounds/Instructions/i0_select_color");
        instructionClip2_PaintObject = vfs.Get<AudioClip>("Sounds/Instructions/i2_paint_object");
        instructionClip3_PaintObject = vfs.Get<AudioClip>("Sounds/Instructions/i3_paint_object");

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(
            new NorriRex.Level[] {
                new NorriRex.Level(1, TOTAL_STEPS)
            }, 0
        );
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        // vals is a lazy query, and each ToArray builds its own array, so steps and bads are
        // shuffled independently.
        var vals = wordMap.Keys.Where(k =>
            (DataController.instance.FromChile() ? !latamOnly.Contains(k) : !chileOnly.Contains(k)))
            ;
        steps = vals.ToArray();

        bads = vals.ToArray();

        MathUtils.Shuffle(steps);
        MathUtils.Shuffle(bads);

        // Defers the first round by one frame.
        yield return null;

        SetStep(0);
    }
    #endregion
}
