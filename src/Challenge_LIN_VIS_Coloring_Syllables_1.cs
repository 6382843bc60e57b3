/*
 * Runs a round-based activity in which one word from goodWords and one from badWords are shown as
 * two images in random slots, and the player first picks a palette colour and then the image whose
 * syllables match. NewGame loads each slot's texture, syllables and clips and asks the palette for
 * options. The palette's first callback starts ShowObjects, which previews both words. After that,
 * SelectImage runs ShowObject for the tapped slot. A correct pick hands the fill pattern to
 * fillView, whose completion advances through SetStep until the shuffled step list ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Coloring_Syllables_1 : Challenge  {
  private void Swap<T>(ref T a, ref T b){
    T c = b;
    b = a;
    a = c;
  }

    private class Word{
        public string[] syllabes;
    }
    /// <summary>
    /// Every key here must also exist in colorsForObject, because SetStep looks up each step's
    /// colour there. Each key also names its image, fill pattern and syllable clips.
    /// </summary>
    Dictionary<string, string[]> goodWords = new Dictionary<string, string[]>{
        {"blouse", new string[]{"BLU", "SA"}},
        {"necklace", new string[]{"CO", "LLAR"}},
        {"glasses", new string[]{"LEN", "TES"}},
        {"skirt", new string[]{"FAL", "DA"}},
        {"sandals", new string[]{"CHA", "LAS"}}
      };
    /// <summary>
    /// Values index colorPalette.colors through the colour constants below.
    /// </summary>
    Dictionary<string, int> colorsForObject = new Dictionary<string, int>{
        {"blouse", Yellow},
        {"skirt", Pink},
        {"glasses", Coffee},
        {"necklace", Blue},
        {"sandals", Green}
    };
    /// <summary>
    /// Blue, Green and Orange form the option set passed to GenerateColors in NewGame.
    /// </summary>
    const int Blue = 0;
    const int Green = 1;
    const int Orange = 2;
    const int Pink = 9;
    const int Red = 4;
    const int Yellow = 5;
    const int Brown = 6;
    const int Black = 7;
    const int Coffee = 8;

  
    /// <summary>
    /// Each array's length sets how many clips LoadSyllabeAudios fetches; for example, "shoes"
    /// loads Sounds/shoes_0 through Sounds/shoes_3.
    /// </summary>
    Dictionary<string, string[]> badWords = new Dictionary<string, string[]>{
        {"pants", new string[]{"PAN", "TA", "LÓN"}},
        {"bag", new string[]{"CAR", "TE", "RA"}},
        {"shoes", new string[]{"ZA", "PA", "TI", "LLAS"}},
        {"dress", new string[]{"VES", "TI", "DO"}},
        {"socks", new string[]{"CAL", "CE", "TI", "NES"}},
        {"earring", new string[]{"A", "RE", "TE"}}
    };

    enum UsageType{
      General,
      Chile,
      Latam
    }

    /// <summary>
    /// Words absent from this map survive both filters in Start. Chile words are dropped for
    /// players not from Chile, and Latam words for players from Chile.
    /// </summary>
    Dictionary<string, UsageType> wordUsageInfo = new Dictionary<string, UsageType>{
        {"sandals", UsageType.Chile},
        {"shoes", UsageType.Chile},
        {"bag", UsageType.Chile},
        {"socks", UsageType.Latam},
        {"earring", UsageType.Latam}
    };

    Dictionary<string, string[]> latam = new Dictionary<string, string[]>{
        {"pants", new string[]{"PAN", "TA", "LON"}},
        {"bag", new string[]{"CAR", "TE", "RA"}},
        {"shoes", new string[]{"ZA", "PA", "TI", "LLAS"}},
        {"dress", new string[]{"VES", "TI", "DO"}}
    };
    public GameObject wordContainer;
    public WordSyllabeView syllabeView;
    public LinearProgressBar progressBar;
    public Challenge_VIS_NAT_1.ColorPalette colorPalette;
    public Challenge_VIS_NAT_1.FillView fillView;
    public Transform fillOverlay;
    /// <summary>
    /// Slot indices re-rolled in each NewGame; once set, one is 0 and the other 1.
    /// </summary>
    private int correctImage;
    private int wrongImage;
    /// <summary>
    /// Indexed by slot, not by word, so entry 0 belongs to whichever word was placed in slot 0 this
    /// round.
    /// </summary>
    string[][] syllabes = new string[2][];
    AudioClip[][] audios = new AudioClip[2][];
    Texture2D pattern;


    public RawImage[] images;
    public RectTransform[] split_rects;
    public RectTransform single_rect;
    public RectTransform[] containers;
    public Transform drawingView;

    VFS vfs;

    public RawImage over_image;

    /// <summary>
    /// Fetches clip i from Sounds/{word}_{i} for i from 0 to n-1, so the clip array matches the
    /// syllable array handed to syllabeView.SetWord.
    /// </summary>
    AudioClip[] LoadSyllabeAudios(string word, int n){
      AudioClip[] clips = new AudioClip[n];
      for(int i = 0; i < n; i++){
        clips[i] = vfs.Get<AudioClip>(string.Format("Sounds/{0}_{1}", word, i));
      }
      return clips;
    }

    /// <summary>
    /// Stays false until ShowObjects passes its delay; meanwhile SelectImage rejects taps and
    /// replays the instructions.
    /// </summary>
    bool colorSelected = false;
    int correctColor = -1;

    string currentOptionId;

    /// <summary>
    /// Resets a container to its split layout rect at the start of each round.
    /// </summary>
    void CopyTransform(RectTransform dst, RectTransform src){
        dst.position = src.position;
        dst.sizeDelta = src.sizeDelta;
        dst.localScale = src.localScale;
        dst.anchorMin = src.anchorMin;
        dst.anchorMax = src.anchorMax;
        dst.offsetMin = src.offsetMin;
        dst.offsetMax = src.offsetMax;
    }
  
    
  AudioClip instructionClip0_SelectColor;
  AudioClip instructionClip1_Color;
  AudioClip instructionClip2_PaintObject;
  AudioClip instructionClip3_PaintObject;
  public AudioSource audioSource;
  Coroutine playingInstruction = null;
  void NewGame(string word_right, string word_wrong, int color){
    currentOptionId = word_right;

    colorSelected = false;

    correctColor = color;
    fillOverlay.gameObject.SetActive(true);
    containers[wrongImage].gameObject.SetActive(true);
    containers[correctImage].gameObject.SetActive(true);
    // For example, Random.value 0.7 puts the correct word in slot 0 and the distractor in slot 1,
    // while 0.3 swaps them.
    correctImage = Random.value > 0.5f ? 0 : 1;
    wrongImage = 1 - correctImage;

    images[correctImage].texture = vfs.Get<Texture>("Images/" + word_right);
    images[wrongImage].texture = vfs.Get<Texture>("Images/" + word_wrong);

    syllabes[correctImage] = goodWords[word_right];
    syllabes[wrongImage] = badWords[word_wrong];

    audios[correctImage] = LoadSyllabeAudios(word_right, syllabes[correctImage].Length);
    audios[wrongImage]   = LoadSyllabeAudios(word_wrong, syllabes[wrongImage].Length);

    // The first callback starts the syllable preview, and the second replays the instructions
    // after 1.5 s.
    colorPalette.GenerateColors(color, 3, new int[]{Blue, Green, Orange}, ()=>{
      StartCoroutine(ShowObjects());
    }, ()=>{
      PlayInstruction(1.5f);
    });
    wordContainer.SetActive(false);

    // Read after GenerateColors has run for this round's colour.
    instructionClip1_Color = colorPalette.colorNameCorrect;


    pattern = vfs.Get<Texture2D>("Images/" + word_right + "_fill");

    CopyTransform(containers[0], split_rects[0]);
    CopyTransform(containers[1], split_rects[1]);

    // In Spanish, pink gets a regional word ("rosado" for players from Chile, "rosa" otherwise).
    // Every other colour name goes through GetTextWords and is lower-cased.
    string colorTxt = DataController.lang == DataController.LANGUAGE.ES && correctColor == Challenge_LIN_VIS_Coloring_Syllables_1.Pink ? (DataController.instance.FromChile() ? "rosado" : "rosa") : DataController.instance.GetTextWords(colorPalette.colors[correctColor].color_name.ToLower()).ToLower();
    UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_coloring_syllables_1_intro").Replace("$color$", colorTxt));
    UIViewsController.instance.companionMsg.ShowMessage();

    // Reset and hidden until the correct image is picked in ShowObject.
    progressBar.SetProgressImmediate(0);
    progressBar.gameObject.SetActive(false);

      PlayInstruction(0);
  }
  /// <summary>
  /// Does nothing when no instruction is running; otherwise it stops both the coroutine and the
  /// audio.
  /// </summary>
  void StopInstruction(){
      if(playingInstruction != null){
          StopCoroutine(playingInstruction);
          audioSource.Stop();
          playingInstruction = null;
      }
  }

  void PlayInstruction(float delay = 0){
      StopInstruction();
      playingInstruction = StartCoroutine(PlayInstructionCR(delay));
  }
  void PlayInstruction2(){
      StopInstruction();
      playingInstruction = StartCoroutine(PlayInstruction2CR());
  }

  /// <summary>
  /// Plays the three instruction clips back to back, waiting for each clip's length. It then clears
  /// playingInstruction so StopInstruction skips a finished coroutine.
  /// </summary>
  IEnumerator PlayInstructionCR(float delay = 0){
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
      playingInstruction = null;
  }

  bool selectingImage = false;

  /// <summary>
  /// Blocks taps, waits 1.5 s, marks the colour as chosen, then previews slot 0 and slot 1 in turn.
  /// ShowObject's default correctImage of -1 never equals 0 or 1, so each preview only plays
  /// syllables and clears the word view.
  /// </summary>
  IEnumerator ShowObjects()
  {
    selectingImage = true;
      yield return new WaitForSeconds(1.5f);
      colorSelected = true;

    yield return StartCoroutine(ShowObject(0));
    yield return StartCoroutine(ShowObject(1));
    
  }

  IEnumerator PlayInstruction2CR(){
      audioSource.clip = instructionClip3_PaintObject;
      audioSource.Play();
      yield return new WaitForSeconds(audioSource.clip.length);
      playingInstruction = null;
  }

  string[] steps;
  string[] bads;
  int current_step = 0;
  /// <summary>
  /// Scales 0–1 drawing progress to 0–100; for example, 0.42 becomes 42.
  /// </summary>
  void OnDrawingProgressChange(float progress){
    progressBar.SetProgress(progress * 100);
  }
  void OnDrawingCompleted(){
    sound_right.Play();
    fillView.GetComponent<AnimatedScaleHL>().Bump();
    StartCoroutine(NextLevelTransition());
  }

  /// <summary>
  /// After the congratulation clip plus one second, this either finishes the challenge on the last
  /// step or starts the next step.
  /// </summary>
  IEnumerator NextLevelTransition(){
    ChallengeController.instance.leverBar.IncreaseLevelBar();
    audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
    audioSource.Play();
    yield return new WaitForSeconds(audioSource.clip.length + 1);
    
    // With four filtered steps, the challenge finishes after step 3.
    if(current_step == steps.Length - 1)
    {
      ChallengeController.instance.finishChallenge = true;
      ChallengeController.instance.HideUICanvas();
      ChallengeController.instance.HideProgressBar();
      UIViewsController.instance.companionMsg.HideMessageNow();
      SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());

      yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

      FinishLevelCompleted(GetComponent<Canvas>(), 1);
    }
    else
    {
      SetStep(current_step + 1);
    }
  }
  bool disabl = false;
  public AudioSource sound_wrong;
  public AudioSource sound_right;
    /// <summary>
    /// The correctImage parameter shadows the field: SelectImage passes the field, and ShowObjects
    /// leaves it at -1 to preview.
    /// </summary>
    IEnumerator ShowObject(int id, int correctImage = -1){
      selectingImage = true;
      StopInstruction();
      disabl = true;
    wordContainer.SetActive(true);
    syllabeView.SetWord(syllabes[id], audios[id]);
    // Raised while the syllable sequence plays and lowered after it.
    images[id].GetComponent<AnimatedScaleHL>().PushUp();
    yield return StartCoroutine(syllabeView.PlaySequence());
      selectingImage = false;

      disabl = false;
    images[id].GetComponent<AnimatedScaleHL>().PushDown();

    // Hides both slots, shows the chosen texture in over_image, and starts painting the pattern in
    // the round's colour. Completion reports to OnDrawingCompleted.
    if(id == correctImage)
    {
      containers[wrongImage].gameObject.SetActive(false);
      containers[correctImage].gameObject.SetActive(false);
      over_image.texture = images[correctImage].texture;
      fillOverlay.gameObject.SetActive(false);
      fillView.StartPattern(pattern, colorPalette.colors[correctColor].color, OnDrawingCompleted, OnDrawingProgressChange);
      sound_right.Play();

      progressBar.gameObject.SetActive(true);

      ChallengeController.instance.SetOptionInCard(currentOptionId, true, "UAC_SOSC1");
    }
    else{
        syllabeView.Clear();
        wordContainer.SetActive(false);
      // Only a real tap records a wrong answer and plays instruction 3; previews just clear the
      // word.
      if(correctImage != -1)
      {
        ChallengeController.instance.SetOptionInCard(currentOptionId, false, "UAC_SOSC1");
        sound_wrong.Play();
        PlayInstruction2();
      }
    }
  }

  /// <summary>
  /// Ignores taps while a presentation runs. Before a colour is chosen, it replays the
  /// instructions, bumps the palette and plays the wrong sound.
  /// </summary>
  public void SelectImage(int id){
      if(selectingImage) return;
      if(!colorSelected) {
          PlayInstruction(0);
          colorPalette.GetComponent<AnimatedScaleHL>().Bump();
          sound_wrong.Play();
          return;
      }
      selectingImage = true;
      StartCoroutine(ShowObject(id, correctImage));
  }

  /// <summary>
  /// Indexes wrap modulo each list's length; for example, with 3 bads, step 4 uses bads[1].
  /// </summary>
  void SetStep(int id){
      current_step = id;
      NewGame(steps[id % steps.Length], bads[id % bads.Length], colorsForObject[steps[id % steps.Length]]);
      // Restarts the instruction sequence NewGame already began.
      PlayInstruction(0);
  }

  /// <summary>
  /// With ABManager present, assets load from bundle roots, both plain and per-language; otherwise
  /// they load from the local challenge folders. Three instruction clips are fixed here, and the
  /// colour clip comes from the palette each round.
  /// </summary>
  IEnumerator Start(){
    vfs = new VFS();
    Challenge.complexity = Challenge.TypeComplexity.Moderate;

    if(ABManager.GetInstance() != null)
    {
      vfs.useAB = true;
      vfs.AddLocation("/");
      vfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
    }
    else
    {
      vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Syllables_1/");
      vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Coloring_Syllables_1/"+DataController.lang.ToString().ToUpper()+"/");
    }
    
    instructionClip0_SelectColor   = vfs.Get<AudioClip>("Sounds/Instructions/i0_select_color");
    instructionClip2_PaintObject   = vfs.Get<AudioClip>("Sounds/Instructions/i2_paint_object");
    instructionClip3_PaintObject   = vfs.Get<AudioClip>("Sounds/Instructions/i3_paint_object");

    //set challenge as started for metrics
    ChallengeController.instance.challengeInitiated = true;
    ChallengeController.instance.PlayTimer();
    ChallengeController.instance.ShowUICanvas();
    //set level bar
    ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 5) }, 0, false);

    // Step and distractor lists come from the dictionary keys and are then region-filtered. For a
    // player from Chile, all five goodWords remain, while bads drop socks and earring, leaving
    // four; otherwise, sandals, bag and shoes are dropped.
    steps = new string[goodWords.Count];
    goodWords.Keys.CopyTo(steps, 0);

    bads = new string[badWords.Count];
    badWords.Keys.CopyTo(bads, 0);

    if(DataController.instance.FromChile())
    {
      steps = steps.Where(w => !wordUsageInfo.ContainsKey(w) || wordUsageInfo[w] != UsageType.Latam).ToArray();
      bads = bads.Where(w => !wordUsageInfo.ContainsKey(w) || wordUsageInfo[w] != UsageType.Latam).ToArray();
    }
    else
    {
      steps = steps.Where(w => !wordUsageInfo.ContainsKey(w) || wordUsageInfo[w] != UsageType.Chile).ToArray();
      bads = bads.Where(w => !wordUsageInfo.ContainsKey(w) || wordUsageInfo[w] != UsageType.Chile).ToArray();
    }

    MathUtils.Shuffle(steps);
    MathUtils.Shuffle(bads);
    // Waits one frame before the first round.
    yield return null;
    SetStep(0);
  }
}
