/*
 * Runs a counting round in which the player drags number cards onto two drop zones, one for how
 * many syllables and one for how many letters a shown word has. Start sets up asset lookup
 * locations, the word list and the 3D render texture, then launches the StartGame coroutine.
 * StartGame clears the previous round, advances the level when it is won, picks an unused word,
 * builds syllable and letter blocks plus five number cards, and fades the panels in. Each card
 * reports back through the static instance: OptionRight counts hits and, after the second,
 * schedules the next StartGame, while OptionWrong only records a miss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI.ProceduralImage;

public class Challenge_LIN_VIS_Sound_Consonantal_Cards_1 : Challenge 
{
	/// <summary>
	/// Static handle the number cards use to call OptionRight, OptionWrong and PlayNumberSound; it
	/// is set in Awake, so the last instance awoken is the one they reach.
	/// </summary>
	public static Challenge_LIN_VIS_Sound_Consonantal_Cards_1 instance;
	// 3D
	public Camera cam3D;
	public RawImage raw3D;
	public Transform handHintFrom;
	public Transform handHintTo;
	public Transform camera3DExperience;
	public Transform container3D;
	public GridLayoutGroup m_glgExperience;
	public HorizontalLayoutGroup m_hlgBoxSyllables;
	public HorizontalLayoutGroup m_hlgBoxSounds;
	public GridLayoutGroup m_glgDropZone;
	public GridLayoutGroup m_glgOptions;
	public CanvasGroup fx_glowSyllable;
	public CanvasGroup fx_glowLetters;
	public GameObject insideCardSyllable;
	public GameObject insideCardLetter;
	public Text insideCardSyllableText;
	public Text insideCardLetterText;
	/// <summary>
	/// Drop-zone borders; StartGame gives them the same border width as the number cards.
	/// </summary>
	public List<ProceduralImage> dropZoneBorders = new List<ProceduralImage>();

	/// <summary>
	/// Word of the current round, chosen in StartGame among words of the current level not yet
	/// picked.
	/// </summary>
	public SylWord currentWord;
	/// <summary>
	/// Every word of all levels; each is marked picked once used, so later rounds of the same level
	/// don't draw it again.
	/// </summary>
	public List<SylWord> words = new List<SylWord>();
	/// <summary>
	/// The two right answers of a round: the card equal to countSyllables gets type syllable, the
	/// card equal to countLetters gets type letter.
	/// </summary>
	public int countSyllables;
	public int countLetters;
	/// <summary>
	/// Fade groups in fixed order (experience, syllable box, sound box, drop zone, options);
	/// StartGame reveals index 0 first and the rest in that order.
	/// </summary>
	List<CanvasGroup> canvasGroupList = new List<CanvasGroup> ();
	List<Sound_Consonantal_Card_Number> cardsInGame = new List<Sound_Consonantal_Card_Number>();
	/// <summary>
	/// True only until the drag hint has been shown once, on the first round.
	/// </summary>
	bool hint = true;
	string UNAME_AC = "";
	SyllableController m_syllableController;
	int[]   numbersPoolOptions;
	/// <summary>
	/// Right drops in this round; ClearGame resets it and the round ends when it reaches 2.
	/// </summary>
	int correctCount;
	NorriRex.Level[] challengeLevels;
	NorriRex.Level level;
	VFS vfs, soundsVfs;
	GameObject obj3d;
	/// <summary>
	/// Index into challengeLevels; the words of a round are those whose level is currentLevel + 1.
	/// </summary>
	int currentLevel;

	private void Awake()
    {
        instance = this;
        m_syllableController = GetComponent<SyllableController>();
		// The order of these adds defines the canvasGroupList indices StartGame relies on.
		canvasGroupList.Add (m_glgExperience.GetComponent<CanvasGroup>());
		canvasGroupList.Add (m_hlgBoxSyllables.GetComponent<CanvasGroup>());
		canvasGroupList.Add (m_hlgBoxSounds.GetComponent<CanvasGroup>());
		canvasGroupList.Add (m_glgDropZone.GetComponent<CanvasGroup>());
		canvasGroupList.Add (m_glgOptions.GetComponent<CanvasGroup>());
	}

    // Use this for initialization
    IEnumerator Start () {

		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		vfs = new VFS ();
		soundsVfs = new VFS ();
		// With an asset bundle manager present, assets come from bundle folders, the language
		// folder added before the root; otherwise from project folders under AssetBundle.
		if (ABManager.GetInstance () != null) {
			vfs.useAB = true;
			soundsVfs.useAB = true;
			vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			vfs.AddLocation ("/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("/");
		} else {
			vfs.AddLocation ("AssetBundle/Objects/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Sound_Consonantal_Cards_1/");
			vfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Sound_Consonantal_Cards_1/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation ("AssetBundle/Challenges/LIN_VIS_Sound_Consonantal_Cards_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Phonetics/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString ().ToUpper () + "/");
			soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString ().ToUpper () + "/");
		}

		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();
		UNAME_AC = "UAC_ICSSP1";
		challengeLevels = new NorriRex.Level[]
	    {
			new NorriRex.Level(1,2),
			new NorriRex.Level(2, 2),
			new NorriRex.Level(3, 2)
	    };
        yield return new WaitForSeconds(0.5f);
		words.Add( new SylWord( 1, "grape", true, 0) ); 
		words.Add( new SylWord( 1, "cow", true, 0) ); 
		words.Add( new SylWord( 1, "pineapple", true, 0) ); 
		words.Add( new SylWord( 1, "wolf", true, 0) ); 

		words.Add( new SylWord( 2, "flute", true, 0) ); 
		words.Add( new SylWord( 2, "dove", true, 0) ); 
		words.Add( new SylWord( 2, "spider", true, 0) ); 
		words.Add( new SylWord( 2, "school", true, 0) ); 
		// Level 3 gets banana instead of apple when the player is from Chile, so it keeps four
		// words either way.
		if (DataController.instance.FromChile())
		{
			words.Add( new SylWord( 3, "banana", true, 0) );
		}
		else
		{
			words.Add( new SylWord( 3, "apple", true, 0) );
		}
		words.Add( new SylWord( 3, "telescope", true, 0) );
		words.Add( new SylWord( 3, "ghost", true, 0) );
		words.Add( new SylWord( 3, "crocodile", true, 0) );

		// The 3D camera draws into this render texture and the RawImage shows it, putting the 3D
		// object inside the UI.
		RenderTexture rt = vfs.Get<RenderTexture> ("texture/expInUI",true);
		cam3D.targetTexture = rt;
		raw3D.texture = rt;

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();

		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels,0,false);

		// All panels start hidden and inert until StartGame fades them in.
		foreach (CanvasGroup cg in canvasGroupList) {
			cg.interactable = false;
			cg.alpha = 0;
		}

		StartCoroutine( StartGame() );
	}

	void ClearGame()
    {
		correctCount = 0;

		foreach (CanvasGroup cg in canvasGroupList) {
			cg.interactable = false;
			cg.alpha = 0;
		}
		cardsInGame = new List<Sound_Consonantal_Card_Number>();
		foreach (Transform child in m_hlgBoxSounds.transform) {
			Destroy( child.gameObject );
		}
		foreach (Transform child in m_hlgBoxSyllables.transform) {
			Destroy( child.gameObject );
		}
		foreach (Transform child in m_glgOptions.transform) {
			Destroy( child.gameObject );
		}
		foreach (Transform child in container3D) {
			Destroy( child.gameObject );
		}
		insideCardLetter.SetActive (false);
		insideCardSyllable.SetActive (false);
	}

	/// <summary>
	/// Runs one round; OptionRight calls it again after a finished word, with the delay set to the
	/// animation length plus one second.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f) {
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);
		ClearGame ();

		// level was read before the increment, so the win check covers the level just played;
		// after the level-completed display the same call goes on to a round of the next level
		// unless the challenge is finished.
		if( level.CheckIfWin() ) { 
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			if( currentLevel >= challengeLevels.Length ) {
				Debug.Log("<challenge> - GAME COMPLETE!!");

				
				ChallengeController.instance.finishChallenge = true;
			}
			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds( timeShowLevelCompleted );
			FinishLevelCompleted(GetComponent<Canvas>(),currentLevel);
		}

		if( !ChallengeController.instance.finishChallenge ) {
			ChallengeController.instance.ShowUICanvas();
			float w = 0f;
			// Tablets use 60% of the canvas width and other devices 80%; w drives every size
			// below, e.g. a canvas 1250 wide on a phone gives w = 1000.
			if( WelveLorInfo.IsTablet() ) {
				w = widthCanvas * 0.6f;
				m_glgOptions.spacing = new Vector2(10,10);
			} else {
				w = widthCanvas * 0.8f;
				m_glgOptions.spacing = new Vector2(5,5);
			}
			m_glgExperience.cellSize = new Vector2( w * 0.85f, w * 0.85f);
			List<SylWord> wordsLevel = new List<SylWord>();
			// Random.Range with int bounds excludes the upper bound, so any drawn index is valid
			// as long as the level still has an unpicked word.
			foreach (SylWord k in words)
            {
				if (k.level == currentLevel+1 && !k.picked)
				{
					wordsLevel.Add(k);
				}
            }
			currentWord = wordsLevel[Random.Range(0, wordsLevel.Count)];
			foreach (SylWord k in words)
            {
				if (currentWord==k)
				{
					k.picked = true;
				}
            }
			GameObject letterBlock = vfs.Get<GameObject>("prefabs/LetterBox",true);
			// Block size shrinks with the syllable count and is smaller for words of 8 or more
			// letters: with w = 1000, a 9-letter word in 3 syllables gives 1000 / 2.5 / 3 ≈ 133
			// for both syllable and letter blocks.
			float sizeToSet = w / ((currentWord.word.ToCharArray().Length >= 8) ? 2.5f : 3f) / currentWord.syllables.Count;
			foreach (string i in currentWord.syllables)
            {
				GameObject newSyllable = Instantiate(letterBlock, m_hlgBoxSyllables.transform);
				newSyllable.GetComponent<ChallengeLetterBlock>().Set(currentWord.id,i,m_syllableController.RemoveAccents(i),"syllable",sizeToSet, soundsVfs);
            }
			foreach (char l in currentWord.word.ToCharArray())
			{
				GameObject newSyllable = Instantiate(letterBlock, m_hlgBoxSounds.transform);
				newSyllable.GetComponent<ChallengeLetterBlock>().Set(currentWord.id, l.ToString(), m_syllableController.RemoveAccents(l.ToString()),"letter",sizeToSet, soundsVfs);
			}
			// Option and drop-zone cells scale from w / 12: with w = 1000 that is about 83, giving
			// option cards of about 117 x 150 and drop cells of about 167 x 217.
			sizeToSet = (w / 12f);
			m_glgOptions.cellSize = new Vector2(sizeToSet * 1.4f, sizeToSet * 1.8f);
			m_glgDropZone.cellSize = new Vector2(sizeToSet * 2f, sizeToSet * 2.6f);

			RectTransform rectLetters = fx_glowLetters.GetComponent<RectTransform>();
			RectTransform rectSyllable = fx_glowSyllable.GetComponent<RectTransform>();
			// Both glows are square, sized to a drop cell's width.
			rectLetters.sizeDelta = new Vector2(m_glgDropZone.cellSize.x, m_glgDropZone.cellSize.x);
			rectSyllable.sizeDelta = new Vector2(m_glgDropZone.cellSize.x, m_glgDropZone.cellSize.x);
			countSyllables = currentWord.syllables.Count;
			countLetters = currentWord.word.ToCharArray().Length;
			// Slots 0 and 1 hold the two answers; slots 2 to 4 get distinct distractors from 1 to
			// 9 that equal neither answer. Unfilled slots hold 0, which no draw can match because
			// Random.Range(1, 10) yields 1 to 9.
			int[] selOptions = new int[5];
			selOptions[0] = countSyllables;
			selOptions[1] = countLetters;
			for (int i = 2; i < 5; i++)
			{
				bool flagFallback = false;
				int ow = 0;
				while(!flagFallback)
                {
					int asd = Random.Range(1, 10);
					if (asd != countSyllables && asd != countLetters)
					{
						bool jaja = false;
						foreach (int qw in selOptions)
						{
							if (qw == asd)
							{
								jaja = true;
								break;
							}
						}
						if (!jaja)
						{
							selOptions[i] = asd;
							flagFallback = true;
						}
					}
					ow++;
					// Gives up after 1001 draws, leaving that slot at 0.
					if (ow > 1000)
						break;
				}
			}

			// Sorted ascending, so the cards appear in numeric order; for cow (3 letters, 1
			// syllable) with distractors 7, 2 and 9 the cards read 1, 2, 3, 7, 9. shuffled refers
			// to the same array.
			System.Array.Sort(selOptions);
			int[] shuffled = selOptions;
			m_glgOptions.enabled = true;
			// Border width scales with w but is at least 1: w = 1000 gives 5, and w = 150 rounds
			// 0.75 up to 1.
			int borderRatio = Mathf.RoundToInt(w / 200f);
			borderRatio = borderRatio < 1 ? 1 : borderRatio;
			GameObject numberCard = vfs.Get<GameObject>("prefabs/NumberCard",true);
			foreach (int i in shuffled)
			{
                Sound_Consonantal_Card_Number scc = Instantiate(numberCard, m_glgOptions.transform).GetComponent<Sound_Consonantal_Card_Number>();
				// A card counts as dropped right on a zone whose object name equals its type, and
				// distractors get an empty type. The syllable card is also where the first-round
				// drag hint starts.
				if (i == countSyllables)
				{
					handHintFrom = scc.transform;
					scc.Set(i, "syllable", borderRatio);
				}
				else if (i == countLetters)
				{
					scc.Set(i, "letter", borderRatio);
				}
				else
				{
					scc.Set(i, "", borderRatio);
				}
				// Set turns interactable on, so it is switched off here until every panel has
				// faded in.
				scc.interactable = false;
				cardsInGame.Add(scc);
			}
			// Lets the grid place the cards once, then disables it so dragged cards are not pulled
			// back into the grid; each card records its resting position one second after Set.
			yield return new WaitForSeconds(0.1f);
			m_glgOptions.enabled = false;
			foreach (ProceduralImage borders in dropZoneBorders)
			{
				borders.BorderWidth = borderRatio;
			}
			obj3d = CreateExperience(currentWord, vfs, container3D, true, 0f);
			camera3DExperience.LookAt(container3D);

			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_drag_box_syllables_sounds") + " " + DataController.instance.GetTextNameCharacter(currentWord.id).ToLower() + ".");
			UIViewsController.instance.companionMsg.ShowMessage();
			aEnv.clip = soundsVfs.Get<AudioClip> ("instructions/companion_drag_box_syllables_sounds");
			aEnv.Play ();
			// Waits for the instruction clip plus 0.3 s, then shows the 3D panel and speaks the
			// word before the remaining panels fade in 0.5 s apart.
			yield return new WaitForSeconds(aEnv.clip.length + 0.3f);
			LeanTween.alphaCanvas(canvasGroupList[0], 1, 0.5f);
			canvasGroupList[0].interactable = true;
			aEnv.clip = soundsVfs.Get<AudioClip>(currentWord.id);
			aEnv.Play();
			yield return new WaitForSeconds(aEnv.clip.length);
			for (int i = 1; i < canvasGroupList.Count; i++)
			{
				canvasGroupList[i].interactable = true;
				LeanTween.alphaCanvas(canvasGroupList[i], 1, 0.7f);
				yield return new WaitForSeconds(0.5f);
			}
			if (hint)
			{
				UIViewsController.instance.ShowHandHint(handHintFrom, handHintTo, 2f, 25f, true, UIViewsController.HHMode.DRAG);
				hint = false;
			}
			// Cards become draggable only after every panel and the hint are shown.
			foreach (Sound_Consonantal_Card_Number scc in cardsInGame)
			{
				scc.interactable = true;
			}
		}
	}

	/// <summary>
	/// A card dropped on its matching zone calls this. It shows the count inside the zone, flashes
	/// the zone's glow (alpha up to 0.7 and back, scaling to 1.8 over 1 s) and counts the hit. The
	/// second hit means both counts are placed, so the word is recorded as right, the cards are
	/// locked and the next round starts after the 3D animation plus one second.
	/// </summary>
	public void OptionRight(int number, string type)
	{
		CanvasGroup feedback = null;
		switch (type)
		{
			case "syllable":
				insideCardSyllable.SetActive(true);
				insideCardSyllableText.text = number.ToString();
				feedback = fx_glowSyllable;
				break;
			case "letter":
				insideCardLetter.SetActive(true);
				insideCardLetterText.text = number.ToString();
				feedback = fx_glowLetters;
				break;
		}
		// Alpha and scale are reset so each flash starts from the same state.
		feedback.alpha = 0;
		feedback.transform.localScale = Vector2.one;
		LeanTween.alphaCanvas(feedback, 0.7f, 0.5f);
		LeanTween.alphaCanvas(feedback, 0f, 0.5f).setDelay(0.5f);
		LeanTween.scale(feedback.gameObject, Vector2.one * 1.8f, 1f).setEaseInOutSine();
		correctCount++;
		UIViewsController.instance.HideHandHint();
		if (correctCount == 2)
		{
			ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, true, UNAME_AC);
			m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), ChallengeController.instance.GetAudioClipRandomCongratulation(false) }, 0);
			ChallengeController.instance.leverBar.IncreaseLevelBar();
			foreach (Sound_Consonantal_Card_Number card in cardsInGame)
			{
				card.interactable = false;
			}
			StartCoroutine(StartGame(AnimateExperience(obj3d, currentWord.GetRandomAnimationId(), true) + 1f));
		}
		else
		{
			m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_success", "EN") }, 0);
		}
	}

	/// <summary>
	/// Records a miss for the current word; the card returns to its start position by itself.
	/// </summary>
	public void OptionWrong()
	{
		ChallengeController.instance.SetOptionInCard(currentWord.idNormalized, false, UNAME_AC);
		m_syllableController.PlayAudioSecuence(new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN") }, 0);
	}

	/// <summary>
	/// Plays the spoken number on the first sound source and returns true only if that source was
	/// idle, so a tap during playback neither restarts the clip nor makes the card pulse.
	/// </summary>
	public bool PlayNumberSound(int number)
	{
		if (!sounds[0].isPlaying)
		{
			sounds[0].clip = soundsVfs.Get<AudioClip>(number.ToString(), true);
			sounds[0].Play();
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Skipped while the environment source is busy; a missing key falls back to the same key with
	/// _1 appended. PlayOneShot leaves the source's assigned clip unchanged.
	/// </summary>
	public void PlayTextSound(string i18)
	{
		if (aEnv.isPlaying)
			return;
		AudioClip au = soundsVfs.Get<AudioClip>(i18, true);
		if (au == null)
		{
			au = soundsVfs.Get<AudioClip>(i18 + "_1", true);
		}
		if (au != null)
			aEnv.PlayOneShot(au);
	}
}
