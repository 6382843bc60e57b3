/*
 * Runs a two-phase pet care quiz: an introduction where tapping grid buttons plays the companion's
 * explanation for each, then seven levels of four option cards each, with dog or cat data chosen
 * by the slug. Challenge_INTER_VIS_Home_Care_1 builds the data and the UI in Start, exposes itself
 * through the static instance, and builds each level in StartGame; DCCard objects call back into
 * that instance when tapped. A card needs two taps: the first plays its voice line and marks it
 * touched, the second answers. The shared blockInteraction flag gates every card while feedback or
 * level setup runs, and a level advances once all of its correct cards are found.
 */
using System.Collections;
using System.Collections.Generic;

using NorriRex;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

/// <summary>
/// One answer card in the options grid; its Button click goes to OnClick, and it reports results
/// through Challenge_INTER_VIS_Home_Care_1.instance, which must be assigned before any card is
/// tapped.
/// </summary>
public class DCCard : MonoBehaviour
{
	/* Visual elements */
	public string id;
	/* UI Elements */
	public GameObject checkmark;
	public GameObject wrongmark;
	public Image icon;
	public Text tx;

	public bool correct;
	/// <summary>
	/// Set on the first tap, after the voice starts; PlayVoice clears it on every other card, so
	/// only the last card listened to can be answered with a second tap. A wrong answer does not
	/// clear it, so the card's next tap answers again without replaying the voice.
	/// </summary>
	public bool touched; // first touch

	/// <summary>
	/// Code passed on when this card is answered; it is copied into the challenge's currentAC and
	/// then reported through ChallengeController.SetOptionInCard.
	/// </summary>
	[HideInInspector] public string AC;

	private Button m_button;

	/// <summary>
	/// Hides both marks so a new card starts unanswered; Button must be on the same GameObject, or
	/// m_button stays null and AddListener throws.
	/// </summary>
	void Awake()
	{

		RestoreMarks();

		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(OnClick);
	}

	/// <summary>
	/// Called right after Instantiate, when Awake has already hidden the marks and hooked the
	/// click; c marks the card as a right answer.
	/// </summary>
	public void Set(string i, string t, Sprite s, bool c=false,string ac="")
	{
		// The id has the form "companion_pet_care_<level>-<option><variant>", for example
		// "companion_pet_care_7-3_cat"; it keys the voice in PlayVoice, the matching in
		// PlayVoice's reset loop and the "_correct" feedback clip.
		this.id = i;
		this.icon.sprite = s;
		tx.text = t;
		this.correct = c;
		AC=ac;
	}

	/// <summary>
	/// Polls the shared flag every physics step so the button shows as disabled during feedback and
	/// level setup; OnClick checks the flag again because a click can land between steps.
	/// </summary>
	void FixedUpdate()
	{
		m_button.interactable = !Challenge_INTER_VIS_Home_Care_1.instance.blockInteraction;
	}

	/// <summary>
	/// Checks run in order: blocked challenge, card already answered correctly (the checkmark stays
	/// on, so the card is finished for the level), then first or second tap. A second tap is
	/// ignored while sounds[0] still plays, the channel PlayVoice uses for card voices.
	/// </summary>
	void OnClick()
	{
		if (Challenge_INTER_VIS_Home_Care_1.instance.blockInteraction)
		{
			return;
		}

		if(checkmark.activeInHierarchy)
		{
			return;
		}
		if(this.touched)
		{
			if (Challenge_INTER_VIS_Home_Care_1.instance.sounds[0].isPlaying)
			{
				return;
			}
			if(this.correct)
			{
				checkmark.SetActive(true);
				// currentAC is set before the callback because both OnTouchCorrectCardCR and
				// OnTouchIncorrectCard read it instead of taking a parameter.
				Challenge_INTER_VIS_Home_Care_1.instance.currentAC = AC;
				Challenge_INTER_VIS_Home_Care_1.instance.OnTouchCorrectCard(id);
			}
			else
			{
				wrongmark.SetActive(true);
				Challenge_INTER_VIS_Home_Care_1.instance.currentAC = AC;
				Challenge_INTER_VIS_Home_Care_1.instance.OnTouchIncorrectCard();
				// The wrong mark shows for one second, then RestoreMarks hides it so the card can
				// be tried again; the correct branch has no such reset.
				Invoke("RestoreMarks", 1f);
			}
		}
		else // play sound
		{
			// PlayVoice runs first, so its loop that clears touched on the other cards does not
			// undo the flag set here.
			Challenge_INTER_VIS_Home_Care_1.instance.PlayVoice(id);
			touched = true;
		}
	}

	void RestoreMarks()
	{
		checkmark.SetActive(false);
		wrongmark.SetActive(false);
	}
}

/// <summary>
/// The slug, set in the Inspector, decides in Start which data set is loaded; everything after
/// Start reads only gridButtons, pets and quiz.
/// </summary>
public class Challenge_INTER_VIS_Home_Care_1 : Challenge
{

	/// <summary>
	/// Home_Care_1 loads dog buttons, breeds and answers; Home_Care_2 loads the cat variants.
	/// </summary>
	public enum ActivitySlug
	{
		INTER_VIS_Home_Care_1,
		INTER_VIS_Home_Care_2
	}

	/// <summary>
	/// One answer option. number is its position in the level and becomes part of the text key,
	/// icon is the sprite name looked up in vfs, and variant is appended to the key (only "_cat" on
	/// level 7, option 3 of Home_Care_2).
	/// </summary>
	[System.Serializable]
	public class PetCareOption
	{
		public int number;
		public string icon;
		public bool correct;
		public string variant;
		public string AC;

		public PetCareOption(int n, string i, bool c=false, string v="",string ac="")
		{
			this.number = n;
			this.icon = i;
			this.correct = c;
			this.variant = v;
			this.AC=ac;
		}
	}

	/* Singleton */
	public static Challenge_INTER_VIS_Home_Care_1 instance;

	[Header("Challenge_INTER_VIS_Home_Care_1")]
	public ActivitySlug slug;
	/// <summary>
	/// Written by DCCard just before each answer callback, and read by OnTouchCorrectCardCR and
	/// OnTouchIncorrectCard.
	/// </summary>
	[HideInInspector]
	public string currentAC;

	/// <summary>
	/// Base Images of the introductory buttons, added in gridButtons order, which
	/// OnIntroductoryButton tints to highlight the tapped one.
	/// </summary>
	List<Image> buttonsGridImagesBase = new List<Image>();

	[Header("Introductory")]
	public Color32 highliteColorOption;
	/* UI Elements */
	/* CanvasGroups */
	public CanvasGroup cgIntroductory;
	/* Fullscreen cameras */
	public Camera cameraCompanion;
	/* Prefabs */
	public GameObject buttonPrefab;
	public GridLayoutGroup gridContainerButtons;
	public RectTransform companionImage;
	public RectTransform buttonContinue;
	public RawImage companionRenderImage;
	string[] gridButtons;

	[Header("Activity")]
	/* CanvasGroups */
	public CanvasGroup cgActivity;
	/* 3D Containers */
	public Transform container3d;
	/* Prefabs */
	public GridLayoutGroup gridContainerOptions;
	public GameObject optionCardPrefab;
	/* UI Elements */
	public Text optionText;
	public UIParticleSystemFX uiParticles;

	/// <summary>
	/// Correct cards found in the current level versus correct options in it. ClearGame resets
	/// both, and StartGame counts the total while building cards. Every level in both data sets has
	/// two correct options, so a level ends on its second right answer.
	/// </summary>
	int correctsByLevelCount = 0, correctsByLevelTotal = 0;

	string[] pets;

	/// <summary>
	/// Levels keyed 1 to 7, matching levelBarRainbow.number; StartActivity sizes the level bar from
	/// Count.
	/// </summary>
	Dictionary<int, PetCareOption[]> quiz = new Dictionary<int, PetCareOption[]>();

	/// <summary>
	/// Rebuilt for each level; PlayVoice walks it to reset touched on the other cards.
	/// </summary>
	List<DCCard> optionsInGame = new List<DCCard>();

	/* Auxiliar */
	public bool blockInteraction;
	/// <summary>
	/// Created once, in the first StartGame, and reused for all levels.
	/// </summary>
	PetRealistic obj3dPet;

	/* VFS */
	VFS vfs;
	VFS soundsVfs;

	ProceduralImageGroup pig;

	AudioPlayer m_audioPlayer;

	float blockSize;
	/// <summary>
	/// 0 before any hint, 1 while the hand points at the first correct card of the first level, 2
	/// after the first right answer hides it, so the hint appears once per run.
	/// </summary>
	int handHint;

	void Awake()
	{
		// Assigned in Awake so it is set before any DCCard's FixedUpdate or click reads it; the
		// last instance to run Awake is the one cards talk to.
		instance = this;
		pig = GetComponent<ProceduralImageGroup>();
		m_audioPlayer = GetComponent<AudioPlayer>();
	}

	void Start()
	{
		/* Set CanvasGroup active */
		SetCanvasGroupState(this.cgIntroductory, false);
		SetCanvasGroupState(this.cgActivity, false);

		// With an asset bundle manager, assets come from the bundle root and a folder named by the
		// upper-cased language; otherwise they come from local AssetBundle folders, with both
		// Home_Care_1 and Home_Care_2 folders registered whatever the slug.
		Challenge.complexity = TypeComplexity.Moderate ;

		/* VFS */
		vfs = new VFS();
		soundsVfs = new VFS();
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Realistic/");
			vfs.AddLocation("AssetBundle/Icons/Outline/");
			vfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_1/");
			vfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_1/textures/");

			soundsVfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_1/Sounds/");

			vfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_2/");
			vfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_2/textures/");

			soundsVfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_2/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_2/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/INTER_VIS_Home_Care_2/Sounds/");
		}

		// Runs before the layout code below, which reads widthCanvas.
		GetSizesCanvas(this.gameObject);

		/* Changes in UI */
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		/* Auxiliar */
		this.blockInteraction = true;
		// blockInteraction, set true just above, stays true until StartGame finishes the first
		// level; the introductory buttons are not cards and ignore it.
		AudioClip tempAudio;

		// Each case fills gridButtons, pets and seven quiz levels; OnIntroductoryButton strips the
		// "_cat" suffix of cat button names again to find the shared intro texts.
		switch (slug)
		{
			case ActivitySlug.INTER_VIS_Home_Care_1:
				gridButtons = new[]{
					"status",
					"food",
					"bath",
					"towel",
					"quarantine",
					"cleaning",
					"reward"
				};

				pets = new[]
				{
					"dog_collie",
					"dog_corgi",
					"dog_dalmatian",
					"dog_g_retriever",
					"dog_husky",
					"dog_jr_terrier",
					"dog_labrador",
					"dog_pug",
					"dog_shepherd",
					"dog_toy_terrier"
				};
				quiz.Add(1, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_magnifier", true,"","UAC_SVEGMP"),
					new PetCareOption(2, "icon_outline_shout", false,"","UAC_SVEGMP"),
					new PetCareOption(3, "icon_outline_food_candy", false,"","UAC_SVEGMP"),
					new PetCareOption(4, "icon_outline_magnifier_parasyte", true,"","UAC_SVEGMP"),
				});
				quiz.Add(2, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_food_dog", true,"","UAC_CIAHMP"),
					new PetCareOption(2, "icon_outline_food_cake", false,"","UAC_CIAHMP"),
					new PetCareOption(3, "icon_outline_food_cat", false,"","UAC_CIAHMP"),
					new PetCareOption(4, "icon_outline_food_water", true,"","UAC_CIAHMP"),
				});
				quiz.Add(3, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_cleaning", false,"","UAC_CIDBMP"),
					new PetCareOption(2, "icon_outline_cleaning", true,"","UAC_CIDBMP"),
					new PetCareOption(3, "icon_outline_cleaning", false,"","UAC_CIDBMP"),
					new PetCareOption(4, "icon_outline_weather", true,"","UAC_CIDBMP"),
				});
				quiz.Add(4, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_shake_dog", false,"","UAC_CISAMP"),
					new PetCareOption(2, "icon_outline_care", true,"","UAC_CISAMP"),
					new PetCareOption(3, "icon_outline_shake_dog", false,"","UAC_CISAMP"),
					new PetCareOption(4, "icon_outline_barber_tools", true,"","UAC_CISAMP"),
				});
				quiz.Add(5, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_pet_relation", false,"","UAC_CICPMP"),
					new PetCareOption(2, "icon_outline_pets_hospital", true,"","UAC_CICPMP"),
					new PetCareOption(3, "icon_outline_pet_carrier", false,"","UAC_CICPMP"),
					new PetCareOption(4, "icon_outline_care_2", true,"","UAC_CICPMP"),
				});
				quiz.Add(6, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_litter", true,"","UAC_CIPRAP"),
					new PetCareOption(2, "icon_outline_poop", false,"","UAC_CIPRAP"),
					new PetCareOption(3, "icon_outline_poop_clean", false,"","UAC_CIPRAP"),
					new PetCareOption(4, "icon_outline_pets_hospital", true,"","UAC_CIPRAP"),
				});
				quiz.Add(7, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_dog_greeting", true,"","UAC_CICPBP"),
					new PetCareOption(2, "icon_outline_dog_greeting", false,"","UAC_CICPBP"),
					new PetCareOption(3, "icon_outline_conflict", false,"","UAC_CICPBP"),
					new PetCareOption(4, "icon_outline_badge", true,"","UAC_CICPBP"),
				});
				
				break;
			case ActivitySlug.INTER_VIS_Home_Care_2:
				gridButtons = new[]{
					"status_cat",
					"food_cat",
					"bath",
					"towel",
					"quarantine",
					"cleaning",
					"reward_cat"
				};

				pets = new[]
				{
					"cat_black",
					"cat_tuxedo",
					"cat_calico",
					"cat_tabby",
					"cat_tabby_orange",
					"cat_gray"
				};

				quiz.Add(1, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_magnifier", true,"","UAC_SVEGMG"),
					new PetCareOption(2, "icon_outline_shout", false,"","UAC_SVEGMG"),
					new PetCareOption(3, "icon_outline_food_candy", false,"","UAC_SVEGMG"),
					new PetCareOption(4, "icon_outline_magnifier_parasyte", true,"","UAC_SVEGMG"),
				});
				quiz.Add(2, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_food_dog", false,"","UAC_CIAHMG"),
					new PetCareOption(2, "icon_outline_food_cake", false,"","UAC_CIAHMG"),
					new PetCareOption(3, "icon_outline_food_cat", true,"","UAC_CIAHMG"),
					new PetCareOption(4, "icon_outline_food_water", true,"","UAC_CIAHMG"),
				});
				quiz.Add(3, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_cleaning", false,"","UAC_CIDBMG"),
					new PetCareOption(2, "icon_outline_cleaning", true,"","UAC_CIDBMG"),
					new PetCareOption(3, "icon_outline_cleaning", false,"","UAC_CIDBMG"),
					new PetCareOption(4, "icon_outline_weather", true,"","UAC_CIDBMG"),
				});
				quiz.Add(4, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_shake_cat", false,"","UAC_CISAMG"),
					new PetCareOption(2, "icon_outline_care_cat", true,"","UAC_CISAMG"),
					new PetCareOption(3, "icon_outline_shake_cat", false,"","UAC_CISAMG"),
					new PetCareOption(4, "icon_outline_barber_tools", true,"","UAC_CISAMG"),
				});
				quiz.Add(5, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_pet_relation", false,"","UAC_CICPMG"),
					new PetCareOption(2, "icon_outline_pets_hospital", true,"","UAC_CICPMG"),
					new PetCareOption(3, "icon_outline_pet_carrier", false,"","UAC_CICPMG"),
					new PetCareOption(4, "icon_outline_care_2_cat", true,"","UAC_CICPMG"),
				});
				quiz.Add(6, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_litter", true,"","UAC_CIPRAG"),
					new PetCareOption(2, "icon_outline_poop", false,"","UAC_CIPRAG"),
					new PetCareOption(3, "icon_outline_poop_clean", false,"","UAC_CIPRAG"),
					new PetCareOption(4, "icon_outline_pets_hospital", true,"","UAC_CIPRAG"),
				});
				quiz.Add(7, new PetCareOption[] {
					new PetCareOption(1, "icon_outline_cat_greeting", true,"","UAC_CICPBG"),
					new PetCareOption(2, "icon_outline_cat_greeting", false,"","UAC_CICPBG"),
					new PetCareOption(3, "icon_outline_conflict", false,"_cat","UAC_CICPBG"),
					new PetCareOption(4, "icon_outline_badge", true,"","UAC_CICPBG"),
				});
				
				break;
		}


		// Every size is derived from a sixth of the canvas width. With widthCanvas 1080, blockSize
		// is 180: intro cells are 216 square with 36 spacing, option cells 414 by 216 with 18
		// spacing, the continue button 270 by 144, pig.Set gets 6 and 18, and the font size is 26
		// (25.7 rounded).
		this.blockSize = this.widthCanvas / 6f;

		/* Requirements based on sizes */
		gridContainerButtons.constraintCount = 3;
		gridContainerButtons.cellSize = Vector2.one * blockSize * 1.2f;
		gridContainerButtons.spacing = Vector2.one * blockSize / 5f;

		gridContainerOptions.cellSize = new Vector2(blockSize * 2.3f, blockSize * 1.2f);
		gridContainerOptions.spacing = Vector2.one * blockSize / 10f;

		companionImage.sizeDelta = new Vector2(this.widthCanvas, this.widthCanvas);
		UIViewsController.instance.DisplayRenderTexture(cameraCompanion, companionRenderImage);

		buttonContinue.sizeDelta = new Vector2(blockSize * 1.5f, blockSize * 0.8f);
		pig.Set(blockSize / 30, blockSize / 10);
		optionText.fontSize = Mathf.RoundToInt(blockSize / 7);

		/* Instatiate buttons in grid */
		buttonPrefab.GetComponent<Image>().sprite = vfs.Get<Sprite>("btn_base");
		// The prefab's sprite is set once above, so every clone made here inherits it; only the
		// icon child differs per button.
		foreach (string iconID in gridButtons)
		{
			GameObject buttonObject = Instantiate(buttonPrefab, gridContainerButtons.transform);
			buttonObject.transform.GetChild(0).GetComponent<Image>().sprite = vfs.Get<Sprite>("icon_" + iconID);
			buttonObject.name = iconID;
			// buttonObject.name is read when clicked, and it was set just above to the icon id, so
			// each button reports its own id.
			buttonObject.GetComponent<Button>().onClick.AddListener(() => OnIntroductoryButton(buttonObject.name));
			buttonObject.SetActive(true);
			// Kept in the same order as gridButtons, so each Image's object name equals its icon
			// id.
			buttonsGridImagesBase.Add(buttonObject.GetComponent<Image>());
		}

		/* Assign buttons to components: btn continue */
		this.buttonContinue.GetComponent<Button>().onClick.AddListener(StartActivity);

		/* Block when is indicated. */
		this.SetCanvasGroupState(this.cgIntroductory, true);

		// Sequence Companion: play after AB is loaded
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_pet_welcome_steps_intro"));
		// The welcome line and its voice play as soon as the introduction canvas is shown, before
		// any button is tapped.
		UIViewsController.instance.companionMsg.ShowMessage(0, false);
		tempAudio = soundsVfs.Get<AudioClip>("companion_pet_welcome_steps_intro");
		this.companionVoice = new VoiceSeq(tempAudio);

		if (this.companionVoice != null)
		{
			//Speaker
			this.speaker = this.companion.GetComponent<Speak>();
			this.speaker.PlayVoiceSeq(this.companionVoice, false);
		}

		//Animation

		anim.SetTrigger("hello");

	}

	/// <summary>
	/// btn is the tapped button's object name. A trailing "_cat" is removed to form the lookup key,
	/// so "status_cat" reads text and voice "intro_status", the same as the dog button. The
	/// highlight loop compares against the unstripped btn because the objects keep their full
	/// names, and it sets every other button back to white so only one stays highlighted.
	/// </summary>
	public void OnIntroductoryButton(string btn)
	{
		string _btn = btn;
		// Replace removes every "_cat", not only the trailing one; no current button name contains
		// it twice.
		if (_btn.EndsWith("_cat"))
		{
			_btn = _btn.Replace("_cat", "");
		}
		/* Showing info for a button in an introduction */
		UIViewsController.instance.companionMsg.HideMessageNow();
		string idSeq1 = DataController.instance.GetTextActivities("intro_" + _btn);
		UIViewsController.instance.companionMsg.SetLinesByLeght(idSeq1);
		UIViewsController.instance.companionMsg.ShowMessage(0, false);
		AudioClip tempAudio = soundsVfs.Get<AudioClip>("intro_" + _btn);
		this.companionVoice = new VoiceSeq(tempAudio);

		if (this.companionVoice != null)
		{
			//Speaker
			this.speaker = this.companion.GetComponent<Speak>();
			this.speaker.PlayVoiceSeq(this.companionVoice, false);
		}

		//Animation / highbuttom intro

		foreach (Image button in buttonsGridImagesBase)
		{
			// A new Color32 converts to Color here, so white is written at full opacity.
			button.color = button.transform.name == btn ? (Color)highliteColorOption : new Color32(255, 255, 255, 255);
		}

	}

	/// <summary>
	/// Wired to the continue button in Start. It starts the timer, swaps the canvas groups, creates
	/// a level bar with quiz.Count steps (7), silences the companion voice from Start or an intro
	/// button, and builds the first level after half a second.
	/// </summary>
	void StartActivity()
	{
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		
		SetCanvasGroupState(this.cgIntroductory, false);
		SetCanvasGroupState(this.cgActivity, true);

		/* Level Bar Configuration */
		ChallengeController.instance.SetLevelBarRainbow(quiz.Count, 0, false);

		// speaker is assigned in Start because a newly constructed VoiceSeq is never null, so it
		// exists by the time the continue button can be pressed.
		this.speaker.audioToSpeak.Stop();

		// Sound
		sounds[0].PlayOneShot(Resources.Load<AudioClip>("Sounds/Effects/water_pick"));

		// Start game
		StartCoroutine(StartGame(0.5f));

	}


	/// <summary>
	/// Resets the per-level counters and removes the previous level's cards; inactive children,
	/// such as an inactive template inside the grid, are kept. Destroy takes effect at the end of
	/// the frame.
	/// </summary>
	void ClearGame()
	{
		this.correctsByLevelCount = 0;
		this.correctsByLevelTotal = 0;

		foreach (Transform t in gridContainerOptions.transform)
		{
			if (t.gameObject.activeInHierarchy)
			{
				Destroy(t.gameObject);
			}
		}
	}

	/// <summary>
	/// Builds the level that levelBarRainbow.number names: it creates the pet on first use, plays
	/// the level's pet effect, makes shuffled cards, plays the level prompt, then shows the hand
	/// hint and unblocks. StartActivity calls it, and OnTouchCorrectCardCR calls it again after
	/// each finished level.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)

	{
		yield return new WaitForSeconds(startDelay);

		// The finish check comes after the delay and ClearGame, so a challenge that finished in
		// the meantime ends with an empty grid and interaction still blocked.
		ClearGame();
		/* It is also possible that the game will end while sounds load */
		if (!ChallengeController.instance.finishChallenge)
		{
			// The integer Random.Range excludes its maximum, so the chosen index runs from 0 to
			// pets.Length - 1.
			if (obj3dPet == null)
			{
				/* Creating 3D pet object, chosen at random */
				GameObject temp3dPet = Instantiate(vfs.Get<GameObject>(pets[Random.Range(0, pets.Length)]), container3d);
				MathUtils.FixObjectIntoSphere(temp3dPet, 0.3f);
				temp3dPet.transform.localRotation = Quaternion.Euler(0, 140, 0);
				obj3dPet = temp3dPet.GetComponent<PetRealistic>();

				/* Animate container */
				container3d.transform.position = new Vector3(0, 0, 5);
				// The container was placed at z 5 on the line above and slides to z 0 over one
				// second.
				LeanTween.moveZ(container3d.gameObject, 0, 1.0f).setEaseOutSine();
			}


			// Play effects for each activity
			switch (ChallengeController.instance.levelBarRainbow.number)
			{
				// Only level 1 waits here: one second, then the intro message's returned length t.
				// It then lifts the container to y 0.145, where the pet stays for later levels.
				case 1:
					float t = UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_care_intro", soundsVfs, false);
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true);
					yield return new WaitForSeconds(1);
					obj3dPet.PlayVoice(1);
					obj3dPet.Animate_Random();
					yield return new WaitForSeconds(t);
					LeanTween.moveY(container3d.gameObject, 0.145f, 0.5f).setEaseInOutSine();
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Tick, true);
					break;
				case 2:
					obj3dPet.Animate(PetRealistic.PetAnimations.Eat, true);
					break;
				case 3:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Dirt, true);
					break;
				case 4:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true);
					break;
				case 5:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Sad, true);
					break;
				case 6:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Tick, true);
					break;
				case 7:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);
					break;
			}

			/* Instantiate options in grid */
			PetCareOption[] tempOptions = quiz[ChallengeController.instance.levelBarRainbow.number];
			/* Shuffle options */
			this.optionsInGame = new List<DCCard>();
			// Shuffle is given the array stored in quiz itself, before any card is made from it.
			MathUtils.Shuffle(tempOptions);

			Transform firstCorrectOpt = null;

			foreach (PetCareOption optionElem in tempOptions)
			{
				DCCard dcc = Instantiate(optionCardPrefab, gridContainerOptions.transform).GetComponent<DCCard>();
				// For example, level 3, option 2 gives "companion_pet_care_3-2"; this key supplies
				// the card text, its voice and its "_correct" feedback.
				string key = "companion_pet_care_" + ChallengeController.instance.levelBarRainbow.number + "-" + optionElem.number + optionElem.variant;


				dcc.Set(key, DataController.instance.GetTextActivities(key), vfs.Get<Sprite>(optionElem.icon), optionElem.correct,optionElem.AC);
				dcc.gameObject.SetActive(true);

				if (optionElem.correct)
				{correctsByLevelTotal++;}
				this.optionsInGame.Add(dcc);
				// Only the first correct card built while handHint is 0 gets the hint, targeting
				// its child named "Icon". If no such child exists, firstCorrectOpt stays null and
				// no hint shows, yet handHint has already moved to 1.
				if (this.handHint == 0 && optionElem.correct){
					this.handHint = 1;
					foreach (Transform t in dcc.transform) {
						if (t.name == "Icon") {
							firstCorrectOpt = t;
						}
					}
				}
			}

			float delayCompanion = UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_care_" + ChallengeController.instance.levelBarRainbow.number, soundsVfs, false);

			// The cards stay blocked until the level prompt's returned duration has passed.
			yield return new WaitForSeconds(delayCompanion);
			
			if (firstCorrectOpt != null) {
				UIViewsController.instance.ShowHandHint(firstCorrectOpt, firstCorrectOpt, 2, 25, true, UIViewsController.HHMode.DRAG);
			}
			/* Status */
			this.blockInteraction = false;
		}
	}

	/// <summary>
	/// Called by a DCCard on a right answer; the first such answer retires the hand hint for good
	/// by moving handHint to 2.
	/// </summary>
	public void OnTouchCorrectCard(string id)
	{
		if (this.handHint == 1) {
			this.handHint = 2;
			UIViewsController.instance.HideHandHint();
		}
		StartCoroutine(OnTouchCorrectCardCR(id));
	}

	/// <summary>
	/// Reports the answer, rewards the pet, plays a success sound and a random congratulation, then
	/// the card's "_correct" voice and text if that clip is found, and finally counts the answer.
	/// When the count reaches the level total, it either ends the challenge or advances the bar and
	/// rebuilds through StartGame; otherwise it unblocks for the next answer.
	/// </summary>
	IEnumerator OnTouchCorrectCardCR(string id)
	{
		if(currentAC != null && currentAC != "" )
		{
			ChallengeController.instance.SetOptionInCard(currentAC.ToLower(), true, currentAC);
		}
		/* Pet stat update */
		if (obj3dPet != null)
		{
			obj3dPet.Touch();
		}
		/* If is correct, stop sound of mistake */
		sounds[0].Stop();
		// Card voices play on sounds[0], so the Stop above cuts off any voice still playing.
		// Interaction is then blocked during feedback and stays blocked across a level change
		// until StartGame clears it.
		uiParticles.Play();

		/* Waiting the reaction of sound of card */
		blockInteraction = true;
		// Effects
		if (obj3dPet != null)
		{
			obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);
		}
		float stepDelay;
		AudioClip[] seq = {
			this.GetAudioClip("Touch/card_success", "EN"),
			ChallengeController.instance.GetAudioClipRandomCongratulation()
		};
		// The returned value is the wait before the card's own feedback clip starts.
		stepDelay = m_audioPlayer.PlaySequence(this.aEnv, seq, 0.1f);
		yield return new WaitForSeconds(stepDelay);

		AudioClip tempAudioClip = soundsVfs.Get<AudioClip>(id + "_correct");
		if (tempAudioClip != null)
		{
			this.sounds[0].clip = tempAudioClip;
			this.sounds[0].Play();

			// The text stays up for the clip's length, and the coroutine waits that long plus 0.5
			// seconds.
			stepDelay = this.sounds[0].clip.length;

			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(id + "_correct"));
			UIViewsController.instance.companionMsg.ShowMessage(stepDelay,false);
			yield return new WaitForSeconds(stepDelay + 0.5f);
		}
		
		if (obj3dPet != null)
		{
			obj3dPet.Animate_Random();
		}

		/* Check specific number of sub correct for each level */
		this.correctsByLevelCount++;
		// With two correct cards, the first right answer makes the count 1 of 2 and unblocks; the
		// second makes it 2 of 2 and ends the level.
		if (this.correctsByLevelCount == this.correctsByLevelTotal)
		{
			// On the last level, a one-level bar is set and filled, and finishChallenge is set so
			// a pending StartGame builds nothing. The UI is then hidden, and the completion is
			// finished after timeShowLevelCompleted.
			if (ChallengeController.instance.levelBarRainbow.IsCompleted())
			{
				UIViewsController.instance.companionMsg.HideMessageNow();
				ChallengeController.instance.leverBar.SetLevelInfo(new Level[] { new Level(1, 1) }, 0);
				ChallengeController.instance.leverBar.IncreaseLevelBar();
				ChallengeController.instance.finishChallenge = true;

				ChallengeController.instance.levelBarRainbow.Hide();

				/* Fix for last bar */
				ChallengeController.instance.HideUICanvas();
				SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
				yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
				FinishLevelCompleted(GetComponent<Canvas>(), 1);
			}
			else
			{
				// The bar advances first because StartGame reads levelBarRainbow.number to pick
				// the next quiz entry.
				ChallengeController.instance.levelBarRainbow.IncreaseBar();
				StartCoroutine(StartGame(0.5f));
			}
		}
		else
		{
			/* Wating for next answer in level (if exists) */
			blockInteraction = false;
		}
	}

	/// <summary>
	/// Called by a DCCard on a wrong answer. It reports currentAC as failed, cuts any card voice on
	/// sounds[0], and plays the wrong sound and a try-again clip through the audio player.
	/// Interaction stays open, and the card hides its wrong mark after a second.
	/// </summary>
	public void OnTouchIncorrectCard()
	{
		ChallengeController.instance.SetOptionInCard(currentAC.ToLower(), false, currentAC);
		sounds[0].Stop();
		m_audioPlayer.PlaySequence(this.aEnv, new[] { this.GetAudioClip("Touch/card_wrong", "EN"), ChallengeController.instance.GetAudioClipTryAgain() }, 0.1f);
	}

	/// <summary>
	/// Plays a card's voice on sounds[0], which DCCard checks to ignore second taps while it plays.
	/// Clearing touched on the other cards means answering a different card needs a fresh listen
	/// first.
	/// </summary>
	public void PlayVoice(string id)
	{
		sounds[0].clip = soundsVfs.Get<AudioClip>(id);
		sounds[0].Play();

		foreach (DCCard item in this.optionsInGame)
		{
			if (item.touched && item.id != id)
			{
				item.touched = false;
			}
		}

	}

	/* Common functions */

	public void SetCanvasGroupState(CanvasGroup cg, bool active)
	{
		// Alpha, interactable and raycast blocking switch together, so a hidden group neither
		// shows nor catches taps.
		cg.alpha = active ? 1 : 0;
		cg.interactable = active;
		cg.blocksRaycasts = active;
	}
}
