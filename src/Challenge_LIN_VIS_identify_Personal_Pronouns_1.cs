/*
 * Runs a text-selection challenge in which the player drags over a paragraph to pick listed words.
 * Start loads word and instruction clips, finds every occurrence of each configured word in each
 * paragraph, sizes the progress bar from those counts and hooks the selector's end-of-selection
 * callback to TestRange. TestRange marks matches and moves to the next paragraph when one is
 * exhausted, or through GoNextLevel to the next level or the end. NewLevel and NewText reset the
 * per-level and per-paragraph state, and locked, wordsLeft and mistakes are shared between these
 * paths.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System;
using TMPro;
using System.Collections.Generic;

public class Challenge_LIN_VIS_identify_Personal_Pronouns_1 : Challenge
{

    //Paragraph object
    [Serializable]
    public class Word
    {
        public string text;
        public string audioId;
        public string acOption;
        [NonSerialized]
        internal AudioClip clip;
    }
    /// <summary>
    /// One occurrence of a Word in a paragraph; index is the character position where it starts,
    /// compared against selections and used for marking.
    /// </summary>
    internal class ParagraphWord
    {
        internal int index;
        internal Word word;
    }

    [Serializable]
    public class Paragraph
    {
        [TextArea]
        public string text;

        /// <summary>
        /// Filled in Start. Occurrences are grouped by the order of the words array, not sorted by
        /// position in the text.
        /// </summary>
        [NonSerialized]
        internal ParagraphWord[] words;
    }

    [Serializable]
    public class LevelDef
    {
        public Paragraph[] paragraphs;
        public string instructionText;
        public string instructionAudioId;
        [NonSerialized]
        internal AudioClip instructionClip;
    }

    public AudioSource audioSource;

    public TMP_Selector selector;

    public AudioSource wordAudioSource;
    public string testText;
    public string[] testWords;
    public Word[] words;

    public LevelDef[] levels;
    /// <summary>
    /// levelIndex picks the LevelDef, and textIndex picks the paragraph within it.
    /// </summary>
    int levelIndex, textIndex;
    LevelDef currentLevel;

    VFS vfs;

    Paragraph currentText;

    public AudioSource rightAudio;
    public AudioSource wrongAudio;

    /// <summary>
    /// Tolerance, in characters, for each end of a selection in TestRange.
    /// </summary>
    public int maxError = 2;

    /// <summary>
    /// Set while GoNextLevel runs so that selections are ignored; NewText clears it.
    /// </summary>
    bool locked = false;
    int wordsLeft;

    /// <summary>
    /// Most recent correct match; wrong selections are reported against it.
    /// </summary>
    ParagraphWord lastWord;

    int currentMode = -1;
    int mistakes = 0;

    /// <summary>
    /// Loads the paragraph at textIndex into the selector and resets the counters. Every paragraph
    /// needs at least one occurrence, since only a match can bring wordsLeft to zero.
    /// </summary>
    void NewText()
    {
        currentText = currentLevel.paragraphs[textIndex];
        selector.SetText(currentText.text);
        wordsLeft = currentText.words.Length;
        locked = false;
        mistakes = 0;
    }

    /// <summary>
    /// Shows the instruction text and plays its clip, then starts at the first paragraph.
    /// </summary>
    void NewLevel()
    {
        currentLevel = levels[levelIndex];
        audioSource.clip = currentLevel.instructionClip;
        UIViewsController.instance.companionMsg.SetLinesByLeght(currentLevel.instructionText);
        UIViewsController.instance.companionMsg.ShowMessage(); ;
        ChallengeController.instance.ShowUICanvas();
        audioSource.Play();
        textIndex = 0;
        NewText();
    }

    /// <summary>
    /// Waits a second, then either ends the challenge after the last level or plays the
    /// level-completed animation and loads the next level. locked stays set until NewText runs, and
    /// after the last level it is never cleared.
    /// </summary>
    IEnumerator GoNextLevel()
    {
        locked = true;
        yield return new WaitForSeconds(1.0f);
        levelIndex++;
        UIViewsController.instance.companionMsg.HideMessageNow();
        if (levelIndex >= levels.Length)
        {
            //Go to level selection screen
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
            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));
            NewLevel();
        }
    }

    /// <summary>
    /// Handles a selection from character a to b. Example: a word at index 10 with 4 letters ends
    /// at 13, and with maxError 2 any selection from 8–12 to 11–15 is accepted. Words already
    /// marked no longer match, so selecting them again does not count again.
    /// </summary>
    void TestRange(int a, int b)
    {
        if (locked)
            return;

        foreach (ParagraphWord w in currentText.words)
        {

            if (!selector.Marked(w.index) && (Mathf.Abs(w.index - a) <= maxError) && (Mathf.Abs(w.index + w.word.text.Length - 1 - b) <= maxError))
            {
                Debug.Log("<ac><challenge> Correct " + w.word.acOption + " " + w.word.audioId);
                ChallengeController.instance.SetOptionInCard(w.word.audioId.ToLower(), true, w.word.acOption);
                lastWord = w;
                selector.MarkText(w.index, w.index + w.word.text.Length - 1);

                rightAudio.Play();
                wordAudioSource.clip = w.word.clip;
                wordAudioSource.PlayDelayed(0.5f);
                ChallengeController.instance.leverBar.IncreaseLevelBar();

                wordsLeft--;

                // A correct match resets the count, so hints need three wrong selections in a row.
                mistakes = 0;

                if (wordsLeft == 0)
                {
                    textIndex++;

                    if (textIndex >= currentLevel.paragraphs.Length)
                    {
                        StartCoroutine(GoNextLevel());
                    }
                    else
                    {
                        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
                        audioSource.Play();
                        NewText();
                    }
                }

                return;
            }
        }

        wrongAudio.Play();
        mistakes++;

        // From the third consecutive miss on, each miss highlights the first unmarked occurrence
        // in currentText.words order, which follows the words array rather than position in the
        // text.
        if (mistakes >= 3)
        {
            foreach (ParagraphWord w in currentText.words)
            {
                if (!selector.Marked(w.index))
                {
                    selector.SetHL(w.index, w.index + w.word.text.Length - 1);
                    break;
                }
            }
        }

        Debug.Log("<ac><challenge> Incorrect");
        // Before any correct match lastWord is null, so nothing is reported.
        if (lastWord != null)
            ChallengeController.instance.SetOptionInCard(lastWord.word.audioId.ToLower(), false, lastWord.word.acOption);
    }

    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();

        vfs = new VFS();
        
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            vfs.AddLocation("/"+ DataController.lang.ToString().ToUpper()+ "/");
            vfs.AddLocation("/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_identify_Personal_Pronouns_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_identify_Personal_Pronouns_1/ES/");
            vfs.AddLocation("AssetBundle/Objects Names/ES/");
        }

        // Clips are loaded before paragraphs are processed; the non-bundle path reads only the ES
        // folders.
        foreach (Word w in words)
        {
            w.clip = vfs.Get<AudioClip>(w.audioId);
        }

        foreach (LevelDef l in levels)
        {
            l.instructionClip = vfs.Get<AudioClip>(l.instructionAudioId);

            // Each configured word is searched for in the lower-cased paragraph text, and every
            // position FindAllWords returns becomes one ParagraphWord.
            foreach (Paragraph p in l.paragraphs)
            {
                // Process words
                p.words = (from w in words from i in MathUtils.FindAllWords(p.text.ToLower(), w.text) select new ParagraphWord { word = w, index = i }).ToArray();
            }
        }

        // Each level entry counts all occurrences across its paragraphs; for example, two
        // paragraphs with 3 and 2 matches give Level(index + 1, 5). This needs the word arrays
        // built above.
        ChallengeController.instance.leverBar.SetLevelInfo(levels.MapArray(
            delegate (LevelDef e, int index)
            {
                return new NorriRex.Level(index + 1, e.paragraphs.Sum(p => p.words.Length));
            }));

        // The callback is set before NewLevel, so selections on the first paragraph already reach
        // TestRange.
        selector.onSelectionEnd = delegate (int a, int b)
        {
            TestRange(a, b);
        };

        NewLevel();
    }
}
