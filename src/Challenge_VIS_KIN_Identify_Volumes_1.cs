/*
 * Runs a picture-to-volume matching round: a shuffled photo of an object is shown, the companion
 * asks which volume it resembles, and the child picks one shape button among 3, 4 or 6. Start sets
 * up asset lookup and the picture queue, then PlayIntro leads to StartGame, PlayNewOptionSound and
 * CreateButtons, which wires each button to CorrectAnswer or WrongAnswer. A correct pick plays
 * feedback, advances level and imageIndex, and calls SetNewOption, which loads the next picture
 * and asks again until every level is done. The answer fields level, currentLevelRepeats,
 * imageIndex and currentOption are shared by these coroutines and set the button count and the
 * expected answer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

public class Challenge_VIS_KIN_Identify_Volumes_1 : Challenge
{
  #region debug
  public bool debug = false;
  /// <summary>
  /// Copied into Time.timeScale in Start, so any value other than 1 speeds up or slows down every
  /// WaitForSeconds and Time.deltaTime-driven fade in this round.
  /// </summary>
  float debugTime = 1;
  #endregion debug

  static int INTRO_CLIP_INDEX = 0;
  static int QUESTION_1_CLIP_INDEX = 1;

  static string INTRO_CLIP = "companion_help_me_recognize_volumes";
  static string QUESTION_1_CLIP = "companion_which_volume_similar_to_image";
  static string QUESTION_2_CLIP = "companion_which_pattern_similar_to_image";

  int level;
  /// <summary>
  /// Maps picture asset names to volume asset names; the values double as sprite and audio names
  /// for the buttons. Two keys share "cylinder", so the shape list has 9 distinct entries for 10
  /// pictures.
  /// </summary>
  Dictionary<string, string> options = new Dictionary<string, string> {
    { "bowl", "hemisphere" },
 { "building", "cube" },
 { "donut", "torus" },
 { "house", "prysm" },
 { "icecream_cone", "cone" },
 { "moon", "sphere" },
 { "desert_pyramid", "pyramid" },
 { "silos", "cylinder" },
 { "truck", "cuboid" },
 { "water_tank", "cylinder" }
  };
  /// <summary>
  /// Correct answers needed per level: level 0 shows 3 buttons, level 1 shows 4, level 2 shows 6,
  /// for 2 + 2 + 3 = 7 questions in all.
  /// </summary>
  int[] questionsByLevel = new int[] { 2, 2, 3 };

  [Header("World UI")]
  public FadingUI checkmark;
  public FadingUI errormark;
  public Button nextButton;
  public FadingUI nextButtonFading;
  public Image pictureHolderImage;
  public Transform pictureHolder;

  [Header("Sounds")]
  AudioSource audioSource;
  AudioClip currentOptionClip;
  new AudioSource musicAudioSource;
  AudioClip tryAgainClip;

  string[] imageQueue;
  string currentOption;

  int currentLevelRepeats;
  public GameObject threeButtonsValues, fourButtonsValues, sixButtonsValues;

  VFS vfs;

  string[] shapes;
  int imageIndex = 0;

  int indexOpt = 0;

  bool firstOption = true;
  bool firstPicture = true;

  public AudioSource wrongAudio;
  public AudioSource rightAudio;

  public enum cards
  {
    UAC_RCVPRV
  }
  ClickUI correctButton;

  public enum VisualRecognitionTypeBase
  {
    SHAPE,
    PATTERN
  }

  public enum VisualRecognitionType
  {
    TRIANGLE,
    SQUARE,
    CIRCLE,
    STAR,
    ZIGZAG,
    WAVES,
    SPIRAL,
    ARC,
    CONCENTRIC_CIRCLES,
    INTERSECTED_CIRCLES,
    DOTTED_LINES,
    PERSPECTIVE_LINES,
    PARALLEL_LINES,
    PERPENDICULAR_LINES,
    PERSON,
    GROUP
  }

  /// <summary>
  /// Data holder for a picture's base kind, pattern type and achievement id; played starts false in
  /// the constructor.
  /// </summary>
  public class VisualRecognitionPicture
  {
    public VisualRecognitionTypeBase typeBase;
    public VisualRecognitionType type;
    public string pictureName;
    public string acchievementId;
    public bool played;
    public VisualRecognitionPicture(VisualRecognitionTypeBase typeBase, VisualRecognitionType type, string pictureName, string acchievementId)
    {
      this.typeBase = typeBase;
      this.type = type;
      this.pictureName = pictureName;
      this.acchievementId = acchievementId;
      this.played = false;
    }
  }

  #region AUX METHODS
  /// <summary>
  /// Closes the round: hides the banner, flags the challenge as finished, shows the level-completed
  /// view and after timeShowLevelCompleted seconds finishes it. Runs only from the next button's
  /// listener.
  /// </summary>
  IEnumerator EndView()
  {
    UIViewsController.instance.companionMsg.HideMessageNow();
    ChallengeController.instance.finishChallenge = true;
    ChallengeController.instance.HideUICanvas();
    ChallengeController.instance.HideProgressBar();
    UIViewsController.instance.companionMsg.HideMessageNow();
    SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
    yield return new WaitForSeconds(timeShowLevelCompleted);
    FinishLevelCompleted(GetComponent<Canvas>(), 1);
  }
  #endregion
  protected void Start()
  {
    audioSource = GetComponent<AudioSource>();
    UIViewsController.instance.companionMsg.SetBannerWhite();

    Challenge.complexity = Challenge.TypeComplexity.Moderate;

    // With the default debugTime of 1 this keeps normal speed.
    Time.timeScale = debugTime;

    vfs = new VFS();

    // With an asset-bundle manager present, assets resolve by name from a language folder first
    // and then the root; otherwise from local asset folders for sounds, images, shapes and
    // localized names.
    if (ABManager.GetInstance() != null)
    {
      vfs.useAB = true;
      vfs.AddLocation("/" + DataController.lang + "/");
      vfs.AddLocation("/");
    }
    else
    {
      vfs.AddLocation("AssetBundle/Sounds/Background Sound/");
      vfs.AddLocation("AssetBundle/Challenges/VIS_KIN_Identify_Volumes_1/images/");
      vfs.AddLocation("AssetBundle/Challenges/VIS_KIN_Identify_Volumes_1/shapes/");
      vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang + "/");
      vfs.AddLocation("AssetBundle/Challenges/VIS_KIN_Identify_Volumes_1/" + DataController.lang + "/");
    }

    tryAgainClip = vfs.Get<AudioClip>("companion_oh_try_again", true);

    // imageQueue holds picture names and shapes holds each volume once; Distinct removes the
    // duplicate "cylinder", so a distractor list never contains the same shape twice.
    imageQueue = options.Keys.ToArray();
    shapes = options.Values.Distinct().ToArray();

    MathUtils.Shuffle(imageQueue);

    // Shows the first picture now, before the intro, so it is visible while the companion speaks;
    // the buttons only appear later from PlayNewOptionSound.
    PrepareOptionsToPlay();
    Challenge.complexity = Challenge.TypeComplexity.Moderate;

    ChallengeController.instance.challengeInitiated = true;
    ChallengeController.instance.PlayTimer();
    ChallengeController.instance.ShowUICanvas();
    // The level bar gets one level whose length is the total question count, 7, and CorrectAnswer
    // fills it one step per correct pick.
    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, questionsByLevel.Sum()) });

    // Must run before PlayIntro reads instructionsCompanion.
    PrepareInstructions();
    StartCoroutine(PlayIntro());

    // The next button only becomes visible after the last level, through ShowNextButton, so this
    // listener ends the round.
    nextButton.onClick.AddListener(delegate
    {
      Debug.Log("<challenge> - FINISH ACTIVITY");
      StartCoroutine(EndView());
      nextButtonFading.FadeOutGroup();
    });
  }

  public void PrepareOptionsToPlay()
  {
    // The expected answer is the volume of the current picture; for example if
    // imageQueue[imageIndex] is "truck", currentOption becomes "cuboid".
    currentOption = options[imageQueue[imageIndex]];
    Debug.Log("<challenge> - PrepareOptionToDisplay() " + currentOption);
    StartCoroutine(SetNewPicture(imageQueue[imageIndex]));
  }

  public void SetNewOption()
  {
    Debug.Log("<challenge> - Setting new option");
    // level reaches questionsByLevel.Length, 3, after the seventh correct answer; at that point no
    // new picture is loaded and only the next button is shown.
    if (level >= questionsByLevel.Length)
    {
      ShowNextButton();
      return;
    }

    PrepareOptionsToPlay();
    // Asks the question again; the picture crossfade from PrepareOptionsToPlay runs at the same
    // time.
    StartCoroutine(StartGame());

    Debug.Log("<challenge> CONTINUE");
    indexOpt++;
  }

  List<AudioClip> instructionsCompanion;
  /// <summary>
  /// Loads the companion clips in the order that INTRO_CLIP_INDEX and QUESTION_1_CLIP_INDEX point
  /// into: intro at 0, volume question at 1, pattern question at 2.
  /// </summary>
  void PrepareInstructions()
  {
    instructionsCompanion = new List<AudioClip>();

    AudioClip a = vfs.Get<AudioClip>(INTRO_CLIP, true);
    instructionsCompanion.Add(a);

    a = vfs.Get<AudioClip>(QUESTION_1_CLIP, true);
    instructionsCompanion.Add(a);

    a = vfs.Get<AudioClip>(QUESTION_2_CLIP, true);
    instructionsCompanion.Add(a);
  }

  IEnumerator PlayIntro()
  {
    // Waits one frame before the first banner is shown.
    yield return null;

    ShowCompanionBanner(instructionsCompanion[INTRO_CLIP_INDEX], DataController.instance.GetTextActivities(INTRO_CLIP));
    // The game starts one second after the intro clip ends.
    yield return new WaitForSeconds(instructionsCompanion[INTRO_CLIP_INDEX].length + 1f);
    StartCoroutine(StartGame());
  }


  public void ShowCompanionBanner(AudioClip clip, string message, float duration = 0)
  {
    UIViewsController.instance.companionMsg.PutInTop();
    UIViewsController.instance.companionMsg.SetDobleLineSize(message);
    UIViewsController.instance.companionMsg.ShowMessage(duration);

    audioSource.clip = clip;
    audioSource.Play();
  }

  IEnumerator PlayNewOptionSound()
  {
    int instructionIndex = QUESTION_1_CLIP_INDEX;
    string questionId = QUESTION_1_CLIP;
    // The banner stays up three seconds longer than the question clip, so it is still visible when
    // the buttons appear.
    ShowCompanionBanner(instructionsCompanion[instructionIndex], DataController.instance.GetTextActivities(questionId), instructionsCompanion[instructionIndex].length + 3);
    yield return new WaitForSeconds(instructionsCompanion[instructionIndex].length);
    // Buttons are built only after the question clip finishes, so the child cannot answer while
    // the question is still playing.
    CreateButtons();
    // On the first question only, a hand hint points at the correct button; CorrectAnswer removes
    // it and clears firstOption.
    if (firstOption )
    {
      Debug.LogWarning("added hand hint");
      UIViewsController.instance.ShowHandHint(correctButton.transform, correctButton.transform, 2f, 25f, true, UIViewsController.HHMode.CLICK);
    }
  }

  public void PlayCongratsSound()
  {
    audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
    audioSource.Play();
  }

  void ShowNextButton()
  {
    nextButtonFading.FadeInGroup();
  }

  /// <summary>
  /// Records the answer and starts the success sequence; the level and picture advance inside
  /// AnimateCorrectAnswer after the feedback sounds.
  /// </summary>
  void CorrectAnswer(ClickUI clickedButton)
  {
    if(firstOption)
    {
      UIViewsController.instance.HideHandHint();
      firstOption = false;
    }
    // Stops further clicks on every shown button so the level bar and the recorded answer cannot
    // be counted twice while the feedback plays.
    foreach (GameObject group in new[] { threeButtonsValues, fourButtonsValues, sixButtonsValues })
    {
      foreach (ClickUI button in group.GetComponentsInChildren<ClickUI>())
      {
        button.GetComponent<ProceduralImage>().raycastTarget = false;
      }
    }
    ChallengeController.instance.leverBar.IncreaseLevelBar();
    StartCoroutine(AnimateCorrectAnswer(clickedButton));
    Debug.Log("<challenge> - CorrectAnswer " + cards.UAC_RCVPRV.ToString() + " " + currentOption);
    // The result is stored under the expected volume name, not the clicked one, for both correct
    // and wrong picks.
    ChallengeController.instance.SetOptionInCard(currentOption, true, cards.UAC_RCVPRV.ToString());
  }

  IEnumerator AnimateCorrectAnswer(ClickUI clickedButton)
  {
    // The shape name is played only after the success sound has ended.
    float tiempo = rightAudio.clip.length;
    // The checkmark was reparented onto the correct button in CreateButtons, so it fades in over
    // that button.
    checkmark.milliseconds = 250;
    checkmark.FadeInGroup();
    rightAudio.Play();
    yield return new WaitForSeconds(tiempo);

    audioSource.clip = clickedButton.audioClip;

    audioSource.Play();

    // Counts correct answers within the current level; for example on level 0 the second correct
    // answer makes the count 2, equal to questionsByLevel[0], so level becomes 1 and the next
    // question shows 4 buttons.
    if (++currentLevelRepeats == questionsByLevel[level])
    {
      Debug.Log("<challenge> - LEVEL UP");
      level++;
      currentLevelRepeats = 0;
    }

    // Runs in parallel, hiding the buttons while the shape name and congratulation play.
    StartCoroutine(DisableButtons());

    // This shorter timing applies to the next fade of the checkmark, and CreateButtons calls
    // AlphaZero before it is reused.
    checkmark.milliseconds = 100;

    yield return new WaitForSeconds(clickedButton.audioClip.length);
    PlayCongratsSound();
    yield return new WaitForSeconds(audioSource.clip.length + 0.5f);
    // The modulo keeps the index inside the 10-entry queue.
    imageIndex = (imageIndex + 1) % imageQueue.Length;
    SetNewOption();
  }

  /// <summary>
  /// A wrong pick does not advance the question or disable the buttons, so the child can try again,
  /// and each wrong click records a false result.
  /// </summary>
  void WrongAnswer(ClickUI clickedButton)
  {
    // The error mark is moved onto the clicked button and stretched to cover it, with the same
    // inset as the checkmark.
    errormark.transform.SetParent(clickedButton.gameObject.transform);
    errormark.transform.localScale = Vector3.one;
    RectTransform rctForm = errormark.GetComponent<RectTransform>();
    rctForm.anchorMin = Vector2.zero;
    rctForm.anchorMax = Vector2.one;
    rctForm.offsetMax = rctForm.offsetMin = Vector2.zero;
    rctForm.offsetMin = new Vector2(0, -2);

    StartCoroutine(AnimateWrongAnswer(clickedButton));
    Debug.Log("<challenge> - WrongAnswer " + cards.UAC_RCVPRV.ToString() + " " + currentOption);
    ChallengeController.instance.SetOptionInCard(currentOption, false, cards.UAC_RCVPRV.ToString());
  }

  IEnumerator AnimateWrongAnswer(ClickUI clickedButton)
  {
    // Fades the error mark in over 0.05 seconds, waits that long, then fades it out over 500 ms
    // while the wrong sound plays.
    float duration = 0.05f;
    float wrongClipDuration = wrongAudio.clip.length;
    wrongAudio.Play();

    errormark.milliseconds = duration;
    errormark.FadeInGroup();
    while (duration > 0)
    {
      duration -= Time.deltaTime;
      yield return null;
    }
    errormark.milliseconds = 500f;
    errormark.FadeOutGroup();

    yield return new WaitForSeconds(wrongClipDuration);

    audioSource.clip = clickedButton.audioClip;

      audioSource.Play();

    // The try-again prompt comes half a second after the clicked shape's name.
    yield return new WaitForSeconds(clickedButton.audioClip.length + 0.5f);

    // Skipped if the try-again clip was not found when Start loaded it.
    if (this.tryAgainClip != null)
    {
      UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextUI(tryAgainClip.name));
      UIViewsController.instance.companionMsg.ShowMessage(this.tryAgainClip.length);

      audioSource.clip = tryAgainClip;
        audioSource.Play();
    }
  }

  /// <summary>
  /// Starts the question coroutine and returns a frame later without waiting for it.
  /// </summary>
  IEnumerator StartGame()
  {
    StartCoroutine(PlayNewOptionSound());

    yield return null;
  }

  /// <summary>
  /// Builds the answer set: the correct volume plus distractors taken from the other shapes after
  /// shuffling, then shuffles the whole set so the correct button's position changes.
  /// </summary>
  void CreateButtons()
  {
    List<string> uniqueShapes = new List<string>();
    uniqueShapes = shapes.ToList();
    uniqueShapes.Remove(currentOption);
    MathUtils.Shuffle(uniqueShapes);

    List<string> optionsToShow = new List<string>();
    optionsToShow.Add(currentOption);

    // Level 0 gives 1 + 2 = 3 options, level 1 gives 1 + 3 = 4, and level 2 gives 1 + 5 = 6, each
    // for the button group of that size. Each group must have at least as many ClickUI children as
    // options, since options are assigned by child index.
    GameObject buttonGroup = sixButtonsValues;
    switch (level)
    {
      case 0:
        buttonGroup = threeButtonsValues;
        uniqueShapes = uniqueShapes.Take(2).ToList();
        break;

      case 1:
        buttonGroup = fourButtonsValues;
        uniqueShapes = uniqueShapes.Take(3).ToList();
        break;

      case 2:
        buttonGroup = sixButtonsValues;
        uniqueShapes = uniqueShapes.Take(5).ToList();
        break;
    }

    optionsToShow.AddRange(uniqueShapes);

    MathUtils.Shuffle(optionsToShow);

    buttonGroup.SetActive(true);
    // Resets the checkmark, which may still be faded in over a button from the previous question.
    checkmark.AlphaZero();
    buttonGroup.GetComponent<FadingUI>().FadeInGroup();

    var buttons = buttonGroup.GetComponentsInChildren<ClickUI>();

    for (int i = 0; i < buttons.Length; i++)
    {
      // The option name is the asset name for both the button sprite and its spoken audio.
      buttons[i].image.sprite = vfs.Get<Sprite>(optionsToShow[i], true);

      if (optionsToShow[i].Equals(currentOption))
      {
        correctButton = buttons[i];
        buttons[i].actionOnClick = (clickUI) => CorrectAnswer(clickUI);
        // The checkmark is parented to the correct button now, so AnimateCorrectAnswer can show it
        // without knowing which button was clicked.
        checkmark.transform.SetParent(buttons[i].transform);
        RectTransform rctForm = checkmark.GetComponent<RectTransform>();
        rctForm.anchorMin = Vector2.zero;
        rctForm.anchorMax = Vector2.one;
        rctForm.offsetMax = rctForm.offsetMin = Vector2.zero;
        rctForm.offsetMin = new Vector2(0, -2);
        checkmark.transform.localScale = Vector3.one;
      }
      else
      {
        buttons[i].actionOnClick = (clickUI) => WrongAnswer(clickUI);
      }

      buttons[i].audioClip = vfs.Get<AudioClip>(optionsToShow[i], true);
      if (optionsToShow[i].Equals(currentOption))
      {
        currentOptionClip = buttons[i].audioClip;
      }

      // Makes every button clickable again, since CorrectAnswer turned raycasts off on all groups.
      buttons[i].GetComponent<ProceduralImage>().raycastTarget = true;

    }
  }

  /// <summary>
  /// Fades out any active button group, then after one second deactivates all three, so the next
  /// CreateButtons starts with no group active.
  /// </summary>
  IEnumerator DisableButtons()
  {
    if (threeButtonsValues.activeSelf)
    {
      threeButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
    }
    if (fourButtonsValues.activeSelf)
    {
      fourButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
    }
    if (sixButtonsValues.activeSelf)
    {
      sixButtonsValues.GetComponent<FadingUI>().FadeOutGroup();
    }

    yield return new WaitForSeconds(1);

    threeButtonsValues.SetActive(false);
    fourButtonsValues.SetActive(false);
    sixButtonsValues.SetActive(false);
  }

  /// <summary>
  /// Maps a pattern type to its icon asset name; each enum member has a case, and a value outside
  /// them returns an empty string.
  /// </summary>
  string GetButtonIconName(VisualRecognitionType visualRecognitionType)
  {
    string iconName = "";
    switch (visualRecognitionType)
    {
      case VisualRecognitionType.ARC:
        iconName = "icon_shape_pattern_arc";
        break;
      case VisualRecognitionType.PERSON:
        iconName = "icon_shape_pattern_people";
        break;
      case VisualRecognitionType.CIRCLE:
        iconName = "icon_shape_pattern_circle";
        break;
      case VisualRecognitionType.CONCENTRIC_CIRCLES:
        iconName = "icon_shape_pattern_circle_concentric";
        break;
      case VisualRecognitionType.DOTTED_LINES:
        iconName = "icon_shape_pattern_line_dotted";
        break;
      case VisualRecognitionType.GROUP:
        iconName = "icon_shape_pattern_group";
        break;
      case VisualRecognitionType.INTERSECTED_CIRCLES:
        iconName = "icon_shape_pattern_circle_intersection";
        break;
      case VisualRecognitionType.PARALLEL_LINES:
        iconName = "icon_shape_pattern_line_paralell";
        break;
      case VisualRecognitionType.PERPENDICULAR_LINES:
        iconName = "icon_shape_pattern_line_perpendicular";
        break;
      case VisualRecognitionType.PERSPECTIVE_LINES:
        iconName = "icon_shape_pattern_line_perspective_3";
        break;
      case VisualRecognitionType.SPIRAL:
        iconName = "icon_shape_pattern_spiral";
        break;
      case VisualRecognitionType.SQUARE:
        iconName = "icon_shape_pattern_rectangle";
        break;
      case VisualRecognitionType.STAR:
        iconName = "icon_shape_pattern_star";
        break;
      case VisualRecognitionType.TRIANGLE:
        iconName = "icon_shape_pattern_triangle";
        break;
      case VisualRecognitionType.WAVES:
        iconName = "icon_shape_pattern_line_wave";
        break;
      case VisualRecognitionType.ZIGZAG:
        iconName = "icon_shape_pattern_line_zigzag";
        break;
      default:
        break;
    }
    return iconName;
  }

  /// <summary>
  /// The first call only swaps the sprite. Later calls clone the holder under the same parent,
  /// crossfade old to new over one second, then make the clone the holder and destroy the old one,
  /// so the next call fades from the picture now on screen.
  /// </summary>
  IEnumerator SetNewPicture(string pictureName)
  {
    if (firstPicture)
    {
      firstPicture = false;
      this.pictureHolderImage.sprite = vfs.Get<Sprite>(pictureName, true);
    }
    else
    {
      GameObject imageUI = Instantiate(pictureHolderImage.gameObject, this.pictureHolderImage.transform.position, Quaternion.identity, this.pictureHolderImage.transform.parent);
      Image newImage = imageUI.GetComponent<Image>();
      newImage.sprite = vfs.Get<Sprite>(pictureName, true);
      Color alphaZero = new Color(1, 1, 1, 0);
      newImage.color = alphaZero;

      imageUI.name = "Image";
      float interpolator = 0;
      float duration = 1;
      while (interpolator < 1)
      {
        interpolator += Time.deltaTime / duration;
        newImage.color = Color.Lerp(alphaZero, Color.white, interpolator);
        pictureHolderImage.color = Color.Lerp(Color.white, alphaZero, interpolator);
        yield return null;
      }
      Image oldImage = this.pictureHolderImage;
      this.pictureHolderImage = newImage;
      Destroy(oldImage.gameObject);
    }
  }
}
