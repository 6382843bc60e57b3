/*
 * Runs a coloring round in which the player first picks a color from a palette and then taps one
 * of two pictures, one taken from goodWords and one from badWords. Start sets up the asset
 * lookups, shuffles both word lists and calls SetStep, which passes each round's word pair and
 * target color to NewGame. SelectImage acts only after the palette callback has set colorSelected.
 * It spells out the tapped word, and when the right picture is tapped it starts the fill pattern,
 * whose progress drives the bar. OnDrawingCompleted plays a congratulation and then either moves
 * to the next step or closes the challenge. Instruction sequences run through the single
 * playingInstruction handle, so a new one stops the old one first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Coloring_Consonantal_1 : Challenge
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
    /// Keys name the image, fill pattern and sound assets, and values are the words shown when a
    /// picture is tapped. Steps are built from these keys, so every key also needs an entry in
    /// colorsForObject.
    /// </summary>
    Dictionary<string, string> goodWords = new Dictionary<string, string>() {
        {"pelican", "Pelícano"},
        {"penguin", "Pingüino"},
        {"fish", "Pez"},
        {"octopus", "Pulpo"}
    };
    /// <summary>
    /// Distractor words. SetStep cycles through them by index modulo their count, so with four good
    /// words and three bad ones the fourth round reuses the first distractor.
    /// </summary>
    Dictionary<string, string> badWords = new Dictionary<string, string>() {
        {"dolphin", "Delfín"},
        {"jellyfish", "Medusa"},
        {"stingray", "Mantarraya"}
    };

    /// <summary>
    /// Target color for each good word, as an index into colorPalette.colors. NewGame passes it to
    /// the palette and later reads that entry's color and name.
    /// </summary>
    Dictionary<string, int> colorsForObject = new Dictionary<string, int>() {
        {"pelican", Orange},
        {"penguin", Black},
        {"octopus", Purple},
        {"fish", Yellow}
    };
    /// <summary>
    /// Picture slots, 0 or 1, rolled at random in each NewGame call. After that call, wrongImage is
    /// the slot that is not correctImage.
    /// </summary>
    int correctImage, wrongImage;
    /// <summary>
    /// Display word and clip for each slot, filled by NewGame in slot order, so SelectImage can
    /// index them directly with the tapped id.
    /// </summary>
    string[] words = new string[ 2 ];
    AudioClip[] audios = new AudioClip[ 2 ];

    /// <summary>
    /// Set by the palette callback. Until then, SelectImage replays the instructions instead of
    /// accepting a tap.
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

    /// <summary>
    /// Good word of the current round, reported with the result of each tap through
    /// SetOptionInCard.
    /// </summary>
    string currentOptionId;

    #region Instructions

    /// <summary>
    /// Played in order by PlayInstructionCR. Clip 1 is taken from the palette each round, and clip
    /// 3 is the retry prompt after a wrong picture.
    /// </summary>
    AudioClip instructionClip0_SelectColor;
    AudioClip instructionClip1_Color;
    AudioClip instructionClip2_PaintObject;
    AudioClip instructionClip3_PaintObject;

    public AudioSource audioSource;
    Coroutine playingInstruction = null;
    #endregion

    bool disabl;
    public AudioSource sound_wrong;
    public AudioSource sound_right;

    /// <summary>
    /// True while a tapped word is playing, so further taps are ignored until its callback runs.
    /// </summary>
    bool selectingImage;

    private class Word
    {
        public string[] syllabes;
    }

    private void Swap<T>(ref T first, ref T second)
    {
        T temp = second;
        second = first;
        first = temp;
    }

    /// <summary>
    /// Loads clips named "Sounds/&lt;word&gt;_&lt;i&gt;" for i from 0 to n - 1; for "fish" and n =
    /// 2 that is "Sounds/fish_0" and "Sounds/fish_1".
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
    /// Gives dst the same layout as src. NewGame uses it to put both picture containers back into
    /// the split layout each round.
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
    /// Resets the per-round state before the palette is generated: it shows the overlay and
    /// containers again, rerolls the correct slot, and assigns textures, words and clips to the
    /// matching slots.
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
        words[ correctImage ] = goodWords[ word_right ];
        words[ wrongImage ] = badWords[ word_wrong ];
        audios[ correctImage ] = soundsVfs.Get<AudioClip>(word_right);
        audios[ wrongImage ] = soundsVfs.Get<AudioClip>(word_wrong);

        // The first callback unlocks picture taps; the second restarts the instruction sequence
        // after 1.5 seconds.
        colorPalette.GenerateColors(color, 3, new int[] { Blue, Green, Orange }, () => {
            colorSelected = true;
        }, () => {
            PlayInstruction(1.5f);
        });
        wordContainer.SetActive(false);

        // Must come after GenerateColors, which supplies the spoken name of this round's color.
        instructionClip1_Color = colorPalette.colorNameCorrect;

        pattern = vfs.Get<Texture2D>("Images/" + word_right + "_fill");

        CopyTransform(containers[ 0 ], split_rects[ 0 ]);
        CopyTransform(containers[ 1 ], split_rects[ 1 ]);

        // The template's $color$ placeholder is replaced with the localized name of the target
        // color, lower-cased.
        UIViewsController.instance.companionMsg.SetLinesByLeght(
            DataController.instance.GetTextActivities("companion_coloring_consonantal_1_intro")
                .Replace("$color$", DataController.instance.GetTextWords(colorPalette.colors[ correctColor ].color_name.ToLower()).ToLower())
        );
        UIViewsController.instance.companionMsg.ShowMessage();

        progressBar.SetProgressImmediate(0);
        progressBar.gameObject.SetActive(false);

        PlayInstruction(0);
    }

    /// <summary>
    /// Stopping both the coroutine and the audio source keeps an old clip from overlapping the next
    /// sequence. Clearing the handle marks that nothing is running.
    /// </summary>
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
    /// Plays the three instruction clips back to back after the optional delay, waiting the length
    /// of each clip before starting the next.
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

        // Cleared at the end so StopInstruction does not try to stop a finished coroutine.
        playingInstruction = null;
    }
    IEnumerator PlayInstruction2CR()
    {
        audioSource.clip = instructionClip3_PaintObject;
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);

        playingInstruction = null;
    }

    /// <summary>
    /// The fill view reports progress as a fraction and the bar takes percent, so 0.25 becomes 25.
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
    /// Waits for the congratulation clip plus one second before moving on.
    /// </summary>
    IEnumerator NextLevelTransition()
    {
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        audioSource.Play();

        yield return new WaitForSeconds(audioSource.clip.length + 1);

        // steps holds the four good words, so the challenge ends after the fourth round.
        if (current_step == steps.Length - 1)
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

        StopInstruction();
        disabl = true;

        wordContainer.SetActive(true);

        // Splits the word into its first letter and the rest, both upper-cased, so "Pez" becomes
        // "P" and "EZ".
        syllabeView.SetWord(new string[] { words[ id ][ 0 ].ToString().ToUpper(), words[ id ].Substring(1).ToUpper(), }, new AudioClip[] { audios[ id ] });
        images[ id ].GetComponent<AnimatedScaleHL>().PushUp();
        // The tap is judged inside this callback, after the first letter has played.
        syllabeView.PlayFirstLetter(() =>
        {
            disabl = false;
            images[ id ].GetComponent<AnimatedScaleHL>().PushDown();
            selectingImage = false;
            // On the right picture, both choices are hidden and the texture moves to over_image,
            // where the fill pattern is painted in the target color.
            if (id == correctImage)
            {
                ChallengeController.instance.SetOptionInCard(currentOptionId, true, "UAC_RSICP");
                containers[ wrongImage ].gameObject.SetActive(false);
                containers[ correctImage ].gameObject.SetActive(false);

                over_image.texture = images[ correctImage ].texture;
                fillOverlay.gameObject.SetActive(false);
                fillView.StartPattern(pattern, colorPalette.colors[ correctColor ].color, OnDrawingCompleted, OnDrawingProgressChange);

                sound_right.Play();

                progressBar.gameObject.SetActive(true);
            }
            else
            {
                // On the wrong picture the word is cleared and the retry instruction plays; the
                // player can then tap again.
                ChallengeController.instance.SetOptionInCard(currentOptionId, false, "UAC_RSICP");
                syllabeView.Clear();
                wordContainer.SetActive(false);
                sound_wrong.Play();

                PlayInstruction2();
            }
        });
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
    /// Picks the round's words by id modulo each list's length, so id may exceed either list.
    /// </summary>
    void SetStep(int id)
    {
        current_step = id;
        NewGame(steps[ id % steps.Length ], bads[ id % bads.Length ], colorsForObject[ steps[ id % steps.Length ] ]);
        // NewGame has already started the instructions. This call restarts them, because
        // PlayInstruction stops any running sequence first.
        PlayInstruction(0);
    }
    IEnumerator Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();

        Challenge.complexity = Challenge.TypeComplexity.Moderate;

        // When an asset bundle manager exists, assets load from bundle paths by language folder;
        // otherwise they load from AssetBundle folders named after the challenge.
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
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Consonantal_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Consonantal_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Experiences/" + DataController.lang.ToString().ToUpper() + "/");
        }

        instructionClip0_SelectColor = vfs.Get<AudioClip>("Sounds/Instructions/i0_select_color");
        instructionClip2_PaintObject = vfs.Get<AudioClip>("Sounds/Instructions/i2_paint_object");
        instructionClip3_PaintObject = vfs.Get<AudioClip>("Sounds/Instructions/i3_paint_object");

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(
            new NorriRex.Level[] {
                new NorriRex.Level(1, 5)
            }, 0
        );

        // Copies the dictionary keys into arrays, which are then shuffled so each session uses a
        // different order.
        steps = new string[ goodWords.Count ];
        goodWords.Keys.CopyTo(steps, 0);
        bads = new string[ badWords.Count ];
        badWords.Keys.CopyTo(bads, 0);

        MathUtils.Shuffle(steps);
        MathUtils.Shuffle(bads);

        // Defers the first round by one frame.
        yield return null;

        SetStep(0);
    }
    #endregion
}
