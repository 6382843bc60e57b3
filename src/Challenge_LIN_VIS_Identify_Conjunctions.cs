/*
 * Runs a conjunction exercise: each round shows a picture and a sentence with one conjunction
 * hidden by underscores, and creates one draggable option for each candidate conjunction. Start
 * chooses the asset locations, defines three levels and twelve sentences, scales the UI from the
 * canvas width, then launches StartGame. StartGame checks whether the current level is won, picks
 * an unplayed sentence for the current level and fills the UI. OnDropCorrect and OnDropWrong are
 * called back by the dragged options and schedule the next StartGame. The state they share is
 * currentLevel, the picked flags in words, current and wrongCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static ChallengeController;
using static DataController;
using NorriRex;

[RequireComponent(typeof (AudioPlayer))]
[RequireComponent(typeof (ProceduralImageGroup))]
public class Challenge_LIN_VIS_Identify_Conjunctions : Challenge
{
	[Header("===== LIN_VIS_Identify_Conjunctions =====")]
	public int currentLevel;
	/// <summary>
	/// Set in Awake so the option objects can reach this challenge without a reference of their
	/// own.
	/// </summary>
	public static Challenge_LIN_VIS_Identify_Conjunctions instance;

	public enum ActivitySlug
	{
		LIN_VIS_Identify_Conjunctions,
	}

	public ActivitySlug slug;

	private Level[]     challengeLevels;
	private Level       level;
	/// <summary>
	/// Every sentence of every level; StartGame filters it by level and marks entries as picked.
	/// </summary>
	private List<WordConjunction> words = new List<WordConjunction>();

	private VFS      vfs;
	private VFS      soundsVfs;
	private float    blockSize;
	private string   UNAME_AC = "";

	private AudioPlayer                m_audioPlayer;
	private CanvasGroup                m_canvasGroupMain;
	private ProceduralImageGroup       m_proceduralImageGroup;
	/// <summary>
	/// Sentence of the running round; the drop handlers read its phrase and audio.
	/// </summary>
	private WordConjunction        	   current;

	[Header("Elements to resize")]
  public ChallengeRect[] rects;
  public ChallengeGridLayoutGroup[] gridGridLayouts;
  public ChallengeVerticalLayoutGroup[] verticalLayouts;
  public ChallengeHorizontalLayoutGroup[] horizontalLayouts;
  public ChallengeText[] texts;

	[Header("UI")]
	public VerticalLayoutGroup verticalLayoutGroup;

	public Image uiImageMain;
	public Text  uiTextMain;
	
	public GameObject prefabOption;
	
	/// <summary>
	/// Consecutive wrong drops in the current round; reset on a correct drop and after the third
	/// wrong one.
	/// </summary>
	private int wrongCount = 0;
	
	#region challenge

	private void Awake()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
		m_canvasGroupMain = GetComponent<CanvasGroup>();
		m_proceduralImageGroup = GetComponent<ProceduralImageGroup>();
	}

	void Start()
	{
		// In the Windows editor the language is forced to ES whatever it was before.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			lang = LANGUAGE.ES;
		}

		UIViewsController.instance.companionMsg.SetBetoBanner();
		Challenge.complexity = TypeComplexity.Moderate;
		
		vfs = new VFS();
		soundsVfs = new VFS();

		// With an ABManager instance, assets are looked up by language folder inside the bundles;
		// otherwise they come from the local AssetBundle folders listed below.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation("/");
			vfs.AddLocation("/" + lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + lang.ToString().ToUpper() + "/Sounds/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Objects Names/");
			vfs.AddLocation("AssetBundle/Objects Cards/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Conjunctions/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Conjunctions/" + lang.ToString().ToUpper() +"/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Conjunctions/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Conjunctions/" + lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Conjunctions/" + lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Identify_Conjunctions/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + lang.ToString().ToUpper() + "/");
		}
		// The audio player resolves its clips through soundsVfs, so the sound locations must be
		// added before this call.
		m_audioPlayer.SetVFS(soundsVfs);

		GetSizesCanvas (this.gameObject);
	   	   
    UIViewsController.instance.companionMsg.SetBannerBlueColours();

		switch (slug)
		{
			// Level numbers 1 to 3 here match the first argument of each WordConjunction, which
			// StartGame compares with currentLevel + 1.
			case ActivitySlug.LIN_VIS_Identify_Conjunctions:
			{
				challengeLevels = new Level[]
				{
					new Level(1, 2),
					new Level(2, 2),
					new Level(3, 2)
				};
				
				//1.- tal_como, y, sino, para, o
				//2.- y, porque, sino, por_lo_tanto, antes_que
				
				string[] options1 = { "tal_como", "y", "sino", "para", "o" };
				string[] options2 = { "y", "porque", "sino", "por_lo_tanto" , "antes_que"};
				
				
				words = new List<WordConjunction>()
				{
					new WordConjunction(1,"conj_lemon",      "tal_como",    options1),
					new WordConjunction(1,"conj_basket",     "o",           options1),
					new WordConjunction(1,"conj_painter",    "y",           options1),
					new WordConjunction(1,"conj_gardener",   "y",           options1),
					
					new WordConjunction(2,"conj_skate",      "y",           options1),
					new WordConjunction(2,"conj_rain",       "porque",      options2),
					new WordConjunction(2,"conj_book",       "porque",      options2),
					new WordConjunction(2,"conj_first",      "antes_que",      options2),
					
					new WordConjunction(3,"conj_clothes",      "por_lo_tanto",      options2),
					new WordConjunction(3,"conj_hat",          "sino",              options2),
					new WordConjunction(3,"conj_study",      "por_lo_tanto",      options2),
					new WordConjunction(3,"conj_robot",      "sino",              options2),
				};
				break;
			}
		}

		// Shuffling once here gives a different sentence order on each run.
		words.Shuffle();

		// A quarter of the canvas width is the unit every resizable element scales from; a
		// 1080-wide canvas gives 270.
		blockSize = widthCanvas / 4f;
    foreach (var r in rects)
    {
      r.Scale(blockSize, true, 0.8f);
    }
    foreach (var r in texts)
    {
      r.Scale(blockSize, true);
    }
    foreach (var r in verticalLayouts)
    {
      r.Scale(blockSize);
    }
    foreach (var r in horizontalLayouts)
    {
      r.Scale(blockSize);
    }
    foreach (var r in gridGridLayouts)
    {
      r.Scale(blockSize);
    }

    m_proceduralImageGroup.Set(widthCanvas);
    
    // The board stays hidden and unclickable until StartGame has filled it.
    m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha        = 0;
		
		
		//ChallengeController
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);
		StartCoroutine(StartGame(0.5f));
	}

	/// <summary>
	/// Hides and locks the board and removes the previous round's option clones.
	/// </summary>
	void ClearGame()
	{
		m_canvasGroupMain.interactable   = false;
		m_canvasGroupMain.blocksRaycasts = false;
		m_canvasGroupMain.alpha          = 0;

		verticalLayoutGroup.enabled = true;

		// Only active children are destroyed, so the inactive prefabOption template that clones
		// are made from remains.
		foreach (Transform t in prefabOption.transform.parent)
		{
			if (t.gameObject.activeInHierarchy)
			{
				Destroy(t.gameObject);
			}
		}
	}

	/// <summary>
	/// Runs one round; called from Start and, after a delay, from both drop handlers.
	/// </summary>
	IEnumerator StartGame(float startDelay = .5f)
	{
		// currentLevel is a zero-based index into challengeLevels, so it must be below 3 when a
		// round starts.
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);

		ClearGame ();
		
		// When the level reports a win, currentLevel advances and the level-completed scene is
		// shown before the next round; moving past index 2 sets finishChallenge.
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
			
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);

			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}

		// Once finishChallenge is set, no new round is built and the board stays hidden.
		if (!ChallengeController.instance.finishChallenge)
		{
			current = null;
			
			foreach (var VARIABLE in words)
			{
				// Words are numbered from 1 and currentLevel from 0, so currentLevel 0 selects the
				// level 1 sentences.
				if (VARIABLE.level == currentLevel+1)
				{
					if (!VARIABLE.picked)
					{
						VARIABLE.picked = true;
						current = VARIABLE;
						break;
					}
				}
			}

			// When every sentence of this level has been played, all picked flags are cleared and
			// the list is reshuffled so sentences can repeat.
			if (current == null)
			{
				foreach (var VARIABLE in words)
				{
					VARIABLE.picked = false;
				}
				words.Shuffle();
			}

			foreach (var VARIABLE in words)
			{
				if (VARIABLE.level == currentLevel+1)
				{
					if (!VARIABLE.picked)
					{
						VARIABLE.picked = true;
						current = VARIABLE;
						break;
					}
				}
			}
			
			// The phrase text and image must come from the same sentence, since both are named
			// after its answer below.
			uiTextMain.text = current.GetPhraseIncomplete();
			uiImageMain.sprite = current.GetSprite(vfs);
			
			// Both drop targets take the correct conjunction as their name; an option counts as
			// correct when its own name equals the name of the collider it is over.
			uiTextMain.transform.name = current.GetCorrect();
			uiImageMain.transform.name = current.GetCorrect();
			
			
			
			// This is the same array object as options1 or options2, shared by every sentence of
			// that set.
			string[] options = current.options;
			options.Shuffle();

			foreach (string str in options)
			{
				GameObject g = Instantiate(prefabOption, prefabOption.transform.parent);

				// Each clone shows the localized label stored under "conjuntion_" plus the option,
				// and is named with the raw option so it can match the targets' names.
				g.transform.GetChild(0).GetComponent<Text>().text = DataController.instance.GetTextActivities("conjuntion_" + str);
				g.name = str;
				g.SetActive(true);
			}	
			
			m_canvasGroupMain.alpha = 1;
			ChallengeController.instance.ShowUICanvas();

			// Dragging stays disabled until the spoken instruction has finished.
			float lenOfMsg = UIViewsController.instance.companionMsg.ShowMessageByID("companion_look_image_drag_conjuntion", soundsVfs, false);
      yield return new WaitForSeconds(lenOfMsg);

      m_canvasGroupMain.interactable   = true;
			m_canvasGroupMain.blocksRaycasts = true;
			
			// The layout group is turned off once the options are placed, so it no longer moves
			// them while they are dragged.
			verticalLayoutGroup.enabled = false;
		}
	}


	#endregion

	#region play and stop sounds

	/// <summary>
	/// Plays the clip stored under id, such as an option's name, on the first source in sounds.
	/// </summary>
	public void PlaySound(string id)
	{
		AudioClip audioClip = soundsVfs.Get<AudioClip>(id);
		m_audioPlayer.PlaySequence(sounds[0], new[] { audioClip }, 0.1f);
	}

	#endregion

	void SetACBySlug()
	{
		switch (slug)
		{
			default:
			{
				UNAME_AC = "";
				break;
			}
		}
	}

	/// <summary>
	/// The dropped option is destroyed by its own script; here the sentence is completed and the
	/// next round starts once the audio ends.
	/// </summary>
	public void OnDropCorrect(string id)
	{
		m_canvasGroupMain.interactable = false;

		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(id, true, UNAME_AC);

		uiTextMain.text = current.GetPhrase();
		
		// PlaySequence returns the sequence length, which sets how long the completed sentence
		// stays on screen.
		float len = m_audioPlayer.PlaySequence(sounds[0], new[]
		   {
			   GetAudioClip("Touch/card_success"),
			   soundsVfs.Get<AudioClip>(current.GetPhraseAudioString()),
			   ChallengeController.instance.GetAudioClipRandomCongratulation(false)
		   });

		UIViewsController.instance.companionMsg.HideMessageNow();
		ChallengeController.instance.leverBar.IncreaseLevelBar();

		wrongCount = 0;

    // The next round waits one second more than the success audio.
    StartCoroutine(StartGame(len + 1f));
	}

	/// <summary>
	/// Plays the wrong sound, then the dropped option's own clip, then the try-again prompt; the
	/// round continues unless this is the third wrong drop.
	/// </summary>
	public void OnDropWrong(string id)
	{
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC)) ChallengeController.instance.SetOptionInCard(id, false, UNAME_AC);
		m_audioPlayer.PlaySequence(sounds[0],
		                           new[]
		                           {
			                           GetAudioClip("Touch/card_wrong"),
			                           soundsVfs.Get<AudioClip>(id),
			                           ChallengeController.instance.GetAudioClipTryAgain()
		                           });
		wrongCount++;
		// On the third wrong drop the board is locked, a level-specific help message plays and a
		// new round is dealt after it.
		if (wrongCount == 3) //Show tutorial after 3 wrongs
		{
			wrongCount = 0;
			m_canvasGroupMain.interactable   = false;
			m_canvasGroupMain.blocksRaycasts = false;
			
			// The key uses the zero-based index, so the first level reads "error_msg_0".
			string idT = "error_msg_" + currentLevel;
			float lenOfMsg = UIViewsController.instance.companionMsg.ShowMessageByID(idT, soundsVfs, false);
			StartCoroutine(StartGame(lenOfMsg + 1f));
		}
	}


	/// <summary>
	/// One exercise sentence: its level, its text key, its correct conjunction and the options
	/// offered for it.
	/// </summary>
	public class WordConjunction
	{
		public int level;
		public string id;
		public string[] options;
		
		private string correct;

		/// <summary>
		/// Set when StartGame deals this sentence, cleared when its level has run out of sentences.
		/// </summary>
		public bool picked;
		
		public WordConjunction(int level, string id, string correct, string[] options)
		{
			this.level = level;
			this.id = id;
			this.correct = correct;
			this.options = options;
		}
		
		public string GetPhrase()
		{
			return DataController.instance.GetTextActivities(id).Replace("(", "").Replace(")","");
		}
		
		/// <summary>
		/// Replaces the text inside the first pair of parentheses and the parentheses with one
		/// underscore per character; "A (bc) d" becomes "A __ d".
		/// </summary>
		public string GetPhraseIncomplete()
		{
			string rm = DataController.instance.GetTextActivities(id);
			// The text needs at least one '(' or ')', otherwise index 1 is out of range.
			string txt = rm.Split('(', ')')[1];
			string hidden = "";
			foreach (char vARIABLE in txt.ToCharArray())
			{
				hidden += "_";
			}
			return rm.Replace("(" + txt + ")", hidden);
		}

		/// <summary>
		/// The sprite key is the id without "conj_", so "conj_rain" loads "rain".
		/// </summary>
		public Sprite GetSprite(VFS vfs)
		{
			return vfs.Get<Sprite>(id.Replace("conj_", ""));
		}
		
		/// <summary>
		/// Returns the correct conjunction only when it is one of the options; otherwise the
		/// targets are named with an empty string.
		/// </summary>
		public string GetCorrect()
		{
			foreach (string VARIABLE in options)
			{
				if (VARIABLE == correct)
				{
					return VARIABLE;
				}
			}
			return "";
		}

		/// <summary>
		/// The phrase clip key swaps "conj_" for "p_", so "conj_rain" becomes "p_rain".
		/// </summary>
		public string GetPhraseAudioString()
		{
			return "p_" + id.Replace("conj_", "");
		}
	}
}
