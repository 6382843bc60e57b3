/*
 * Runs a coloring exercise on syllable counts. A grid lists every word from the parsed syllable
 * definition, and picking one builds a round of that word followed by the other words with the
 * same number of syllables, in shuffled order. For each word, NextObject shows its picture, plays
 * its syllables and lays out colorCount color buttons, each labeled with a number; the button in
 * the word's own color shows its syllable count. EvaluationCR handles a tap: a wrong choice
 * replays the syllables, and a right one starts the fill drawing. When the drawing completes,
 * NextObjectCR advances to the next word or, after the last one, shows level completion and
 * returns to the grid. The evaluatingColor flag and the stored coroutines are shared by these
 * steps, and TouchButtonExit stops them all.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Coloring_Syllables_2 : Challenge
{
  /// <summary>
  /// Links a word id to the color it is painted with; colorId groups entries that share a color so
  /// NextObject can keep those out of the wrong choices.
  /// </summary>
  [System.Serializable]
  public class ObjectDef
  {
    public string id;
    public Color color;
    public string colorId;
  }

  /// <summary>
  /// Maps each word id to its syllable strings and to the audio clip names played with them;
  /// NextObject reads both dictionaries for every id, so they need the same keys.
  /// </summary>
  [System.Serializable]
  public class SyllablesDefinition
  {
    public Dictionary<string, string[]> text;
    public Dictionary<string, string[]> audios;
  }

  public GameObject wordContainer;
  public WordSyllabeView syllabeView;

  public LinearProgressBar progressBar;
  public Challenge_VIS_NAT_1.FillView fillView;
  public Transform fillOverlay;

  Texture2D pattern;

  public RawImage image;
  public Transform drawingView;

  List<GameObject> colorButtons = new List<GameObject>();
  public GameObject colorItemPrefab;
  public RectTransform colorItemContainer;

  public UIGridGeneric gridGeneric;

  VFS vfs;

  VFS imgVfs;

  public RawImage over_image;

  /// <summary>
  /// Number of color buttons per word, counting the correct one; objectsColors must hold at least
  /// colorCount - 1 entries whose id and colorId differ from the current word's.
  /// </summary>
  public int colorCount =5;
  public ObjectDef[] objectsColors;
  /// <summary>
  /// Ids for the current round: the picked word first, then the shuffled words with the same
  /// syllable count; objectIndex walks through it.
  /// </summary>
  string[] levelObjects;

  SyllablesDefinition syllableDef;

  int objectIndex;
  ObjectDef currentDef;

  bool guiShown;
  bool onGrid;

  public string challengeSlug = "LIN_VIS_Coloring_Syllables_2";
  public string instructionSlug = "companion_coloring_syllables_2_intro";
  public string acSlug = "UAC_SOSC2";


  string currentOptionId;

  Coroutine instructionCR;
  Coroutine evaluationCR;
  Coroutine nextObjectCR;
  AudioClip instr_sound;
  AudioClip instr_grid_sound;

  bool colorSelected;
  int correctColor;

  public AudioSource audioSource;
  public AudioSource sound_wrong;
  public AudioSource sound_right;

  bool showingCompanion;
  bool selectingImage;

  /// <summary>
  /// Set while EvaluationCR runs; color taps are ignored and word taps start no playback while it
  /// is true.
  /// </summary>
  bool evaluatingColor;
  /// <summary>
  /// Counts wrong taps on the current word; NextObject resets it, and from the second mistake on
  /// the enumerated syllable sequence is replayed.
  /// </summary>
  int mistakes;

  /// <summary>
  /// Draws a shortcut only when guiShown is set: one button per word id, stacked 30 pixels apart,
  /// each calling SelectObject directly.
  /// </summary>
  void OnGUI()
  {
    if (!guiShown) return;

    int i = 0;

    foreach (string t in syllableDef.text.Keys)
    {
      if (GUI.Button(new Rect(0, i * 30, 100, 20), t.ToString()))
      {
        SelectObject(t);
      }
      i++;
    }
  }

  /// <summary>
  /// Sets onGrid so TouchButtonExit closes the challenge instead of coming back here; the grid
  /// instruction plays only if Start found its clip.
  /// </summary>
  public void ShowGrid()
  {
    onGrid = true;
    gridGeneric.ShowGrid();
    gridGeneric.RefreshGridValues();

    if (instr_grid_sound != null)
    {
      audioSource.clip = instr_grid_sound;
      UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instr_grid_sound.name));
      UIViewsController.instance.companionMsg.ShowMessage(0);
      audioSource.Play();
    }
  }

  public void HideGrid()
  {
    onGrid = false;
    gridGeneric.ShowGrid(false);
  }

  /// <summary>
  /// Requires objectIndex to be inside levelObjects and the id to be present in objectsColors and
  /// in both syllable dictionaries; a missing objectsColors entry leaves currentDef null and the
  /// color filter below throws.
  /// </summary>
  public void NextObject(bool first = false)
  {
    string id = levelObjects[objectIndex];

    currentOptionId = id;

    fillOverlay.gameObject.SetActive(true);
    image.gameObject.SetActive(true);
    colorItemContainer.gameObject.SetActive(true);

    foreach (var go in colorButtons)
    {
      Destroy(go);
    }

    colorButtons.Clear();

    // The "_fill" texture is kept in pattern for the drawing started after a correct choice.
    image.texture = imgVfs.Get<Texture>(id);
    pattern = imgVfs.Get<Texture2D>(id + "_fill");

    ObjectDef[] objectsColors2 = new ObjectDef[colorCount];
    currentDef = System.Array.Find(objectsColors, o => o.id == id);

    //1-. filter colors different to current object
    var wrongColors = objectsColors.Where(o => { return o.id != id && o.colorId != currentDef.colorId; }).ToArray();

    // 3-. Shuffle wrongColors
    MathUtils.Shuffle(wrongColors);

    // 4-. Add current object and wrong objects
    objectsColors2[0] = currentDef;
    // Slot 0 takes the correct color and the rest take the first shuffled wrong colors; too few
    // wrong colors makes this indexing fail.
    for (int i = 1; i < colorCount; i++)
    {
      objectsColors2[i] = wrongColors[i - 1];
    }

    // 5-. shuffle again
    MathUtils.Shuffle(objectsColors2);


    // The syllable count is the answer that the correct button displays.
    var targetLength = syllableDef.text[id].Length;
    syllabeView.SetWord(syllableDef.text[id],
    syllableDef.audios[id].Select(i => vfs.Get<AudioClip>(i)).ToArray());
    var rands = MathUtils.RandomPermut(colorCount);
    int ix = 0;

    foreach (var oc in objectsColors2)
    {
      var colorGo = Instantiate(colorItemPrefab, colorItemContainer);

      if (oc.id == id)
      {
        colorGo.GetComponent<InteractiveElement>().onClick = OnCorrectColorSelect;
      }
      else
      {
        colorGo.GetComponent<InteractiveElement>().onClick = OnWrongColorSelect;
      }

      colorGo.GetComponentInChildren<Image>().color = oc.color;

      int count = 0;

      // Wrong buttons take the next value of rands plus one, and skip one value when it equals the
      // syllable count. With targetLength 3 and rands starting 2, 0, the first wrong button reads
      // 3, so it moves on and shows 1. Each skip uses an extra entry, which is why ix advances
      // separately from the loop.
      if (id == oc.id)
      {
        count = targetLength;
      }
      else
      {
        count = rands[ix++] + 1;

        if (count == targetLength)
        {
          count = rands[ix++] + 1;
        }
      }

      colorGo.GetComponentInChildren<Text>().text = count.ToString();

      // Tapping a button plays the teacher clip for its number.
      colorGo.GetComponent<InteractiveElement>().audioSource.clip = GetAudioClipTeacherNumber(count.ToString());

      colorButtons.Add(colorGo);
    }
    mistakes = 0;
    // Buttons stay hidden until the syllables have played, and for the first word until the
    // instruction has finished as well, so no answer can come before the word is heard.
    colorItemContainer.gameObject.SetActive(false);

    progressBar.SetProgressImmediate(0);
    progressBar.gameObject.SetActive(false);

    if (first)
    {
      instructionCR = StartCoroutine(PlayWithInstruction());
    }
    else
    {
      syllabeView.Play(() =>
      {
        colorItemContainer.gameObject.SetActive(true);
      });
    }
  }

  /// <summary>
  /// Plays the spoken intro with its caption, waits the clip's length, then plays the word and
  /// reveals the buttons when that playback ends.
  /// </summary>
  private IEnumerator PlayWithInstruction()
  {
    audioSource.clip = instr_sound;
    UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instr_sound.name));
    UIViewsController.instance.companionMsg.ShowMessage(0);
    audioSource.Play();

    yield return new WaitForSeconds(this.instr_sound.length);
    instructionCR = null;
    syllabeView.Play(() =>
    {
      colorItemContainer.gameObject.SetActive(true);
    });
  }

  /// <summary>
  /// For example, if the chosen word has 3 syllables and two other keys also have 3, levelObjects
  /// becomes the chosen id followed by those two in random order, and the level bar gets one level
  /// of 3 steps.
  /// </summary>
  public void SelectObject(string id)
  {
    HideGrid();

    levelObjects = syllableDef.text.Keys.Where(b => syllableDef.text[id].Length == syllableDef.text[b].Length && id != b).ToArray();
    MathUtils.Shuffle(levelObjects);
    levelObjects = new string[] { id }.Concat(levelObjects).ToArray();


    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[]
        { new NorriRex.Level(1, levelObjects.Length) }, 0, false);
    ChallengeController.instance.leverBar.ResetLevelBarAll();
    ChallengeController.instance.ShowProgressBar();


    objectIndex = 0;
    NextObject(true);
  }

  /// <summary>
  /// The drawing's progress value is multiplied by 100 before it reaches the bar.
  /// </summary>
  void OnDrawingProgressChange(float progress)
  {
    progressBar.SetProgress(progress * 100);
  }

  /// <summary>
  /// Waits a second, advances the level bar, plays a random congratulation and waits its length
  /// plus a second. After the last word, the completion scene shows for timeShowLevelCompleted
  /// seconds with showingCompanion set, which makes exit taps ignored, and then the grid returns.
  /// </summary>
  IEnumerator NextObjectCR()
  {
    yield return new WaitForSeconds(1);
    ChallengeController.instance.leverBar.IncreaseLevelBar();
    audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
    audioSource.Play();
    yield return new WaitForSeconds(audioSource.clip.length + 1);
    objectIndex++;
    if (objectIndex == levelObjects.Length)
    {
      showingCompanion = true;
      ChallengeController.instance.HideProgressBar();
      UIViewsController.instance.companionMsg.HideMessageNow();
      ChallengeController.instance.HideUICanvas();
      ChallengeController.instance.HideProgressBar();
      UIViewsController.instance.companionMsg.HideMessageNow();
      SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
      yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
      FinishLevelCompleted(GetComponent<Canvas>(), 1);
      showingCompanion = false;

      ShowGrid();
    }
    else
    {
      NextObject();
    }
  }

  /// <summary>
  /// Passed to fillView as the completion callback; the coroutine is stored so an exit can stop it.
  /// </summary>
  void OnDrawingCompleted()
  {
    sound_right.Play();
    fillView.GetComponent<AnimatedScaleHL>().Bump();
    nextObjectCR = StartCoroutine(NextObjectCR());
  }

  Coroutine wordCoroutine;
  public void OnWordClick()
  {
    // Stops any earlier playback so repeated taps do not overlap the syllable audio; an
    // evaluation's own playback is left to run, as the evaluation waits on it.
    if (wordCoroutine != null && !evaluatingColor)
    {
      StopCoroutine(wordCoroutine);
    }

    if (!evaluatingColor)
    {
      wordCoroutine = StartCoroutine(syllabeView.PlaySequence());
    }
  }

  /// <summary>
  /// Stops word playback and records the answer in the card, then waits a second. A wrong answer
  /// hides the buttons while the syllables replay and shows them again only after the replay ends.
  /// A right answer hides the buttons and the picture, copies the picture into over_image and
  /// starts filling the pattern in the word's color with the progress bar shown.
  /// </summary>
  public IEnumerator EvaluationCR(bool correct)
  {
    if (wordCoroutine != null)
    {
      StopCoroutine(wordCoroutine);
    }

    evaluatingColor = true;

    ChallengeController.instance.SetOptionInCard(currentOptionId, correct, acSlug);
    yield return new WaitForSeconds(1);


    if (!correct)
    {
      mistakes++;
      sound_wrong.Play();
      yield return new WaitForSeconds(1);
      colorItemContainer.gameObject.SetActive(false);


      if (mistakes > 1)
      {
        yield return wordCoroutine = StartCoroutine(syllabeView.PlayEnumeratedSequence());
      }
      else
      {
        yield return wordCoroutine = StartCoroutine(syllabeView.PlaySequence());
      }
      colorItemContainer.gameObject.SetActive(true);
    }
    else
    {
      sound_right.Play();

      colorItemContainer.gameObject.SetActive(false);
      image.gameObject.SetActive(false);
      over_image.texture = image.texture;
      fillOverlay.gameObject.SetActive(false);

      fillView.StartPattern(pattern, currentDef.color, OnDrawingCompleted, OnDrawingProgressChange);
      sound_right.Play();
      progressBar.gameObject.SetActive(true);
    }

    // Cleared on both branches; after a right answer the buttons are already hidden, so no further
    // color taps arrive for this word.
    evaluatingColor = false;
  }

  /// <summary>
  /// Returns false and starts nothing while an evaluation is running; otherwise starts a
  /// wrong-answer evaluation and returns true.
  /// </summary>
  public bool OnWrongColorSelect()
  {

    if (evaluatingColor)
    {
      return false;
    }
    evaluationCR = StartCoroutine(EvaluationCR(false));
    return true;
  }

  /// <summary>
  /// Same guard as OnWrongColorSelect, starting a correct-answer evaluation.
  /// </summary>
  public bool OnCorrectColorSelect()
  {
    if (evaluatingColor)
    {
      return false;
    }

    evaluationCR = StartCoroutine(EvaluationCR(true));
    return true;
  }

  /// <summary>
  /// Ignored during level completion, and closes the challenge when on the grid. During a word, it
  /// stops every stored coroutine, the syllable audio and the drawing, clears evaluatingColor,
  /// returns to the grid and resets the level bar.
  /// </summary>
  public void TouchButtonExit()
  {
    if (showingCompanion) return;
    if (onGrid)
    {
      CloseChallenge(false);
      return;
    }
    if (instructionCR != null)
    {
      StopCoroutine(instructionCR);
      instructionCR = null;
    }
    if (evaluationCR != null)
    {
      StopCoroutine(evaluationCR);
      evaluationCR = null;
    }
    evaluatingColor = false;
    if (wordCoroutine != null)
    {
      StopCoroutine(wordCoroutine);
      wordCoroutine = null;
    }
    if (nextObjectCR != null)
    {
      StopCoroutine(nextObjectCR);
      nextObjectCR = null;
    }

    syllabeView.StopCurrent();

    colorItemContainer.gameObject.SetActive(false);
    fillView.Stop();
    ShowGrid();

    ChallengeController.instance.leverBar.ResetLevelBar();
    ChallengeController.instance.leverBar.HideLevelBar();
  }

  /// <summary>
  /// With an asset bundle manager present, both VFS instances use short bundle paths; otherwise
  /// they point at AssetBundle folders for this challenge and the current language. Both
  /// instruction clips are loaded here, before anything plays them.
  /// </summary>
  void Start()
  {
    UIViewsController.instance.ShowButtonsExit(false);
    vfs = new VFS();
    imgVfs = new VFS();
    Challenge.complexity = Challenge.TypeComplexity.Moderate;
    if (ABManager.GetInstance() != null)
    {
      vfs.useAB = true;
      imgVfs.useAB = true;
      imgVfs.AddLocation("/Images/");
      imgVfs.AddLocation("/SyllablesCommon/");

      vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
      vfs.AddLocation("/");

    }
    else
    {
      vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/");
      vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang.ToString().ToUpper() + "/");
      vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Syllables/");
      vfs.AddLocation("AssetBundle/TextAssets/Definitions/" + DataController.lang.ToString().ToUpper() + "/");

      imgVfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/Images/");
      imgVfs.AddLocation("AssetBundle/Drawings/SyllablesCommon/");
      vfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
    }

    instr_sound = vfs.Get<AudioClip>("Sounds/instructions/" + instructionSlug);
    instr_grid_sound = vfs.Get<AudioClip>("Sounds/instructions/companion_coloring_syllables_2_grid_intro");

    string def = "";
    // The "_latam" definition is used only when the user is not from Chile, the language is ES and
    // that variant exists under Resources; every other case uses the default definition.
    if (DataController.instance.FromChile() || DataController.lang != DataController.LANGUAGE.ES || Resources.Load("Challenges/Definitions/" + DataController.lang + "/" + challengeSlug + "_latam") == null)
    {
      def = vfs.Get<TextAsset>(challengeSlug).text;
    }
    else
    {
      def = vfs.Get<TextAsset>(challengeSlug + "_latam").text;
    }

    this.syllableDef = NotSoSimpleJSON.Parse<SyllablesDefinition>(def);

    ChallengeController.instance.challengeInitiated = true;

    ChallengeController.instance.PlayTimer();

    ChallengeController.instance.ShowUICanvas();

    gridGeneric.customVfs = imgVfs;
    // The grid is built from every word id, and choosing one calls SelectObject.
    gridGeneric.BuildGrid(this.syllableDef.text.Keys.ToList(), SelectObject, acSlug: acSlug);
    ShowGrid();



  }
}
