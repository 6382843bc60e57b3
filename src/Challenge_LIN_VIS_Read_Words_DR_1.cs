/*
 * Runs a true/false reading round: each round takes up to two unused statements of the current
 * level and spawns one block per statement, showing either the matching sticker or a different
 * one. StartGame clears the old blocks, checks whether the level is won, advances the level or
 * finishes the challenge, and otherwise spawns the next pair. The blocks report answers to
 * OnDropCorrect and OnDropWrong. The second correct answer of a round closes it and schedules
 * StartGame after the feedback audio.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class Challenge_LIN_VIS_Read_Words_DR_1 : Challenge
{
	public enum ActivitySlug { LIN_VIS_Read_Words_DR_1 };
	[Header("Challenge_LIN_VIS_Read_Words_DR_1")]
	
	public int currentLevel;

	/// <summary>
	/// WordDR.GetSprite loads through instance.vfs, so Awake and Start must both have run before
	/// any block is created.
	/// </summary>
	public static Challenge_LIN_VIS_Read_Words_DR_1 instance;

	public ActivitySlug slug;

	public Transform prefabBlock;

	string UNAME_AC = "";
	string UNIQUE_OPT = "UNIQUE_OPT";

	/// <summary>
	/// One statement: its level, the id also used to build sound names, whether it is true, and
	/// which sticker to show.
	/// </summary>
	public class WordDR
    {
		public int level;
		public string id;
		public bool isTrue;
		public string spriteId;
		public bool picked;

		/// <summary>
		/// A true statement shows its own sticker; a false one shows si, so ("red_dragon", false,
		/// "green_dragon") shows the green dragon.
		/// </summary>
		public WordDR(int l, string i, bool t, string si = "")
        {
			level = l;
			id = i;
			isTrue = t;
			spriteId = t ? i : si;
        }

		/// <summary>
		/// Builds "sticker_&lt;id&gt;_1", e.g. "sticker_green_dragon_1"; one_crocodile is remapped
		/// to "sticker_one_crocodile_swamp_1".
		/// </summary>
		public Sprite GetSprite()
        {
			string s = spriteId;
			Debug.Log(s);
            if (s == "one_crocodile")
            {
				s = s + "_swamp";
            }
			return instance.vfs.Get<Sprite>("sticker_" + s + "_1");
        }
    }

	List<WordDR> words = new List<WordDR>();
	List<WordDR> currentWords = new List<WordDR>();
	AudioPlayer m_audioPlayer;
	ProceduralImageGroup m_pig;




	#region Game
	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;

	VFS vfs;
	VFS soundsVfs;

	float blockSize;
	int fontSize;

	/// <summary>
	/// Correct answers given in the current round; OnDropCorrect resets it to zero at 2.
	/// </summary>
	int correctCount;

	void Awake()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer>();
		m_pig = GetComponent<ProceduralImageGroup>();
	}

	void Start()
	{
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
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");

		}
		else
		{
			vfs.AddLocation("AssetBundle/Stickers/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_DR_1/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_DR_1/" + DataController.lang.ToString().ToUpper() + "/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_DR_1/prefabs/");

			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_DR_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_DR_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Read_Words_DR_1/Sounds/");

			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
		}
		GetSizesCanvas(this.gameObject);

		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Read_Words_DR_1:
				challengeLevels = new NorriRex.Level[] {
				new NorriRex.Level(1, 2), new NorriRex.Level(2, 2), new NorriRex.Level(3, 2) };

				// The five identical level-1 entries mean every level-1 round pairs this statement
				// with a copy of itself.
				words.Add(new WordDR(1, "two_crocodiles", false, "one_crocodile"));
				words.Add(new WordDR(1, "two_crocodiles", false, "one_crocodile"));
				words.Add(new WordDR(1, "two_crocodiles", false, "one_crocodile"));
				words.Add(new WordDR(1, "two_crocodiles", false, "one_crocodile"));
				words.Add(new WordDR(1, "two_crocodiles", false, "one_crocodile"));

				words.Add(new WordDR(2, "cylinder_gray", false, "cylinder_orange"));
				words.Add(new WordDR(2, "glass_broken", true));
				words.Add(new WordDR(2, "green_dragon", true));
				words.Add(new WordDR(2, "one_almond", true));
				words.Add(new WordDR(2, "cylinder_orange", true));
				words.Add(new WordDR(2, "red_dragon", false, "green_dragon"));

				words.Add(new WordDR(3, "round_stone", true));
				words.Add(new WordDR(3, "blue_square", false, "green_square"));
				words.Add(new WordDR(3, "two_crocodiles", false, "one_crocodile"));
				words.Add(new WordDR(3, "brick_holes", true));
				words.Add(new WordDR(3, "white_drill", false, "yellow_drill"));
				words.Add(new WordDR(3, "green_square", true));
				words.Add(new WordDR(3, "red_stone", true));
				words.Add(new WordDR(3, "green_dragon", true));
				
				break;
			
		}

		MathUtils.Shuffle(words);
		// Example: widthCanvas 900 gives blockSize 300, fontSize 67 (66.7 rounded), spacing 75 and
		// m_pig.Set(0, 15).
		blockSize = widthCanvas / 3;
		fontSize = Mathf.RoundToInt(blockSize / 4.5f);
		GetComponent<VerticalLayoutGroup>().spacing = blockSize /4;
		m_pig.Set(0, blockSize / 20);

		ChallengeController.instance.challengeInitiated = true;
		
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Only active children are destroyed, so the inactive block template stays available for
	/// Instantiate.
	/// </summary>
	void ClearGame()
	{
        foreach (Transform t in prefabBlock.parent)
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

		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();
			UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_phrases_and_mark", soundsVfs, false);

			// Takes the first two unused entries of this level in shuffled order; if fewer remain,
			// fewer blocks are spawned.
			currentWords = new List<WordDR>();
			foreach(WordDR w in words)
            {
				if (w.level == currentLevel + 1 && !w.picked)
                {
					w.picked = true;
					currentWords.Add(w);

					if (currentWords.Count == 2)
						break;
                }
            }

			foreach(WordDR w in currentWords)
            {
				LVRW_DR1_Block lvrw_dr1_block = Instantiate(prefabBlock, prefabBlock.parent).GetComponent<LVRW_DR1_Block>();
				lvrw_dr1_block.Set(w.id, w.isTrue, w.GetSprite(), blockSize, fontSize);
				lvrw_dr1_block.gameObject.SetActive(true);
            }


		}
	}


	void SetACBySlug()
	{
		switch (slug)
		{
			case ActivitySlug.LIN_VIS_Read_Words_DR_1:
			UNAME_AC = "UAC_RWDR1";
			break;
		}
	}

	/// <summary>
	/// Called when drop an option correctly
	/// </summary>
	public void OnDropCorrect(string id, string boolean)
	{
		SetACBySlug();
		if (!string.IsNullOrEmpty(UNAME_AC))
		{
			ChallengeController.instance.SetOptionInCard(UNIQUE_OPT, true, UNAME_AC);
		}

		float waitTime = 1;

		correctCount++;
		if (correctCount == 2)
        {
			waitTime = m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_success", "EN"),
			soundsVfs.Get<AudioClip>(boolean),
			soundsVfs.Get<AudioClip>("p_lvrw_dr1_" + id),
			
			ChallengeController.instance.GetAudioClipRandomCongratulation()
			);

			// Reset before the next round starts, so its count begins at zero.
			correctCount = 0;

			UIViewsController.instance.companionMsg.HideMessageNow();

			ChallengeController.instance.leverBar.IncreaseLevelBar();
			StartCoroutine(StartGame(waitTime + 1f));
		}
        else
        {
			m_audioPlayer.PlaySequence(sounds[0],
			GetAudioClip("Touch/card_success", "EN"),
			soundsVfs.Get<AudioClip>(boolean),
			soundsVfs.Get<AudioClip>("p_lvrw_dr1_" + id)
			);
		}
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
	}

	/// <summary>
	/// Stop first so a new clip does not overlap the previous one.
	/// </summary>
	public void PlayAudio(string id)
	{
		aEnv.Stop();
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
	}

   #endregion





}
