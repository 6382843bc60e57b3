/*
 * Runs a four-round drag-and-drop activity in which each round loads an environment prefab, shows
 * three energy-source icons and three power-plant icons, and waits for a plant to be dropped on a
 * target. Start waits briefly and calls ConfigActivity, which sets up asset lookup, sizes the
 * layout from the canvas width, builds the battery model and starts the first round through
 * StartGame. OnDrop either drives the battery bar or goes straight to OnBatteryAnimationComplete,
 * whose coroutine grades the plant for the current environment. A right plant is built in the
 * scene by PutPowerPlants, which schedules the next StartGame; a wrong one ends in TryAgain, which
 * restores the same round. The shared `count` picks the next stage, and `done` keeps icons hidden
 * while a drop is being handled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Challenge_NAT_VIS_Sources_Energy_p2_1 : Challenge
{
  [Header("Challenge_NAT_VIS_Sources_Energy_1")]
  public string slug = "NAT_VIS_Sources_Energy_1";
  public List<CanvasGroup> canvasGroupList = new List<CanvasGroup>();
  private string UNAME_AC = "NAT_VIS_Sources_Energy_1";
  /// <summary>
  /// Set in Awake, so it points to the most recently awakened instance.
  /// </summary>
  public static Challenge_NAT_VIS_Sources_Energy_p2_1 instance;
  /// <summary>
  /// Accumulates each dropped plant's points and is not reset by ClearGame or TryAgain, so failed
  /// tries count too: dropping crude_oil (-2) and then wind (3) on the meadow leaves 1.
  /// </summary>
  public float score;
  private ProceduralImageGroup m_proceduralImageGroup;
  public HorizontalLayoutGroup m_horizontalLayoutGroup;
  public CanvasGroup m_preloader;
  public BatterySourceEnergy m_batterySourceEnergy;
  public GameObject energyIcon;
  public GameObject plantIcon;
  public GameObject enviromentContainer;
  public GameObject batteryContainer;
  public GameObject iconsButtonsContainer;
  public GameObject powerPlace;
  public GameObject powerPlaceAlt;
  public GameObject dropZone;
  public GameObject dropImageGood;
  public GameObject dropImageBad;
  public GameObject msgBox;
  public Image dropImage;
  public Image msgBoxImage;
  public Text msgBoxText;
  /// <summary>
  /// The four stages, played in array order as `count` advances.
  /// </summary>
  private PowerPlantStage[] powerPlantStages;
  private NorriRex.Level level;
  /// <summary>
  /// Stage of the current round, read by OnDrop to find the matching icon and by the grading
  /// coroutine to choose its messages.
  /// </summary>
  private PowerPlantStage pps;
  private VFS vfs;
  private VFS soundsVfs;
  /// <summary>
  /// Both button lists are replaced with fresh lists on every round in StartGame.
  /// </summary>
  private List<ButtonEnergyIcon> beiList = new List<ButtonEnergyIcon>();
  private List<ButtonPlantIcon> bpiList = new List<ButtonPlantIcon>();
  public RectTransform containerIcons;
  public RectTransform containerPlants;
  public RectTransform dropTarget;
  public RectTransform arrowIcons;
  /// <summary>
  /// Base layout unit, the canvas width divided by 5.5, from which every size and the drop target
  /// position are scaled.
  /// </summary>
  public float blockSize;
  private UnityAction tryAgainCallback;
  private Coroutine audioSeqCoroutine;
  /// <summary>
  /// True from a drop until ClearGame or TryAgainCR resets it; while it is true EnableIcons does
  /// nothing.
  /// </summary>
  private bool done = false;
  /// <summary>
  /// Number of stages started so far, which is also the index of the next stage; reaching 4 ends
  /// the challenge.
  /// </summary>
  private int count = 0;
  /// <summary>
  /// Both constants go to SetOptionInCard to record right and wrong choices.
  /// </summary>
  private const string OPTION_NAME = "LOCATE_POWER_PLANT";
  private const string SLUG_AC2 = "UAC_FEL1P2";

  private void Awake()
  {
    Challenge_NAT_VIS_Sources_Energy_p2_1.instance = this;
    this.m_proceduralImageGroup = this.GetComponent<ProceduralImageGroup>();
    this.tryAgainCallback += new UnityAction(this.EnableIcons);
  }

  private IEnumerator Start()
  {
    yield return new WaitForSeconds(0.2f);
    Challenge.complexity = Challenge.TypeComplexity.Moderate;
    this.ConfigActivity();
  }

  /// <summary>
  /// Builds two lookups, one for prefabs and sprites and one for audio, then sizes the UI and
  /// builds the battery before clearing and starting the first round.
  /// </summary>
  public void ConfigActivity()
  {
    this.vfs = new VFS();
    this.soundsVfs = new VFS();
    // With an asset-bundle manager present, locations are bundle roots with the language folder
    // added before the shared root; otherwise project asset folders are listed.
    if (ABManager.GetInstance() != null)
    {
      this.vfs.useAB = true;
      this.soundsVfs.useAB = true;
      this.vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
      this.vfs.AddLocation("/");
      this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
      this.soundsVfs.AddLocation("/Sounds/");
      this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
    }
    else
    {
      this.vfs.AddLocation("AssetBundle/Power/Power Icons/");
      this.vfs.AddLocation("AssetBundle/Objects/");
      this.vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_Sources_Energy_1/");
      this.vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_Sources_Energy_1/" + DataController.lang.ToString().ToUpper() + "/");
      this.soundsVfs.AddLocation("AssetBundle/Challenges/NAT_VIS_Sources_Energy_1/Sounds/");
      this.soundsVfs.AddLocation("AssetBundle/Challenges/NAT_VIS_Sources_Energy_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
      this.soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
      this.soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Text Words/" + DataController.lang.ToString().ToUpper() + "/");
    }
    // Must run before widthCanvas is read below, because every size in this method derives from
    // it.
    this.GetSizesCanvas(this.gameObject);
    float borderRatio = UIViewsController.instance.GetBorderRatio(this.widthCanvas);
    this.m_proceduralImageGroup.Set(borderRatio, borderRatio * 2f);
    UIViewsController.instance.companionMsg.SetBannerBlueColours();
    // Each stage holds a level number, the environment prefab name, the drop target position in
    // blockSize units, three icons with their possible power levels and three plants with points
    // and type. The desert coal icon's power array has one element, 0, so its level is always 0.
    this.powerPlantStages = new PowerPlantStage[4]
    {
      new PowerPlantStage(1, "meadow_and_hills", new Vector2(1.5f, 0.8f), new EnergyIcon[3]
      {
        new EnergyIcon("wind", new int[2]{ 4, 5 }),
        new EnergyIcon("solar", new int[2]{ 1, 2 }),
        new EnergyIcon("rainfall", new int[2]{ 4, 5 })
      }, new EnergyPlant[3]
      {
        new EnergyPlant("wind", 3f, EnergyPlant.energyType.ideal),
        new EnergyPlant("solar", 1f, EnergyPlant.energyType.acceptable),
        new EnergyPlant("crude_oil", -2f, EnergyPlant.energyType.none)
      }),
      new PowerPlantStage(2, "desert", new Vector2(0.0f, -0.45f), new EnergyIcon[3]
      {
        new EnergyIcon("rainfall", new int[2]{ 0, 1 }),
        new EnergyIcon("coal", new int[1]),
        new EnergyIcon("solar", new int[2]{ 4, 5 })
      }, new EnergyPlant[3]
      {
        new EnergyPlant("solar", 3f, EnergyPlant.energyType.ideal),
        new EnergyPlant("coal", -2f, EnergyPlant.energyType.none),
        new EnergyPlant("wave", -2f, EnergyPlant.energyType.none)
      }),
      new PowerPlantStage(3, "cannon_and_river", new Vector2(0.0f, -0.35f), new EnergyIcon[3]
      {
        new EnergyIcon("rainfall", new int[2]{ 3, 4 }),
        new EnergyIcon("crude_oil", new int[2]{ 2, 3 }),
        new EnergyIcon("hydroelectric", new int[2]{ 3, 4 })
      }, new EnergyPlant[3]
      {
        new EnergyPlant("hydroelectric", 3f, EnergyPlant.energyType.ideal),
        new EnergyPlant("crude_oil", -1f, EnergyPlant.energyType.none),
        new EnergyPlant("gas", -2f, EnergyPlant.energyType.none)
      }),
      new PowerPlantStage(4, "beach_coast", new Vector2(0.0f, -0.75f), new EnergyIcon[3]
      {
        new EnergyIcon("wind", new int[2]{ 4, 5 }),
        new EnergyIcon("gas", new int[2]{ 4, 5 }),
        new EnergyIcon("wave", new int[2]{ 4, 5 })
      }, new EnergyPlant[3]
      {
        new EnergyPlant("wind", 1.5f, EnergyPlant.energyType.ideal),
        new EnergyPlant("gas", -2f, EnergyPlant.energyType.none),
        new EnergyPlant("wave", 1.5f, EnergyPlant.energyType.ideal)
      })
    };
    // Example: a canvas 1100 wide gives blockSize 200, an icon container of 440 by 160 and a 200
    // by 200 drop target.
    this.blockSize = this.widthCanvas / 5.5f;
    this.containerIcons.sizeDelta = new Vector2(this.blockSize * 2.2f, this.blockSize * 0.8f);
    this.energyIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(this.blockSize * 0.6f, this.blockSize * 0.6f);
    this.arrowIcons.sizeDelta = new Vector2(this.blockSize * 0.7f, this.blockSize * 0.7f);
    this.arrowIcons.anchoredPosition = new Vector2(0.0f, -this.blockSize / 2.5f);
    this.containerPlants.sizeDelta = new Vector2(this.widthCanvas, this.blockSize * 1.7f);
    this.plantIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(this.blockSize, this.blockSize);
    this.dropTarget.sizeDelta = new Vector2(this.blockSize, this.blockSize);
    // The circle radius is half the target's side, so the hit area is the circle inscribed in the
    // square target.
    this.dropTarget.GetComponent<CircleCollider2D>().radius = this.blockSize / 2f;
    RectTransform msgBoxRect = this.msgBox.GetComponent<RectTransform>();
    msgBoxRect.sizeDelta = new Vector2(this.blockSize * 3f, this.blockSize * 2.5f);
    msgBoxRect.anchoredPosition = new Vector2(0.0f, this.blockSize);
    GameObject battery = Object.Instantiate<GameObject>(this.vfs.Get<GameObject>("battery"), this.batteryContainer.transform);
    // Only the battery root and its first child get layer 13; deeper children keep the prefab's
    // layers.
    battery.layer = 13;
    battery.transform.GetChild(0).gameObject.layer = 13;
    battery.transform.rotation = Quaternion.Euler(0.0f, 74f, 0.0f);
    GameObject go = Object.Instantiate<GameObject>(this.vfs.Get<GameObject>("models/cylinder/Cylinder"), this.batteryContainer.transform);
    go.transform.localScale = new Vector3(0.2f, 0.35f, 0.2f);
    go.transform.localPosition = new Vector3(0.0f, -0.108f, -0.305f);
    go.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    // Find returns null when no child is called "cells", and reading .gameObject would then throw.
    GameObject cells = go.transform.Find("cells").gameObject;
    this.DestroyChilds(cells);
    this.m_batterySourceEnergy = go.GetComponent<BatterySourceEnergy>();
    // The battery component is taken from the cylinder instance, not from the battery model.
    this.m_batterySourceEnergy.m_audioSource.clip = this.soundsVfs.Get<AudioClip>("dial_up");
    // On tablets the battery moves left by widthCanvas / 2000 world units, for example 1 unit at
    // width 2000.
    if (WelveLorInfo.IsTablet(this.widthCanvas))
    {
      Vector3 position = this.batteryContainer.transform.position;
      position.x -= this.widthCanvas / 2000f;
      this.batteryContainer.transform.position = position;
    }
    ChallengeController.instance.ShowUICanvas();
    // StartGame clears again after its delay, so this first clear only sets the initial hidden
    // state.
    this.ClearGame();
    this.StartCoroutine(this.StartGame(0.5f));
  }

  /// <summary>
  /// Shows the text for the id and plays the matching clip from "Instructions/", returning how long
  /// to wait: the clip length, or 1 second when no clip is found. With onComplete, the callback
  /// runs at once and 0 is returned, so a caller waiting on the result does not pause.
  /// </summary>
  public float ShowCompanionMessage(string i18id, UnityAction onComplete = null)
  {
    AudioClip audioClip = this.soundsVfs.Get<AudioClip>("Instructions/" + i18id);
    UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(i18id));
    float time = 1f;
    if ((bool) audioClip)
    {
      this.aEnv.clip = audioClip;
      this.aEnv.Play();
      time = audioClip.length;
    }
    UIViewsController.instance.companionMsg.ShowMessage(time, false);
    if (onComplete != null)
    {
      onComplete();
      return 0.0f;
    }
    return time;
  }

  /// <summary>
  /// Hides the drop zone and opens the message box with the text and a sprite from "textures/";
  /// returns the clip length, or 5 seconds when no clip is found, for callers to wait on.
  /// </summary>
  public float ShowExplanation(string i18id, string imageName)
  {
    this.dropZone.SetActive(false);
    AudioClip audioClip = this.soundsVfs.Get<AudioClip>("Instructions/" + i18id);
    this.msgBoxText.text = DataController.instance.GetTextActivities(i18id);
    this.msgBoxImage.sprite = this.vfs.Get<Sprite>("textures/" + imageName);
    this.msgBox.SetActive(true);
    float length = 5f;
    if ((bool) audioClip)
    {
      this.aEnv.clip = audioClip;
      this.aEnv.Play();
      length = audioClip.length;
    }
    return length;
  }

  /// <summary>
  /// Keeping the coroutine handle means a new click replaces the sequence that is playing instead
  /// of overlapping it.
  /// </summary>
  public void PlayAudioSeq(AudioClip[] a)
  {
    // Stops only an earlier audio sequence, so other running sequences on this component continue.
    if (this.audioSeqCoroutine != null)
      this.StopCoroutine(this.audioSeqCoroutine);
    this.audioSeqCoroutine = this.StartCoroutine(this.PlayAudioSeqCR(a));
  }

  /// <summary>
  /// Plays the clips back to back, each followed by `pause` seconds; null entries are skipped
  /// without waiting.
  /// </summary>
  private IEnumerator PlayAudioSeqCR(AudioClip[] audio, float pause = 0.5f)
  {
    this.aEnv.Stop();
    foreach (AudioClip c in audio)
    {
      if (!(c == null))
      {
        this.aEnv.clip = c;
        this.aEnv.Play();
        yield return new WaitForSeconds(c.length + pause);
      }
    }
    this.aEnv.clip = null;
  }

  /// <summary>
  /// Plant dragging is switched off whether status is true or false; TryAgainCR calls EnableDrag
  /// afterwards to restore it.
  /// </summary>
  public void SetInteractionEnabled(bool status)
  {
    foreach (CanvasGroup canvasGroup in this.canvasGroupList)
      canvasGroup.interactable = status;
    foreach (ButtonPlantIcon bpi in this.bpiList)
      bpi.DisableDrag();
  }

  /// <summary>
  /// Resets the scene between rounds: the "EnergyIcon" and "PlantIcon" templates survive because
  /// StartGame clones them, while every other button, the environment and any built plants are
  /// destroyed.
  /// </summary>
  private void ClearGame()
  {
    this.done = false;
    this.m_preloader.alpha = 1f;
    this.dropImageBad.SetActive(false);
    this.dropImageGood.SetActive(false);
    this.dropImage.gameObject.SetActive(false);
    this.msgBox.SetActive(false);
    this.DisableIcons();
    this.m_batterySourceEnergy.Reset();
    foreach (Transform child in this.iconsButtonsContainer.transform)
    {
      if (child.name != "EnergyIcon")
        Object.Destroy(child.gameObject);
    }
    foreach (Transform child in this.containerPlants)
    {
      if (child.name != "PlantIcon")
        Object.Destroy(child.gameObject);
    }
    foreach (Transform child in this.enviromentContainer.transform)
      Object.Destroy(child.gameObject);
    if (this.powerPlace != null)
    {
      foreach (Transform child in this.powerPlace.transform)
        Object.Destroy(child.gameObject);
    }
    if (this.powerPlaceAlt != null)
    {
      foreach (Transform child in this.powerPlaceAlt.transform)
        Object.Destroy(child.gameObject);
    }
    this.dropZone.SetActive(true);
    // Stops the looping plant sound that PutPowerPlants started.
    this.sounds[0].Stop();
  }

  private void TryAgain() => this.StartCoroutine(this.TryAgainCR());

  /// <summary>
  /// Restores the same round after a wrong drop instead of rebuilding it: the icons and environment
  /// are kept, any deactivated plant icon except the template is shown again, and icons are enabled
  /// only after the instruction clip ends.
  /// </summary>
  private IEnumerator TryAgainCR()
  {
    this.done = false;
    this.companion.SetActive(false);
    this.dropImage.gameObject.SetActive(false);
    this.dropImageBad.SetActive(false);
    this.dropImageGood.SetActive(false);
    this.msgBox.SetActive(false);
    this.dropZone.SetActive(true);
    this.DisableIcons();
    this.m_batterySourceEnergy.Reset();
    this.SetInteractionEnabled(true);
    foreach (Transform child in this.containerPlants)
    {
      if (!child.gameObject.activeInHierarchy && child.name != "PlantIcon")
        child.gameObject.SetActive(true);
    }
    foreach (ButtonPlantIcon bpi in this.bpiList)
      bpi.EnableDrag();
    yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_take_a_look"));
    this.EnableIcons();
  }

  /// <summary>
  /// Only the first canvas group in the list is shown and made interactable here.
  /// </summary>
  private void EnableIcons()
  {
    if (this.done)
      return;
    this.canvasGroupList[0].alpha = 1f;
    this.canvasGroupList[0].interactable = true;
  }

  /// <summary>
  /// Only alpha changes here; interactable is left as it was.
  /// </summary>
  private void DisableIcons() => this.canvasGroupList[0].alpha = 0.0f;

  /// <summary>
  /// Clears the previous round after the delay, then either finishes the challenge or builds the
  /// next stage.
  /// </summary>
  private IEnumerator StartGame(float startDelay = 0.5f)
  {
    this.DisableIcons();
    yield return new WaitForSeconds(startDelay);
    this.ClearGame();
    UIViewsController.instance.companionMsg.HideMessageNow();
    // Four stages have been started, so the level-complete sequence runs, and finishChallenge then
    // skips the round setup below.
    if (this.count == 4)
    {
      Debug.Log("<challenge> - GAME COMPLETE");
      ChallengeController.instance.finishChallenge = true;
      ChallengeController.instance.HideUICanvas();
      this.SetCameraElements3DInLevelCompleted(2, this.GetComponent<Canvas>());
      yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
      this.FinishLevelCompleted(this.GetComponent<Canvas>(), 2);
    }
    if (!ChallengeController.instance.finishChallenge)
    {
      ChallengeController.instance.ShowUICanvas();
      this.m_horizontalLayoutGroup.enabled = true;
      this.companion.SetActive(false);
      LeanTween.alphaCanvas(this.m_preloader, 0.0f, 1f);
      // The stage is read before `count` is incremented, so count 0 plays stage 1. Example: the
      // desert offset (0, -0.45) with blockSize 200 puts the target at (0, -90).
      this.pps = this.powerPlantStages[this.count];
      this.dropTarget.anchoredPosition = new Vector2(this.pps.dropTargetPosition.x * this.blockSize, this.pps.dropTargetPosition.y * this.blockSize);
      ++this.count;
      GameObject environment = Object.Instantiate<GameObject>(this.vfs.Get<GameObject>("prefabs/" + this.pps.enviroment), this.enviromentContainer.transform);
      // Spots for the built plants are the environment's direct children named "power_place" and
      // "power_place_alt"; if one is missing, the field keeps its earlier value.
      foreach (Transform child in environment.transform)
      {
        if (child.name == "power_place")
          this.powerPlace = child.gameObject;
        else if (child.name == "power_place_alt")
          this.powerPlaceAlt = child.gameObject;
      }
      MathUtils.Shuffle<EnergyIcon>(this.pps.icons);
      this.beiList = new List<ButtonEnergyIcon>();
      foreach (EnergyIcon icon in this.pps.icons)
      {
        // Clones go under the template's parent, so they join the same layout group.
        GameObject go = Object.Instantiate<GameObject>(this.energyIcon, this.energyIcon.transform.parent);
        go.SetActive(true);
        ButtonEnergyIcon beiMono = go.GetComponent<ButtonEnergyIcon>();
        this.beiList.Add(beiMono);
        beiMono.Set(icon, this.vfs.Get<Sprite>(icon.id));
      }
      MathUtils.Shuffle<EnergyPlant>(this.pps.plants);
      this.bpiList = new List<ButtonPlantIcon>();
      foreach (EnergyPlant plant in this.pps.plants)
      {
        GameObject go = Object.Instantiate<GameObject>(this.plantIcon, this.plantIcon.transform.parent);
        ButtonPlantIcon bpiMono = go.GetComponent<ButtonPlantIcon>();
        this.bpiList.Add(bpiMono);
        bpiMono.Set(plant, this.vfs.Get<Sprite>(plant.id));
        go.SetActive(true);
      }
      // During this wait the layout groups place the new icons; disabling them afterwards leaves
      // those positions in place.
      yield return new WaitForSeconds(0.1f);
      foreach (ButtonEnergyIcon bei in this.beiList)
        bei.DisableVerticalLayout();
      this.m_horizontalLayoutGroup.enabled = false;
      // Only the first round plays the voiced instruction and waits its length plus 1 second;
      // later rounds show the text alone for 3 seconds.
      if (this.count == 1)
        yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_take_a_look") + 1f);
      else
      {
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("sources_energy_take_a_look"));
        UIViewsController.instance.companionMsg.ShowMessage(0.0f, false);
        yield return new WaitForSeconds(3f);
      }
      this.EnableIcons();
    }
  }

  /// <summary>
  /// Builds one plant instance on each child spot of the chosen place. Hydroelectric and wave use
  /// the "dam" and "tilda" prefabs, and others use their own id, so wind loads "power_wind". The
  /// next round starts 10 seconds later, and its ClearGame removes these instances and stops the
  /// sound.
  /// </summary>
  private void PutPowerPlants(EnergyPlant ep, bool useAlt = false)
  {
    this.dropZone.SetActive(false);
    string prefabId = ep.idRaw;
    AudioClip audioClip;
    switch (ep.idRaw)
    {
      case "hydroelectric":
        prefabId = "dam";
        audioClip = null;
        break;
      case "wave":
        prefabId = "tilda";
        audioClip = null;
        break;
      default:
        audioClip = null;
        break;
    }
    GameObject place = useAlt ? this.powerPlaceAlt : this.powerPlace;
    foreach (Transform spot in place.transform)
    {
      GameObject go = Object.Instantiate<GameObject>(this.vfs.Get<GameObject>("power_" + prefabId), spot);
      go.transform.localPosition = Vector3.zero;
      // Every branch leaves audioClip null, so the first spot's SoundsHandler supplies the sound;
      // with no spots, a null clip is played.
      if (audioClip == null)
        audioClip = go.GetComponent<SoundsHandler>().GetSound();
      Animator animator = go.GetComponent<Animator>();
      if (animator != null)
      {
        animator.SetInteger("id", 1);
        animator.SetTrigger("go");
      }
      go.GetComponent<ParticlesHandler>().Play();
    }
    this.sounds[0].clip = audioClip;
    this.sounds[0].loop = true;
    this.sounds[0].Play();
    this.StartCoroutine(this.StartGame(10f));
  }

  /// <summary>
  /// In Spanish the source name plays before the amount, using the "_f" amount clip; otherwise the
  /// amount plays first. Example: wind at level 4 plays "amount_high" and then
  /// "energy_source_wind".
  /// </summary>
  public void OnClickIcon(EnergyIcon e)
  {
    if (DataController.lang == DataController.LANGUAGE.ES)
      this.PlayAudioSeq(new AudioClip[2]
      {
        this.soundsVfs.Get<AudioClip>("energy_source_" + e.idRaw),
        this.soundsVfs.Get<AudioClip>("amount_" + e.GetPowerName() + "_f")
      });
    else
      this.PlayAudioSeq(new AudioClip[2]
      {
        this.soundsVfs.Get<AudioClip>("amount_" + e.GetPowerName()),
        this.soundsVfs.Get<AudioClip>("energy_source_" + e.idRaw)
      });
  }

  public void OnClickPlant(EnergyPlant e)
  {
    this.aEnv.Stop();
    this.aEnv.PlayOneShot(this.soundsVfs.Get<AudioClip>("energy_plant_" + e.idRaw));
  }

  /// <summary>
  /// Marks the round done, locks input and shows the dropped sprite. A plant whose id matches an
  /// icon of this stage fills the battery bar to that icon's last power level; any other plant is
  /// graded at once. For example, crude_oil on the meadow has no matching icon.
  /// </summary>
  public void OnDrop(EnergyPlant ep, Sprite spr)
  {
    this.done = true;
    this.SetInteractionEnabled(false);
    this.DisableIcons();
    this.dropImage.sprite = spr;
    this.dropImage.gameObject.SetActive(true);
    this.dropImageGood.SetActive(false);
    this.dropImageBad.SetActive(false);
    EnergyIcon matchingIcon = null;
    foreach (EnergyIcon icon in this.pps.icons)
    {
      if (ep.idRaw == icon.idRaw)
      {
        matchingIcon = icon;
        break;
      }
    }
    if (matchingIcon != null)
      this.m_batterySourceEnergy.SetBar(ep, matchingIcon.GetLastPower());
    else
      this.OnBatteryAnimationComplete(ep);
  }

  public void OnBatteryAnimationComplete(EnergyPlant ep)
  {
    this.StartCoroutine(this.OnBatteryAnimationCompleteCR(ep));
  }

  /// <summary>
  /// Adds the points, pops the companion up from 1 unit below with an elastic ease over 5 seconds,
  /// and grades the plant by environment. Ideal plants are built and lead to the next round; a
  /// wrong plant shows a message and an explanation, waiting for each clip, then calls TryAgain.
  /// </summary>
  private IEnumerator OnBatteryAnimationCompleteCR(EnergyPlant ep)
  {
    this.score += ep.points;
    UIViewsController.instance.companionMsg.HideMessageNow();
    this.aEnv.Stop();
    this.companion.SetActive(true);
    Vector3 position = this.companion.transform.position;
    this.companion.transform.position += Vector3.down * 1f;
    LeanTween.moveY(this.companion, position.y, 5f).setEaseOutElastic();
    switch (this.pps.enviroment)
    {
      case "beach_coast":
        // Both wind and wave are ideal on the coast; wind is built on the alternate place and wave
        // on the main one.
        if (ep.type == EnergyPlant.energyType.ideal)
        {
          this.GoodChoice();
          yield return new WaitForSeconds(2f);
          this.ShowCompanionMessage("sources_energy_high_" + ep.idRaw);
          yield return new WaitForSeconds(2f);
          this.PutPowerPlants(ep, ep.idRaw == "wind");
          break;
        }
        // Only plants of type none get feedback here; any other type ends the coroutine with no
        // retry.
        if (ep.type != EnergyPlant.energyType.none)
          break;
        this.BadChoice();
        yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_not_sustainable"));
        yield return new WaitForSeconds(this.ShowExplanation("sources_energy_high_gas", "huge-gas-oil-processing-plant-with-burning-torches-pipes-distillation-complex"));
        this.TryAgain();
        break;
      case "cannon_and_river":
        if (ep.type == EnergyPlant.energyType.ideal)
        {
          this.GoodChoice();
          yield return new WaitForSeconds(2f);
          this.ShowCompanionMessage("sources_energy_high_" + ep.idRaw);
          yield return new WaitForSeconds(2f);
          this.PutPowerPlants(ep);
          break;
        }
        if (ep.type != EnergyPlant.energyType.none)
          break;
        this.BadChoice();
        // Crude oil gets its own explanation, and any other plant of type none gets the
        // resource-not-available one.
        if (ep.idRaw == "crude_oil")
        {
          yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_not_sustainable"));
          yield return new WaitForSeconds(this.ShowExplanation("sources_energy_high_crude_oil", "crude-oil-hand-due-crude-oil-leak-oil-ans-gas-process"));
        }
        else
        {
          yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_not_sustainable"));
          yield return new WaitForSeconds(this.ShowExplanation("sources_energy_resource_not_available", "huge-gas-oil-processing-plant-with-burning-torches-pipes-distillation-complex"));
        }
        this.TryAgain();
        break;
      case "desert":
        if (ep.type == EnergyPlant.energyType.ideal)
        {
          this.GoodChoice();
          yield return new WaitForSeconds(2f);
          this.ShowCompanionMessage("sources_energy_high_" + ep.idRaw);
          yield return new WaitForSeconds(2f);
          this.PutPowerPlants(ep);
          break;
        }
        if (ep.type != EnergyPlant.energyType.none)
          break;
        this.BadChoice();
        // Wave gets a try-again message with the resource-not-available explanation; other plants
        // of type none get the coal one.
        if (ep.idRaw == "wave")
        {
          yield return new WaitForSeconds(this.ShowCompanionMessage("companion_try_again"));
          yield return new WaitForSeconds(this.ShowExplanation("sources_energy_resource_not_available", "lights-sea-background-waves"));
        }
        else
        {
          yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_not_sustainable"));
          yield return new WaitForSeconds(this.ShowExplanation("sources_energy_low_coal", "coal-power-plant-high-pipes-with-black-smoke-moving-up-polluting-atmosphere"));
        }
        this.TryAgain();
        break;
      case "meadow_and_hills":
        // On the meadow an acceptable plant (solar) still counts as wrong but gets the "better
        // option" message; type none gets the crude-oil explanation.
        if (ep.type != EnergyPlant.energyType.ideal)
        {
          if (ep.type == EnergyPlant.energyType.acceptable)
          {
            this.BadChoice();
            yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_there_is_a_better_option"));
            yield return new WaitForSeconds(this.ShowExplanation("sources_energy_low_solar", "black-rain-abstract-dark-power"));
            this.TryAgain();
            break;
          }
          this.BadChoice();
          yield return new WaitForSeconds(this.ShowCompanionMessage("sources_energy_not_sustainable"));
          yield return new WaitForSeconds(this.ShowExplanation("sources_energy_low_crude_oil", "smoke-from-smoke-stack-representing-pollution"));
          this.TryAgain();
          break;
        }
        this.GoodChoice();
        yield return new WaitForSeconds(2f);
        this.ShowCompanionMessage("sources_energy_high_" + ep.idRaw);
        yield return new WaitForSeconds(2f);
        this.PutPowerPlants(ep);
        break;
      // An unknown environment ends the coroutine without feedback or retry.
      default:
        yield break;
    }
  }

  /// <summary>
  /// Plays the success and a random congratulation clip, advances the level bar and records a
  /// correct choice for the option.
  /// </summary>
  private void GoodChoice()
  {
    Debug.Log("<challenge> - GoodChoice()");
    this.aEnv.PlayOneShot(this.GetAudioClip("Touch/card_success", "EN"));
    this.aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation());
    this.dropImageGood.SetActive(true);
    ChallengeController.instance.leverBar.IncreaseLevelBar();
    ChallengeController.instance.SetOptionInCard(OPTION_NAME, true, SLUG_AC2);
  }

  /// <summary>
  /// Plays the failure clip, shakes the battery and records a wrong choice for the option.
  /// </summary>
  private void BadChoice()
  {
    Debug.Log("<challenge> - BadChoice()");
    this.aEnv.PlayOneShot(this.soundsVfs.Get<AudioClip>("power_fail"));
    this.m_batterySourceEnergy.Shake();
    this.dropImageBad.SetActive(true);
    ChallengeController.instance.SetOptionInCard(OPTION_NAME, false, SLUG_AC2);
  }
}
