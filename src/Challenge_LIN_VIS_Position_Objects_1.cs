/*
 * Runs a 3D room-tidying drag challenge. Start sets up language-based asset lookups, loads six
 * object models into hidden wrappers, spawns the room and its ambience, and shuffles the objects
 * and places. Each StartGame round picks the next place, the first shuffled object and a random
 * "over" or "under", then voices the instruction and spreads objects on the opposite level while
 * FixedUpdate eases the camera toward that place. CheckAnswer, OnDropCorrect and OnDropWrong are
 * the public drop entry points. They read currentObject, which is only set once a round has begun;
 * a correct drop snaps the object into place and restarts the round.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using NorriRex;

public class Challenge_LIN_VIS_Position_Objects_1 : Challenge
{
	[Header("Challenge_LIN_VIS_Position_Objects_1")]
	public int currentLevel = 0;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened copy of this challenge.
	/// </summary>
	public static Challenge_LIN_VIS_Position_Objects_1 instance;
	public enum ActivitySlug { LIN_VIS_Position_Objects_1 };
	public ActivitySlug slug = ActivitySlug.LIN_VIS_Position_Objects_1;

	private AudioPlayer m_audioPlayer;
	private ProceduralImageGroup m_proceduralImageGroup;
	private Place currentPlace;
	private RoomObject currentObject;
	public RectTransform placeIndicator;
	public RectTransform placeIndicatorArrow;
	public Text placeIndicatorText;

	public List<Place> places = new List<Place>();
	private Level[] challengeLevels;
	private Level level;
	private VFS vfs;
	private VFS soundsVfs;

	private List<RoomObject> roomObjects = new List<RoomObject>();
	private float blockSize;
	private bool moveCamera = false;
	private Transform cameraTransform;
	public Transform dropBox;
	private int placeIndex = 0;
	private string location;
	private bool firstTime = true;
	private string UNAME_AC = "";

	public Transform handTop;
	public Transform handBottom;

	#region Place & RoomObject
	[System.Serializable]
	public class Place
	{
		public string id;
		public Transform lookAtLocation;
		public Transform[] over;
		public Transform[] under;
		/// <summary>
		/// Any value other than "over" selects the under level. The matching array needs at least
		/// one element, because the parent of its first slot is taken as the level.
		/// </summary>
		public Transform GetLevel(string loc) { if (loc == "over") return over[0].parent; return under[0].parent; }
		/// <summary>
		/// The camera target is the position of the second child of lookAtLocation, so that
		/// transform needs at least two children.
		/// </summary>
		public Vector3 GetCamera() { return lookAtLocation.GetChild (1).transform.position; }
	}

	[System.Serializable]
	public class RoomObject
	{
		public string id;
		public GameObject obj;
		/// <summary>
		/// The constructor overwrites these Vector3.one defaults, so they only remain for instances
		/// built by serialization.
		/// </summary>
		public Vector3 objScale = Vector3.one;
		public Vector3 objRotation = Vector3.one;
		public Vector3 objPosition = Vector3.one;

		/// <summary>
		/// The scale is uniform on all axes, while rotation and position are set only on Y, for
		/// example ("ball", 0.1, 0.089, 0) gives scale (0.1, 0.1, 0.1) and local position (0,
		/// 0.089, 0).
		/// </summary>
		public RoomObject(string _id, float _scale, float _yPosition, float _yRotation)
		{
			id = _id;
			objScale = Vector3.one * _scale;
			objRotation = new Vector3(0.0f, _yRotation, 0.0f);
			objPosition = new Vector3(0.0f, _yPosition, 0.0f);
		}

		/// <summary>
		/// The wrapper is re-parented to a slot at objPosition, while scale and rotation go on its
		/// first child, the model instantiated in Start. That keeps each model's tuning independent
		/// of the slot transform. The drop component is added only once, so repeated rounds do not
		/// stack copies.
		/// </summary>
		public void Set(Transform _parent)
		{
			Transform parent = obj.transform;
			parent.SetParent(_parent);
			parent.localPosition = objPosition;

			Transform child = obj.transform.GetChild(0).transform;
			child.localScale = objScale;
			child.localRotation = Quaternion.Euler(objRotation);

			if (obj.GetComponent<LIN_VIS_RoomObject>() == null) 
			{
				obj.AddComponent<LIN_VIS_RoomObject>();
			}
		}
	}
	#endregion

	void Awake()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
		cameraTransform = camera3D.transform;
	}

	void Start()
	{

		// complexity is set here rather than in Awake, so it is only valid once Start has run.
		complexity = TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();

		// With an asset-bundle manager present, lookups use bundle-root paths; otherwise they use
		// project folders. Both branches add the language folder, upper-cased, for localized text
		// and sounds.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper () + "/");

			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper () + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper () + "/Sounds/Instructions/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Position_Objects_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Position_Objects_1/" + DataController.lang.ToString().ToUpper () + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Position_Objects_1/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Position_Objects_1/" + DataController.lang.ToString().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Position_Objects_1/" + DataController.lang.ToString().ToUpper () + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Position_Objects_1/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper () + "/");
		}

		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Position_Objects_1:
				challengeLevels = new Level[]{new Level(1, 8)};
				break;
		}

		// Every indicator dimension scales from a quarter of the canvas width. For a width of
		// 1080, blockSize is 270, giving spacing 27, an indicator of 270x108, an arrow of 54x54, a
		// text box of 135x108 and a font size of 34 (33.75 rounded).
		blockSize = widthCanvas / 4;
		placeIndicator.GetComponent<HorizontalLayoutGroup>().spacing = (blockSize / 10);
		placeIndicator.sizeDelta = new Vector2(blockSize, blockSize * 0.4f);
		placeIndicatorArrow.sizeDelta = Vector2.one * blockSize / 5;
		placeIndicatorText.GetComponent<RectTransform>().sizeDelta = new Vector2 (blockSize / 2, blockSize * 0.4f);
		placeIndicatorText.fontSize = Mathf.RoundToInt (blockSize / 8);

		List<RoomObject> objects = new List<RoomObject>();
		objects.Add(new RoomObject("airplane", 0.3f, 0.11f, 75.97f));
		objects.Add(new RoomObject("ball", 0.1f, 0.089f, 0));
		objects.Add(new RoomObject("clock", 0.5f, 0.117f, 210));
		objects.Add(new RoomObject("elephant", 1f, 0f, 180));
		objects.Add(new RoomObject("unicorn", 0.2f, 0f, 200));
		objects.Add(new RoomObject("lamp", 0.3f, 0.0f, 0));
		
		foreach(RoomObject o in objects)
		{
			RoomObject obj = o;
			// An empty wrapper named after the id holds the instance. RoomObject.Set moves the
			// wrapper and styles child 0, so the model must be the wrapper's first child.
			GameObject prefab = new GameObject();
			GameObject instance = Instantiate(vfs.Get<GameObject>(o.id))as GameObject;
			prefab.name = o.id;
			instance.transform.SetParent(prefab.transform);
			instance.transform.localScale = Vector3.one;
			instance.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			instance.transform.localPosition = Vector3.zero;

			if(o.id == "unicorn")
			{
				// Only the unicorn model has a child at this fixed path switched off, so its
				// hierarchy must keep that shape.
				instance.transform.GetChild(1).GetChild(0).GetChild(4).gameObject.SetActive(false);
			}

			obj.obj = prefab;
			obj.obj.SetActive(false);
			roomObjects.Add(o);
		}

		GameObject t = Instantiate(vfs.Get<GameObject>("prefabs/room"))as GameObject;
		GameObject night = t.transform.GetChild(0).transform.GetChild(0).gameObject;
		GameObject day = t.transform.GetChild(0).transform.GetChild(1).gameObject;

		aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
		aEnv.loop = true;
		aEnv.Play();

		night.SetActive(true);
		day.SetActive(false);

		AudioClip nOrDChirp = Resources.Load<AudioClip>("Sounds/Background/Background_Bird_Chirps");
		int hour = System.DateTime.Now.Hour;
		// For hours 20 through 7 the object held in day is shown and crickets replace the bird
		// chirps; for hours 8 through 19 the object held in night stays shown with chirps.
		if (hour > 19 || hour < 8)
		{
			night.SetActive(false);
			day.SetActive(true);
			nOrDChirp = Resources.Load<AudioClip>("Sounds/Background/Background_Crickets");
		}

		sounds[1].clip = nOrDChirp;
		sounds[1].loop = true;
		sounds[1].Play();

		MathUtils.Shuffle<RoomObject>(roomObjects);
		MathUtils.Shuffle<Place>(places);


		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
		StartCoroutine(StartGame());
	}

	private void ClearGame()
	{
		moveCamera = false;
		foreach(RoomObject o in roomObjects)
		{
			o.obj.SetActive(false);
		}
		placeIndicator.GetComponent<CanvasGroup>().alpha = 0;
	}

	private IEnumerator StartGame(float startDelay = 0.5f)
	{
		// The level is read before the delay and before any increment, so on entry currentLevel
		// must index challengeLevels.
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);

		// Every object is hidden and camera movement is paused first, so objects from the last
		// round never linger in the next layout.
		ClearGame();

		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();

			currentLevel++;
			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log ("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		if(!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();
			if(firstTime)
			{
				float duration = UIViewsController.instance.companionMsg.ShowMessageByID("companion_intro_help_me_order_room", soundsVfs);
				yield return new WaitForSeconds(duration);
			}
			// placeIndex walks through the shuffled places, so no place repeats until all have
			// been used.
			currentPlace = places[placeIndex];

			currentObject = roomObjects[0];
			// Range with ints yields 0 to 99, and only 51 to 99 pass the check, so "over" is
			// picked 49% of the time and "under" 51%.
			location = UnityEngine.Random.Range(0, 100) > 50? "over": "under";

			string message = string.Format("{0} {1} {2} {3}",
				DataController.instance.GetTextActivities("companion_place"),
				DataController.instance.GetTextActivities("companion_the_" + currentObject.id),
				DataController.instance.GetTextActivities("companion_" + location),
				DataController.instance.GetTextActivities("companion_the_" + currentPlace.id));

			UIViewsController.instance.companionMsg.SetLinesByLeght(message);
			UIViewsController.instance.companionMsg.ShowMessage();

			m_audioPlayer.PlaySequence(sounds[0],
				new AudioClip[]
				{
					soundsVfs.Get<AudioClip>("obj_" + currentObject.id),
					soundsVfs.Get<AudioClip>("place_" + currentPlace.id + "_" + location)
				});

			// Objects are laid out on the level opposite the instruction, so the player must drag
			// the target to the named level. With "over", they sit in the under slots.
			Transform[] itemPlaces = location == "over"? currentPlace.under : currentPlace.over;
			List<RoomObject> invisibleObjects = new List<RoomObject>();

			int i = 0;
			foreach (Transform l in itemPlaces)
			{
				// The first N shuffled room objects fill N slots, which always includes the target
				// currentObject at index 0. More than six slots would run past roomObjects.
				invisibleObjects.Add(roomObjects[i]);
				i++;
			}
			MathUtils.Shuffle<RoomObject>(invisibleObjects);
			dropBox.GetComponent<MeshRenderer>().enabled = false;

			Transform dropBoxParent = currentPlace.GetLevel(location);
			float min = 0.5f;
			dropBox.SetParent(dropBoxParent);
			dropBox.transform.localPosition = new Vector3(0, 0.12f, 0);
			// The hidden drop box spans half a unit per child of the level. With 3 children it is
			// (1.5, 0.25, 0.5). Shelf and chair replace this; a 4-child shelf gives (0.375, 0.25,
			// 1.0).
			dropBox.transform.localScale = new Vector3(dropBoxParent.childCount * min, min / 2, min);
			if(currentPlace.id == "shelf")
			{
				dropBox.transform.localScale = new Vector3(min * 0.75f, min / 2, min * dropBoxParent.childCount / 2);
			}
			else if(currentPlace.id == "chair")
			{
				dropBox.transform.localScale = new Vector3(min * 0.75f, min / 2, min * 0.75f);
			}
			dropBox.GetComponent<BoxCollider>().size = new Vector3(5f, 1f, 5f);

			i = 0;
			foreach (Transform l in itemPlaces)
			{
				invisibleObjects[i].Set(l);
				invisibleObjects[i].obj.SetActive(true);
				i++;
			}

			moveCamera = true;

			if(placeIndex < places.Count - 1)
			{
				placeIndex++;
			}
			else
			{
				MathUtils.Shuffle<Place>(places);
				placeIndex = 0;
			}

			// Reshuffling after the target is chosen gives the next round a different target and a
			// different spread of objects.
			MathUtils.Shuffle<RoomObject>(roomObjects);

			if(firstTime)
			{
				// The hand hint drags from the level holding the objects toward the level the
				// instruction names.
				if(location == "over")
					UIViewsController.instance.ShowHandHint(handBottom, handTop, 2.0f, 25, true, UIViewsController.HHMode.DRAG);
				else
					UIViewsController.instance.ShowHandHint(handTop, handBottom, 2.0f, 25, true, UIViewsController.HHMode.DRAG);
			}

			yield return new WaitForSeconds(2f);
			LeanTween.alphaCanvas(placeIndicator.GetComponent<CanvasGroup>(), 1, 1f);
			placeIndicatorText.text = StringUtils.UCFirst(DataController.instance.GetTextActivities("companion_" + location)) + ".";
			placeIndicatorArrow.localRotation = Quaternion.Euler(0, 0, location == "over"? 90 : -90);
			yield return new WaitForSeconds(6);
			// The drop box becomes visible about 8 s into the round, after the indicator fades in.
			dropBox.GetComponent<MeshRenderer>().enabled = true;
		}
	}

	void FixedUpdate()
	{
		if (moveCamera)
		{
			// In FixedUpdate, deltaTime is the fixed step. With the default 0.02 s, each step
			// moves the camera 1% of the remaining distance and turns it 7% toward the target, so
			// it eases in instead of snapping.
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, currentPlace.GetCamera(), Time.deltaTime * 0.5f);
			Vector3 targetDir = currentPlace.lookAtLocation.position - cameraTransform.position;

			// LookRotation cannot use a zero vector, so rotation is skipped when the camera sits
			// exactly on the target.
			if(targetDir != Vector3.zero)
			{
				Quaternion rotation = Quaternion.LookRotation(targetDir);
				cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, rotation, 3.5f * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// UNAME_AC is refilled on every answer. A non-empty value records the answer against this code
	/// in the card.
	/// </summary>
	private void SetACBySlug()
	{
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Position_Objects_1:
				UNAME_AC = "UAC_POSOBJ1";
				break;
		}
	}

	#region Answer Methods
	/// <summary>
	/// Only the id is compared, so any object sharing the target's id counts as correct.
	/// </summary>
	public bool CheckAnswer(string id)
	{
		if(currentObject.id == id)
		{
			return true;
		}
		return false;
	}

	public void OnDropCorrect(string id, Transform obj, Transform box)
	{
		// Clearing firstTime on the first success stops the intro message and hand hint in later
		// rounds.
		if(firstTime) 
		{
			firstTime = false;
			UIViewsController.instance.HideHandHint();
		}

		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard("UNIQUE_OPTION", true, UNAME_AC);
		}

		m_audioPlayer.PlaySequence(sounds[0],
			new AudioClip[]
			{
				GetAudioClip("Touch/card_success"),
				ChallengeController.instance.GetAudioClipRandomCongratulation()
			});

		Vector3 pos = box.position;

		// The drop box position is lowered per model, so the dropped object's base sits on the
		// surface; any other id keeps the box position unchanged.
		switch(id)
		{
			case "lamp":
			case "unicorn":
				pos.y -= 0.13f;
				break;
			case "ball":
				pos.y -= 0.05f;
				break;
			case "elephant":
				pos.y -= 0.1f;
				break;
		}

		obj.position = pos;

		UIViewsController.instance.companionMsg.HideMessageNow();
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		// Stopping coroutines cancels the round still in progress, such as its pending indicator
		// or drop box reveal, so two rounds never run at once. The next round then starts after 3
		// s.
		StopAllCoroutines();
		StartCoroutine(StartGame(3));
	}
	/// <summary>
	/// A wrong drop only records the miss and plays feedback; the round and the target stay the
	/// same.
	/// </summary>
	public void OnDropWrong(string id)
	{
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard("UNIQUE_OPTION", false, UNAME_AC);
		}

		m_audioPlayer.PlaySequence(sounds[0],
			new AudioClip[]
			{
				GetAudioClip("Touch/card_wrong"),
				ChallengeController.instance.GetAudioClipTryAgain()
			});
	}

	public void PlayAudio(string id)
	{
		// This stops the looping background track started in Start before the requested clip plays
		// on the same source.
		aEnv.Stop();
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
	}
	#endregion
}
