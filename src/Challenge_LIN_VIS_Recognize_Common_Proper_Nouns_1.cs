/*
 * Runs a paragraph-reading exercise in which the player picks a colour button for a noun kind,
 * then selects spans of text that are checked against the words listed for the current paragraph.
 * Start precomputes where each word occurs and loads its clip, wires the selector's selection
 * callback to TestRange, and opens the first paragraph. TestRange marks matches and counts down
 * wordsLeft; when that reaches zero, GoNextLevel advances levelIndex and either opens the next
 * paragraph through NewParagraph or finishes the challenge. locked, foundWords and miskates are
 * the shared round state that these methods reset and test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Recognize_Common_Proper_Nouns_1 : Challenge
{
    [Serializable]
    public class Word
    {
        public string text;
        /// <summary>
        /// Compared with currentMode, so it must equal the index of the button that selects this
        /// kind.
        /// </summary>
        public int    kind;
        public string audioId;
        public string acOption;
        internal AudioClip clip;
        /// <summary>
        /// Set in Start from MathUtils.FindAllWords; TestRange treats each entry as the first
        /// character of one occurrence of text.
        /// </summary>
        internal int[]     indexes;
    }


    [Serializable]
    public class Paragraph
    {
        [TextArea]
        public string   text;
        public Word[]   words;
    }

    public AudioSource  audioSource;
    const string        instructionText = "Lee el texto y subraya los sustantivos según clave de color.";
    const string        instructionAudioName = "LIN_VIS_Recognize_Common_Proper_Nouns_1_Instruction";
    AudioClip           instructionClip;
    public TMP_Selector selector;
    public AudioSource          wordAudioSource;

    public string               testText;
    public string[]             testWords;
    public Paragraph[]          paragraphs;
    public GameObject[]         buttons;
    public Color                buttonSelectColor;



    int          levelIndex;
    Paragraph    currentPattern;

    int          currentMode = -1;


	private VFS vfs;

    void NewParagraph()
    {
     

        miskates = 0;
        audioSource.clip = instructionClip;
        UIViewsController.instance.companionMsg.SetLinesByLeght(instructionText);
        UIViewsController.instance.companionMsg.ShowMessage(0, false);
     	ChallengeController.instance.ShowUICanvas();
        audioSource.Play();

        // Mode -1 matches no button index, so each paragraph starts with every button
        // unhighlighted and a transparent selection colour.
        SelectMode(-1);

        currentPattern = paragraphs[levelIndex];
        selector.SetText(currentPattern.text);
        // wordsLeft counts Word entries, not occurrences: once a word is found it joins
        // foundWords, and no other occurrence of it can match again.
        wordsLeft = currentPattern.words.Length;
        foundWords.Clear();
        locked = false;

    }

    public AudioSource             rightAudio;
    public AudioSource             wrongAudio;

    bool                           locked;
    int                            wordsLeft = 0;
    public int                     maxError = 2;

    IEnumerator GoNextLevel()
    {
        // Locked first so that selections made during the pause and the transition are ignored;
        // NewParagraph unlocks.
        locked = true;
        yield return new WaitForSeconds(1);

        levelIndex++;

        UIViewsController.instance.companionMsg.HideMessageNow();

        if (levelIndex >= paragraphs.Length)
        {
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();

            UIViewsController.instance.companionMsg.HideMessageNow();

            SetCameraElements3DInLevelCompleted(paragraphs.Length,  GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), paragraphs.Length);

        }
        else
        {
            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));
            NewParagraph();
        }

    }

    public void         SelectMode(int index)
    {
        currentMode = index;

        selector.selectionColor = new Color(0, 0, 0, 0);

        for (int i = 0; i < buttons.Length; i++)
        {
            var button = buttons[i];
            if (i == index)
            {
                // The chosen button's child named Color gives the selection colour at half its
                // alpha, e.g. alpha 1 becomes 0.5.
                var color = button.transform.Find("Color").GetComponent<Image>().color;
                color.a *= 0.5f;
                selector.selectionColor = color;
            }

            button.GetComponent<Image>().color = i == index ? buttonSelectColor : new Color(0, 0, 0, 0);
        }
    }



    void TestRange(int a, int b)
    {

        if (locked) return;

        foreach (var c in currentPattern.words)
        {
            foreach (var index in c.indexes)
            {
                // A selection matches when both ends lie within maxError characters of an
                // occurrence, the kind is the chosen one, that occurrence is unmarked and the word
                // is not yet found. For "Lima" at 10 (ends 10 and 13) with maxError 2, a start
                // from 8 to 12 and an end from 11 to 15 are accepted.
                if(Mathf.Abs(index - a) <= maxError && Mathf.Abs(index + c.text.Length - 1 - b) <= maxError && c.kind == currentMode
                   && !selector.Marked(index) && !foundWords.Contains(c))
                {
                    Debug.Log("<ac><challenge> Correct " + c.acOption + " " + c.audioId);
                    ChallengeController.instance.SetOptionInCard(c.audioId.ToLower(), true, c.acOption);
                    lastWord = c;
                    foundWords.Add(c);
                    selector.MarkText(index, index + c.text.Length - 1);
                    rightAudio.Play();
                    wordAudioSource.clip = c.clip;
                    wordAudioSource.PlayDelayed(0.5f);
                    
					ChallengeController.instance.leverBar.IncreaseLevelBar ();
					// A correct find resets the consecutive-miss count that drives the hint below.
					miskates = 0;
                    wordsLeft--;
                    if (wordsLeft == 0)
                    {
                        StartCoroutine(GoNextLevel());
                    }

                    return;
                }
            }
        }

        // Reached only when no listed word matched the selection, so each such selection counts as
        // one miss.
        wrongAudio.Play();

        miskates++;
        // From the third miss in a row, the first unmarked word of the chosen kind not yet found is
        // highlighted as a hint on each further miss until a correct answer resets the count.
        if (miskates >= 3)
        {
            bool highlighted = false;
            foreach (var c in currentPattern.words)
            {
                if (c.kind == currentMode && !foundWords.Contains(c))
                {
                    foreach (var index in c.indexes)
                    {
                        if (!selector.Marked(index))
                        {
                            selector.SetHL(index, index + c.text.Length - 1);
                            highlighted = true;
                            break;
                        }
                    }
                }

                if (highlighted)
                {
                    break;
                }
            }
        }
       

        Debug.Log("<ac><challenge> Incorrect");
		if (lastWord != null)
			ChallengeController.instance.SetOptionInCard (lastWord.audioId.ToLower (), false, lastWord.acOption);
		return;
    }

    /// <summary>
    /// Consecutive misses since the last correct find or the start of the paragraph.
    /// </summary>
    int miskates;
    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		// One progress level per paragraph, numbered from 1, whose target is that paragraph's
		// number of words.
		ChallengeController.instance.leverBar.SetLevelInfo (MathUtils.MapArray (paragraphs, (e, index) => new NorriRex.Level (index+1, e.words.Length)), 0, false);
	
		vfs = new VFS ();
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			vfs.AddLocation ("/");
		} else {

			vfs.AddLocation ("AssetBundle/Challenges/" +  "LIN_VIS_Recognize_Common_Proper_Nouns_1" + "/");
			vfs.AddLocation ("AssetBundle/Challenges/" +  "LIN_VIS_Recognize_Common_Proper_Nouns_1" + "/ES/");
			vfs.AddLocation ("AssetBundle/Objects Names/ES/");
		}
      
	  // Positions and clips are computed once for all paragraphs, so matching later never searches
	  // the text again.
	  foreach (var paragraph in paragraphs)
      {
			foreach (var m in paragraph.words) {
				m.indexes = MathUtils.FindAllWords (paragraph.text, m.text);
				m.clip = vfs.Get<AudioClip> (m.audioId);
			}
      }

        selector.onSelectionEnd = (a, b) =>
        {
            TestRange(a, b);
        };
        instructionClip = vfs.Get<AudioClip>(instructionAudioName);
        NewParagraph();
    }

    Word lastWord;
    /// <summary>
    /// Compared by reference, so each Word object can be found at most once per paragraph.
    /// </summary>
    readonly HashSet<Word> foundWords = new HashSet<Word>();
}
