using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnderwaterAnimationsStudy;


public class Challenge_NAT_KIN_Recycle_Ocean_1 : Challenge
{
	#region variables

	/// <summary>
	/// These indexes point into instructionsCompanion and must match the order in which
	/// PrepareInstructions adds the clips.
	/// </summary>
	static int INTRO_CLIP_INDEX = 0, QUESTION_1_CLIP_INDEX = 1, BASKET_FULL_TO_CLEAN_INDEX = 2, HELP_REMOVE_WASTE_ON_ANIMAL_INDEX = 3;
	/// <summary>
	/// Each name is used twice: as the clip name looked up in soundsVfs and as the key passed to
	/// GetTextActivities for the banner text.
	/// </summary>
	static string INTRO_CLIP = "companion_intro_help_me_clean_waste_ocean",
				   QUESTION_1_CLIP = "companion_explore_marine_clean_waste",
				   BASKET_FULL_TO_CLEAN = "companion_basket_full_to_clean",
				   HELP_REMOVE_WASTE_ON_ANIMAL = "companion_help_marine_animal_remove_waste";

	/// <summary>
	/// Waste currently in the basket; CleanBasket destroys these objects and clears the list each
	/// time the basket is emptied.
	/// </summary>
	private List<GameObject> wasteCollectedOnLevel = new List<GameObject>();
	/// <summary>
	/// Drag scripts of all spawned waste, seabed and animal alike, so Enable/DisableWasteDragging
	/// can switch every one of them at once.
	/// </summary>
	private List<DragWasteObject> wasteDragScr = new List<DragWasteObject>();
	/// <summary>
	/// Pool of seabed waste prefabs, filled by LoadWastePrefabs and sampled at random by
	/// CreateWaste.
	/// </summary>
	private List<GameObject> draggingWasteObjectsPrefabs = new List<GameObject>();
	private List<GameObject> swipeWasteObjectsPrefabs = new List<GameObject>();
	/// <summary>
	/// Every spawned waste object, tracked so CleanAllWasteOfOcean can destroy what is left before
	/// a restart.
	/// </summary>
	private List<GameObject> wasteObjects = new List<GameObject>();
	private List<GameObject> wastePrefabs = new List<GameObject>();
	/// <summary>
	/// Number of seabed items each CreateWaste call spawns.
	/// </summary>
	private static int wasteOnSeabed = 5;
	/// <summary>
	/// Basket capacity per level; its sum, 5 + 5 = 10, becomes totalWasteToCollect.
	/// </summary>
	private static int[] levelWasteLimit = { 5, 5 };
	[Header("Waste Configuration")]
	public float initWasteYPosition = 9f;
	/// <summary>
	/// Seconds; ThrowWasteOnAnimal waits a random time in this range before each drop.
	/// </summary>
	public float minDelayThrowWasteOnAnimal = 3f, maxDelayThrowWasteOnAnimal = 10f;
	/// <summary>
	/// Tip clip names, loaded from the "tips/" folder; the loaded clip's name is then also the text
	/// key.
	/// </summary>
	private string[] teachWords = {
		"companion_tips_clean_our_oceans",
		"companion_tips_waste_damage_marine_animal_health_help_them",
		"companion_tips_did_you_know_living_species_in_oceans",
		"companion_tips_did_you_know_species_eat_plastic_then_get_sick",
		"companion_tips_did_you_know_birds_eat_plastic_then_get_sick",
		"companion_tips_pollution_by_plastic",
	};
	/// <summary>
	/// Filled by PrepareInstructions and read through the *_CLIP_INDEX constants.
	/// </summary>
	List<AudioClip> instructionsCompanion= new List<AudioClip>();

	/// <summary>
	/// Each entry names the animal, the waste, the bone path it sticks to, and the local position,
	/// scale and Euler rotation used once it lands. Instance initializers run after all static
	/// fields are set, so the bone paths declared below are already filled in here.
	/// </summary>
	WasteOnAnimal[] wasteOnCrab = {
		new WasteOnAnimal(WelvelorCharacter.CharacterId.crab, WasteId.DIAPER, crabBodyPath,
		  new Vector3(-0.175f, -0.142f, 0.009f), Vector3.one*0.24f, new Vector3(0.303f, -9.65f, -62.536f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.crab, WasteId.PLASTIC_BAG, crabRArm,
		  new Vector3(-0.291f, 0.074f, 0.354f), Vector3.one*0.1f, new Vector3(35.2f, 25.37f, -151.87f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.crab, WasteId.SANDAL, crabLArm,
		  Vector3.zero, Vector3.one*0.15f, Vector3.zero),
	};
	/// <summary>
	/// Static initializers run top to bottom and each path extends the one above it, so a base path
	/// must stay declared before the paths built from it.
	/// </summary>
	static string crabBodyPath = "crab/animal_crab_animation/crab_joints/animal_crab_rig_wip_01_grp_scale_joints/animal_crab_rig_wip_01_jnt_cog_01/animal_crab_rig_wip_01_jnt_Body_01";
	static string crabHeadPath = crabBodyPath + "/animal_crab_rig_wip_01_jnt_Head_01";
	static string crabLArm = crabHeadPath + "/animal_crab_rig_wip_01_jnt_L_Ypper_Arm_01/animal_crab_rig_wip_01_jnt_L_LowerArm_01";
	static string crabRArm = crabHeadPath + "/animal_crab_rig_wip_01_jnt_R_Ypper_Arm_01/animal_crab_rig_wip_01_jnt_R_LowerArm_01";

	/// <summary>
	/// Turtle entries; two hang from the chest joint and two from the right front fin.
	/// </summary>
	WasteOnAnimal[] wasteOnTurtle = {
		new WasteOnAnimal(WelvelorCharacter.CharacterId.turtle, WasteId.DIAPER, turtleChestPath,
		  new Vector3(-0.0719f, -0.064f, -0.0021f), new Vector3(0.065f, 0.065f, 0.065f), new Vector3(5.674f, 3.674f, 56.653f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.turtle, WasteId.PLASTIC_BAG, turtleChestPath,
		  new Vector3(-0.191f, -0.0332f, 0.009f), new Vector3(0.05f, 0.05f, 0.0586f), new Vector3(81.569f, -89.514f, -180.16f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.turtle, WasteId.PLASTIC_BAG, turtleRFinPath,
		  new Vector3(-0.0008f, -0.195f, 0.1049f), new Vector3(0.05f, 0.05f, 0.0586f), new Vector3(42.2f, 237f, -30.15f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.turtle, WasteId.SANDAL, turtleRFinPath,
		  new Vector3(-0.0813f, -0.0202f, 0.067f), new Vector3(0.03f, 0.03f, 0.03f), new Vector3(-11.743f, 179.332f, -0.12f)),
	};
	static string turtleChestPath = "turtle/JOINTS/COG_joint/CHEST_joint";
	static string turtleRFinPath  = turtleChestPath + "/R_FRONT_FIN_Joint2";

	/// <summary>
	/// Fish entries; the plastic bag attaches to the head joint, which lies at the end of the spine
	/// chain.
	/// </summary>
	WasteOnAnimal[] wasteOnFish = {
		new WasteOnAnimal(WelvelorCharacter.CharacterId.fish, WasteId.DIAPER, fishSpinePath,
		  new Vector3(-0.421f, 0.034f, -0.251f), new Vector3(0.12f, 0.12f, 0.12f), new Vector3(-210.157f, -34.93597f, -74.35599f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.fish, WasteId.PLASTIC_BAG, fishHeadPath,
		  new Vector3(-0.052f, 0.002f, -0.061f), new Vector3(0.04052531f, 0.047889f, 0.095778f), new Vector3(-122.7f, -188.85f, 90.843f)),
	};
	static string fishSpinePath = "fish_container_moves/animal_fish_animation/fish_joints/animal_fish_rig_wip_01_grp_scale_joint/animal_fish_rig_wip_01_jnt_COG_01/animal_fish_rig_wip_01_jnt_spine_01/animal_fish_rig_wip_01_jnt_spine_02/animal_fish_rig_wip_01_jnt_spine_03/animal_fish_rig_wip_01_jnt_spine_04/animal_fish_rig_wip_01_jnt_spine_05/animal_fish_rig_wip_01_jnt_spine_06/animal_fish_rig_wip_01_jnt_spine_07/animal_fish_rig_wip_01_jnt_spine_08/animal_fish_rig_wip_01_jnt_spine_09/animal_fish_rig_wip_01_jnt_spine_010";
	static string fishHeadPath  = fishSpinePath + "/animal_fish_rig_wip_01_jnt_spine_011/animal_fish_rig_wip_01_jnt_spine_012/animal_fish_rig_wip_01_jnt_spine_013/animal_fish_rig_wip_01_jnt_spine_014/animal_fish_rig_wip_01_jnt_spine_015/animal_fish_rig_wip_01_jnt_spine_016/animal_fish_rig_wip_01_jnt_Head_01";

	/// <summary>
	/// Octopus entries, each attached to a different tentacle joint.
	/// </summary>
	WasteOnAnimal[] wasteOnOctopus = {
		new WasteOnAnimal(WelvelorCharacter.CharacterId.octopus, WasteId.DIAPER, octopusTentacleRA2,
		  new Vector3(0.011f, 0.034f, -0.007f), new Vector3(0.07f, 0.07f, 0.07f), new Vector3(-28.487f, 10.833f, -21.346f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.octopus, WasteId.PLASTIC_BAG, octopusTentacleLA2,
		  new Vector3(-0.061f, -0.143f, 0.009f), new Vector3(0.05f, 0.05f, 0.05f), new Vector3(17.541f, -13.01f, 41.358f)),
		new WasteOnAnimal(WelvelorCharacter.CharacterId.octopus, WasteId.SANDAL, octopusTentacleLB8,
		  new Vector3(0.035f, -0.026f, -0.071f), new Vector3(0.05f, 0.05f, 0.05f), new Vector3(-35.87f, 5.843f, 22.709f)),
	};
	static string octopusCogPath = "animal_octopus_animation/octopus_joints/animal_octopus_rig_wip_01_grp_scale_joint/animal_octopus_rig_wip_01_jnt_COG_01";
	static string octopusTentacleLA2 = octopusCogPath + "/animal_octopus_rig_wip_01_jnt_L_Tentacle_A_01/animal_octopus_rig_wip_01_jnt_L_Tentacle_A_02";
	static string octopusTentacleLB8 = octopusCogPath + "/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_01/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_02/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_03/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_04/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_05/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_06/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_07/animal_octopus_rig_wip_01_jnt_L_Tentacle_B_08";
	static string octopusTentacleRA2 = octopusCogPath + "/animal_octopus_rig_wip_01_jnt_R_Tentacle_A_01/animal_octopus_rig_wip_01_jnt_R_Tentacle_A_02";
	static string octopusTentacleRB7 = octopusCogPath + "/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_01/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_02/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_03/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_04/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_05/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_06/animal_octopus_rig_wip_01_jnt_R_Tentacle_B_07";

	[HeaderAttribute("Camera")]
	public AnimateCamera animateCamera;
	public CameraPositions cameraPositions;
	public AnimateInitRotation cameraInitRotation;
	public OrientationMan gyroscopeScr;
	/// <summary>
	/// Index into levelWasteLimit; CleanBasket increments it each time the basket is emptied and
	/// StartMiniGame resets it to 0.
	/// </summary>
	private int level;

	/// <summary>
	/// Compared with totalWasteCollected in bringCompanionToCamera to choose between the
	/// basket-full phrase and a congratulation.
	/// </summary>
	private int totalWasteToCollect;
	private int totalWasteCollected;
	public System.Action<GameObject> onCorrectAnswer;
	public System.Action onWrongAnswer;
	/// <summary>
	/// True from the moment the basket reaches its limit until CleanBasket runs; while set,
	/// collections are ignored and no waste is dropped on animals.
	/// </summary>
	private bool cleaningBasket;

	[HeaderAttribute("World")]
	public Transform world;
	public Transform basket;
	/// <summary>
	/// Transform handed to each DragWasteObject as its basket target.
	/// </summary>
	public GameObject basketTarget;
	public MeshRenderer basketBorder;
	public Color basketNormalColor;
	public Color basketHighlightColor;
	public RotateTowards hintArrow;

	[HeaderAttribute("Sounds")]
	AudioSource audioSource;
	public AudioSource waterInSound;

	public Vector3 minPositionRange, maxPositionRange;

	/// <summary>
	/// True while an animal carries waste; ThrowWasteOnAnimal waits for it to clear, and the
	/// waste's onCollected callback clears it.
	/// </summary>
	bool helpingAnimal;

	[HeaderAttribute("Companion")]
	public Transform companion2, companionBody;
	public Animator companionAnimator;
	public RandomMovement companionMovement;
	public RotateTowards companionRotationScr;
	public Transform companionPositionFrontCameraAway;
	public Transform liternPlace;
	public Transform snorkelPlace;
	[HeaderAttribute("Basket Positions")]
	public Transform companionPositionOnCameraWithBasket;
	public Transform companionPositionToEmptyBasket;
	public Transform basketOnCameraPosition;
	public Transform basketPositionOnCompanion;
	public GameObject basketExternalCollidersHelpers;

	/// <summary>
	/// Handle of the running SetNewOption coroutine, kept so a newer check can stop an older one
	/// before it finishes.
	/// </summary>
	IEnumerator validatingProgressFinished;

	[HeaderAttribute("Animals")]
	public UnderwaterAnimals underwaterAnimalsScr;
	public Transform crabCameraPosition;
	public Transform sharkCameraPosition;
	public Transform turtleCameraPosition;
	public Transform fishCameraPosition;
	public Transform octopusCameraPosition;

	/// <summary>
	/// Held by value, so SetAnimalToHelp replaces the whole struct and fields are written directly
	/// on this field.
	/// </summary>
	AnimalToHelp animalToHelp;

	/// <summary>
	/// Components of the animal currently carrying waste, collected once so the drop, move and
	/// release steps all act on the same animal.
	/// </summary>
	struct AnimalToHelp
	{
		public Transform animalTransform;
		public RandomMovement mvmtScr;
		public DragWasteObject dragWasteObject;
		public RotateTowards rotationScr;
		public Animator animator;
		public BoxCollider collider;

		public GameObject waste;

		/// <summary>
		/// Also sets the movement script's parameterName to an empty string, applied to every
		/// animal chosen for help.
		/// </summary>
		public void SetAnimalToHelp(Transform animalTransform, RandomMovement mvmtScr, RotateTowards rotationScr, Animator animator, BoxCollider collider)
		{
			this.animalTransform = animalTransform;
			this.mvmtScr = mvmtScr;
			this.rotationScr = rotationScr;
			this.animator = animator;
			this.collider = collider;
			mvmtScr.parameterName = "";
		}
	}

	[HeaderAttribute("MINI GAME")]
	public bool isMiniGame;
	public float timerDuration;
	/// <summary>
	/// Seconds of oxygen left; MiniGameTimer counts it down from timerDuration.
	/// </summary>
	private float timerCooldown;
	public GameObject timer;
	public RectTransform timerIndicator;
	string currentAC;
	public Color basketBorderNormalColor;

	public GameObject playButton;
	public Text playButtonText;

	public AnimateInitRotation cameraInitialRotationAnimation;
	/// <summary>
	/// Set when the oxygen timer reaches zero; CorrectAnswer then ignores collections in the
	/// mini-game.
	/// </summary>
	bool oxygenEmpty;
	/// <summary>
	/// Number of presses of the play button; StartMiniGame uses it to tell the first play from a
	/// restart.
	/// </summary>
	int timesPlayed;
	#endregion

	/// <summary>
	/// vfs serves models, materials and sprites; soundsVfs serves the voice clips, including
	/// per-language folders.
	/// </summary>
	VFS vfs, soundsVfs;

	/// <summary>
	/// A single level, so SetNewOption treats the challenge as complete once level reaches 1.
	/// </summary>
	private NorriRex.Level[] challengeLevels;
	private NorriRex.Level level_lv;

	
	/// <summary>
	/// Keeps the device screen from dimming during play.
	/// </summary>
	void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Setup order matters: the basket, the prefab pool and the instructions must exist before
	/// waste is created, before the play button shows and before the callbacks below can fire.
	/// </summary>
	void Start(){
		vfs = new VFS ();
		soundsVfs = new VFS ();
		
		Challenge.complexity = TypeComplexity.Moderate;

		// With an asset bundle manager present, both VFS instances read bundles from the language
		// folder and the root; otherwise they read the local challenge and shared asset folders.
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation ("/" + DataController.lang + "/");
			vfs.AddLocation ("/");
	
			soundsVfs.AddLocation ("/" + DataController.lang + "/");
			soundsVfs.AddLocation ("/");
		} else {
			vfs.AddLocation("AssetBundle/Challenges/NAT_KIN_Recycle_Ocean_1/");
			vfs.AddLocation("AssetBundle/Challenges/NAT_KIN_Recycle_Ocean_1/textures/");
			vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/");
			vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/enviroments/Underwater/");
			vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/Sounds/");
			vfs.AddLocation("AssetBundle/Challenges/NAT_VIS_1_Ecosystem/Sounds/Enviroment/");
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/RecycleAssets/Prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/NAT_KIN_Recycle_Ocean_1/" + DataController.lang + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/NAT_KIN_Recycle_Ocean_1/" + DataController.lang + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/NAT_KIN_Recycle_Ocean_1/");
		}

		GetSizesCanvas (this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// One level is defined; leverBar and SetNewOption both read this array.
		challengeLevels = new NorriRex.Level[] {
			new NorriRex.Level(1,10),
		};

		//underwaterAnimals
		GameObject underwaterAnimals = GameObject.Instantiate(vfs.Get<GameObject>("prefabs/UNDERWATER_RECYCLE"), new Vector3(0, 0, -5.476575f), Quaternion.identity, world);
		underwaterAnimalsScr = underwaterAnimals.GetComponent<UnderwaterAnimals>();

		// This branch reads isMiniGame as set on the component, before the assignment further
		// down.
		if(isMiniGame)
		{
			underwaterAnimalsScr.nightMode = true;
			underwaterAnimalsScr.octopusNightColor = new Color(0.0f, 1f, 1f, 1f);

			GameObject[] floors = GameObject.FindGameObjectsWithTag("Floor");
			Debug.LogWarning("Floor objects: " + floors.Length);
			Material sand = vfs.Get<Material>("Materials/naturalist_underwater_sand_night"); Debug.LogWarning("sand material: " + sand.name);

			for (int i = 0; i < floors.Length; i++)
			{
				floors[i].GetComponent<Renderer>().material = sand;
			}
		}

		//basket
		GameObject basketObj = GameObject.Instantiate(vfs.Get<GameObject>("prefabs/underwater_basket", true), basketPositionOnCompanion.position, Quaternion.identity, companionBody);
		// Scales the basket by 2 / 1.4, about 1.43 on every axis.
		basketObj.transform.localScale = new Vector3(2/1.4f, 2/1.4f, 2/1.4f);
		basket = basketObj.transform;
		// These children are looked up by name and must exist in the basket prefab, otherwise Find
		// returns null and the chained call fails.
		basketTarget = basket.Find("basket_target").gameObject;
		basketBorder = basket.Find("basket_border").GetComponent<MeshRenderer>();
		basketExternalCollidersHelpers = basket.Find("colliders/ColliderHelpers").gameObject;
		// The helper colliders stay off until a dragged item hovers over the basket
		// (wasteOverBasket).
		basketExternalCollidersHelpers.SetActive(false);

		//SOUND
		audioSource = GetComponent<AudioSource>();


		//load waste prefabs
		LoadWastePrefabs();
		string wastePrefabNames = "";
		// Builds a space-separated list of the pooled prefab names for the log.
		foreach(GameObject wasteObj in draggingWasteObjectsPrefabs) wastePrefabNames += wasteObj.name + " ";
		Debug.Log("<challenge> /-waste prefabs: " + wastePrefabNames);

		//waste
		CreateWaste();
		// Nothing can be collected until bringBasketToCamera enables dragging once the basket is
		// in front of the camera.
		DisableWasteDragging();

		//audios
		PlayEcosystemSound();

		//gyroscope
		DeactivateGyro();

		//level control
		totalWasteToCollect = levelWasteLimit.Sum();

		//MINI GAME
		isMiniGame = true;
		// isMiniGame was set true just above, so this branch and the one below take the mini-game
		// path, and nothing shown sets it back to false.
		if (isMiniGame)
		{
			basketBorder.material.color = basketBorderNormalColor;

			//adding litern
			GameObject.Instantiate(vfs.Get<GameObject>("Prefabs/litern", true), liternPlace);
		}
		// The snorkel is added in every mode.
		GameObject.Instantiate(vfs.Get<GameObject>("Prefabs/snorkel", true), snorkelPlace);


		//clock indicator
		timer.GetComponent<Image>().sprite = vfs.Get<Sprite>("underwater_clock_shape");
		timerIndicator.GetComponent<Image>().sprite = vfs.Get<Sprite>("underwater_clock_indicator");


		// Must run before PlayIntro or any other reader of instructionsCompanion.
		PrepareInstructions();

		if (isMiniGame)
		{
			ShowPlayMiniGameButton();
		} else
		{
			StartCoroutine(PlayIntro());
		}

		// Both branches call CorrectAnswer.
		onCorrectAnswer = (newWasteCollected) => { 
			Debug.Log (" = newWasteCollected: " + newWasteCollected.name);
			if(!isMiniGame) CorrectAnswer (newWasteCollected);
			else 
			{
				CorrectAnswer (newWasteCollected);
			}
		};

		onWrongAnswer = () => { 
			WrongAnswer (); 
		}; 
	}

	/// <summary>
	/// Waits to the end of the frame, then asks the single level whether it is won; if so it hides
	/// the message, and once level has reached the level count (1 after the first emptied basket)
	/// it flags the challenge as finished and stops the water loop, before showing and then closing
	/// the level-completed view.
	/// </summary>
	public IEnumerator SetNewOption(){
		yield return new WaitForEndOfFrame ();
			
		level_lv = challengeLevels [0];

		if(level_lv.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			if (level >= challengeLevels.Length) 
			{
				Debug.Log ("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
				waterInSound.Stop();
			}

			ChallengeController.instance.HideUICanvas ();
			SetCameraElements3DInLevelCompleted (1, gameObject.GetComponent<Canvas>());
			yield return new WaitForSeconds (timeShowLevelCompleted);

			FinishLevelCompleted (gameObject.GetComponent<Canvas> (), 1);
		}
	}

	#region Instructions
	/// <summary>
	/// Fills instructionsCompanion in the same order as the *_CLIP_INDEX constants.
	/// </summary>
	void PrepareInstructions(){
		instructionsCompanion = new List<AudioClip>();

		// instrucciones
		AudioClip audio = soundsVfs.Get<AudioClip>(INTRO_CLIP);
		instructionsCompanion.Add(audio);

		//Begin-Next: Cuántos residuos puedes recolectar?

		audio = soundsVfs.Get<AudioClip>(QUESTION_1_CLIP);
		instructionsCompanion.Add(audio);

		audio = soundsVfs.Get<AudioClip>(BASKET_FULL_TO_CLEAN);
		instructionsCompanion.Add(audio);

		audio = soundsVfs.Get<AudioClip>(HELP_REMOVE_WASTE_ON_ANIMAL);
		instructionsCompanion.Add(audio);
	}	

	/// <summary>
	/// Shows and plays the intro, zooms the camera in, brings the companion and then the basket to
	/// the camera, and afterwards turns on the gyroscope, plays the question and starts the
	/// challenge timer and UI.
	/// </summary>
	private IEnumerator PlayIntro()
	{
		yield return null;
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(INTRO_CLIP));

		aEnv.clip = instructionsCompanion[INTRO_CLIP_INDEX];
		aEnv.Play (); 

		UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);

		if(waterInSound!=null) waterInSound.Play();

		//zoom in
		var duration = instructionsCompanion[INTRO_CLIP_INDEX].length + instructionsCompanion[QUESTION_1_CLIP_INDEX].length + 3f;
		cameraInitRotation.duration = duration;
		animateCamera.ZoomTo(cameraPositions.positions[1], duration, LERP_TYPE.LINEAR);

		// Before the basket hand-over, the companion eases over 1.5 s to its spot in front of the
		// camera.
		if(isMiniGame)
		{
			//placing companion in front of camera
			float interpolator = 0f;
			Vector3 currentCompanionPos = companion2.position;
			float returnCameraDuration = 1.5f;
			companionMovement.enabled = false;
			Vector3 frontCameraPosition = companionPositionFrontCameraAway.position;
			// timesPlayed is above 1 only from the second press of the play button onward, so only
			// restarts trigger this animation.
			if(timesPlayed > 1) companionAnimator.SetTrigger("swim_with_basket");
			while(interpolator < 1){
				interpolator += Time.deltaTime/returnCameraDuration;
				float interpolation = LerpUtils.EaseOut(interpolator);
				companion2.position = Vector3.Lerp(currentCompanionPos, frontCameraPosition, interpolation);
				yield return null;
			}
		}

		// Runs alongside this coroutine over the zoom duration, so the basket hand-over ends with
		// the zoom.
		StartCoroutine(bringBasketToCamera(duration));

		// Waits out the intro clip plus 3 s before the question starts.
		yield return new WaitForSeconds(instructionsCompanion[INTRO_CLIP_INDEX].length + 3f);

		// Started after the intro so the gyroscope does not turn the view during the scripted
		// zoom.
		StartCoroutine(ActivateGyro());
		StartCoroutine(PlayNewOptionSound());

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas ();

		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels,0,false);
	}

	public void SetTextIntruction()
	{
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(QUESTION_1_CLIP));

		aEnv.clip = instructionsCompanion[QUESTION_1_CLIP_INDEX];
		aEnv.Play ();

		UIViewsController.instance.companionMsg.ShowMessage(instructionsCompanion[QUESTION_1_CLIP_INDEX].length + 3f, false);
	}
	/// <summary>
	/// Plays the question and then waits out its length.
	/// </summary>
	private IEnumerator PlayNewOptionSound(){
		SetTextIntruction();

		yield return new WaitForSeconds(instructionsCompanion[QUESTION_1_CLIP_INDEX].length);
	}
	#endregion

	#region Correct & Wrong Answer
	/// <summary>
	/// Scores one collected item. It bumps the progress bar, stores the item in the basket list,
	/// marks the basket full at its limit and restarts the correct-answer animation; a collection
	/// is ignored while the basket is being emptied or, in the mini-game, after oxygen ran out.
	/// </summary>
	void CorrectAnswer(GameObject newWasteCollected){
		try {
			string newWasteName = newWasteCollected.name.Replace("(Clone)", "");
			// Runs before the check below, so the coin and the card option are recorded even for a
			// collection that is otherwise ignored.
			if (isMiniGame)
				AddCorrectOxygenCorrect();
			

			// Equivalent to !cleaningBasket && (!isMiniGame || !oxygenEmpty).
			if( (!isMiniGame && !cleaningBasket) || (!cleaningBasket && isMiniGame && !oxygenEmpty) )
			{
				aEnv.PlayOneShot(GetAudioClip ("Touch/card_success", "EN"));
				ChallengeController.instance.leverBar.IncreaseLevelBar ();

				wasteCollectedOnLevel.Add(newWasteCollected);
				totalWasteCollected++;
				// The level indexes levelWasteLimit, which holds {5, 5}. Each full basket advances
				// level in CleanBasket, so the basket is full after 5 items on level 0 and 5 more
				// on level 1 and on each later level.
				if (wasteCollectedOnLevel.Count >= levelWasteLimit [Mathf.Min(level, levelWasteLimit.Length - 1)]) {
					cleaningBasket = true;
					DisableWasteDragging ();
				}

				// A previous animation is cut short. If it had not yet reached its SetNewOption
				// step, that check runs here so the earlier item is still validated, and the
				// border color is reset.
				if (correctAnswerAnimation != null)
				{
					StopCoroutine (correctAnswerAnimation);
					if (!validateProgressFinished)
					{
						if(validatingProgressFinished != null) StopCoroutine(validatingProgressFinished);
						validatingProgressFinished = SetNewOption();
						StartCoroutine(validatingProgressFinished);
						validateProgressFinished = true;
						basketBorder.material.color = basketNormalColor;
					}
				}
				correctAnswerAnimation = AnimateCorrectAnswer ();
				StartCoroutine (correctAnswerAnimation);
			}
		} catch (IndexOutOfRangeException e) {
			Debug.Log ("<error> " + e.Message);
		} 
	}

	IEnumerator correctAnswerAnimation;
	bool validateProgressFinished;

	/// <summary>
	/// Highlights the basket border for 1 s, then either sends the companion to empty a full basket
	/// or plays a congratulation, checks progress, restores the border color and turns off the
	/// helper colliders 2 s later.
	/// </summary>
	IEnumerator AnimateCorrectAnswer(){
		validateProgressFinished = false;

		basketBorder.material.color = basketHighlightColor;

		yield return new WaitForSeconds(1);
	
		// Same limit test as in CorrectAnswer, so a full basket always leads to
		// BringCompanionToCleanBasket.
		if(wasteCollectedOnLevel.Count >= levelWasteLimit[Mathf.Min(level, levelWasteLimit.Length - 1)])
		{
			BringCompanionToCleanBasket();
		} else
		{
			PlayCongratsSound();
		}

		// With a full basket this waits until CleanBasket clears cleaningBasket, after the
		// companion has carried the basket away; otherwise it waits 1 s.
		if(cleaningBasket) yield return new WaitWhile(delegate {return cleaningBasket;});
		else yield return new WaitForSeconds(1);

		// Stops any earlier check so only the newest SetNewOption runs; the flag then tells
		// CorrectAnswer this item has been validated.
		if(validatingProgressFinished != null) StopCoroutine(validatingProgressFinished);
		validatingProgressFinished = SetNewOption();
		StartCoroutine(validatingProgressFinished);
		validateProgressFinished = true;

		if(isMiniGame) basketBorder.material.color = basketBorderNormalColor;
		else basketBorder.material.color = basketNormalColor;

		yield return new WaitForSeconds(2f);

		DeactivateHelperColliders();
	}

	/// <summary>
	/// Range(0f, 1f) &gt; 0.5f, so a tip and a stock congratulation each get about half the calls.
	/// </summary>
	public void PlayCongratsSound()
    {
        if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
        {

            PlayTeachWord();
        }
        else
        {

            aEnv.PlayOneShot(ChallengeController.instance.GetAudioClipRandomCongratulation(false));
        }
    }

	void ShowNextButton(){

	}

	void WrongAnswer(){
		StartCoroutine (AnimateWrongAnswer ());
	}

	IEnumerator AnimateWrongAnswer(){
		yield return null;
	}
	#endregion

	#region Waste
	/// <summary>
	/// Loads the 18 candidate prefabs and keeps those that have a DragWasteObject not flagged
	/// isWasteOnAnimal as the seabed pool.
	/// </summary>
	void LoadWastePrefabs(){
		GameObject[] loadingWasteObjectsPrefabs = new GameObject[] {
			vfs.Get<GameObject>("Prefabs2/recycling_glass_bottle_big"),
			vfs.Get<GameObject>("Prefabs2/recycling_glass_bottle_juice"),
			vfs.Get<GameObject>("Prefabs2/recycling_glass_bottle_mayo"),
			vfs.Get<GameObject>("Prefabs2/recycling_glass_bottle_softdrink"),
			vfs.Get<GameObject>("Prefabs2/recycling_glass_bottle_wine"),
			vfs.Get<GameObject>("Prefabs2/recycling_metal_can_coke_1"),
			vfs.Get<GameObject>("Prefabs2/recycling_metal_can_coke_2"),
			vfs.Get<GameObject>("Prefabs2/recycling_metal_can_gas"),
			vfs.Get<GameObject>("Prefabs2/recycling_metal_can_tuna_1"),
			vfs.Get<GameObject>("Prefabs2/recycling_metal_can_tuna_2"),
			vfs.Get<GameObject>("Prefabs2/recycling_plastic_bottle_1"),
			vfs.Get<GameObject>("Prefabs2/recycling_plastic_bottle_2"),
			vfs.Get<GameObject>("Prefabs2/recycling_plastic_bottle_3"),
			vfs.Get<GameObject>("Prefabs2/waste_metal_bicycle_ring"),
			vfs.Get<GameObject>("Prefabs2/waste_plastic_bag"),
			vfs.Get<GameObject>("Prefabs2/waste_plastic_diaper"),
			vfs.Get<GameObject>("Prefabs2/waste_plastic_fish_net"),
			vfs.Get<GameObject>("Prefabs2/waste_plastic_sandalia"),
		};

		// A prefab without a DragWasteObject, or one marked as waste for animals, is left out of
		// the pool.
		for(int w=0; w<loadingWasteObjectsPrefabs.Length; w++)
		{
			DragWasteObject dragWasteObject = loadingWasteObjectsPrefabs[w].GetComponent<DragWasteObject>();
			if(dragWasteObject != null && !dragWasteObject.isWasteOnAnimal)
			{
				draggingWasteObjectsPrefabs.Add(loadingWasteObjectsPrefabs[w]);
			}
		}
	}

	#region Helpers
	/// <summary>
	/// Shown when a dragged item is over the basket (wasteOverBasket) and hidden again 2 s after
	/// AnimateCorrectAnswer finishes.
	/// </summary>
	public void ActivateHelperColliders()
	{
		basketExternalCollidersHelpers.SetActive(true);
	}

	public void DeactivateHelperColliders()
	{
		basketExternalCollidersHelpers.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Spawns wasteOnSeabed random items from the pool at random positions and rotations under
	/// world, and wires their callbacks.
	/// </summary>
	void CreateWaste(){
		for(int b=0; b < wasteOnSeabed; b++){
			// Each coordinate takes a magnitude in [min, max] and a random sign, so with min.x 2
			// and max.x 6, x falls in [2, 6] or [-6, -2] and never in the middle strip.
			float x = UnityEngine.Random.Range(minPositionRange.x, maxPositionRange.x) * (UnityEngine.Random.Range(0f,1f) > 0.5f ? 1 : -1);
			float z = UnityEngine.Random.Range(minPositionRange.z, maxPositionRange.z) * (UnityEngine.Random.Range(0f,1f) > 0.5f ? 1 : -1);
			Vector3 instantiationPos = new Vector3(x, initWasteYPosition, z);
			// These are integer Range calls, so each axis gets a whole number of degrees from 0 to
			// 359.
			Vector3 initRotEuler = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));

			// The integer Range excludes its upper bound, so any index of the pool can be picked.
			var wasteObj = GameObject.Instantiate(draggingWasteObjectsPrefabs[UnityEngine.Random.Range(0, draggingWasteObjectsPrefabs.Count)], instantiationPos,Quaternion.Euler(initRotEuler), world);

			DragWasteObject dragScr = wasteObj.GetComponent<DragWasteObject>();
			dragScr.basket = basketTarget.transform;
			dragScr.RefreshScale();
			// Outside the mini-game this callback only logs.
			dragScr.onCollected = (newWasteCollected) => { 
				Debug.Log("- Waste Collected: " + newWasteCollected.name); 
				if(isMiniGame)
				{
					currentAC = "UAC_BELVANOR";
					CorrectAnswer(newWasteCollected);
				}
			};
			// Turns on the basket's helper colliders while an item is held over it.
			dragScr.wasteOverBasket = () => {
				ActivateHelperColliders();
			};
			// Registered in both lists so dragging can be switched globally and the object can be
			// removed on restart.
			wasteDragScr.Add(dragScr);
			wasteObjects.Add(wasteObj);
		}
	}

	/// <summary>
	/// Loops the "marine" ambience on waterInSound.
	/// </summary>
	public void PlayEcosystemSound(){
		waterInSound.clip = vfs.Get<AudioClip>("marine");
		waterInSound.loop = true;
		waterInSound.Play();
	}

	/// <summary>
	/// Plays a random tip clip with its banner text, shown for the clip length plus 3 s.
	/// </summary>
	private void PlayTeachWord(){
		// Skips the tip rather than cut off a clip that is still playing.
		if (aEnv.isPlaying) 
			return;

		AudioClip tip = soundsVfs.Get<AudioClip>("tips/" + teachWords [UnityEngine.Random.Range (0, teachWords.Length)]);
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(tip.name));
		aEnv.clip = tip;

		aEnv.Play ();

		UIViewsController.instance.companionMsg.ShowMessage(tip.length + 3f, false);
	}

	/// <summary>
	/// Hands the basket to the camera. The companion, parented to the camera so it follows the
	/// view, eases to the hand-over spot over the given duration, then the basket is reparented to
	/// the camera and the companion returns to world and swims freely with dragging enabled.
	/// </summary>
	IEnumerator bringBasketToCamera(float duration)
	{
		float interpolator = 0f;
		// The basket is parented to the companion body so it travels with the companion until the
		// hand-over.
		companion2.SetParent(Camera.main.transform);
		basket.SetParent(companionBody);

		//first movement
		Vector3 initPosition = companion2.position;
		companionRotationScr.target = Camera.main.transform;
		while(interpolator < 1){
			interpolator += Time.deltaTime/duration;
			float interpolation = LerpUtils.EaseOut(interpolator);
			companion2.position = Vector3.Lerp(initPosition, companionPositionOnCameraWithBasket.position, interpolation);
			yield return null;
		}

		// The basket changes parent 1 s after the hand-over trigger.
		companionAnimator.SetTrigger("setting_basket_on_camera");
		yield return new WaitForSeconds(1f);
		basket.SetParent(Camera.main.transform);

		// Eases the basket onto basketOnCameraPosition over 0.25 s.
		StartCoroutine(FixBasketPosition(basketOnCameraPosition));

		companion2.SetParent(world);
		companionMovement.enabled = true;
		companionAnimator.SetTrigger("swim");

		companionRotationScr.enabled = true;
		companionMovement.Reset();

		// Dragging is enabled only once the basket sits in front of the camera.
		EnableWasteDragging();

		// In the mini-game the oxygen countdown starts 1 s after each hand-over.
		if(isMiniGame) StartOxygenConsumption(1);
	}

	/// <summary>
	/// Takes a full basket away: a phrase plays, the companion comes to the camera and picks up the
	/// basket, swims to the empty spot over 6 s, empties it, and then returns it over another 6 s.
	/// </summary>
	IEnumerator bringCompanionToCamera(float duration)
	{
		// Until all 10 items are collected the basket-full phrase plays; after that a
		// congratulation plays.
		if(totalWasteCollected < totalWasteToCollect) PlayPhraseToCleanBasket();
		else PlayCongratsSound();
		float interpolator = 0f;
		Vector3 initPosition = companion2.position;
		companionMovement.enabled = false;
		companionRotationScr.target = Camera.main.transform;
		bool prepareToGetBasket = false;
		while(interpolator < 1){
			interpolator += Time.deltaTime/duration;
			float interpolation = LerpUtils.EaseOut(interpolator);
			companion2.position = Vector3.Lerp(initPosition, companionPositionOnCameraWithBasket.position, interpolation);
			// Fires the pick-up animation once, at 70 % of the approach; with the 4 s duration
			// that is about 2.8 s in.
			if(interpolator > 0.7f && !prepareToGetBasket)
			{
				prepareToGetBasket = true;
				companionAnimator.SetTrigger("setting_basket_on_camera");
			}
			yield return null;
		}
		// The basket moves back to the companion body while the companion stays parented to the
		// camera.
		companionAnimator.SetTrigger("swim_with_basket");
		basket.SetParent(companionBody);
		companion2.SetParent(Camera.main.transform);

		StartCoroutine(FixBasketPosition(basketPositionOnCompanion));

		interpolator = 0f;
		// This leg is linear rather than eased.
		float cleanDuration = 6f;
		Vector3 companionCurrentPos = companion2.position;
		companionRotationScr.target = companionPositionToEmptyBasket;
		companionRotationScr.enabled = true;
		while(interpolator < 1)
		{
			interpolator += Time.deltaTime/cleanDuration;
			companion2.position = Vector3.Lerp(companionCurrentPos, companionPositionToEmptyBasket.position, interpolator);
			yield return null;
		}
		// Clears cleaningBasket, which lets AnimateCorrectAnswer continue, then brings the empty
		// basket back.
		CleanBasket();

		StartCoroutine(bringBasketToCamera(6f));
	}

	/// <summary>
	/// Eases the basket from its current position to the target over 0.25 s, reading the target
	/// position each frame.
	/// </summary>
	IEnumerator FixBasketPosition(Transform positionateWith)
	{
		float interpolator = 0f;
		float fixDuration = 0.25f;
		Vector3 initBasketPos = basket.position;

		while(interpolator < 1){
			interpolator += Time.deltaTime/fixDuration;
			float interpolation = LerpUtils.EaseOut(interpolator);
			basket.position = Vector3.Lerp(initBasketPos, positionateWith.position, interpolation);
			yield return null;
		}
		// Places the basket exactly on the target once the loop ends.
		basket.position = positionateWith.position;
	}

	/// <summary>
	/// Destroys the basket contents, advances level, restarts the animal-waste loop and clears
	/// cleaningBasket; in the mini-game it also stops the oxygen timer until the next hand-over
	/// starts a new one.
	/// </summary>
	void CleanBasket(){
		for(int w=0; w < wasteCollectedOnLevel.Count; w++)
		{
			Destroy(wasteCollectedOnLevel[w]);
		}
		wasteCollectedOnLevel.Clear();

		level++;
		// level is at least 1 after the increment, so the loop is restarted on every call;
		// stopping the old instance first keeps only one running.
		if(level > 0){
			if(throwingWasteOnAnimals != null) StopCoroutine(throwingWasteOnAnimals);
			throwingWasteOnAnimals = ThrowWasteOnAnimal();
			StartCoroutine(throwingWasteOnAnimals);
		}
		cleaningBasket = false;

		if(isMiniGame && oxygenTimer != null) StopCoroutine(oxygenTimer);
	}

	/// <summary>
	/// A 4 s approach to the camera.
	/// </summary>
	public void BringCompanionToCleanBasket(){
		StartCoroutine(bringCompanionToCamera(4f));
	}
	/// <summary>
	/// Shows the basket-full text and plays the matching clip for its length.
	/// </summary>
	public void PlayPhraseToCleanBasket(){
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(BASKET_FULL_TO_CLEAN));

		aEnv.clip = instructionsCompanion[BASKET_FULL_TO_CLEAN_INDEX];
		aEnv.Play ();

		UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);
	}

	/// <summary>
	/// Applies to every drag script in wasteDragScr, including waste taken from animals.
	/// </summary>
	void DisableWasteDragging(){
		Debug.Log("<challenge> - Disabling Waste Dragging");
		for(int w=0; w < wasteDragScr.Count; w++)
		{
			wasteDragScr[w].DisableDrag();
		}
	}
	void EnableWasteDragging(){
		Debug.Log("<challenge> - Enabling Waste Dragging");
		for(int w=0; w < wasteDragScr.Count; w++)
		{
			wasteDragScr[w].EnableDrag();
		}
	}
	#endregion

	#region come Animal
	bool helpAnimalShowedMessage;

	IEnumerator throwingWasteOnAnimals;

	/// <summary>
	/// Endless loop. It waits until no animal needs help, waits a random delay, and then, unless
	/// the basket is being emptied, pauses seabed dragging and drops waste on a random animal.
	/// </summary>
	IEnumerator ThrowWasteOnAnimal()
	{
		while(true)
		{
			Debug.Log("<challenge> - Waiting until animal be helped");
			// Holds here until the current animal's waste is collected or RestartMiniGame clears
			// helpingAnimal.
			yield return new WaitWhile(delegate { return helpingAnimal; });

			Debug.Log("<challenge> - Throwing another waste to an animal");
			float throwWasteDelay = UnityEngine.Random.Range(minDelayThrowWasteOnAnimal, maxDelayThrowWasteOnAnimal);
			// Float Range, so any delay between the two bounds, e.g. 3 to 10 s with the defaults.
			yield return new WaitForSeconds(throwWasteDelay);

			// If the basket is being emptied, this round is skipped and the loop waits for a new
			// delay.
			if(!cleaningBasket)
			{
				DisableWasteDragging();

				// The help instruction plays only the first time; the flag is never reset.
				if(!helpAnimalShowedMessage)
				{
					UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(HELP_REMOVE_WASTE_ON_ANIMAL));

					aEnv.clip = instructionsCompanion[HELP_REMOVE_WASTE_ON_ANIMAL_INDEX];
					aEnv.Play();

					UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length, false);

					helpAnimalShowedMessage = true;
				}

				// The integer Range(0, 4) yields 0 to 3, so turtle gets two of the four outcomes
				// and octopus and fish one each.
				switch(UnityEngine.Random.Range(0, 4))
				{
				case 0: StartCoroutine(SetWasteOnOctopus()); break;
				case 1: StartCoroutine(SetWasteOnTurtle()); break;
				case 2: StartCoroutine(SetWasteOnTurtle()); break;
				case 3: StartCoroutine(SetWasteOnFish()); break;
				case 4: StartCoroutine(SetWasteOnOctopus()); break;
				}

				// Set right after the drop starts, so the next pass of the loop waits for this
				// animal to be helped.
				helpingAnimal = true;
			}
		}
	}

	/// <summary>
	/// Picks a random crab, drops waste on it, walks it in front of the camera, turns it to the
	/// camera pose and then lets its waste be dragged.
	/// </summary>
	IEnumerator SetWasteOnCrab()
	{
		
		//seting the animal
		GameObject animalGameObj = underwaterAnimalsScr.crabsInstances[
			UnityEngine.Random.Range(0, underwaterAnimalsScr.crabs)];
		SetAnimalToHelp(animalGameObj);
		// The crab stands still while the waste falls.
		animalToHelp.animator.SetBool("walking", false);


		//set&move waste to the animal
		float fallingDuration = 3f;
		StartCoroutine(CreateWasteAndMoveToAnimal(fallingDuration, wasteOnCrab));
		// Matches the falling duration, so the arrow appears as the waste lands.
		yield return new WaitForSeconds(fallingDuration);


		ActivateArrowHint();


		//set and animates the animal
		animalToHelp.animator.SetBool("walking", true);
		animalToHelp.rotationScr.target = Camera.main.transform;
		float animalOnCameraDuration = 4f;
		StartCoroutine(MoveAnimalToFrontOfCamera(crabCameraPosition, animalOnCameraDuration));
		yield return new WaitForSeconds(animalOnCameraDuration);
		float animalRotationDuration = 1f;
		// FixAnimalRotationOnCamera disables the animal's RotateTowards so the scripted turn is
		// not overridden.
		StartCoroutine(FixAnimalRotationOnCamera(animalRotationDuration, crabCameraPosition.rotation));
		yield return new WaitForSeconds(animalRotationDuration);
		animalToHelp.animator.SetBool("walking", false);


		//enable waste for dragging
		if(animalToHelp.dragWasteObject != null)
		{
			// dragWasteObject stays null until the falling coroutine reaches SetWasteDragValues;
			// by now that has had the full falling time plus 5 s.
			animalToHelp.dragWasteObject.enabled = true;
		}
	}

	#region Turtle
	/// <summary>
	/// Same sequence as the crab, without animator changes.
	/// </summary>
	IEnumerator SetWasteOnTurtle()
	{
		//seting the animal
		GameObject animalGameObj = underwaterAnimalsScr.turtlesInstances[
			UnityEngine.Random.Range(0, underwaterAnimalsScr.turtles)];
		SetAnimalToHelp(animalGameObj);

		//set&move waste to the animal
		float fallingDuration = 3f;
		StartCoroutine(CreateWasteAndMoveToAnimal(fallingDuration, wasteOnTurtle));
		yield return new WaitForSeconds(fallingDuration);


		ActivateArrowHint();


		//set and animates the animal
		animalToHelp.rotationScr.target = Camera.main.transform;
	
		float animalOnCameraDuration = 4f;
		StartCoroutine(MoveAnimalToFrontOfCamera(turtleCameraPosition, animalOnCameraDuration));
		yield return new WaitForSeconds(animalOnCameraDuration);
		float animalRotationDuration = 1f;
		StartCoroutine(FixAnimalRotationOnCamera(animalRotationDuration, turtleCameraPosition.rotation));
		yield return new WaitForSeconds(animalRotationDuration);


		//enable waste for dragging
		if(animalToHelp.dragWasteObject != null)
		{
			animalToHelp.dragWasteObject.enabled = true;
		}
	}
	#endregion

	#region Fish
	/// <summary>
	/// Same sequence as the turtle, using the fish camera pose.
	/// </summary>
	IEnumerator SetWasteOnFish()
	{
		//seting the animal
		GameObject animalGameObj = underwaterAnimalsScr.fishesInstances[
			UnityEngine.Random.Range(0, underwaterAnimalsScr.fishes)];
		SetAnimalToHelp(animalGameObj);

		//set&move waste to the animal
		float fallingDuration = 3f;
		StartCoroutine(CreateWasteAndMoveToAnimal(fallingDuration, wasteOnFish));
		yield return new WaitForSeconds(fallingDuration);


		ActivateArrowHint();


		//set and animates the animal
		animalToHelp.rotationScr.target = Camera.main.transform;
		float animalOnCameraDuration = 4f;
		StartCoroutine(MoveAnimalToFrontOfCamera(fishCameraPosition, animalOnCameraDuration));
		yield return new WaitForSeconds(animalOnCameraDuration);
		float animalRotationDuration = 1f;
		StartCoroutine(FixAnimalRotationOnCamera(animalRotationDuration, fishCameraPosition.rotation));
		yield return new WaitForSeconds(animalRotationDuration);


		//enable waste for dragging
		if(animalToHelp.dragWasteObject != null)
		{
			animalToHelp.dragWasteObject.enabled = true;
		}
	}
	#endregion

	/// <summary>
	/// Same sequence as the crab, keeping the octopus idle while the waste falls and swimming while
	/// it moves.
	/// </summary>
	IEnumerator SetWasteOnOctopus()
	{
		//seting the animal
		GameObject animalGameObj = underwaterAnimalsScr.octopusesInstances[
			UnityEngine.Random.Range(0, underwaterAnimalsScr.octopuses)];
		SetAnimalToHelp(animalGameObj);
		animalToHelp.animator.SetTrigger("idle");

		//set&move waste to the animal
		float fallingDuration = 3f;
		StartCoroutine(CreateWasteAndMoveToAnimal(fallingDuration, wasteOnOctopus));
		yield return new WaitForSeconds(fallingDuration);


		ActivateArrowHint();


		//set and animates the animal
		animalToHelp.animator.SetTrigger("swim");
		animalToHelp.rotationScr.target = Camera.main.transform;
		float animalOnCameraDuration = 4f;
		StartCoroutine(MoveAnimalToFrontOfCamera(octopusCameraPosition, animalOnCameraDuration));
		yield return new WaitForSeconds(animalOnCameraDuration);
		float animalRotationDuration = 1f;
		StartCoroutine(FixAnimalRotationOnCamera(animalRotationDuration, octopusCameraPosition.rotation));
		yield return new WaitForSeconds(animalRotationDuration);
		animalToHelp.animator.SetTrigger("idle");


		//enable waste for dragging
		if(animalToHelp.dragWasteObject != null)
		{
			animalToHelp.dragWasteObject.enabled = true;
		}
	}

	/// <summary>
	/// Collects the animal's components into a fresh animalToHelp and stops its free movement and
	/// collider so the scripted moves control it.
	/// </summary>
	void SetAnimalToHelp (GameObject animalGameobject)
	{
		Transform animalTransform = animalGameobject.transform;
		RotateTowards rotationScr = animalGameobject.GetComponent<RotateTowards>();
		RandomMovement mvmtScr = animalGameobject.GetComponentInChildren<RandomMovement>();
		BoxCollider collider = animalGameobject.GetComponent<BoxCollider>();
		// An animal without a BoxCollider gets one, so the release callback always has a collider
		// to enable.
		if(collider == null)
			collider = animalGameobject.AddComponent<BoxCollider>();
		Animator animator = animalGameobject.GetComponentInChildren<Animator>();

		// A new struct also clears the waste and drag script of the previous animal.
		animalToHelp = new AnimalToHelp();
		animalToHelp.SetAnimalToHelp(animalTransform, mvmtScr, rotationScr,
			animator, collider);

		mvmtScr.enabled = false;
		collider.enabled = false;
	}

	/// <summary>
	/// Picks a random entry, parents a new waste instance to that entry's bone above the animal and
	/// eases it down to the entry's local position, then wires it for dragging.
	/// </summary>
	IEnumerator CreateWasteAndMoveToAnimal (float fallingDuration, WasteOnAnimal[] wasteOnAnimals)
	{
		//choose waste to animal and animal part
		WasteOnAnimal wasteToAnimal = wasteOnAnimals[UnityEngine.Random.Range(0, wasteOnAnimals.Length)];
		Transform animalBodyPart = animalToHelp.animalTransform.Find(wasteToAnimal.bodyPartName);
		float animalScaleCompensation = 1f;
		// When the bone path is missing, the waste hangs on the animal root with scale
		// compensation: 0.2 for a turtle, 1.1 otherwise, e.g. a turtle diaper gets 0.065 × 0.2 =
		// 0.013.
		if(animalBodyPart == null)
		{
			animalBodyPart = animalToHelp.animalTransform;
			if(wasteToAnimal.animalId != WelvelorCharacter.CharacterId.turtle)
			{
				animalScaleCompensation = 1.1f;
			}
			else
			{
				animalScaleCompensation = 0.2f;
			}
		}
		// Starts straight above the animal at initWasteYPosition.
		Vector3 wasteInitPosition = new Vector3(animalToHelp.animalTransform.position.x,
														  initWasteYPosition,
														  animalToHelp.animalTransform.position.z);
		// Instantiate with a parent keeps the given world position, so the waste begins above the
		// animal while already attached to the bone.
		GameObject wasteInstance = GameObject.Instantiate(vfs.Get<GameObject>(getWastePath(wasteToAnimal.wasteId)), wasteInitPosition,
														  Quaternion.identity,
														  animalBodyPart);
		Transform wasteInstanceTransform = wasteInstance.transform;
		// Rotation and scale are set in bone space right away; only the position is animated.
		wasteInstanceTransform.localRotation = Quaternion.Euler(wasteToAnimal.localRotation);
		wasteInstanceTransform.localScale    = wasteToAnimal.localScale * animalScaleCompensation;
		animalToHelp.waste = wasteInstance;

		//fixing position
		float interpolator = 0f;
		// The lerp runs in bone space, so the falling waste follows the animal while it moves.
		Vector3 initLocalPosition = wasteInstanceTransform.localPosition;
		while(interpolator < 1)
		{
			interpolator += Time.deltaTime/fallingDuration;
			float interpolation = LerpUtils.EaseOut(interpolator);
			wasteInstanceTransform.localPosition = Vector3.Lerp(initLocalPosition,
																wasteToAnimal.localPosition, interpolation);
			yield return null;
		}
		// Places the waste exactly on its final local position before wiring the drag.
		Vector3 finalWasteLocalPosition = wasteToAnimal.localPosition;
		wasteInstanceTransform.localPosition = finalWasteLocalPosition;
		SetWasteDragValues();
	}

	/// <summary>
	/// Turns the animal linearly from its current rotation to the camera-pose rotation over the
	/// given duration.
	/// </summary>
	IEnumerator FixAnimalRotationOnCamera(float rotationDuration, Quaternion animalOnCameraRotation)
	{
		float interpolator = 0f;
		Quaternion animalCurrentRotation = animalToHelp.animalTransform.rotation;
		// The animal's RotateTowards stays disabled until the waste is collected, so nothing
		// overrides the final pose.
		animalToHelp.rotationScr.enabled = false;
		while(interpolator < 1)
		{
			interpolator += Time.deltaTime/rotationDuration;
			animalToHelp.animalTransform.rotation = Quaternion.Slerp(animalCurrentRotation, animalOnCameraRotation, interpolator);
			yield return null;
		}
	}

	/// <summary>
	/// Points the animal's waste at the basket and sets what happens when it is collected: it
	/// scores, re-enables all dragging, frees the animal and clears helpingAnimal.
	/// </summary>
	void SetWasteDragValues()
	{
		//DragWasteObject
		DragWasteObject dragWasteObject = animalToHelp.waste.GetComponent<DragWasteObject>();
		dragWasteObject.basket = basketTarget.transform;
		// Both branches call CorrectAnswer; the mini-game branch also sets currentAC.
		dragWasteObject.onCollected = (newWasteCollected) =>
		{
			Debug.Log("<challenge> - Waste Removed from Animal: " + newWasteCollected.name);
			if(!isMiniGame) CorrectAnswer(newWasteCollected);
			else
			{
				currentAC = "UAC_BELVANOR";
				CorrectAnswer(newWasteCollected);
			}

			//collector dinamics
			EnableWasteDragging();
			// Clearing this releases ThrowWasteOnAnimal for its next drop.
			helpingAnimal = false;

			//animal dinamics
			animalToHelp.mvmtScr.Reset();
			// The animal gets back its movement, collider and rotation script, all turned off by
			// SetAnimalToHelp and FixAnimalRotationOnCamera.
			animalToHelp.mvmtScr.enabled = true;
			animalToHelp.collider.enabled = true;
			animalToHelp.rotationScr.enabled = true;
			animalToHelp.animator.SetBool("walking", true);
			// Restarts the gyroscope, keeping the current view rotation.
			StartCoroutine(ActivateGyro());

			DeactivateArrowHint();
		};
		// Registered so global enable/disable and the restart cleanup reach it too.
		wasteDragScr.Add(dragWasteObject);
		wasteObjects.Add(animalToHelp.waste);
		animalToHelp.dragWasteObject = dragWasteObject;
	}

	/// <summary>
	/// Eases the animal from its position to the camera pose over the given duration.
	/// </summary>
	IEnumerator MoveAnimalToFrontOfCamera(Transform cameraPosition, float duration)
	{
		float interpolator = 0f;

		Vector3 lastPos = animalToHelp.animalTransform.position;

		Vector3 frontCameraPosition = cameraPosition.position;

		// A crab keeps its current height and moves only in x and z.
		if(underwaterAnimalsScr.crabsInstances.Contains(animalToHelp.animalTransform.gameObject))
		{
			frontCameraPosition.y = lastPos.y;
		}

		while(interpolator < 1)
		{
			interpolator += Time.deltaTime/duration;
			float interpolation = LerpUtils.EaseOut(interpolator);
			animalToHelp.animalTransform.position = Vector3.Lerp(lastPos, frontCameraPosition, interpolation);
			yield return null;
		}
	}

	/// <summary>
	/// Maps a waste id to its prefab path; an id not listed gives only the folder "Prefabs2/".
	/// </summary>
	static string getWastePath(WasteId wasteId)
	{
		string wastePath = "Prefabs2/";
		switch(wasteId)
		{
			case WasteId.BICYCLE_RING:  wastePath += "waste_metal_bicycle_ring"; break;
			case WasteId.DIAPER:        wastePath += "waste_plastic_diaper"; break;
			case WasteId.PLASTIC_BAG:   wastePath += "waste_plastic_bag"; break;
			case WasteId.PLASTIC_FISH_NET: wastePath += "waste_plastic_fish_net"; break;
			case WasteId.SANDAL:        wastePath += "waste_plastic_sandalia"; break;
		}
		return wastePath;
	}

	/// <summary>
	/// Same mapping as getWastePath without the folder prefix; an id not listed gives an empty
	/// string.
	/// </summary>
	static string getWasteAssetName(WasteId wasteId)
	{
		string wasteAssetName = "";
		switch(wasteId)
		{
			case WasteId.BICYCLE_RING:  wasteAssetName += "waste_metal_bicycle_ring"; break;
			case WasteId.DIAPER:        wasteAssetName += "waste_plastic_diaper"; break;
			case WasteId.PLASTIC_BAG:   wasteAssetName += "waste_plastic_bag"; break;
			case WasteId.PLASTIC_FISH_NET: wasteAssetName += "waste_plastic_fish_net"; break;
			case WasteId.SANDAL:        wasteAssetName += "waste_plastic_sandalia"; break;
		}
		return wasteAssetName;
	}

	void DeactivateGyro()
	{
		gyroscopeScr.enabled = false;
	}

	Quaternion lastGyroRotation;
	/// <summary>
	/// Stores the view rotation, enables the orientation script, waits one frame and puts the
	/// stored rotation back, undoing whatever the script applied on that first frame.
	/// </summary>
	IEnumerator ActivateGyro()
	{
		lastGyroRotation = gyroscopeScr.transform.rotation;

		gyroscopeScr.enabled = true;
		yield return null;
		gyroscopeScr.transform.rotation = lastGyroRotation;
	}

	/// <summary>
	/// Shows the hint arrow and points it at the animal that needs help.
	/// </summary>
	void ActivateArrowHint()
	{
		hintArrow.gameObject.SetActive(true);
		hintArrow.target = animalToHelp.animalTransform;
	}

	void DeactivateArrowHint()
	{
		hintArrow.gameObject.SetActive(false);
	}
	#endregion

	#region Mini Game
	IEnumerator oxygenTimer;

	/// <summary>
	/// Stops any running countdown so only one oxygen timer exists.
	/// </summary>
	public void StartOxygenConsumption(int delayToStart)
	{
		if(oxygenTimer != null) StopCoroutine(oxygenTimer);

		oxygenTimer = MiniGameTimer(delayToStart);
		StartCoroutine(oxygenTimer);
	}
	/// <summary>
	/// After the delay, refills oxygen to timerDuration and counts it down each frame. At zero it
	/// stops dragging, flags oxygen empty and, unless the basket is being emptied, runs the
	/// drowning sequence.
	/// </summary>
	IEnumerator MiniGameTimer(int delayToStart)
	{
		yield return new WaitForSeconds(delayToStart);

		timerCooldown = timerDuration;
		oxygenEmpty = false;
		while(timerCooldown>0)
		{
			timerCooldown -= Time.deltaTime;
			// The dial angle tracks the remaining fraction: with 30 s total and 15 s left it sits
			// at 180 degrees.
			timerIndicator.rotation = Quaternion.Euler(new Vector3(0, 0, (timerCooldown/timerDuration) * 360));
			yield return null;
		}

		// With a timerDuration of 0 or less the loop is skipped and oxygen runs out immediately.
		DisableWasteDragging();
		oxygenEmpty = true;

		// When the basket is being emptied, the drowning is skipped; the timer restarted by the
		// next hand-over resets oxygenEmpty.
		if(!cleaningBasket)
		{
			StartCoroutine(AnimateCompanionDrowning());
		}
	}

	/// <summary>
	/// Each mini-game collection adds a coin and records collected_in_time as true on the card.
	/// </summary>
	void AddCorrectOxygenCorrect()
	{
		CoinsController.instance.coinsWon++;
		ChallengeController.instance.SetOptionInCard(IDOptionOxygen.collected_in_time.ToString(), true, "UAC_BELVANOR");
	}

	/// <summary>
	/// Records collected_in_time as false, brings the companion in front of the camera, shows it
	/// drowning for 3 s, sends it back to the empty spot and then shows the play button.
	/// </summary>
	IEnumerator AnimateCompanionDrowning()
	{
		ChallengeController.instance.SetOptionInCard(IDOptionOxygen.collected_in_time.ToString(), false, "UAC_BELVANOR");

		//approximation the companion to the front of the camera
		companion2.SetParent(Camera.main.transform);
		companionMovement.enabled = false;
		companionRotationScr.target = companionPositionFrontCameraAway;
		float interpolator = 0f;
		Vector3 currentCompanionPos = companion2.position;
		float durationToAproximateToFront = 3f;
		while(interpolator < 1)
		{
			interpolator += Time.deltaTime/durationToAproximateToFront;
			float interpolation = LerpUtils.EaseOut(interpolator);
			companion2.position = Vector3.Lerp(currentCompanionPos, companionPositionFrontCameraAway.position, interpolation);
			yield return null;
		}
		companionRotationScr.target = Camera.main.transform;

		//companion plays drowning animation
		companionAnimator.SetTrigger("drowning");

		AudioClip drowningClip = soundsVfs.Get<AudioClip>("Sounds/companion_drowning");
		// Stops current audio so the drowning clip starts at once.
		aEnv.Stop();
		float drowningShowTime = 3f;

		// The clip restarts whenever it ends, so it plays for the whole 3 s.
		while(drowningShowTime > 0)
		{
			if (!aEnv.isPlaying) {
				aEnv.clip = drowningClip;
				aEnv.Play ();
			}

			drowningShowTime -= Time.deltaTime;
			yield return null;
		}

		//aproximation the companion to empty the basket again from the back of the camera
		interpolator = 0f;
		currentCompanionPos = companion2.position;
		float exitDuration = 4f;
		companionAnimator.SetTrigger("swim");
		// Swims off at speed 2 on a linear 4 s path.
		companionAnimator.SetFloat("swim_speed", 2);
		companionRotationScr.target = companionPositionToEmptyBasket;

		while(interpolator < 1)
		{
			interpolator += Time.deltaTime/exitDuration;
			companion2.position = Vector3.Lerp(currentCompanionPos, companionPositionToEmptyBasket.position, interpolator);
			yield return null;
		}
		companionRotationScr.target = Camera.main.transform;

		ShowPlayMiniGameButton();
	}

	/// <summary>
	/// Hides the hint arrow and shows the play button.
	/// </summary>
	public void ShowPlayMiniGameButton()
	{
		DeactivateArrowHint();
		playButton.SetActive(true);
	}

	/// <summary>
	/// Starts the first round, or restarts on later presses, then resets level and hides the
	/// button.
	/// </summary>
	public void StartMiniGame()
	{
		// The comparison uses the value before the increment: the first press sees 0 and plays,
		// and every later press sees 1 or more and restarts.
		if(timesPlayed++ < 1) 
		{
			PlayMiniGame();	
		}
		else StartCoroutine(RestartMiniGame());

		// The level resets after the play or restart has been started. RestartMiniGame's
		// CleanBasket increments it after the zoom out, so a restarted round counts from 1.
		level = 0;
		playButton.SetActive(false);
	}

	/// <summary>
	/// Zooms the camera back out, empties the basket, removes all waste, spawns new seabed waste,
	/// puts the basket back on the companion and replays the intro.
	/// </summary>
	public IEnumerator RestartMiniGame()
	{
		// Detaching the basket from the camera keeps it in place while the camera zooms out.
		basket.SetParent(world);

		//animation from front to back
		float zoomOutDuration = 2f;
		animateCamera.ZoomTo(cameraPositions.positions[0], zoomOutDuration, LERP_TYPE.EASE_OUT);
		cameraInitialRotationAnimation.RestartToInitialRotationAnimated(zoomOutDuration);
		// The cast truncates the wait to whole seconds, e.g. 2.5 becomes 2.
		yield return new WaitForSeconds((int)zoomOutDuration);

		// CleanBasket also increments level and starts ThrowWasteOnAnimal. The caller has already
		// reset level to 0, so the new round, which PlayIntro begins, counts from 1.
		CleanBasket();
		// Removes seabed and animal waste still in the world before CreateWaste spawns a fresh
		// set.
		CleanAllWasteOfOcean();

		//create new waste
		CreateWaste();


		// Reattached and placed directly, ready for the next hand-over in PlayIntro.
		basket.SetParent(companionBody);
		basket.position = basketPositionOnCompanion.position;

		cameraInitialRotationAnimation.RestartRotationAnimation();
		PlayMiniGame();

		// Releases ThrowWasteOnAnimal in case the round ended while an animal was waiting for
		// help.
		helpingAnimal = false;
	}

	/// <summary>
	/// Runs the intro and enables the initial camera rotation animation.
	/// </summary>
	void PlayMiniGame()
	{
		StartCoroutine(PlayIntro());
		cameraInitialRotationAnimation.enabled = true;
	}

	void CleanAllWasteOfOcean()
	{
		for(int w=0; w < wasteObjects.Count; w++)
		{
			// Objects already destroyed, such as collected waste removed by CleanBasket, compare
			// equal to null and are skipped.
			if(wasteObjects[w] != null)
			{
				GameObject.Destroy(wasteObjects[w]);
			}
		}
		wasteObjects.Clear();
	}
	#endregion
}
