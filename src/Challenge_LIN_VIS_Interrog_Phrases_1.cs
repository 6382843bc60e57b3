/*
 * Runs a text-selection exercise: the player picks a mode button, then drags across text in a
 * paragraph, and each selection is checked against the words of that mode. Start loads audio
 * through a VFS backed by asset bundles or local folders, finds every occurrence of each word,
 * sets the level bar totals and routes the selector's end-of-selection callback to TestRange.
 * NewLevel plays the instruction and loads the first paragraph. TestRange marks matching
 * occurrences and moves on to the next paragraph, then the next level through GoNextLevel, once
 * wordsLeft reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Interrog_Phrases_1 : Challenge
{
  public AudioSource audioSource;
  public TMP_Selector selector;
  public AudioSource wordAudioSource;
  public string testText;
  public string[] testWords;
  public LevelDef[] levels;
  public GameObject[] buttons;
  public Color buttonSelectColor;

  /// <summary>
  /// levelIndex and paragraphIndex together pick currentPattern; NewLevel resets paragraphIndex to
  /// 0.
  /// </summary>
  private int levelIndex;
  private int paragraphIndex;
  private Paragraph currentPattern;
  private VFS vfs;

  /// <summary>
  /// Allowed distance in characters between each end of a selection and the matching end of an
  /// occurrence.
  /// </summary>
  public int maxError = 2;


  public AudioSource rightAudio, wrongAudio;
  bool handHint = true;

  bool locked;
  /// <summary>
  /// Unmarked occurrences left in the current paragraph; when it reaches zero the game advances.
  /// </summary>
  int wordsLeft;
  Word lastWord;
  /// <summary>
  /// Consecutive wrong selections; a correct one resets it, and from 3 onward the remaining targets
  /// are highlighted.
  /// </summary>
  int mistakes = 0;
  /// <summary>
  /// -1 means no button is active, so no word matches unless its kind is -1.
  /// </summary>
  int currentMode = -1;

  public string challengeSlug = "LIN_VIS_Interrog_Phrases_1";
  

  IEnumerator HideHandHint()
  {
    yield return new WaitForSeconds(4);
      
    UIViewsController.instance.HideHandHint();
  }


  void NewLevel()
  {
    if (handHint)
    {
      // The hint points at the first button, and HideHandHint removes it four seconds later.
      UIViewsController.instance.ShowHandHint(buttons[0].transform, buttons[0].transform, 2, 25, true);
      StartCoroutine(HideHandHint());
    }
          

    audioSource.clip = levels[levelIndex].instructionClip;
          
    Debug.Log("<challenge> - itext: " + levels[levelIndex].instructionText);
    UIViewsController.instance.companionMsg.SetLinesByLeght(levels[levelIndex].instructionText + ".");
    UIViewsController.instance.companionMsg.ShowMessage();
    ChallengeController.instance.ShowUICanvas();
    audioSource.Play();

    paragraphIndex = 0;
    NextParagraph();
  }

  void NextParagraph()
  {
    // Clearing the mode each paragraph makes the selection colour transparent, so the player must
    // pick a button again.
    SelectMode(-1);
    currentPattern = levels[levelIndex].paragraphs[paragraphIndex];
    selector.SetText(currentPattern.text);
    // wordsLeft counts every occurrence, matching the level bar total.
    wordsLeft = currentPattern.words.Sum(w => w.indexes.Length);
    locked = false;
  }

  IEnumerator GoNextLevel()
  {
    // Locking before the wait makes selections ignored during the pause; NextParagraph unlocks
    // again.
    locked = true;
    yield return new WaitForSeconds(1);
    levelIndex++;

    UIViewsController.instance.companionMsg.HideMessageNow();

    // After the last level the challenge ends; otherwise the completion animation plays before the
    // next level starts.
    if (levelIndex >= levels.Length)
    {
      ChallengeController.instance.finishChallenge = true;
      ChallengeController.instance.HideUICanvas();
      ChallengeController.instance.HideProgressBar();
      UIViewsController.instance.companionMsg.HideMessageNow();
      SetCameraElements3DInLevelCompleted(levels.Length, GetComponent<Canvas>());
      yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

      FinishLevelCompleted(GetComponent<Canvas>(), levels.Length);
    }
    else
    {
      yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));
      NewLevel();
    }
  }


  public void SelectMode(int index)
  {
    currentMode = index;

    selector.selectionColor = new Color(0, 0, 0, 0);

    for (int i = 0; i < buttons.Length; i++)
    {
      GameObject button = buttons[i];
      if (i == index)
      {
        // The selection colour comes from the button's "Color" child at half its alpha, so an
        // alpha of 1 becomes 0.5.
        Color c = button.transform.Find("Color").GetComponent<Image>().color;
          
        c.a *= 0.5f;
        selector.selectionColor = c;
      }
      // Only the active button gets buttonSelectColor; all others become transparent.
      button.GetComponent<Image>().color = i == index ? buttonSelectColor : new Color(0, 0, 0, 0);
    }
  }


  void TestRange(int a, int b)
  {
    if (locked) {
      return;
    }

    foreach (var word in currentPattern.words)
    {
      foreach (var i in word.indexes)
      {
          
        // A selection matches when both ends are within maxError characters of an unmarked occurrence and
        // the active mode equals the word's kind; with maxError 2, an occurrence at 10..15 accepts
        // a selection from 8..17 up to 12..13.
        if (Mathf.Abs(i - a) <= maxError && Mathf.Abs(i + word.text.Length - 1 - b) <= maxError && word.kind == currentMode && !selector.Marked(i))
        {
          Debug.Log("<ac><challenge> Correct " + word.acOption + " " + word.audioId);
          ChallengeController.instance.SetOptionInCard(word.audioId.ToLower(), true, word.acOption);

          lastWord = word;
          // Marking the occurrence stops the !Marked check from matching it again.
          selector.MarkText(i, i + word.text.Length - 1);
          rightAudio.Play();
          wordAudioSource.clip = word.clip;
          wordAudioSource.PlayDelayed(0.5f);
          ChallengeController.instance.leverBar.IncreaseLevelBar();
            
              
          
          wordsLeft--;
          mistakes = 0;
          if (wordsLeft == 0)
          {
            paragraphIndex++;
            if (paragraphIndex >= levels[levelIndex].paragraphs.Length)
            {
              StartCoroutine(GoNextLevel());
            }
            else
            {
              NextParagraph();
            }
          }
          // Returning after the first match means one selection marks at most one occurrence.
          return;
        }
      }
    }
          
    wrongAudio.Play();

    mistakes++;
    if (mistakes >= 3) {
      // Highlights every unmarked occurrence of the active mode's words, revealing the answers.
      foreach (var word in currentPattern.words)
      {
        foreach (var i in word.indexes)
        {
          if (word.kind == currentMode && !selector.Marked(i))
          {
            selector.SetHL(i, i + word.text.Length - 1);
          }
        }
      }
    }

    Debug.Log("<ac><challenge> Incorrect");

    // A miss reports the most recent correct word as false on the card; before any correct answer
    // nothing is reported.
    if (lastWord != null)
    {
      ChallengeController.instance.SetOptionInCard(lastWord.audioId.ToLower(), false, lastWord.acOption);
    }
  }

  // Use this for initialization
  void Start () {
    
    Challenge.complexity = Challenge.TypeComplexity.Moderate;

    ChallengeController.instance.challengeInitiated = true;
    ChallengeController.instance.PlayTimer();
    ChallengeController.instance.ShowUICanvas();

    vfs = new VFS();
    // Check if asset bundles are loaded
    if (ABManager.GetInstance() != null)
    {
      vfs.useAB = true;
      vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
      vfs.AddLocation("/");
    }
    else
    {
      // Otherwise fallback to local files
      vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/");
      vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + "ES/");
      vfs.AddLocation("AssetBundle/Objects Names/ES/");
    }

    foreach (var p in levels.SelectMany(l => l.paragraphs))
    {
      foreach (var w in p.words)
      {
        // Occurrence indexes are computed here, before any paragraph is shown, because
        // NextParagraph, TestRange and the level bar rely on them.
        w.indexes = MathUtils.FindAllWords(p.text, w.text);
        w.clip = vfs.Get<AudioClip>(w.audioId, true);
      }
    }

    // Each level's bar total is the sum of occurrences over its paragraphs, so paragraphs with 3
    // and 2 occurrences give a level total of 5; levels are numbered from 1.
    ChallengeController.instance.leverBar.SetLevelInfo(levels.MapArray((e, index) => new NorriRex.Level(index + 1, e.paragraphs.Select(p => p.words.Sum(w => w.indexes.Length)).Sum())));


    selector.onSelectionEnd = (int a, int b) =>
    {
      TestRange(a, b);
    };

                      
    foreach (var l in levels)
    {
      // Instruction clips must be loaded before NewLevel assigns them to audioSource.
      l.instructionClip = vfs.Get<AudioClip>(l.instructionAudioId, true);
    }
    
    NewLevel();

    
  }
  
  [System.Serializable]
  public class Word
  {
    public string text;
    public int kind;
    public string audioId;
    public string acOption;

    internal AudioClip clip;
    internal int[] indexes;
  }
  
  [System.Serializable]
  public class Paragraph
  {
    [TextArea]
    public string text;
    public Word[] words;
  }

  [System.Serializable]
  public class LevelDef
  {
    public string instructionText;
    public string instructionAudioId;
    public Paragraph[] paragraphs;
    public int kind;

    internal AudioClip instructionClip;

  }
}
