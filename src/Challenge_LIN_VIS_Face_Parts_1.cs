/*
 * Runs a touch game where the child must tap a named part of a 3D face. Start sets up where assets
 * and sounds are looked up, fills one word list per level and spawns the body model. It adds
 * LVFP_FacePart to each child of the model's "face_parts" node, so taps come back through the
 * static instance to CheckFacePart. StartGame checks for a level win and shuffles that level's
 * words. RequestFacePartCR then steps internalCounter through those words. Correct taps advance to
 * the next word and, after the last one, re-enter StartGame; wrong taps only shake the body and
 * play feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Face_Parts_1 : Challenge
{	
	[Header("Challenge_LIN_VIS_Face_Parts_1")]
	public int currentLevel;
	public enum ActivitySlug{ LIN_VIS_Face_Parts_1 };
	public static Challenge_LIN_VIS_Face_Parts_1 instance;
	public ActivitySlug slug;

	/// <summary>
	/// One array of part names per level, indexed by currentLevel. Each name must equal the name of
	/// a "face_parts" child, because CheckFacePart compares the two directly.
	/// </summary>
	List<string[]> words = new List<string[]>();
	string[] currentWords;
	/// <summary>
	/// Starts at -1 so the first increment in RequestFacePartCR reads index 0. OnDropCorrect puts
	/// it back to -1 after a level's last word.
	/// </summary>
	int internalCounter = -1;
	string currentWord;

	/// <summary>
	/// Set only by a correct tap and cleared when the next word is requested. While it is set,
	/// Update keeps the indicator on this part and CheckFacePart ignores any further taps.
	/// </summary>
	Transform touchedFacePart;
	GameObject body;
	public Transform bodyContainer;
	public Text uiTextFacePart;
	public Image uiImageBodyPartText;
	public UIParticleSystemFX uiParticleSystemFX;
	public Transform partIndicatorTransform;
	public Color32[] colors;
	/// <summary>
	/// Index into colors for the next request. It moves forward after each request and wraps to 0.
	/// </summary>
	int colorIndex;
	Transform partIndicator;

	AudioPlayer m_audioPlayer;
	ProceduralImageGroup m_proceduralImageGroup;
	CanvasGroup canvasGroup;
	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;
	VFS vfs;
	VFS soundsVfs;
	float blockSize;
	string UNAME_AC = "";
	int fontSize;

	//=======================================================================================
	void Awake()
	{
		// Stored statically so LVFP_FacePart components on the spawned model can reach this
		// challenge without holding a reference to it.
		instance = this;
		canvasGroup = GetComponent<CanvasGroup>();
		m_audioPlayer = GetComponent<AudioPlayer>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}
	//=======================================================================================
	void Start()
	{
		complexity = TypeComplexity.Moderate;
		
		vfs = new VFS();
		soundsVfs = new VFS();

		// With an asset bundle manager present, assets are looked up by bundle-relative paths.
		// Otherwise they are looked up under the local AssetBundle folder. The language code is
		// upper-cased in both cases.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("/prefabs/");
			
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Face_Parts_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Face_Parts_1/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Face_Parts_1/prefabs/");
			
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Face_Parts_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Face_Parts_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Face_Parts_1/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}

		GetSizesCanvas(gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Starts hidden; StartGame fades the canvas back in once a round begins.
		canvasGroup.alpha = 0;

		colorIndex = Random.Range(0, colors.Length - 1);
		
		switch(slug)
		{
			case ActivitySlug.LIN_VIS_Face_Parts_1:
				
				// Three levels; the second argument to each Level matches the size of the word
				// list added below for that level (3, 3 and 4).
				challengeLevels = new NorriRex.Level[] { new NorriRex.Level(1, 3), new NorriRex.Level(2, 3), new NorriRex.Level(3,4) };	
				
				words.Add(new string[] { "eye", "eyebrow", "nose" });
				words.Add(new string[] { "ear", "mouth", "eyelash" });
				words.Add(new string[] { "cheek", "chin", "forehead", "hair" });

			break;
		}

		body = CreateExperience("body_boy", vfs, null, true);
		body.transform.SetParent(bodyContainer);
		body.transform.localPosition = Vector3.zero;
		// Turned 180 degrees about Y, so the model faces the camera.
		body.transform.localRotation = Quaternion.Euler(0,180,0);

		// Only direct children named "face_parts" are searched, and only their immediate children
		// become tappable.
		foreach (Transform child in body.transform)
		{
			if (child.name == "face_parts")
				foreach (Transform part in child)
					part.gameObject.AddComponent<LVFP_FacePart>();
		}

		// A slight vertical ping-pong scale gives the body a breathing motion.
		LeanTween.scaleY(bodyContainer.gameObject, 0.99f, 1).setLoopPingPong().setEaseInOutSine();

		// A single indicator is reused for every correct tap. It stays hidden until OnDropCorrect
		// shows it.
		partIndicator = Instantiate(partIndicatorTransform);
		partIndicator.GetComponent<MeshRenderer>().material = vfs.Get<Material>("indicator");
		partIndicator.gameObject.SetActive(false);

		// Sizes come from the canvas width. Example: a width of 1200 gives blockSize 300, font
		// size 75, a 360x180 label box and a group value of 15.
		blockSize = widthCanvas / 4.0f; 
		fontSize = Mathf.RoundToInt(blockSize / 4.0f);
		uiTextFacePart.fontSize = fontSize;

		uiTextFacePart.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(blockSize * 1.2f, blockSize * 0.6f);
		
		m_proceduralImageGroup.Set(0, blockSize / 20.0f);

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
		
		StartCoroutine(StartGame());
	}
	//=======================================================================================
	void Update()
	{
		// The indicator is placed at the touched part with z forced to 1, so it follows the part's
		// bobbing motion at a fixed depth.
		if (partIndicator == null)
			return;
		
		if (partIndicator.gameObject.activeInHierarchy && touchedFacePart != null)
		{
			Vector3 position = touchedFacePart.position;
			position.z = 1;
			partIndicator.position = position;
		}
	}
	//=======================================================================================
	void ClearGame()
	{
		canvasGroup.alpha = 0;
	}
	//=======================================================================================
	IEnumerator StartGame(float startDelay = 0.5f)
	{
		// Read before the delay, so it is the level being finished when the win check below runs.
		level = challengeLevels[currentLevel];
	
		yield return new WaitForSeconds(startDelay);
 
		ClearGame();

		// On a win, the level advances and the level-completed view plays. Reaching the level
		// count sets finishChallenge, which skips the restart below.
		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();

			currentLevel++;

			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();
			
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());

			yield return new WaitForSeconds(timeShowLevelCompleted);

			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();

			float audioLength = UIViewsController.instance.companionMsg.ShowMessageByID("companion_touch_requested_face_part", soundsVfs);
			
			// The shuffle reorders this level's array inside words itself, so a replayed level
			// gets a new order.
			currentWords = words[currentLevel];
			MathUtils.Shuffle(currentWords);
			
			// The first request waits until the instruction audio has finished, plus half a
			// second.
			RequestFacePart(audioLength + 0.5f);

			LeanTween.moveY(bodyContainer.gameObject, -2.1f, 1.0f).setEaseOutSine();
			LeanTween.alphaCanvas(canvasGroup, 1, 1.0f);
		}
	}
	//=======================================================================================
	void RequestFacePart(float delay = 0)
	{
		StartCoroutine(RequestFacePartCR(delay));
	}
	//=======================================================================================
	IEnumerator RequestFacePartCR(float delay)
	{
		yield return new WaitForSeconds(delay);

		internalCounter ++;

		// There is no bounds check here; OnDropCorrect must reset internalCounter after the last
		// word before another request can run.
		currentWord = currentWords[internalCounter];

		uiTextFacePart.text = DataController.instance.GetTextNameCharacter(currentWord);
		uiImageBodyPartText.color = colors[colorIndex];
		partIndicator.GetComponent<MeshRenderer>().material.SetColor("_Color", colors[colorIndex]);
		uiImageBodyPartText.transform.parent.gameObject.SetActive(true);
		
		uiImageBodyPartText.transform.localScale = Vector2.one * 0.5f;
		LeanTween.scale(uiImageBodyPartText.gameObject, Vector2.one, 0.5f).setEaseOutElastic();

		// Example with four colours: after index 3 is used, the next request uses index 0.
		if (colorIndex < colors.Length-1)
			colorIndex ++;
		else
			colorIndex = 0;

		// Hides the indicator and clears touchedFacePart, which lets taps through again for the
		// new word.
		partIndicator.gameObject.SetActive(false);
		touchedFacePart = null;

		PlayAudio(currentWord);
	}
	//=======================================================================================
	public void CheckFacePart(Transform facePart)
	{
		// Once a correct part is locked in, every tap is ignored until the next word is requested.
		if (touchedFacePart != null)
			return;
			
		// The match uses the GameObject name, so model part names must equal the word ids exactly.
		if (currentWord == facePart.name)
		{
			touchedFacePart = facePart;
			OnDropCorrect(facePart.name);
		}
		else
		{
			OnDropWrong(facePart.name);
		}
	}
	//=======================================================================================
	void SetACBySlug()
	{
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Face_Parts_1:
				UNAME_AC = "UAC_FAPA1";
			break;
		}
	}
	//=======================================================================================
	public void OnDropCorrect(string id)
	{	
		// Sets the card code for this slug; an empty code means no result is recorded.
		SetACBySlug();
		
		if (!string.IsNullOrEmpty(UNAME_AC))
			ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

		// The returned sequence length sets when the next word or level starts: one second after
		// the feedback ends.
		float delay = m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{ GetAudioClip("Touch/card_success"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipRandomCongratulation()}, 0.1f);

		partIndicator.gameObject.SetActive(true);

		uiParticleSystemFX.Play();

		ChallengeController.instance.leverBar.IncreaseLevelBar();
		
		// Compares with the last index of the current list; a level of 4 words finishes on the
		// fourth correct tap, when internalCounter is 3.
		if (internalCounter == currentWords.Length-1)
		{
			internalCounter = -1;
			UIViewsController.instance.companionMsg.HideMessageNow();
			StartCoroutine(StartGame(delay + 1.0f));
		}
		else
			RequestFacePart(delay + 1.0f);
	}
	//=======================================================================================
	public void OnDropWrong(string id)
	{
		SetACBySlug();
		
		if (!string.IsNullOrEmpty(UNAME_AC))
			ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);

		// A wrong tap does not move internalCounter, so the same word stays requested.
		ShakeExperience(body);
		
		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[]{ GetAudioClip("Touch/card_wrong"), ChallengeController.instance.GetAudioClipTryAgain()}, 0.1f);
	}
	//=======================================================================================
	public void PlayAudio(string id)
	{
		// Stops any earlier one-shot before the part name is spoken, so two clips never overlap on
		// this source.
		aEnv.Stop();
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
	}
}
