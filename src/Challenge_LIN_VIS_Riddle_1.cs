/*
 * Runs a riddle mini-game. Start builds two asset lookups, one for images and prefabs and one for
 * sounds, from either asset-bundle paths or local folders. It then fills and shuffles the riddle
 * list for the chosen slug and launches the StartGame coroutine. Each round, StartGame checks
 * whether the current level is won, picks an unpicked riddle for the level, narrates it, and
 * clones option buttons from a template. A click goes through checkResponse to OnDropCorrect,
 * which schedules the next round, or to OnDropWrong, which only plays feedback. The fields
 * currentLevel, current and firstTime carry state from one round to the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
using System.Linq;
using NorriRex;

public class Challenge_LIN_VIS_Riddle_1 : Challenge
{
	[Header("===== LIN_VIS_Riddle_1 =====")]
	public int currentLevel;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened component.
	/// </summary>
	public static Challenge_LIN_VIS_Riddle_1 instance;
	public ActivitySlug slug;

	public Riddle current;

	public List<Riddle> riddles = new List<Riddle>();

	public GameObject prefabOption;
	public Transform startCamPos;
	public Transform endCamPos;

	public CanvasGroup m_canvasGroupMain;
	public CanvasGroup m_canvasGroupFader;
	public HorizontalLayoutGroup m_horizontalLayoutGroup;
	public VerticalLayoutGroup m_verticalLayoutGroup;
	public GridLayoutGroup m_gridLayoutGroup;

	AudioPlayer m_audioPlayer;
	Level [] challengeLevels;
	/// <summary>
	/// Cleared after the first round, so the introductory narration plays only once.
	/// </summary>
	bool firstTime = true;

	Level level;

	VFS vfs;
	VFS soundsVfs;

	/// <summary>
	/// A quarter of the canvas width; the grid spacing and cell size in Start are derived from it.
	/// </summary>
	float blockSize;

	Companion_In_Canvas m_companionInCanvas;

	void Awake()
	{
		instance = this;

		// Initialize components
		m_audioPlayer = GetComponent<AudioPlayer>();
		// Added at runtime if missing, because OnDropCorrect and OnDropWrong play their feedback
		// through it.
		if (m_audioPlayer == null)
		{
			m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
		}

		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_companionInCanvas = companion.GetComponent<Companion_In_Canvas>();
		// The fader starts fully opaque; Start fades it to zero over two seconds to reveal the
		// scene.
		m_canvasGroupFader.alpha = 1f;
	}

	void Start ()
	{
		// On WebGL the language is forced before any path is built, because every language folder
		// below is named from DataController.lang.
		if (Application.platform == RuntimePlatform.WebGLPlayer)
			DataController.lang = DataController.LANGUAGE.ES;

		complexity = TypeComplexity.Moderate;

		//VFS
		vfs = new VFS();
		soundsVfs = new VFS();

		//REMOTE
		if(ABManager.GetInstance() != null)
		{
      		// When ABManager exists, both lookups read from asset bundles under language folders;
      		// otherwise they search the local folders in the else branch.
      		vfs.useAB = soundsVfs.useAB = true;
			vfs.AddLocation("/");

			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/instructions/");
		}
		else //LOCAL
		{
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Names/");
			vfs.AddLocation("AssetBundle/Objects Cards/");

			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Riddle_1/");

			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Riddle_1/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Riddle_1/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Riddle_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Riddle_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Riddle_1/Sounds/");

			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
		}

		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Riddle_1:
				challengeLevels = new Level[]{
					new Level(1, 2),
					new Level(2, 2),
					new Level(3, 2),
				};

				riddles.Add(new Riddle(1, "clock", new List<string> {"needle", "wool", "calculator", "book"}));
				riddles.Add(new Riddle(1, "pear", new List<string> {"watermelon", "avocado", "lettuce"}));
				riddles.Add(new Riddle(2, "chair", new List<string> {"cat", "dog", "koala"}));
				riddles.Add(new Riddle(2, "phone", new List<string> {"microphone", "radio", "ear"}));
				riddles.Add(new Riddle(3, "frog", new List<string> {"caterpillar", "crocodile", "iguana"}));
				riddles.Add(new Riddle(3, "bat", new List<string> {"butterfly", "bee", "dove"}));
				break;
		}

		// StartGame takes the first unpicked riddle of each level, so this shuffle decides which
		// riddle of a level comes first.
		MathUtils.Shuffle(riddles);

		// Instantiate Env
		GameObject.Instantiate(vfs.Get<GameObject>("Park"));

		camera3D.transform.position = startCamPos.position;
		LeanTween.move(camera3D, endCamPos, 5).setEaseOutSine();
		LeanTween.alphaCanvas(m_canvasGroupFader, 0, 2f);

		aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
		aEnv.loop = true;
		aEnv.Play();

		// For example, a canvas 1200 wide gives blockSize 300, spacing 30 and cells 420 square.
		blockSize = (widthCanvas/4);
		m_gridLayoutGroup.spacing = Vector2.one * blockSize/10;
		m_gridLayoutGroup.cellSize = Vector2.one * blockSize * 1.4f;
		
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
		StartCoroutine(StartGame());
	}

	void ClearGame()
	{
		// Only active children are destroyed, so an inactive template survives while the spawned
		// options from the last round are removed.
		foreach (Transform t in prefabOption.transform.parent)
		{
			if (t.gameObject.activeInHierarchy)
			{
				Destroy(t.gameObject);
			}
		}
	}

	IEnumerator StartGame(float startDelay = 0.5f)
	{
		level = challengeLevels[currentLevel];
		
		yield return new WaitForSeconds(startDelay);
		
		ClearGame();
		// After a win the level index advances, and finishChallenge is set once it passes the last
		// entry of challengeLevels; the level-completed view is shown either way.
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
			foreach (Riddle r in riddles)
			{
				// Riddle levels start at 1 while currentLevel starts at 0, so currentLevel 0
				// selects level-1 riddles. If no unpicked match remains, current keeps the
				// previous riddle.
				if(r.level == (currentLevel + 1) && !r.picked)
				{
					current = r;
					r.picked = true;
					break;
				}
			}

			ChallengeController.instance.ShowUICanvas();
			
			AudioClip a = null;
			yield return new WaitForSeconds(2f);
			if (firstTime)
			{
				UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_lets_play_riddles"));
				UIViewsController.instance.companionMsg.ShowMessage();

				a = soundsVfs.Get<AudioClip>("companion_lets_play_riddles");
				sounds[0].clip = a;
				sounds[0].Play();

				firstTime = false;

				m_companionInCanvas.SetHello();
				
				yield return new WaitForSeconds(a.length);
			}

			/*Listen*/
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_lets_play_riddles_listen"));
			UIViewsController.instance.companionMsg.ShowMessage();

			a = soundsVfs.Get<AudioClip>("companion_lets_play_riddles_listen");
			sounds[0].clip = a;
			sounds[0].Play();

			yield return new WaitForSeconds(a.length);

			/*riddle*/
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_riddle_" + current.questionId));
			UIViewsController.instance.companionMsg.ShowMessage();

			a = soundsVfs.Get<AudioClip>("companion_riddle_" + current.questionId);
			sounds[0].clip = a;
			sounds[0].Play();
			
			yield return new WaitForSeconds(a.length);

			// getOptions(1) returns one wrong answer plus the correct one, so two buttons appear.
			// The second shuffle randomises where the correct one sits.
			List<string> shownOptions = current.getOptions(1);
			MathUtils.Shuffle(shownOptions);
			foreach (string s in shownOptions)
			{
				GameObject opt = Instantiate(prefabOption, prefabOption.transform.parent);
				opt.name = s;
				opt.GetComponent<Image>().sprite = vfs.Get<Sprite>(s + "_1");
				// Each lambda captures the s and opt of its own iteration, so every button reports
				// its own option name.
				opt.GetComponent<Button>().onClick.AddListener(() => 
				{
					checkResponse(s, opt);
				});
				opt.SetActive(true);
			}

			// Input is enabled only once narration has finished; OnDropCorrect disables it again
			// so no further clicks register during the delay before the next round.
			m_canvasGroupMain.interactable = true;
		}
	}

	void checkResponse(string s, GameObject opt)
	{
		// getCorrect echoes the argument only when it equals questionId and returns an empty
		// string otherwise, so this test is true only for the correct answer.
		if(s == current.getCorrect(s))
		{
			OnDropCorrect(s, opt);
		}
		else
		{
			OnDropWrong(s);
		}
	}

	string UNAME_AC = "";
	/// <summary>
	/// Sets the code passed to SetOptionInCard; for any slug without a case it stays empty and the
	/// card update is skipped.
	/// </summary>
	void SetACBySlug()
	{
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Riddle_1:
				UNAME_AC = "UAC_CTARD1";
				break;
		}
	}

	public void OnDropCorrect(string id, GameObject opt)
	{
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard (current.questionId, true, UNAME_AC);
		}//End-if
		// Activates the option's first child to mark it as the correct choice.
		opt.transform.GetChild(0).gameObject.SetActive(true);
		m_canvasGroupMain.interactable = false;
		m_companionInCanvas.SetCelebration();
		m_audioPlayer.PlaySequence(sounds[1], new AudioClip[]	{
			GetAudioClip("Touch/card_success"),
			soundsVfs.Get<AudioClip>(id),
			ChallengeController.instance.GetAudioClipRandomCongratulation(),
		});

		UIViewsController.instance.companionMsg.HideMessageNow();
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		// The three-second delay lets the feedback sequence play before StartGame clears the
		// options.
		StartCoroutine(StartGame(3.0f));
	}

	/// <summary>
	/// A wrong answer leaves the options and input untouched and starts no new round, so the player
	/// can keep trying the same riddle.
	/// </summary>
	public void OnDropWrong(string id)
	{
		SetACBySlug();
		if(!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard (current.questionId, false, UNAME_AC);
		}//End-if
		m_companionInCanvas.SetSad();
		m_audioPlayer.PlaySequence(sounds[1], new AudioClip[]	{
			GetAudioClip("Touch/card_wrong"),
			soundsVfs.Get<AudioClip>(id),
			ChallengeController.instance.GetAudioClipTryAgain()
		});
	}

    public enum ActivitySlug
    {
        LIN_VIS_Riddle_1,
    }

	/// <summary>
	/// Holds one riddle: level is 1-based, questionId names the correct answer and the sounds and
	/// sprites that go with it, and options holds the wrong answers.
	/// </summary>
	public class Riddle
	{
		public int level;
		public string questionId;
		/// <summary>
		/// Set when StartGame selects the riddle, so it is not asked again.
		/// </summary>
		public bool picked;
		public List<string> options = new List<string>();

		public Riddle(int _l,string _id, List<string> _o)
		{
			level = _l;
			questionId = _id;
			options = _o;
			picked = false;
		}

		/// <summary>
		/// Returns v only when v is the correct answer, otherwise an empty string.
		/// </summary>
		public string getCorrect(string v)
		{
			if(this.questionId == v)
			{
				return v;
			}

			return "";
		}

		public List<string> getOptions(int amount)
		{
			List<string> r = new List<string>();

			// Shuffles the stored list in place, so each call can pick different wrong answers.
			// The amount must not exceed options.Count, or the indexing below throws.
			MathUtils.Shuffle(options);

			for (int i = 0; i < amount; i++)
			{
				r.Add(options[i]);
			}
			r.Add(questionId);

			return r;
		}
	}
}
