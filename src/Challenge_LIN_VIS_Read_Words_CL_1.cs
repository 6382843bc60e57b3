/*
 * Runs a syllable-completion round in Spanish: each round shows a word's name with one syllable
 * replaced by underscores and spawns draggable pills holding that syllable and one distractor from
 * the cla–clu set. Start builds the asset lookups, the word pool and the layout, then StartGame
 * checks level progress and spawns a round through CreateOptionCR. The pills call back into
 * OnDropCorrect or OnDropWrong through the static instance. A correct drop restarts StartGame once
 * the feedback audio has played, while a wrong drop rebuilds the round with another word.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_VIS_Read_Words_CL_1 : Challenge
{
	public enum ActivitySlug { LIN_VIS_Read_Words_CL_1 };
	[Header("Challenge_LIN_VIS_Read_Words_CL_1")]
	
	public int currentLevel;

	/// <summary>
	/// Set in Awake; RWCL_Opt reaches PlayAudio, OnDropCorrect and OnDropWrong through it, so it
	/// must be set before any pill is pressed.
	/// </summary>
	public static Challenge_LIN_VIS_Read_Words_CL_1 instance;

	public ActivitySlug slug;

	public Text uiTextPhrase;
	public Transform prefabOptions;

	/// <summary>
	/// Pill background colours, indexed by colorIndex as pills are spawned; an empty array makes
	/// the indexing in CreateOptionCR throw.
	/// </summary>
	public Color32[] colors;
	private int colorIndex = 0;

	/// <summary>
	/// Filled by SetACBySlug before each drop is reported; while it is empty the drop handlers skip
	/// SetOptionInCard.
	/// </summary>
	string UNAME_AC = "";
	string UNIQUE_OPT = "UNIQUE_OPT";

	/// <summary>
	/// One entry of the word pool: the word, which syllable is blanked, and whether a round has
	/// already used it.
	/// </summary>
	public class Word
	{
		public SylWord word;
		public int sylPosition;
		public string correct;
		public bool picked;

		/// <summary>
		/// p is a zero-based index into the word's syllables, and correct is read from that index,
		/// so p must be in range for the syllables SylWord produces.
		/// </summary>
		public Word(int l, string w, int p)
		{
			word = new SylWord(l, w);
			sylPosition = p;
			correct = word.syllables[p];
			picked = false;
		}

		/// <summary>
		/// The five syllables are shuffled, up to fillAmount of those that differ from correct are
		/// taken as distractors, and correct is appended last. fillAmount is capped at 4, the count
		/// left once the correct one is excluded. Example: correct "cli", fillAmount 1, shuffled
		/// order clo, cla, … gives ["clo", "cli"].
		/// </summary>
		public string[] GetAnswers(int fillAmount = 1)
		{
			List<string> answers = new List<string>();
			string[] syllables = new string[] { "cla", "cle", "cli", "clo", "clu" };
			MathUtils.Shuffle(syllables);
			int count = 0;
			fillAmount = fillAmount > syllables.Length - 1 ? syllables.Length - 1 : fillAmount;

			foreach (string s in syllables)
			{
				if (s != correct)
				{
					count++;
					answers.Add(s);
					if (fillAmount == count)
						break;
				}
			}

			answers.Add(correct);

			return answers.ToArray();
		}

		/// <summary>
		/// Every occurrence of the lowercased syllable in the lowercased name is replaced with one
		/// underscore per character, padded with spaces and wrapped in a rich-text color tag; a
		/// three-letter syllable becomes "&lt;color=black&gt; ___ &lt;/color&gt;". If the syllable
		/// does not occur in the name text, the name is shown with no blank.
		/// </summary>
		public string GetWord()
		{
			string returnValue = DataController.instance.GetTextNameCharacter(word.id).ToLower();
			string sylToBlank = word.syllables[sylPosition].ToLower();
			Debug.Log (word.id + ": " + returnValue);
			string blank = "";
			for (int i = 0; i < sylToBlank.ToCharArray().Length; i++)
			{
				blank += "_";
			}
			returnValue = returnValue.Replace(sylToBlank, "<color=black> " + blank + " </color>");
			return returnValue.ToLower(); 
		}

		public string GetWordComplete()
		{
			string returnValue = DataController.instance.GetTextNameCharacter(word.id).ToLower();
			return returnValue.ToLower(); 
		}

		/// <summary>
		/// Exact, case-sensitive comparison; RWCL_Opt passes a lowercased syllable, so correct must
		/// also be lowercase to match.
		/// </summary>
		public bool IsCorrect(string s)
		{
			return s == correct ? true : false;
		}


	}

	/// <summary>
	/// Pool for all levels, shuffled once in Start; the picked flag keeps a word from being chosen
	/// again.
	/// </summary>
	List<Word> words = new List<Word>();
	Word currentWord;
	AudioPlayer m_audioPlayer;





	#region Game
	UnityEngine.UI.GridLayoutGroup glgOptions;

	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;

	VFS vfs;
	VFS soundsVfs;

	Vector2 pillSize;
	float blockSize;
	int fontSize;

	void Awake()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
	}

	void Start()
	{
		// Set before the VFS paths below are built, because every language folder is derived from
		// DataController.lang.
		DataController.lang = DataController.LANGUAGE.ES;
		Challenge.complexity = Challenge.TypeComplexity.Moderate;

		vfs = new VFS();
		soundsVfs = new VFS();
		// this is for mostly in game
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;

			vfs.AddLocation("/");
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_CL_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_CL_1/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_CL_1/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_CL_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_CL_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_CL_1/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
		}
		GetSizesCanvas(this.gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Word levels 1–3 line up with challengeLevels indices 0–2 through the currentLevel + 1
		// comparison in CreateOptionCR.
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Read_Words_CL_1:
				challengeLevels = new NorriRex.Level[] {
				new NorriRex.Level(1, 2), new NorriRex.Level(2, 2), new NorriRex.Level(3, 2) };
				
				words.Add(new Word(1, "carnation", 0));
				words.Add(new Word(1, "nail_clavo", 0));
				words.Add(new Word(1, "password", 0));
				words.Add(new Word(1, "key_2", 1));
				words.Add(new Word(1, "anchor", 1));
				words.Add(new Word(1, "bleach", 0));

				words.Add(new Word(2, "bubblegum", 1));
				words.Add(new Word(2, "corn_2", 1));
				words.Add(new Word(2, "weather", 0));
				words.Add(new Word(2, "wardrobe", 0));
				words.Add(new Word(2, "classes", 0));
				words.Add(new Word(2, "client", 0));
				words.Add(new Word(2, "clinic", 0));
				words.Add(new Word(2, "tricycle", 2));

				words.Add(new Word(3, "eclipse", 1));
				words.Add(new Word(3, "bicycle", 2));
				words.Add(new Word(3, "clarinet", 0));
				words.Add(new Word(3, "keyboard", 1));
				words.Add(new Word(3, "recycling", 2));
				words.Add(new Word(3, "classify", 0));
				words.Add(new Word(3, "cyclist", 1));

				break;

			
		}

		// This shuffle decides which unused word of a level the first-match scan in CreateOptionCR
		// finds.
		MathUtils.Shuffle(words);
		colorIndex = 0;
		// Example: widthCanvas 1200 gives blockSize 300, fontSize 100, pills of 300×150 and 30
		// units of grid spacing.
		blockSize = widthCanvas / 4;
		fontSize = Mathf.RoundToInt(blockSize / 3);
		pillSize = new Vector2(blockSize, blockSize / 2);

		glgOptions = prefabOptions.parent.GetComponent<GridLayoutGroup>();
		glgOptions.cellSize = pillSize;
		glgOptions.spacing = Vector2.one * blockSize / 10;

		uiTextPhrase.fontSize = fontSize;
		// A pill's trigger touches this collider; its height matches the pill height of blockSize
		// / 2.
		uiTextPhrase.GetComponent<BoxCollider2D>().size = new Vector2(blockSize * 2, blockSize / 2);

		ChallengeController.instance.challengeInitiated = true;
		
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame());
	}

	void ClearGame()
	{
		

	}

	IEnumerator StartGame(float startDelay = 0.5f)
	{
		// Read before the wait, so a win check applies to the level that the last drop counted
		// toward.
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);
		ClearGame();

		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;

			// Past the last level finishChallenge is set, so the check below spawns no further
			// round.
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

		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();
			UIViewsController.instance.companionMsg.ShowMessageByID("companion_complete_word_drag_syllable", soundsVfs, false);

			CreateOption();
		}
	}

	/// <summary>
	/// unpick is a word to return to the pool once the new round has chosen its word.
	/// </summary>
	void CreateOption(SylWord unpick = null)
	{
		StartCoroutine(CreateOptionCR(unpick));
	}

	IEnumerator CreateOptionCR(SylWord unpick)
    {
		// Only active children are destroyed, so the inactive prefab template under the same
		// parent stays available for Instantiate.
		foreach (Transform t in prefabOptions.parent)
		{
			if (t.gameObject.activeInHierarchy)
			{
				Destroy(t.gameObject);
			}

		}

		// If no unused word of this level remains, currentWord keeps its previous value.
		foreach (Word w in words)
        {
			if (!w.picked && w.word.level == currentLevel + 1)
            {
				w.picked = true;
				currentWord = w;
				break;
            }
        }

		// The grid places the new pills and is switched off 0.2 s later, so it no longer
		// repositions them while they are dragged.
		glgOptions.enabled = true;
		foreach (string s in currentWord.GetAnswers(1))
		{
			Transform t = Instantiate(prefabOptions, prefabOptions.parent);
			RWCL_Opt rwcl = null;
			// RWCL_Opt is looked up on the direct children of the copy, so it sits one level below
			// the instantiated root.
			foreach (Transform tt in t)
			{
				rwcl = tt.GetComponent<RWCL_Opt>();
				if (rwcl != null)
				{
					break;
				}
			}

			rwcl.Set(s, currentWord, pillSize, fontSize, colors[colorIndex]);

			t.gameObject.SetActive(true);
			colorIndex++;
			if (colorIndex > colors.Length - 1)
			{
				colorIndex = 0;
			}
			else
			{
				colorIndex = (colorIndex + 1) % colors.Length;
			}
			
		}

		uiTextPhrase.text = currentWord.GetWord();

		// The old word is released only after the scan above has run, so this call cannot choose
		// it again.
		if (unpick != null)
		{
			foreach (Word w in words)
			{
				if (w.word == unpick)
					w.picked = false;
			}
		}

		yield return new WaitForSeconds(0.2f);
		glgOptions.enabled = false;
	}


	void SetACBySlug()
	{
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Read_Words_CL_1:
			UNAME_AC = "UAC_RWCL1";
			break;
		}
	}

	/// <summary>
	/// Called when drop an option correctly
	/// </summary>
	public void OnDropCorrect(string id)
	{
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(UNIQUE_OPT, true, UNAME_AC);
		}

		// The returned time, plus one second, delays the next StartGame so the feedback sequence
		// can play first.
		float waitTime = m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_success", "EN"),
			soundsVfs.Get<AudioClip>(currentWord.word.id),
			ChallengeController.instance.GetAudioClipRandomCongratulation()
			);
		

		UIViewsController.instance.companionMsg.HideMessageNow();

		ChallengeController.instance.leverBar.IncreaseLevelBar();
		StartCoroutine(StartGame(waitTime + 1f));
	}


	/// <summary>
	/// Called when drop an option wrong
	/// </summary>
	public void OnDropWrong(string id)
	{
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(UNIQUE_OPT, false, UNAME_AC);
		}

		m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_wrong", "EN"),
			ChallengeController.instance.GetAudioClipTryAgain()
			);
		// Rebuilds the round with another word and hands the current one back to the pool.
		CreateOption(currentWord.word);
	}

	/// <summary>
	/// Pills call this with their syllable text as the clip id; Stop first so quick presses do not
	/// overlap.
	/// </summary>
	public void PlayAudio(string id)
	{
		aEnv.Stop();
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
	}
    #endregion
}
