/*
 * Runs a pet-bathing quiz: an introductory screen of tool buttons, then a five-level activity.
 * Start sets up asset lookup, the tool buttons, the quiz table and the bath scene. The continue
 * button calls StartActivity, which starts StartGame for the level the rainbow bar reports.
 * StartGame builds DCCard2 cards from that level's options, and a card's second tap calls back
 * through the static instance into OnTouchCorrectCard or OnTouchIncorrectCard. A correct answer
 * ends in OnTouchCorrectCardContinueCR, which starts the next level or finishes the challenge; on
 * level 3, Update starts that step once the pet is fully scrubbed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_INTER_NAT_Home_Shower_1 : Challenge
{
	/// <summary>
	/// Selects the set of pet models Start picks from: dogs for the first value, cats for the
	/// second. Both values use the same tool buttons and quiz table.
	/// </summary>
	public enum ActivitySlug : int
	{
		INTER_NAT_Home_Shower_1,
		INTER_NAT_Home_Shower_2,
	}

	/// <summary>
	/// One answer in a quiz level. The icon key, minus its "icon_outline_" prefix, becomes the card
	/// id and text key, and AC travels with the card into currentAC.
	/// </summary>
	public class PetCareOption
	{
		public int number;
		public string icon;
		public bool correct;
		public string variant;
		public string AC;

		public PetCareOption(int n, string i, bool c = false, string v = "", string ac = "")
		{
			this.number = n;
			this.icon = i;
			this.correct = c;
			this.variant = v;
			this.AC = ac;
		}
	}

	/// <summary>
	/// Set in Awake. DCCard2 reaches the challenge only through this field, so a single challenge
	/// is expected to be live at a time.
	/// </summary>
	public static Challenge_INTER_NAT_Home_Shower_1 instance;

	[Header("Challenge_INTER_NAT_Home_Shower_1")]
	public ActivitySlug slug;

	[HideInInspector]
	public string currentAC;

	[Header("Introductory")]
	public Color32 highliteColorOption;
	public CanvasGroup cgIntroductory;
	public Camera cameraCompanion;
	public GameObject buttonPrefab;
	public GridLayoutGroup gridContainerButtons;
	public RectTransform companionImage;
	public RectTransform buttonContinue;
	public RawImage companionRenderImage;
	string[] gridButtons;
	/// <summary>
	/// Filled in the same order as the buttons are created. OnIntroductoryButton walks it to
	/// recolour the tapped button.
	/// </summary>
	List<Image> buttonsGridImagesBase = new List<Image>();

	[Header("Activity")]
	public CanvasGroup cgActivity;
	public Transform container3d;
	public GridLayoutGroup gridContainerOptions;
	public GameObject optionCardPrefab;
	public Text optionText;
	public UIParticleSystemFX uiParticles;
	public RectTransform m_cursor;

	/// <summary>
	/// The level ends when correctsByLevelCount reaches correctsByLevelTotal. ClearGame zeroes both
	/// at the start of each level, and StartGame recounts the total from the level's options.
	/// </summary>
	int correctsByLevelCount = 0;
	int correctsByLevelTotal = 0;
	string[] pets;
	/// <summary>
	/// True while messages, rewards and level changes play. Cards poll it every FixedUpdate to grey
	/// out their buttons and check it again on click.
	/// </summary>
	public bool blockInteraction = false;
	/// <summary>
	/// Keyed by the rainbow bar's level number, 1 to 5, and each level in it has exactly one
	/// correct option.
	/// </summary>
	Dictionary<int, PetCareOption[]> quiz = new Dictionary<int, PetCareOption[]>();
	List<DCCard2> optionsInGame = new List<DCCard2>();

	private PetRealistic obj3dPet;
	private PetRealisticBath obj3dPetBath;
	GameObject world;
	private ParticleSystem m_psShower;

	VFS vfs;
	VFS soundsVfs;
	ProceduralImageGroup pig;
	AudioPlayer m_audioPlayer;
	float blockSize;
	/// <summary>
	/// 0 means no hint shown yet, 1 means the drag hint is showing, and 2 means the first correct
	/// touch has hidden it. The value never returns to 0, so the hint appears at most once per run.
	/// </summary>
	int handHint = 0;
	/// <summary>
	/// Kept so that Update, which has no card id of its own, can finish the level 3 scrub with the
	/// right "_correct" message.
	/// </summary>
	string lastCorrectId = "";
	/// <summary>
	/// Stops Update from starting the continuation coroutine again on later frames once the dirt
	/// reaches zero.
	/// </summary>
	bool bathCompleted;

	void Awake()
	{
		instance = this;
		this.pig = GetComponent<ProceduralImageGroup>();
		this.m_audioPlayer = GetComponent<AudioPlayer>();
	}

	void Start()
	{
		SetCanvasGroupState(this.cgIntroductory, false);
		SetCanvasGroupState(this.cgActivity, false);

		Challenge.complexity = Challenge.TypeComplexity.Moderate;

		// Two lookups: one for sprites, prefabs and materials, and one for audio. With an asset
		// bundle manager present they search bundle paths, otherwise local AssetBundle folders.
		// The language folder is the upper-cased DataController.lang.
		this.vfs = new VFS();
		this.soundsVfs = new VFS();
		if (ABManager.GetInstance() != null)
		{
			this.vfs.useAB = true;
			this.soundsVfs.useAB = true;

			this.vfs.AddLocation("/");
			this.vfs.AddLocation("/mats/");
			this.vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

			this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			this.soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			this.soundsVfs.AddLocation("/Sounds/");
		}
		else
		{
			this.vfs.AddLocation("AssetBundle/Realistic/");
			this.vfs.AddLocation("AssetBundle/Icons/Outline/");
			this.vfs.AddLocation("AssetBundle/Challenges/INTER_NAT_Home_Shower_1/");
			this.vfs.AddLocation("AssetBundle/Challenges/INTER_NAT_Home_Shower_1/textures/");
			this.vfs.AddLocation("AssetBundle/Challenges/INTER_NAT_Home_Shower_1/mats/");

			this.soundsVfs.AddLocation("AssetBundle/Challenges/INTER_NAT_Home_Shower_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			this.soundsVfs.AddLocation("AssetBundle/Challenges/INTER_NAT_Home_Shower_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			this.soundsVfs.AddLocation("AssetBundle/Challenges/INTER_NAT_Home_Shower_1/Sounds/");
			this.soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}

		GetSizesCanvas(gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		// Stays true through the introduction. It is cleared only when StartGame has built a
		// level's cards.
		blockInteraction = true;

		switch (slug)
		{
			case ActivitySlug.INTER_NAT_Home_Shower_1:

				this.gridButtons = new string[]
				{
					"faucet",
					"shampoo",
					"sponge",
					"towel",
					"hair_comb"
				};

				this.pets = new string[]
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

				break;

			case ActivitySlug.INTER_NAT_Home_Shower_2:

				this.gridButtons = new string[]
				{
					"faucet",
					"shampoo",
					"sponge",
					"towel",
					"hair_comb"
				};

				this.pets = new string[]
				{
					"cat_black",
					"cat_calico",
					"cat_gray",
					"cat_tabby",
					"cat_tabby_orange",
					"cat_tuxedo",
					"cat_white"
				};

				break;
		}

		this.quiz.Add(1, new PetCareOption[]
		{
			new PetCareOption(1, "icon_outline_faucet", true, "", "UAC_ALLA"),
			new PetCareOption(2, "icon_outline_sponge", false, "", "UAC_ALLA"),
			new PetCareOption(3, "icon_outline_hair_comb", false, "", "UAC_ALLA")
		});

		this.quiz.Add(2, new PetCareOption[]
		{
			new PetCareOption(1, "icon_outline_shampoo", true, "", "UAC_AESB"),
			new PetCareOption(2, "icon_outline_hair_comb", false, "", "UAC_AESB"),
			new PetCareOption(3, "icon_outline_towel", false, "UAC_AESB", "")
		});

		this.quiz.Add(3, new PetCareOption[]
		{
			new PetCareOption(1, "icon_outline_sponge", true, "", "UAC_LEPE"),
			new PetCareOption(2, "icon_outline_towel", false, "", "UAC_LEPE"),
			new PetCareOption(3, "icon_outline_faucet", false, "", "UAC_LEPE")
		});

		this.quiz.Add(4, new PetCareOption[]
		{
			new PetCareOption(2, "icon_outline_towel", true, "", "UAC_SELP"),
			new PetCareOption(3, "icon_outline_hair_comb", false, "", "UAC_SELP"),
			new PetCareOption(4, "icon_outline_shampoo", false, "", "UAC_SELP")

		});

		this.quiz.Add(5, new PetCareOption[]
		{
			new PetCareOption(2, "icon_outline_hair_comb", true, "", "UAC_PPLM"),
			new PetCareOption(3, "icon_outline_sponge", false, "", "UAC_PPLM"),
			new PetCareOption(4, "icon_outline_faucet", false, "", "UAC_PPLM"),
		});

		m_cursor.GetComponent<Image>().sprite = vfs.Get<Sprite>("sponge", true);


		// All UI sizes derive from a sixth of the canvas width. For example, at width 1080,
		// blockSize is 180, cells are 216, button spacing is 36, option spacing is 18 and the font
		// size is 26 (180/7 = 25.7, rounded).
		blockSize = widthCanvas / 6f;

		//GRID BUUTONS
		this.gridContainerButtons.constraintCount = 3;
		this.gridContainerButtons.cellSize = Vector2.one * blockSize * 1.2f;
		this.gridContainerButtons.spacing = Vector2.one * blockSize / 5;

		//GRID OPTIONS
		this.gridContainerOptions.cellSize = Vector2.one * blockSize * 1.2f;
		this.gridContainerOptions.spacing = Vector2.one * blockSize / 10;

		//COMPANION IMAGE
		this.companionImage.sizeDelta = new Vector2(widthCanvas, widthCanvas);

		//RENDER TEXTURE
		UIViewsController.instance.DisplayRenderTexture(this.cameraCompanion, this.companionRenderImage);

		//CONTINUE BUTTON
		this.buttonContinue.sizeDelta = new Vector2(blockSize * 1.5f, blockSize * 0.8f);

		pig.Set(blockSize / 30f, blockSize / 10f);
		optionText.fontSize = Mathf.RoundToInt(blockSize / 7f);

		m_cursor.sizeDelta = Vector2.one * blockSize;

		this.buttonPrefab.GetComponent<Image>().sprite = vfs.Get<Sprite>("btn_base", true);

		// Each tool gets a button named after its slug, with icon sprite "icon_<slug>". The click
		// listener passes that name to OnIntroductoryButton.
		foreach (string button in this.gridButtons)
		{
			GameObject buttonObject = GameObject.Instantiate(this.buttonPrefab, this.gridContainerButtons.transform);
			buttonObject.transform.GetChild(0).GetComponent<Image>().sprite = this.vfs.Get<Sprite>("icon_" + button, true);
			buttonObject.name = button;
			// The listener reads buttonObject.name at click time, which equals the button slug set
			// just above.
			buttonObject.GetComponent<Button>().onClick.AddListener(() =>
			{
				this.OnIntroductoryButton(buttonObject.name);
			});
			buttonObject.SetActive(true);
			buttonsGridImagesBase.Add(buttonObject.GetComponent<Image>());
		}

		this.buttonContinue.GetComponent<Button>().onClick.AddListener(() =>
		{
			this.StartActivity();
		});

		SetCanvasGroupState(this.cgIntroductory, true);

		// The bath scene is loaded hidden and only shown when StartGame spawns the first pet. The
		// shower particle system is looked up only among the root's direct children named
		// "shower".
		world = GameObject.Instantiate(this.vfs.Get<GameObject>("world_bath", true));
		foreach (Transform w in world.transform)
		{
			if (w.name == "shower")
			{
				m_psShower = w.GetComponent<ParticleSystem>();
				break;
			}
		}

		world.SetActive(false);
		world.transform.position = Vector3.zero;

		//INTRODUCTION
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_pet_shower_steps_intro"));
		
		UIViewsController.instance.companionMsg.ShowMessage(0f);

		AudioClip clip = this.soundsVfs.Get<AudioClip>("companion_pet_shower_steps_intro", true);
		this.companionVoice = new VoiceSeq(clip);
		if (this.companionVoice != null)
		{
			this.speaker = this.companion.GetComponent<Speak>();
			this.speaker.PlayVoiceSeq(this.companionVoice);
		}

		this.anim.SetTrigger("hello");
	}

	/// <summary>
	/// Polled every frame until the bath is done. It waits for level 3 to switch the bath component
	/// on and then for its dirt percentage to reach exactly 0.
	/// </summary>
	void Update()
	{
		if (!bathCompleted)
		{ 
			if (obj3dPetBath == null)
				return;

			if (obj3dPetBath.active && obj3dPetBath.petDirtPercent == 0)
			{
				bathCompleted = true;
				StartCoroutine(OnTouchCorrectCardContinueCR(lastCorrectId, true));
			}
		}
	}

	/******************/
	/***CONTROLLERS****/
	/******************/

	public void OnIntroductoryButton(string btn)
	{
		// A trailing "_cat" is stripped so text and audio keys use "intro_<tool>". The highlight
		// below still compares against the unstripped name.
		string baseItem = btn;
		if (baseItem.EndsWith("_cat"))
		{
			baseItem = baseItem.Replace("_cat", "");
		}

		UIViewsController.instance.companionMsg.HideMessageNow();

		string txtIntro = DataController.instance.GetTextActivities("intro_" + baseItem);
		UIViewsController.instance.companionMsg.SetLinesByLeght(txtIntro);
		UIViewsController.instance.companionMsg.ShowMessage(0f);

		AudioClip clip = this.soundsVfs.Get<AudioClip>("intro_" + baseItem, true);
		this.companionVoice = new VoiceSeq(clip);
		if (this.companionVoice != null)
		{
			this.speaker = this.companion.GetComponent<Speak>();
			this.speaker.PlayVoiceSeq(this.companionVoice);
		}

		//HIGHLITE

		foreach (Image buttonImg in buttonsGridImagesBase)
		{
			// Only the tapped button gets the highlight colour, and all others go back to white,
			// so exactly one stays highlighted.
			buttonImg.color = buttonImg.transform.name == btn ? (Color)highliteColorOption : new Color32(255, 255, 255, 255);
		}
	}

	/// <summary>
	/// Marks the challenge as started, starts the timer, swaps the screens and sizes the rainbow
	/// bar to the quiz's level count before the first level begins.
	/// </summary>
	private void StartActivity()
	{
		ChallengeController.instance.challengeInitiated = true;

		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();

		SetCanvasGroupState(this.cgIntroductory, false);
		SetCanvasGroupState(this.cgActivity, true);

		ChallengeController.instance.SetLevelBarRainbow(this.quiz.Count);

		// Cuts off any introduction narration still playing so it does not overlap the activity.
		if (speaker.audioToSpeak != null)
		{
			speaker.audioToSpeak.Stop();
		}

		sounds[0].PlayOneShot(Resources.Load<AudioClip>("Sounds/Effects/water_pick"));

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Destroys only active children of the options grid, so inactive objects under it survive.
	/// </summary>
	private void ClearGame()
	{
		this.correctsByLevelCount = 0;
		this.correctsByLevelTotal = 0;
		foreach (Transform child in this.gridContainerOptions.transform)
		{
			if (child.gameObject.activeInHierarchy)
			{
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Builds one level after a delay. It clears the old cards, spawns the pet on first use, plays
	/// the level's pet effect, shows the shuffled options and then narrates the level prompt before
	/// unblocking input. It does nothing further once the challenge is finished.
	/// </summary>
	private IEnumerator StartGame(float startDelay = 0.5f)
	{
		yield return new WaitForSeconds(startDelay);

		this.ClearGame();

		if (!ChallengeController.instance.finishChallenge)
		{
			// The pet is created once, with a random model from pets, and reused for every level.
			// PetRealisticBath is added here but stays inactive until level 3.
			if (obj3dPet == null)
			{
				//PET
				GameObject obj3dTemp = GameObject.Instantiate(this.vfs.Get<GameObject>(pets[UnityEngine.Random.Range(0, this.pets.Length)], true), this.container3d);
				MathUtils.FixObjectIntoSphere(obj3dTemp, .3f);
				obj3dTemp.transform.localRotation = Quaternion.Euler(0, 220, 0);
				obj3dPetBath = obj3dTemp.AddComponent<PetRealisticBath>();
				obj3dPet = obj3dTemp.GetComponent<PetRealistic>();
				world.SetActive(true);
			}

			m_cursor.gameObject.SetActive(false);

			// Level 1 plays the intro message and waits for its returned length. Levels 3 and 4
			// show a tick and a happy effect, and the other levels show love and the pet's voice.
			switch (ChallengeController.instance.levelBarRainbow.number)
			{
				case 1:
					float lenAudio = UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_shower_intro", soundsVfs);
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Dirt, true);
					obj3dPet.PlayVoice();
					obj3dPet.Animate(PetRealistic.PetAnimations.Sit, true);
					yield return new WaitForSeconds(lenAudio);
					break;

				case 3:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Tick);
					break;

				case 4:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Happy, true);
					break;

				default:
					obj3dPet.PlayEffect(PetRealistic.PetEffect.Love);
					obj3dPet.PlayVoice();
					break;
			}

			// Dictionary lookup, so a level number missing from quiz throws KeyNotFoundException.
			PetCareOption[] options = quiz[ChallengeController.instance.levelBarRainbow.number];
			optionsInGame = new List<DCCard2>();
			MathUtils.Shuffle(options);
			Transform firstCorrectOpt = null;

			foreach (PetCareOption o in options)
			{
				DCCard2 temp = GameObject.Instantiate<GameObject>(this.optionCardPrefab, gridContainerOptions.transform).GetComponent<DCCard2>();
				// For example, "icon_outline_faucet" gives id "faucet", text key "faucet" and,
				// later, audio/text key "faucet_correct".
				string iconSlug = o.icon.Replace("icon_outline_","");
				temp.Set(iconSlug, DataController.instance.GetTextActivities(iconSlug), vfs.Get<Sprite>(o.icon, true), o.correct, o.AC);
				temp.gameObject.SetActive(true);
				if (o.correct)
				{
					correctsByLevelTotal++;
				}
				optionsInGame.Add(temp);

				//HAND HINT
				if (handHint == 0 && o.correct)
				{
					handHint = 1;
					foreach (Transform child in temp.transform)
					{
						if (child.name == "Icon")
						{
							firstCorrectOpt = child;
						}
					}
				}
			}

			// Holds input blocked for the length of the level prompt that ShowMessageByID returns.
			yield return new WaitForSeconds(UIViewsController.instance.companionMsg.ShowMessageByID("companion_pet_shower_" + ChallengeController.instance.levelBarRainbow.number, soundsVfs));

			//HAND HINT
			if(firstCorrectOpt != null)
				UIViewsController.instance.ShowHandHint(firstCorrectOpt, firstCorrectOpt, 2f, 25f, true, UIViewsController.HHMode.DRAG);

			blockInteraction = false;
		}
	}

	/// <summary>
	/// Hides the hand hint on the first correct answer, then stores the id for the level 3 path in
	/// Update.
	/// </summary>
	public void OnTouchCorrectCard(string id)
	{
		//HAND HINT
		if (handHint == 1)
		{
			handHint = 2;
			UIViewsController.instance.HideHandHint();
		}

		lastCorrectId = id;
		StartCoroutine(OnTouchCorrectCardCR(id));
	}

	/// <summary>
	/// Records the answer, plays the reward and blocks input, then advances by level. Levels 1, 2,
	/// 4 and 5 go straight to the continuation, while level 3 shows the sponge cursor and switches
	/// scrubbing on, leaving Update to continue once the dirt reaches zero.
	/// </summary>
	private IEnumerator OnTouchCorrectCardCR(string id)
	{
		ChallengeController.instance.SetOptionInCard(currentAC.ToLower(), true, currentAC);

		this.obj3dPet.Touch();
		sounds[0].Stop();

		//REWARD
		uiParticles.Play();

		blockInteraction = true;

		float lenAudioSeq = m_audioPlayer.PlaySequence(aEnv, new AudioClip[]
		{
			GetAudioClip("Touch/card_success", "EN"),
			ChallengeController.instance.GetAudioClipRandomCongratulation()
		});

		// Waits out the length that PlaySequence returns, so the level effects start after the
		// success sound and congratulation.
		yield return new WaitForSeconds(lenAudioSeq);

		if (ChallengeController.instance.levelBarRainbow.number == 1)
		{
			m_psShower.Play();

			sounds[0].PlayOneShot(soundsVfs.Get<AudioClip>("bath_water", true));
			yield return new WaitForSeconds(2f);

			//NEXT LEVEL
			StartCoroutine(OnTouchCorrectCardContinueCR(id));
		}

		else if (ChallengeController.instance.levelBarRainbow.number == 2)
		{
			obj3dPet.PlayEffect(PetRealistic.PetEffect.Bubbles);

			//NEXT LEVEL
			StartCoroutine(OnTouchCorrectCardContinueCR(id));
		}

		else if (ChallengeController.instance.levelBarRainbow.number == 3)
		{
			m_cursor.gameObject.SetActive(true);
			obj3dPetBath.active = true;
		}

		else
		{
			//NEXT LEVEL
			StartCoroutine(OnTouchCorrectCardContinueCR(id));
		}
	}

	/// <summary>
	/// Shows the item's "_correct" text and audio, then counts the correct answer. When the level's
	/// total is reached, it either finishes the challenge or raises the bar and starts the next
	/// level. showLove is true only when Update calls it after the bath.
	/// </summary>
	private IEnumerator OnTouchCorrectCardContinueCR(string id, bool showLove = false)
	{
		ChallengeController.instance.SetOptionInCard(currentAC.ToLower(), false, currentAC);

		sounds[0].clip = this.soundsVfs.Get<AudioClip>(id + "_correct", true);
		sounds[0].Play();
		// A missing clip gives a 0 length, so the wait below drops to 0.5 s.
		float lenAudio = sounds[0].clip == null ? 0 : sounds[0].clip.length;

		string txtIntro = DataController.instance.GetTextActivities(id + "_correct");
		UIViewsController.instance.companionMsg.SetLinesByLeght(txtIntro);
		UIViewsController.instance.companionMsg.ShowMessage(lenAudio);

		if(showLove)
		{
			yield return new WaitForSeconds(.1f);
			obj3dPet.PlayEffect(PetRealistic.PetEffect.Love, true);
		}

		yield return new WaitForSeconds(lenAudio + .5f);

		this.correctsByLevelCount++;

		// With one correct option per level, this is reached on the first correct answer.
		if (this.correctsByLevelCount == this.correctsByLevelTotal)
		{
			if (ChallengeController.instance.levelBarRainbow.IsCompleted())
			{
				//INDICA QUE YA TERMINÓ
				UIViewsController.instance.companionMsg.HideMessageNow();
				ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[] { new NorriRex.Level(1, 1) });
				ChallengeController.instance.leverBar.IncreaseLevelBar();

				ChallengeController.instance.finishChallenge = true;
				ChallengeController.instance.levelBarRainbow.Hide();
				ChallengeController.instance.HideUICanvas();

				SetCameraElements3DInLevelCompleted(1, GetComponent<Canvas>());
				yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

				FinishLevelCompleted(GetComponent<Canvas>(), 1);
			}
			else
			{
				ChallengeController.instance.levelBarRainbow.IncreaseBar();
				StartCoroutine(this.StartGame());
			}
		}
		else
		{
			// Unblocks input here because the level continues; when the level is done, the next
			// StartGame unblocks it instead.
			blockInteraction = false;
		}
	}

	/// <summary>
	/// Leaves blockInteraction unchanged, so the player can tap again right away.
	/// </summary>
	public void OnTouchIncorrectCard()
	{
		sounds[0].Stop();

		m_audioPlayer.PlaySequence(
		this.aEnv,
		new UnityEngine.AudioClip[]
		{
			GetAudioClip("Touch/card_wrong", "EN"),
			ChallengeController.instance.GetAudioClipTryAgain()
		});
	}

	/// <summary>
	/// Plays the card's narration and disarms every other touched card, so only the card tapped
	/// last can be judged on its next tap.
	/// </summary>
	public void PlayVoice(string id)
	{
		sounds[0].clip = this.soundsVfs.Get<AudioClip>(id, true);
		sounds[0].Play();

		foreach (DCCard2 card in this.optionsInGame)
		{
			if (card.touched && card.id != id)
			{
				card.touched = false;
			}
		}
	}

	public void SetCanvasGroupState(CanvasGroup cg, bool active)
	{
		cg.alpha = active ? 1 : 0;
		cg.interactable = active;
		cg.blocksRaycasts = active;
	}
}
