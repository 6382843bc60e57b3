/*
 * Runs a repeating quiz round in a 3D theatre: the companion gives a spoken instruction, an
 * instrument sample plays, and the player picks the instrument's name from two or four generated
 * answer buttons. Control flows from Start to PlayIntro, then SetNewOption, PlayNewOptionSound and
 * CreateButtonOptions, and on a correct pick into AnimateCorrectAnswer, which ends by starting
 * SetNewOption again. These coroutines share currentOption, difficult, inGameButtons,
 * companionAnimator and the companionPreparedToPlayInstrument flag. That flag holds playback back
 * until the companion or the platform has reached the front. The wrong-answer path shown here
 * records the miss and plays a sound without starting a new round.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Linq;
using UnityEngine.Analytics;

/// <summary>
/// Each correct answer raises difficult, which picks the button layout and how distractors are
/// chosen. The single level built in Start decides through CheckIfWin when SetNewOption ends the
/// game.
/// </summary>
public class Challenge_MUS_VIS_Musical_Instruments_1 : Challenge
{
	/// <summary>
	/// Indexes into instructionsCompanion, which PrepareInstructions fills in this order: the intro
	/// clip first, then the question clip.
	/// </summary>
	private static int INTRO_CLIP_INDEX = 0;
	private static int QUESTION_1_CLIP_INDEX = 1;

	/// <summary>
	/// Each string serves as the audio asset name under "instructions/" and also as the text key
	/// passed to GetTextActivities, so both assets must share it.
	/// </summary>
	private string INTRO_CLIP = "companion_intro_help_me_discover_musical_instrument";
	private string QUESTION_1_CLIP = "companion_what_musical_instrument";

	/// <summary>
	/// CAMERA_POS_2 is the zoom target during the intro and after each round; CAMERA_POS_3 is the
	/// target while the instrument is being played.
	/// </summary>
	private static Vector3 CAMERA_POS_1 = new Vector3(0.0f, 2.34f, -16.3f);
	private static Vector3 CAMERA_POS_2 = new Vector3(0.0f, 2.34f, -17.73f);
	private static Vector3 CAMERA_POS_3 = new Vector3(0.0f, 2.34f, -18.3f);

	//-----CHALLENGE------
	public AnimateCamera animateCamera;
	public System.Action onCorrectAnswer;
	public System.Action onWrongAnswer;
	/// <summary>
	/// Categories already used in easy rounds (difficult below 3); SetNewOption rejects them, so
	/// each easy round uses a different instrument type.
	/// </summary>
	public List<MusicalInstrumentType> categoriesPlayed = new List<MusicalInstrumentType>();
	/// <summary>
	/// The thirteen-question pool: three WIND, five STRINGS, two PERCUSSION and three KEYS entries.
	/// The five entries with true as their third argument are the same names handled by
	/// ActivateSpecialInstrumentAnimation and the eye-target switch in AnimateCorrectAnswer.
	/// </summary>
	private List<MusicalInstrument> options = new List<MusicalInstrument>()
	{
		new MusicalInstrument("flute", "play_flute", false, "UAC_RIPSTV", MusicalInstrumentType.WIND),
		new MusicalInstrument("pan_flute", "play_pan_flute", false, "UAC_RIPSTV", MusicalInstrumentType.WIND),
		new MusicalInstrument("trumpet", "play_trumpet", false, "UAC_RIPSTV", MusicalInstrumentType.WIND),
		new MusicalInstrument("electric_guitar", "play_electric_guitar", false, "UAC_RIPSTC", MusicalInstrumentType.STRINGS),
		new MusicalInstrument("fiddle", "play_fiddle", false, "UAC_RIPSTC", MusicalInstrumentType.STRINGS),
		new MusicalInstrument("acoustic_guitar", "play_acoustic_guitar", false, "UAC_RIPSTC", MusicalInstrumentType.STRINGS),
		new MusicalInstrument("drum", "play_drum", false, "UAC_RIPSTP", MusicalInstrumentType.PERCUSSION),
		new MusicalInstrument("tambourine", "play_tambourine", false, "UAC_RIPSTP", MusicalInstrumentType.PERCUSSION),
		new MusicalInstrument("harp", "play_harp", true, "UAC_RIPSTC", MusicalInstrumentType.STRINGS),
		new MusicalInstrument("cello", "play_cello", true, "UAC_RIPSTC", MusicalInstrumentType.STRINGS),
		new MusicalInstrument("xylophone", "play_xylophone", true, "UAC_RIPSTT", MusicalInstrumentType.KEYS),
		new MusicalInstrument("organ", "play_organ", true, "UAC_RIPSTT", MusicalInstrumentType.KEYS),
		new MusicalInstrument("piano", "play_piano", true, "UAC_RIPSTT", MusicalInstrumentType.KEYS)
	};
	/// <summary>
	/// Static, so the current question is shared by every instance of this class; the answer
	/// delegates read it when the click happens.
	/// </summary>
	private static MusicalInstrument currentOption;

	[Header("Companion")]
	public CompanionEyes companionEyes;
	public Light companionLight;
	public Animator companionAnimator;
	/// <summary>
	/// Z coordinates: WalkToBack moves the companion to behindScenePosition and WalkToFront to
	/// standScenePosition, keeping x and y unchanged.
	/// </summary>
	public float behindScenePosition = 5.09f;
	public float standScenePosition;
	/// <summary>
	/// Assigned to the companion's Animator by ActivateInstrument once the instrument objects are
	/// shown.
	/// </summary>
	public RuntimeAnimatorController instrumentsPlayerAnimator;

	[Header("AUDIO")]
	public MusicPlayer musicPlayer;
	private AudioClip clapsClip;

	[Header("UI Buttons")]
	public FadingUI buttonNext;
	public AudioButton audioButton;
	public Transform optionsButtonsContainer; //Parent container for all buttons.
	public GameObject[] buttons; //Possible options to fill.
	/// <summary>
	/// Template cloned once per answer button in CreateButtonOptions.
	/// </summary>
	public GameObject optionButtonReference;

	[Header("World")]
	public Transform world;
	public DJMixerLight[] lights;
	public MusicTheatreController musicTheatreController;
	public GameObject confetisContainer;
	public ParticleSystem[] confetis;
	public GameObject platform;
	/// <summary>
	/// Look-at target for the companion's eyes while the special rig greets and after the
	/// performance.
	/// </summary>
	public Transform publicPosition;

	[Header("Special Instrument Animations")]
	public GameObject harpAnimation;
	public GameObject xylophoneAnimation;
	public GameObject organAnimation;
	public GameObject celloAnimation;
	public GameObject pianoAnimation;

	#region CHALLENGE
	/// <summary>
	/// Index into optionsByDifficult, from 0 to 5. Values below 3 mean two buttons whose distractor
	/// shares the answer's type; 3 and above mean four buttons drawn from any instrument.
	/// </summary>
	private int difficult;
	/// <summary>
	/// Static, so the clamp in PrepareOptionsToPlay persists across instances.
	/// </summary>
	private static int questionsToPlay = 13;

	[Header("Instruments")]
	public Transform[] holders;
	public Transform[] chairs;
	public Transform[] platforms;
	public GameObject fiddle;
	public GameObject fiddleBow;
	public GameObject electric_guitar;
	public GameObject acoustic_guitar;
	public GameObject flute;
	public GameObject panflute;
	public GameObject drum;
	public GameObject drum_stick_1;
	public GameObject drum_stick_2;
	public GameObject tambourine;
	public GameObject trumpet;
	public GameObject beltSuit;
	public GameObject harp;
	public GameObject xylophone;
	public GameObject organ;
	public GameObject cello;
	public GameObject piano;

	#endregion

	#region BUTTONS
	/// <summary>
	/// Seconds of sample played before the buttons are built; the same value is the replay length
	/// given to the audio button.
	/// </summary>
	private static int MUSIC_SAMPLE_TIME = 7;
	private static int BUTTON_SHOW_DURATION = 3;

	/// <summary>
	/// Anchor min/max pairs in normalized container space. The two buttons sit side by side, each
	/// 0.475 wide with a 0.05 gap between them.
	/// </summary>
	private static Vector2[][] twoButtons = new Vector2[][]
	{
		new Vector2[] { new Vector2(0.000f, 0.20f), new Vector2(0.475f, 0.75f) },
		new Vector2[] { new Vector2(0.525f, 0.20f), new Vector2(1.00f, 0.75f) }
	};
	/// <summary>
	/// A 2×2 grid: top row from 0.60 to 1.00, bottom row from 0.10 to 0.50, with the same
	/// horizontal split as twoButtons.
	/// </summary>
	private static Vector2[][] fourButtons = new Vector2[][]
	{
		new Vector2[] { new Vector2(0.000f, 0.60f), new Vector2(0.475f, 1.00f) },
		new Vector2[] { new Vector2(0.525f, 0.60f), new Vector2(1.00f, 1.00f) },
		new Vector2[] { new Vector2(0.000f, 0.10f), new Vector2(0.475f, 0.50f) },
		new Vector2[] { new Vector2(0.525f, 0.10f), new Vector2(1.00f, 0.50f) }
	};

	/// <summary>
	/// Maps difficult to a layout; the array length also sets the cap in CorrectAnswer. For
	/// example, difficult 2 gives two buttons and difficult 3 gives four.
	/// </summary>
	private Vector2[][][] optionsByDifficult = new Vector2[][][]
	{
		twoButtons,
		twoButtons,
		twoButtons,
		fourButtons,
		fourButtons,
		fourButtons
	};
	#endregion

	#region LEVELS
	/// <summary>
	/// Holds only the level built in Start, so the first win reported by CheckIfWin finishes the
	/// challenge.
	/// </summary>
	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level;
	#endregion

	#region VFS & Audio
	/// <summary>
	/// vfs supplies prefabs and instrument sound clips, soundsVfs the instruction and claps clips,
	/// and soundsObjectsVfs the spoken instrument names used by the buttons.
	/// </summary>
	private VFS vfs;
	private VFS soundsVfs;
	private VFS soundsObjectsVfs;
	private int currentLevel;
	private List<AudioClip> instructionsCompanion = new List<AudioClip>();
	#endregion

	#region INGAME_BUTTONS
	private List<SimpleButton> inGameButtons;
	private SimpleButton correctButton;
	#endregion

	/***********************LOGIC ATTRIBUTES***********************/
	static float PLATFORM_BACK = 9.5f;
	/// <summary>
	/// Platform z stops: it is snapped to PLATFORM_BACK, slid to PLATFORM_BACK_CURTAIN, brought to
	/// PLATFORM_FRONT for the performance, then returned to PLATFORM_BACK.
	/// </summary>
	static float PLATFORM_BACK_CURTAIN = 8f;
	static float PLATFORM_FRONT = 2.64f;
	private bool companionPreparedToPlayInstrument = false;//Prevents the instrument playing before companion arrives.

	/// <summary>
	/// Clips longer than this get a Next button, and OnNextButtonClick makes sure at least this
	/// many seconds have played.
	/// </summary>
	private float MIN_PLAYBACK_TIME = 10f;
	/// <summary>
	/// Remaining-playback countdown that AnimateCorrectAnswer decrements each frame;
	/// OnNextButtonClick can shorten it to end the performance early.
	/// </summary>
	private float instrumentSoundLength;
	private float nextButtonTimeout;
	private bool buttonNextVisible;

	void Awake ()
	{
		// Kept hidden until PlayMusicalInstrumentSound first shows it alongside a sample.
		audioButton.gameObject.SetActive(false);
	}

	void OnDestroy ()
	{
	}

	void Start ()
	{
		Challenge.complexity = Challenge.TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		soundsObjectsVfs = new VFS();


		// With the bundle manager present, each VFS looks in the language folder first and then
		// the root; otherwise it reads from local AssetBundle folders.
		if (ABManager.GetInstance() != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			soundsObjectsVfs.useAB = true;

			vfs.AddLocation("/" + DataController.lang + "/");
			vfs.AddLocation("/");

			soundsVfs.AddLocation("/" + DataController.lang + "/");
			soundsVfs.AddLocation("/");

			soundsObjectsVfs.AddLocation("/" + DataController.lang + "/");
			soundsObjectsVfs.AddLocation("/");
		} else {
			vfs.AddLocation("AssetBundle/Challenges/MUS_VIS_Musical_Instruments_1/");
			vfs.AddLocation("AssetBundle/Objects/");

			soundsObjectsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang + "/");

			soundsVfs.AddLocation("AssetBundle/Challenges/MUS_VIS_Musical_Instruments_1/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/MUS_VIS_Musical_Instruments_1/" + DataController.lang + "/Sounds/");
		}
		GetSizesCanvas(this.gameObject);
		
		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		challengeLevels = new NorriRex.Level[]
		{
			new NorriRex.Level(1, 10)
		};
		TurnOffLights();

		// The theatre is rotated 180° about Y and parented under world.
		GameObject theatre = Instantiate(vfs.Get<GameObject>("prefabs/music_theatre"), Vector3.zero, Quaternion.Euler(0, 180f, 0), world);
		musicTheatreController = theatre.GetComponent<MusicTheatreController>();

		//Instantiate instruments
		foreach (Transform holder in holders)
		{
			GameObject prefab = vfs.Get<GameObject>(holder.name);
			if (prefab == null) {
				Debug.LogError("error loading asset "+holder.name);
			}
			GameObject instrument = Instantiate(prefab, holder.transform);
			// Per-model transform corrections keyed on the prefab name; names not listed keep the
			// prefab's own transform.
			switch (prefab.name)
			{
				case "guitar":
					instrument.transform.localScale = Vector3.one * 0.25f;
					break;

				case "panflute":
					instrument.transform.localScale = Vector3.one * 5.5f;
					instrument.transform.localRotation = Quaternion.Euler(180f, 90f, 0f);
					break;

				case "xylophone":
					instrument.transform.localPosition = new Vector3(0.187f, 0.182f, -0.24f);
					instrument.transform.localScale = Vector3.one * 0.7f;
					// Hides the wand child that comes inside the xylophone model.
					foreach (Transform part in instrument.transform)
					{
						if (part.name.Equals("xylophone_wand"))
						{
							part.gameObject.SetActive(false);
						}
					}
					break;

				case "xylophone_stick":
					instrument.transform.localPosition = new Vector3(0f, -0.338f, -0.006f);
					instrument.transform.localScale = Vector3.one * 0.6f;
					break;

				case "drum":
					instrument.transform.localPosition = new Vector3(0f, 0f, 0.2f);
					instrument.transform.localScale = new Vector3(5f, 3f, 5f);
					// Hides the stick children found under the drum model's first child.
					foreach (Transform part in instrument.transform.GetChild(0))
					{
						if (part.name.Equals("drum_stick_Left") || part.name.Equals("drum_stick_Right"))
						{
							part.gameObject.SetActive(false);
						}
					}
					break;

				case "drum_stick":
					instrument.transform.localPosition = new Vector3(-0.335f, 0.344f, 0.032f);
					instrument.transform.localScale = Vector3.one * 3f;
					instrument.transform.localRotation = Quaternion.Euler(90f, 0, 0);
					break;

				case "flute":
					instrument.transform.localPosition = new Vector3(-0.13f, -1.27f, -0.24f);
					instrument.transform.localScale = Vector3.one * .5f;
					instrument.transform.localRotation = Quaternion.Euler(-35.734f, -0.146f, -4.013f);
					break;

				case "cello":
					instrument.transform.localScale = Vector3.one * 1.35f;
					break;

				case "fiddle":
					foreach(Transform part in instrument.transform)
					{
						if (part.name.Equals("Stick"))
						{
							part.gameObject.SetActive(false);
						}
					}
					break;

				case "trumpet":
					instrument.transform.localRotation = Quaternion.Euler(32.773f, -161.518f, -77.755f);
					break;

				case "organ":
					instrument.transform.localPosition = new Vector3(0f, 0.185f, 0f);
					break;
			}
		}

		//Instantiate chairs for instruments
		foreach (Transform chair in chairs)
		{
			// Chair prefabs are found as "prefabs/theatre_" plus the anchor's name, then flattened
			// to 0.35 height and turned 90°.
			GameObject c = Instantiate(vfs.Get<GameObject>("prefabs/theatre_"+chair.name), chair.transform);
			c.transform.localScale = new Vector3(1, 0.35f, 1);
			c.transform.localRotation = Quaternion.Euler(0, 90f, 0f);
			c.transform.localPosition = new Vector3(0f, 0.5f, 0);
		}

		//Instantiate platforms
		foreach (Transform platform in platforms)
		{
			GameObject newPlatform = Instantiate(vfs.Get<GameObject>("prefabs/music_theatre_" + platform.name), platform.transform);
		}

		// The pool is shuffled and instruction clips loaded before any round needs them.
		PrepareOptionsToPlay();
		PrepareInstructions();

		// Both delegates must exist before CreateButtonOptions copies them onto buttons. Each
		// reports the result for whatever currentOption is at click time.
		onCorrectAnswer = delegate()
		{
			Debug.Log("<challenge> - CORRECT " + currentOption.acchievementId + " " + currentOption.nameId);
			ChallengeController.instance.SetOptionInCard(currentOption.nameId, true, currentOption.acchievementId);
			
			CorrectAnswer();
		};

		onWrongAnswer = delegate()
		{
			Debug.Log("<challenge> - INCORRECT " + currentOption.acchievementId + " " + currentOption.nameId);

			ChallengeController.instance.SetOptionInCard(currentOption.nameId, false, currentOption.acchievementId);

			WrongAnswer();
		};

		clapsClip = soundsVfs.Get<AudioClip>("claps");

		// The Next button is wired once here and only becomes visible through
		// ShowNextButtonOnTimeout.
		buttonNext.GetComponent<Button>().onClick.AddListener(delegate () {
			OnNextButtonClick();
		});

		//Start Challenge
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		// Starts the round loop; everything after this is driven by coroutines and button
		// callbacks.
		StartCoroutine(PlayIntro());
	}

	public void PrepareOptionsToPlay()
	{
		Debug.Log("<challenge> = PrepareOptionToDisplay()");
		options.Shuffle();

		// Keeps the count within the pool size, which is 13 here, so the clamp leaves the value
		// unchanged.
		if(questionsToPlay > options.Count){
			questionsToPlay = options.Count;
		}
	}

	/// <summary>
	/// Checks for a level win first: on a win it shows the level-completed view and, after the last
	/// level, sets finishChallenge so no new option is chosen. Otherwise it picks the next
	/// instrument by retrying random picks. For example, if round one drew trumpet (WIND), round
	/// two retries until it draws a STRINGS, PERCUSSION or KEYS entry.
	/// </summary>
	IEnumerator SetNewOption () {
		
		level = challengeLevels[currentLevel];

		if (level.CheckIfWin()) {
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			if (currentLevel >= challengeLevels.Length) {
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();

			//1. Choose the musical instrument
			CleanEnvironment();

			if (difficult < 3)
			{
				do
				{
					currentOption = options[Random.Range(0, options.Count)];
				} while (categoriesPlayed.Contains(currentOption.instrumentType));

				categoriesPlayed.Add(currentOption.instrumentType);
			}
			else
			{
				// In harder rounds any type is allowed, but an instrument already asked is never
				// asked again.
				do
				{
					currentOption = options[Random.Range(0, options.Count)];
				} while (currentOption.played);
			}

			// Set in easy rounds too, so instruments used then are excluded from later hard
			// rounds.
			currentOption.played = true;

			StartCoroutine(PlayNewOptionSound());
		}
	}

	private void PrepareInstructions(){

		instructionsCompanion = new List<AudioClip>();

		AudioClip clip = soundsVfs.Get<AudioClip>("instructions/"+INTRO_CLIP);
		instructionsCompanion.Add(clip);

		clip = soundsVfs.Get<AudioClip>("instructions/" + QUESTION_1_CLIP);
		instructionsCompanion.Add(clip);
	}

	public void PlayCongratsSound(){
		aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation());
	}

	/// <summary>
	/// The camera zoom lasts the intro plus the question clip plus one second, so it keeps moving
	/// through the question prompt that SetNewOption triggers after the intro's length plus one
	/// second.
	/// </summary>
	IEnumerator PlayIntro () {
		UIViewsController.instance.companionMsg.SetLinesByLeght (DataController.instance.GetTextActivities (INTRO_CLIP));
		aEnv.clip = instructionsCompanion[INTRO_CLIP_INDEX];
		aEnv.Play();
		UIViewsController.instance.companionMsg.ShowMessage (aEnv.clip.length);

		animateCamera.ZoomTo (CAMERA_POS_2,
			instructionsCompanion [INTRO_CLIP_INDEX].length + instructionsCompanion [QUESTION_1_CLIP_INDEX].length + 1.0f,
			LERP_TYPE.LINEAR);

		yield return new WaitForSeconds (aEnv.clip.length + 1.0f);

		StartCoroutine (SetNewOption ());
	}

	public void SetTextIntruction()
	{
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(QUESTION_1_CLIP));
		aEnv.clip = instructionsCompanion[QUESTION_1_CLIP_INDEX];
		aEnv.Play();
		UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length);
	}

	/// <summary>
	/// Order of each question: spoken question, then a MUSIC_SAMPLE_TIME-second sample, then the
	/// buttons.
	/// </summary>
	IEnumerator PlayNewOptionSound () {
		SetTextIntruction ();
		yield return new WaitForSeconds(instructionsCompanion[QUESTION_1_CLIP_INDEX].length);
		PlayMusicalInstrumentSound(true, MUSIC_SAMPLE_TIME);
		yield return new WaitForSeconds (MUSIC_SAMPLE_TIME);
		StartCoroutine (CreateButtonOptions ());
	}

	public void PlayClaps() {
		aEnv.PlayOneShot(clapsClip);
	}

	/// <summary>
	/// Slot 0 holds the correct answer and the remaining slots get distractors. The retry loop
	/// rejects anything already in the array, including the answer. For example, at difficult 0
	/// with fiddle correct, the distractor comes from electric_guitar, acoustic_guitar, harp or
	/// cello. Shuffling the array then moves the answer off slot 0.
	/// </summary>
	IEnumerator CreateButtonOptions()
	{
		inGameButtons = new List<SimpleButton>();
		//Options without repetition.
		List<MusicalInstrument> allOptions = new List<MusicalInstrument>();
		allOptions.AddRange(options);
		allOptions.Shuffle();
		
		MusicalInstrument[] buttonOptions = new MusicalInstrument[optionsByDifficult[difficult].Length];
		buttonOptions[0] = currentOption;
		for (int i = 1; i < buttonOptions.Length; i++)
		{
			List<MusicalInstrument> currentOptions = new List<MusicalInstrument>();
			int randomIndex = 0;

			if (difficult < 3)
			{
				// In easy rounds the candidates are the instruments of the same type, minus the
				// answer itself.
				currentOptions = MusicalInstrument.GetAllByType(allOptions, currentOption.instrumentType);
				currentOptions.Remove(currentOption);

				Debug.Log("<challenge> - Current Option: " + currentOption.nameId);
				Debug.Log("<challenge> - Type: " + currentOption.instrumentType);
				Debug.Log("<challenge> - Instruments: " + currentOptions.Count);
			}
			else
			{
				// This aliases allOptions without removing the answer; the Contains check in the
				// retry loop is what keeps it out.
				currentOptions = allOptions;
			}

			do
			{
				randomIndex = Random.Range(0, currentOptions.Count);
			} while (buttonOptions.Contains(currentOptions[randomIndex]));

			buttonOptions[i] = currentOptions[randomIndex];
		}

		buttonOptions.Shuffle();

		for (int index = 0; index < buttonOptions.Length; index++)
		{
			SimpleButton instantiatedButton = Instantiate(optionButtonReference, (Vector3)Vector2.zero, Quaternion.identity, optionsButtonsContainer).GetComponent<SimpleButton>();
			inGameButtons.Add(instantiatedButton);

			//Localization applied here
			string text = DataController.instance.GetTextNameCharacter(buttonOptions[index].nameId);
			instantiatedButton.SetButtonText(text);

			instantiatedButton.SetButtonRect(Vector2.zero, Vector2.zero, optionsByDifficult[difficult][index][0], optionsByDifficult[difficult][index][1]);
			instantiatedButton.ActivateButton();
			// Four-button layouts use a tighter text margin because each button is smaller.
			if (buttonOptions.Length == 4) {
				instantiatedButton.SetTextMargin (new Vector2 (15.0f, 4f));
			}

			string name = buttonOptions[index].nameId;

			// The fiddle's spoken-name clip is stored under "violin".
			if (name == "fiddle")
			{
				name = "violin";
			}

			AudioClip audioClip = soundsObjectsVfs.Get<AudioClip>(name);

			instantiatedButton.SetAudioClip(audioClip);

			if (buttonOptions[index].Equals(currentOption))
			{
				instantiatedButton.onCorrectAnswer = onCorrectAnswer;
				correctButton = instantiatedButton;
				// AnimateCorrectAnswer waits this clip's length before the congratulations sound.
				currentOption.instrumentNameClip = audioClip;
			}
			else
			{
				instantiatedButton.onWrongAnswer = onWrongAnswer;
			}
			
			// Buttons appear 0.25 s apart.
			yield return new WaitForSeconds(0.25f);
		}

		// Raycasts are enabled only after every button exists and knows its siblings, so no answer
		// can be clicked while the set is incomplete.
		for (int buttonIndex = 0; buttonIndex < inGameButtons.Count; buttonIndex++)
		{
			inGameButtons[buttonIndex].SetSiblings(inGameButtons);
			inGameButtons[buttonIndex].EnableRaycast();
		}

		yield return null;

		// The replay button becomes clickable one frame after the buttons; it was disabled when
		// the sample started.
		audioButton.EnableClick();
	}

	/// <summary>
	/// A seconds value of 0 means the whole clip, truncated to whole seconds: a 12.8 s clip plays
	/// for 12. With showAudioButton, the replay button is loaded with a MUSIC_SAMPLE_TIME replay,
	/// shown and animated, but its click stays disabled until CreateButtonOptions enables it.
	/// </summary>
	public void PlayMusicalInstrumentSound(bool showAudioButton, int seconds = 0)
	{
		AudioClip c = vfs.Get<AudioClip>("Sounds/" + currentOption.nameId);
		int time = (seconds == 0) ? (int)c.length : seconds;

		musicPlayer.PlayClipForSeconds(c, time);

		if (showAudioButton)
		{
			audioButton.DisableClick();
			audioButton.SetAudioButton(c, MUSIC_SAMPLE_TIME);
			audioButton.ShowAudioButton();
			audioButton.StartPlayingAnimation();
		}
		
	}

	/// <summary>
	/// Difficulty rises by one per correct answer and stops at 5, the last layout index.
	/// </summary>
	private void CorrectAnswer()
	{
		StartCoroutine(AnimateCorrectAnswer());

		if (difficult < optionsByDifficult.Length - 1)
		{
			difficult++;
		}
	}

	/// <summary>
	/// Plays the success sound, advances the level bar, lifts the curtain and brings on either the
	/// companion with a regular instrument or the special rig on the platform. It then waits for
	/// the front position, plays the full instrument clip, and closes with thanks, claps and
	/// confetti. Finally it resets the stage and starts the next question.
	/// </summary>
	IEnumerator AnimateCorrectAnswer()
	{
		audioButton.HideAudioButton();
		
		aEnv.PlayOneShot(GetAudioClip ("Touch/card_success", "EN"));

		ChallengeController.instance.leverBar.IncreaseLevelBar();

		musicTheatreController.LiftUpMainCurtain();

		if (!currentOption.specialAnimation)
		{
			StartCoroutine(ActivateInstrument());
		}
		else
		{
			StartCoroutine(ActivatePlatform());
			StartCoroutine(ActivateSpecialInstrumentAnimation());
			companionEyes.SetEyesTarget(publicPosition.gameObject);
		}
		// Waits for the length of the spoken name clip stored when the correct button was created.
		yield return new WaitForSeconds (currentOption.instrumentNameClip.length);
		PlayCongratsSound();

		if (!currentOption.specialAnimation)
		{
			StartCoroutine(WalkToFront());
		}
		else
		{
			StartCoroutine(PlatformToFront());
		}

		TurnOnLights(speed: 1f);
		ScaleDownButtons();

		// Waits until WalkToFront or PlatformToFront sets the flag, so the playing animation and
		// sound never start while the companion or platform is still moving.
		while (!companionPreparedToPlayInstrument)
		{
			yield return null;
		}

		animateCamera.ZoomTo(CAMERA_POS_3, 5f, LERP_TYPE.LINEAR);

		// For special instruments this trigger reaches the rig's Animator, because
		// ActivateSpecialInstrumentAnimation replaced companionAnimator.
		companionAnimator.SetTrigger(currentOption.animationName);

		if (currentOption.specialAnimation)
		{
			switch (currentOption.nameId)
			{
				case "harp":
					companionEyes.SetEyesTarget(harp);
					break;

				case "xylophone":
					companionEyes.SetEyesTarget(xylophone);
					break;

				case "organ":
					companionEyes.SetEyesTarget(organ);
					break;

				case "cello":
					companionEyes.SetEyesTarget(cello);
					break;

				case "piano":
					companionEyes.SetEyesTarget(piano);
					break;
			}
		}

		//******************************
		//Instrument Playing animation
		//******************************
		PlayMusicalInstrumentSound(false);
		// Uses the exact clip length from the music player rather than the whole-second value
		// passed to PlayClipForSeconds.
		instrumentSoundLength = musicPlayer.audioSource.clip.length;
		// Only clips longer than MIN_PLAYBACK_TIME offer a Next button, which fades in after 3 s.
		if (instrumentSoundLength > MIN_PLAYBACK_TIME)
		{
			StartCoroutine(ShowNextButtonOnTimeout());
		}
		// Frame-by-frame countdown instead of a fixed wait, so OnNextButtonClick can shorten
		// instrumentSoundLength while it runs.
		while(instrumentSoundLength > 0)
        {
			instrumentSoundLength -= Time.deltaTime;
            yield return null;
        }

		companionAnimator.SetTrigger("give_thanks");
		companionEyes.SetEyesTarget(publicPosition.gameObject);

		if (buttonNextVisible)
		{
			buttonNext.FadeOutGroup();
		}

		yield return new WaitForSeconds(2f);

		PlayClaps();

		yield return new WaitForSeconds(2f);

		ThrowConfetis();
		// Two waits of half the claps length, one here and one before the lights go off, together
		// span the claps clip.
		yield return new WaitForSeconds(clapsClip.length / 2);

		if (!currentOption.specialAnimation)
		{
			StartCoroutine(WalkToBack());
		}
		// Runs for both kinds of instrument; its end hides every special rig and reactivates the
		// companion.
		StartCoroutine(PlatformBack());

		yield return new WaitForSeconds(2f);

		musicTheatreController.LiftDownMainCurtain();
		animateCamera.ZoomTo(CAMERA_POS_2, 1f, LERP_TYPE.LINEAR);

		yield return new WaitForSeconds(clapsClip.length / 2);
		TurnOffLights();
		StartCoroutine(ResetConfetis());
		// Loops back to the next question; confetti is hidden 7 s later by ResetConfetis.
		StartCoroutine(SetNewOption());

		yield return null;
	}

	/// <summary>
	/// Clears the ready flag, turns the companion to a yaw of -180, moves it along z to
	/// standScenePosition over 4 s, then sets the flag. Vector3.Lerp clamps t, so overshooting 1 on
	/// the last frame still lands exactly on the target.
	/// </summary>
	IEnumerator WalkToFront()
	{
		companionAnimator.SetTrigger("walk");

		companionPreparedToPlayInstrument = false;

		Transform companionTransform = this.companion.transform;
		Vector3 companionCurrentPosition = companionTransform.position;
		Vector3 frontPosition = new Vector3(companionCurrentPosition.x, companionCurrentPosition.y, standScenePosition);

		float interpolator = 0f;
		float timming = 4f;

		Vector3 rotation = companionTransform.rotation.eulerAngles;
		rotation.y = -180;
		companionTransform.rotation = Quaternion.Euler(rotation);

		while(interpolator < 1f)
		{
			interpolator += Time.deltaTime / timming;
			companionTransform.position = Vector3.Lerp(companionCurrentPosition, frontPosition, interpolator);

			yield return null;
		}

		companionPreparedToPlayInstrument = true;
	}

	/// <summary>
	/// RotateToBack runs alongside the move, turning to a yaw of 0 over 1 s while the walk to
	/// behindScenePosition takes 4 s. After a 3 s idle the companion faces -180 again and the
	/// instrument objects are hidden.
	/// </summary>
	IEnumerator WalkToBack()
	{
		companionAnimator.SetTrigger("walk");

		Transform companionTransform = companion.transform;
		Vector3 companionCurrentPosition = companionTransform.position;
		Vector3 backPosition = new Vector3(companionCurrentPosition.x, companionCurrentPosition.y, behindScenePosition);

		float interpolator = 0;
		float timming = 4f;

		StartCoroutine(RotateToBack());

		while (interpolator < 1f)
		{
			interpolator += Time.deltaTime / timming;
			companionTransform.position = Vector3.Lerp(companionCurrentPosition, backPosition, interpolator);

			yield return null;
		}

		this.companionAnimator.SetTrigger("nothing");
		yield return new WaitForSeconds(3f);
		Vector3 rotation = companionTransform.rotation.eulerAngles;
		rotation.y = -180;
		companionTransform.rotation = Quaternion.Euler(rotation);

		DeactivateInstruments();
	}

	/// <summary>
	/// Slerps only the yaw to 0 and keeps the starting x and z angles.
	/// </summary>
	IEnumerator RotateToBack()
	{
		Transform companionTransform = this.companion.transform;
		Vector3 rotation = companionTransform.rotation.eulerAngles;
		float interpolator = 0f;
		float timming = 1f;

		Vector3 resRotation = companionTransform.rotation.eulerAngles;
		resRotation.y = 0f;

		Quaternion initRotation = Quaternion.Euler(rotation);
		Quaternion toRotation = Quaternion.Euler(resRotation);
		while (interpolator < 1f)
		{
			Debug.Log("Interpolating rotation: " + interpolator);
			interpolator += Time.deltaTime / timming;
			companionTransform.rotation = Quaternion.Slerp(initRotation, toRotation, interpolator);
			yield return null;
		}
	}

	/// <summary>
	/// The flag is raised immediately, while the button itself fades in only after 3 s.
	/// </summary>
	IEnumerator ShowNextButtonOnTimeout()
    {
		buttonNextVisible = true;
		nextButtonTimeout = 3f;

		while(nextButtonTimeout > 0)
        {
			nextButtonTimeout -= Time.deltaTime;
			yield return null;
        }

		buttonNext.FadeInGroup();
    }

	/// <summary>
	/// Past MIN_PLAYBACK_TIME, the countdown is cut to toggleVolumeInSeconds when more than that
	/// remains, and EndPlay gets 0. Earlier than that, the countdown becomes the time left to reach
	/// the minimum and is passed to EndPlay. For example, a click 6 s into playback sets the
	/// countdown to 4 and calls EndPlay(4).
	/// </summary>
	public void OnNextButtonClick()
	{
		
		if (musicPlayer.audioSource.time > MIN_PLAYBACK_TIME)
		{
			if (instrumentSoundLength > musicPlayer.toggleVolumeInSeconds)
			{
				instrumentSoundLength = musicPlayer.toggleVolumeInSeconds;
				musicPlayer.EndPlay(0f);
			}
		}
		else
        {
			instrumentSoundLength = MIN_PLAYBACK_TIME - musicPlayer.audioSource.time;
			musicPlayer.EndPlay(instrumentSoundLength);
		}
		buttonNextVisible = false;

		buttonNext.FadeOutGroup();
	}

	private void WrongAnswer()
	{
		StartCoroutine(AnimateWrongAnswer());
	}

	IEnumerator AnimateWrongAnswer()
	{
		aEnv.PlayOneShot(GetAudioClip ("Touch/card_wrong", "EN"));

		yield return null;
	}

	/// <summary>
	/// Destroys the button objects but keeps the list; CreateButtonOptions replaces it with a new
	/// one.
	/// </summary>
	private void CleanEnvironment()
	{
		if (inGameButtons != null)
		{
			for (int buttonIndex = 0; buttonIndex < inGameButtons.Count; buttonIndex++)
			{
				Destroy(inGameButtons[buttonIndex].gameObject);
			}
		}
	}

	#region DJ_LIGHT
	/// <summary>
	/// Turns on every DJ light at the given speed and fades the companion's light in separately.
	/// </summary>
	private void TurnOnLights(float speed)
	{
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].TurnOnLight(speed: speed);
		}

		StartCoroutine(TurnOnCompanionLight());
	}

	/// <summary>
	/// Switches the companion light off at once rather than fading it.
	/// </summary>
	private void TurnOffLights()
	{
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].TurnOffLight();
		}

		companionLight.intensity = 0;
	}

	private void ThrowConfetis()
	{
		confetisContainer.SetActive(true);
	}

	IEnumerator ResetConfetis()
	{
		yield return new WaitForSeconds(7f);
		confetisContainer.SetActive(false);
	}

	/// <summary>
	/// Raises the light intensity linearly from 0 to 3.9 over one second.
	/// </summary>
	IEnumerator TurnOnCompanionLight()
	{
		float interpolator = 0f;
		float intensity = 3.9f;
		float timming = 1f;

		while (interpolator < 1f)
		{
			interpolator += Time.deltaTime / timming;
			companionLight.intensity = Mathf.Lerp(0f, intensity, interpolator);

			yield return null;
		}
	}
	#endregion

	/// <summary>
	/// Shrinks every answer button once the answer is accepted.
	/// </summary>
	void ScaleDownButtons()
	{
		for (int i = 0; i < inGameButtons.Count; i++)
		{
			inGameButtons[i].ScaleDown();
		}
	}

	/// <summary>
	/// Detaches the controller, disables the animator and hides the companion while the matching
	/// instrument objects are switched on, then shows it again. The instrument controller is
	/// assigned one frame later. The belt is shared by both guitars and the drum.
	/// </summary>
	IEnumerator ActivateInstrument()
	{
		companionAnimator.runtimeAnimatorController = null;
		companionAnimator.enabled = false;
		companion.gameObject.SetActive(false);

		switch(currentOption.nameId)
		{
			case "fiddle":
				fiddle.SetActive(true);
				fiddleBow.SetActive(true);
				break;

			case "electric_guitar":
				electric_guitar.SetActive(true);
				beltSuit.SetActive(true);
				break;

			case "acoustic_guitar":
				acoustic_guitar.SetActive(true);
				beltSuit.SetActive(true);
				break;

			case "flute":
				flute.SetActive(true);
				break;

			case "pan_flute":
				panflute.SetActive(true);
				break;

			case "drum":
				drum.SetActive(true);
				drum_stick_1.SetActive(true);
				drum_stick_2.SetActive(true);
				beltSuit.SetActive(true);
				break;

			case "tambourine":
				tambourine.SetActive(true);
				break;

			case "trumpet":
				trumpet.SetActive(true);
				break;
		}

		companion.gameObject.SetActive(true);
		yield return null;

		companionAnimator.enabled = true;
		companionAnimator.runtimeAnimatorController = instrumentsPlayerAnimator;
	}

	/// <summary>
	/// Turns off every regular instrument object with the companion hidden, then shows it again.
	/// </summary>
	void DeactivateInstruments()
	{
		companion.gameObject.SetActive(false);

		fiddle.SetActive(false);
		fiddleBow.SetActive(false);
		electric_guitar.SetActive(false);
		acoustic_guitar.SetActive(false);
		flute.SetActive(false);
		panflute.SetActive(false);
		drum.SetActive(false);
		drum_stick_1.SetActive(false);
		drum_stick_2.SetActive(false);
		tambourine.SetActive(false);
		trumpet.SetActive(false);
		beltSuit.SetActive(false);

		companion.gameObject.SetActive(true);
	}

	//Harp, cello, piano, organ and xylophone
	IEnumerator ActivatePlatform() {
		// Snaps the platform to PLATFORM_BACK, shows it, and slides it to PLATFORM_BACK_CURTAIN in
		// 0.25 s. Clearing the flag here makes AnimateCorrectAnswer wait for PlatformToFront.
		companionPreparedToPlayInstrument = false;
		Transform tPlatform = platform.transform;
		tPlatform.position = new Vector3(tPlatform.position.x, tPlatform.position.y, PLATFORM_BACK);
		platform.SetActive(true);

		float interpolator = 0f;
		float timming = 0.25f;

		Vector3 initPos = tPlatform.position;
		Vector3 toPos = new Vector3(initPos.x, initPos.y, PLATFORM_BACK_CURTAIN);

		while (interpolator < 1f)
		{
			interpolator += Time.deltaTime / timming;
			tPlatform.position = Vector3.Lerp(initPos, toPos, interpolator);
			yield return null;
		}
	}

	/// <summary>
	/// Moves the platform to PLATFORM_FRONT over 4 s, then sets the ready flag that releases the
	/// playback in AnimateCorrectAnswer.
	/// </summary>
	IEnumerator PlatformToFront()
	{
		Transform tPlatform = platform.transform;

		float interpolator = 0f;
		float timming = 4f;

		Vector3 initPos = tPlatform.position;
		Vector3 toPos = new Vector3(initPos.x, initPos.y, PLATFORM_FRONT);

		while (interpolator < 1f)
		{
			interpolator += Time.deltaTime / timming;
			tPlatform.position = Vector3.Lerp(initPos, toPos, interpolator);
			yield return null;
		}

		companionPreparedToPlayInstrument = true;
	}

	/// <summary>
	/// Returns the platform to PLATFORM_BACK over 4 s, waits 3 s, then hides every rig and the
	/// platform and restores the companion.
	/// </summary>
	IEnumerator PlatformBack()
	{
		Transform tPlatform = platform.transform;

		float interpolator = 0f;
		float timming = 4f;

		Vector3 initPos = tPlatform.position;
		Vector3 toPos = new Vector3(initPos.x, initPos.y, PLATFORM_BACK);

		while (interpolator < 1f)
		{
			interpolator += Time.deltaTime / timming;
			tPlatform.position = Vector3.Lerp(initPos, toPos, interpolator);
			yield return null;
		}
		
		yield return new WaitForSeconds(3f);
		DeactivateSpecialInstrumentAnimation();
	}

	/// <summary>
	/// Hides the companion and enables the rig matching currentOption. companionAnimator is
	/// redirected to the Animator on the rig's first child, so the triggers in AnimateCorrectAnswer
	/// drive the rig. The rig greets after one second.
	/// </summary>
	IEnumerator ActivateSpecialInstrumentAnimation()
	{
		Transform specialInstruments = null;

		companion.SetActive(false);

		switch (currentOption.nameId)
		{
			case "harp":
				harpAnimation.SetActive(true);
				specialInstruments = harpAnimation.transform;
				break;

			case "xylophone":
				xylophoneAnimation.SetActive(true);
				specialInstruments = xylophoneAnimation.transform;
				break;

			case "organ":
				organAnimation.SetActive(true);
				specialInstruments = organAnimation.transform;
				break;

			case "piano":
				pianoAnimation.SetActive(true);
				specialInstruments = pianoAnimation.transform;
				break;

			case "cello":
				celloAnimation.SetActive(true);
				specialInstruments = celloAnimation.transform;
				break;
		}

		// Until DeactivateSpecialInstrumentAnimation runs, companionAnimator keeps pointing at the
		// rig's Animator.
		companionAnimator = specialInstruments.GetChild(0).GetComponent<Animator>();

		yield return new WaitForSeconds(1f);

		companionAnimator.SetTrigger("greet");
	}

	/// <summary>
	/// Hides all five rigs and the platform, then points companionAnimator back at the companion's
	/// own Animator.
	/// </summary>
	void DeactivateSpecialInstrumentAnimation()
	{
		harpAnimation.SetActive(false);
		xylophoneAnimation.SetActive(false);
		organAnimation.SetActive(false);
		celloAnimation.SetActive(false);
		pianoAnimation.SetActive(false);
		platform.SetActive(false);

		companion.SetActive(true);
		companionAnimator = companion.GetComponent<Animator>();
	}
}
