/*
 * Runs a vowel-filling word game. VocalWord turns each looked-up word into a template with its
 * vowels blanked. The challenge sets up asset sources and three levels, then StartGame repeatedly
 * picks an unused word and lays out one letter tile per character plus five vowel buttons. A vowel
 * click goes to ValidateVowel, which compares it with the left-most blank tile. A correct vowel
 * enters paint mode: OptionGood selects that tile and stores the vowel's colour in fillColor.
 * Painting it calls OptionFillGood, which returns to vowel choice or, once no blanks remain,
 * records the word and restarts StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Holds one word's text in two forms: charArray keeps every character, and letters has each vowel
/// replaced by a space. The tiles use letters to show or hide each position.
/// </summary>
[System.Serializable]
public class VocalWord
{
    public int level;
    public string id;
    public string word;
    /// <summary>
    /// Set when StartGame chooses the word and never cleared, so a word is used at most once per
    /// run.
    /// </summary>
    public bool picked;
    public SylWord sylWord;
    public char[] letters;
    public char[] charArray;

    /// <summary>
    /// The vowel test lowercases each character before checking it. For a looked-up text "Zebra",
    /// letters becomes Z,' ',b,r,' ' while charArray keeps all five characters.
    /// </summary>
    public VocalWord(int lv, string i18)
    {
        picked = false;
        level = lv;
        id = i18;
        word = DataController.instance.GetTextNameCharacter(id);
        sylWord = new SylWord(lv, i18, true);
        letters = word.ToCharArray();

        List<char> lc = new List<char>();
        foreach (char c in letters)
        {
            lc.Add(IsVowel(c.ToString().ToLower()) ? ' ' : c);
        }
        letters = lc.ToArray();
        charArray = word.ToCharArray();
    }
    private bool IsVowel(string c)
    {
        if (c == "a" || c == "e" || c == "i" || c == "o" || c == "u" || c == "á" || c == "é" || c == "í" || c == "ó" || c == "ú")
        {
            return true;
        }
        return false;
    }
}

public class Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1 : Challenge
{
	//====================================================================================
	//	Singleton
	//====================================================================================
	public static Challenge_LIN_VIS_Vocal_Medial_Final_Filling_1 instance;

	//====================================================================================
	//	Attributes
	//====================================================================================
	[HeaderAttribute( "==GAME==" )]
	private string UNAME_AC = "";

	/// <summary>
	/// Filled in Start with four words for each of levels 1 to 3; StartGame picks from the entries
	/// whose level equals currentLevel + 1.
	/// </summary>
	public List<VocalWord> words = new List<VocalWord>();
	private List<Medial_Final_Filling_Letter> charsInGame = new List<Medial_Final_Filling_Letter>();
	private List<Medial_Final_Filling_Vowel> vowelsInGame = new List<Medial_Final_Filling_Vowel>();
	public bool showHand = true;

	//====================================================================================
	//	Unity methods
	//====================================================================================

	//Method called when the script loads, this is before Start
	private void Awake()
	{
		// Tiles and vowel buttons reach the running challenge through this static field, so it
		// must be set before any of them handle input.
		instance = this;

		m_syllableController = GetComponent<SyllableController>();

		m_glgRectOptions = rectOptions.GetComponent<GridLayoutGroup>();
		m_glgRectVowels = rectVowels.GetComponent<GridLayoutGroup>();
        // The grid that sizes the 3D view is the parent of raw3D. Tapping raw3D replays the
        // current word's name.
        m_glgRectExperience = raw3D.transform.parent.GetComponent<GridLayoutGroup>();
        m_expButton = raw3D.GetComponent<Button>();
        m_expButton.onClick.AddListener(PlayExperienceName);
    }
    #region Technical
    //==========Load the Challenge in function of the language==========
    IEnumerator Start()
    {
        // blockInteraction stays true until StartGame has laid out a round and played its audio.
        complexity = TypeComplexity.Moderate;
        blockInteraction = true;
        vfs = new VFS();
		soundsVfs = new VFS();
        // With an asset-bundle manager present, lookups use bundle paths under the language
        // folder. Otherwise they use local AssetBundle folders. Sounds have their own VFS so clip
        // ids resolve against sound folders first.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
			soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vocal_Medial_Final_Filling_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vocal_Medial_Final_Filling_1/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Vocal_Medial_Final_Filling_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Objects/");
        }
        GetSizesCanvas(gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        UNAME_AC = "UAC_CPISV1";
        // Three levels, each built with the arguments (n, 3). currentLevel indexes this array
        // starting at 0.
        challengeLevels = new NorriRex.Level[3]{
            new NorriRex.Level(1,3),
            new NorriRex.Level(2,3),
            new NorriRex.Level(3,3),
        };

        words.Add(new VocalWord(1, "flower"));
        words.Add(new VocalWord(1, "boat"));
        words.Add(new VocalWord(1, "wood_stick"));
        words.Add(new VocalWord(1, "zebra"));

        words.Add(new VocalWord(2, "bee"));
        words.Add(new VocalWord(2, "lemon"));
        words.Add(new VocalWord(2, "cookie"));
        words.Add(new VocalWord(2, "drum"));

        words.Add(new VocalWord(3, "butterfly"));
        words.Add(new VocalWord(3, "apple"));
        words.Add(new VocalWord(3, "tambourine"));
        // Level 3's fourth word has a regional variant, chosen by FromChile.
        if (DataController.instance.FromChile()) { words.Add(new VocalWord(3, "caterpillar_cl")); }
        else { words.Add(new VocalWord(3, "caterpillar")); }

        // The challenge controller is started only after this short delay and after every word has
        // been built.
        yield return new WaitForSeconds(0.5f);
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        // The prefabs must be loaded before StartGame instantiates tiles from them.
        prefabLetter = vfs.Get<GameObject>("prefabs/Letter");
        prefabVowel = vfs.Get<GameObject>("prefabs/Vowel");

        // The 3D camera renders into this texture, and raw3D shows it in the UI.
        RenderTexture rt = vfs.Get<RenderTexture>("texture/Experience");
        cam3D.targetTexture = rt;
        raw3D.texture = rt;

        StartCoroutine(StartGame());
    }
    #endregion
    #region Game dynamic
    /// <summary>
    /// Resets the round state and destroys every tile, vowel button and 3D object, so the next
    /// round starts from empty containers and empty lists.
    /// </summary>
    void ClearGame()
    {
		blockInteraction = true;
        paintMode = false;
        currentCircleToPaint = -1;
        charsInGame = new List<Medial_Final_Filling_Letter>();
        vowelsInGame = new List<Medial_Final_Filling_Vowel>();
		foreach (Transform item in rectOptions.transform)
		{
			GameObject.Destroy(item.gameObject);
		}
		foreach (Transform item in rectVowels.transform)
		{
			GameObject.Destroy(item.gameObject);
		}
        foreach (Transform item in container3D)
        {
            GameObject.Destroy(item.gameObject);
        }
	}
	
	/// <summary>
	/// One round: it waits startDelay, clears the board, handles a completed level, then builds the
	/// next word. After a finished word, OptionFillGood calls it with a delay covering the audio
	/// and the 3D animation.
	/// </summary>
	IEnumerator StartGame(float startDelay=0.5f)
	{
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds(startDelay);//espera un tiempo
		ClearGame();
		// If the current level is won, currentLevel advances. Once it passes the last level,
		// finishChallenge is set and no new round is built.
		if(level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			if(currentLevel>=challengeLevels.Length)
			{   
				Debug.Log("<challenge> - GAME COMPLETE!!");
                ChallengeController.instance.finishChallenge = true;
			}
			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
			yield return new WaitForSeconds(timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(),currentLevel);
		}

		if(!ChallengeController.instance.finishChallenge)
		{
            ChallengeController.instance.ShowUICanvas();

            //Pick Word
            List<VocalWord> wordsFilter = new List<VocalWord>();
            // Collects the unpicked words for this level, shuffles them and takes the first. That
            // word is then marked picked so later rounds skip it.
            foreach (VocalWord sw in words)
            {
                if (sw.level == currentLevel + 1 && !sw.picked)
                {
                    wordsFilter.Add(sw);
                }
            }
            VocalWord[] ss = ShuffleVocalWords(wordsFilter.ToArray());
            currentWord = ss[0];
            foreach (VocalWord sw in words)
            {
                if (sw == currentWord)
                {
                    sw.picked = true;
                }
            }

            obj3d = CreateExperience(currentWord.id, vfs, container3D, true, 0);

            //---------AJUSTES DE CAMPO DE JUEGO
            float sizeCanvasAvailable = 0;
            // Tablets use 60% of the canvas width and phones 80%, with wider grid spacing on
            // tablets.
            if (WelveLorInfo.IsTablet())
            {
				sizeCanvasAvailable = widthCanvas * 0.6f;
				m_glgRectOptions.spacing = new Vector2(10, 10);
				m_glgRectVowels.spacing = new Vector2(10, 10);
			}
            else
            {
				sizeCanvasAvailable = widthCanvas * 0.8f;
				m_glgRectOptions.spacing = new Vector2(5, 5);
				m_glgRectVowels.spacing = new Vector2(5, 5);
			}

            //VOWELS===
            float cellSizeVowels = (sizeCanvasAvailable - sizeCanvasAvailable / 10) / 5;
            // Each grid cell is the available width minus a tenth, divided by the item count,
            // capped at 50 and then enlarged by an eighth. For a 1000-wide tablet canvas: 600
            // available, (600−60)/5 = 108, capped to 50, giving a 56.25 cell.
            cellSizeVowels = (cellSizeVowels > 50) ? 50 : cellSizeVowels;
            m_glgRectVowels.constraintCount = 5;
            m_glgRectVowels.cellSize = new Vector2(cellSizeVowels + cellSizeVowels / 8, cellSizeVowels + cellSizeVowels / 8);

            //CHARACTERS===
            float cellSize = (sizeCanvasAvailable - sizeCanvasAvailable / 10) / currentWord.letters.Length;
            cellSize = (cellSize > 50) ? 50 : cellSize;
            // Letter cells are never larger than vowel cells. On a 400-wide phone with 9 letters:
            // 320 available, (320−32)/9 = 32, so the letter cell is 36.
            if (cellSize > cellSizeVowels)
            {
                cellSize = cellSizeVowels;
            }
            m_glgRectOptions.constraintCount = currentWord.letters.Length;
            m_glgRectOptions.cellSize = new Vector2(cellSize + cellSize / 8, cellSize + cellSize / 8);

            //---------EXPERIENCE
            m_glgRectExperience.cellSize = new Vector2(sizeCanvasAvailable * 0.8f, sizeCanvasAvailable * 0.8f);

            //---------CHARACTERS===
            m_glgRectOptions.constraintCount = currentWord.letters.Length;
            // Letters must be created before the vowels, because ValidateVowelAtLoad reads
            // charsInGame to choose the hint target.
            for (int i = 0; i < currentWord.letters.Length; i++)
            {
                Medial_Final_Filling_Letter l = Object.Instantiate(prefabLetter, rectOptions.transform).GetComponent<Medial_Final_Filling_Letter>();
                // Words with 6 or more letters pass 10 as the fill target, so each smaller circle
                // needs fewer brush stamps. Shorter words pass 0, which makes the tile use its
                // device-based default.
                l.Set(currentWord, i, m_glgRectOptions.cellSize.x, (currentWord.letters.Length >= 6) ? 10 : 0);
                charsInGame.Add(l);
            }

            //---------VOWELS===
            char[] vowels = { 'A', 'E', 'I', 'O', 'U' };
            for (int i = 0; i < vowels.Length; i++)
            {
                Medial_Final_Filling_Vowel v = Object.Instantiate(prefabVowel, rectVowels.transform).GetComponent<Medial_Final_Filling_Vowel>();
                v.Set(vowels[i], m_syllableController.GetSecuencialColor());
                vowelsInGame.Add(v);

                // The hint hand goes to the vowel that would fill the left-most blank tile.
                if (showHand && ValidateVowelAtLoad(vowels[i]))
                {
                    handHintFirst = v.transform;
                }
            }

            UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_vocals_and_paint_circles") + " " + currentWord.word.ToLower());
            aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_select_vocals_and_paint_circles");
			aEnv.Play();
			UIViewsController.instance.companionMsg.ShowMessage(0, false);
            // Each clip is awaited for its length plus 0.1 s: first the instruction, then the word
            // name.
            yield return new WaitForSeconds(aEnv.clip.length + 0.1f);

            aEnv.clip = soundsVfs.Get<AudioClip>(currentWord.id);
            aEnv.Play();
            yield return new WaitForSeconds(aEnv.clip.length + 0.1f);

            if (showHand)
            {
                hand1 = UIViewsController.instance.ShowHandHint(handHintFirst, handHintFirst, 1);
            }

            // Input is opened only after the layout is built and the audio has played.
            blockInteraction = false;
        }
    }
    #endregion
    #region Validations
    public RectTransform rectOptions;
	public RectTransform rectVowels;
	public Transform container3D;
	private SyllableController m_syllableController;
	private GridLayoutGroup m_glgRectOptions;
	private GridLayoutGroup m_glgRectVowels;
	private GridLayoutGroup m_glgRectExperience;

	/// <summary>
	/// Clicks are ignored during paint mode. The vowel is first checked against the whole word,
	/// with accents removed, and then against the first tile still blank. For example, if the word
	/// is "zebra", clicking A first reports the wrong order, with a hint at the blank E tile, and
	/// clicking O reports that the vowel is not in the word.
	/// </summary>
	public void ValidateVowel(char v)
	{
		if(paintMode)
			return;
		int posOk = 0;
		bool containsVowel = false;
		bool okVowel = false;
		for (int i = 0; i < currentWord.charArray.Length; i++)
		{
			if (m_syllableController.RemoveAccents(currentWord.charArray[i].ToString().ToLower()) == v.ToString().ToLower())
			{
				containsVowel = true;
				break;
			}
		}
		if (containsVowel)
		{
			//FIND VOWEL POSITION
			for (int i = 0; i < charsInGame.Count; i++)
			{
				// A tile whose vowel is a space is still unfilled. Only the left-most such tile
				// counts, so vowels must be filled in order.
				if (charsInGame[i].vowel == ' ')
				{
					posOk = i;
					if (m_syllableController.RemoveAccents(charsInGame[i].letter.ToString()).ToLower() == v.ToString().ToLower())
					{
						okVowel = true;
					}
					break;
				}
			}
			if (okVowel)
			{
				OptionGood(posOk);
			}
			else
			{
				// The vowel is in the word but not at the next blank, so the feedback points at
				// that blank tile.
				OptionBad("vowel_incorrect_order", posOk);
			}
		}
		else
		{
			OptionBad("vowel_not_in_word", 0);
		}
    }

	//=== validacion de la vocal al crear la letra
	public bool ValidateVowelAtLoad(char v)
	{
        // Runs the same two tests as ValidateVowel but only returns the result, with no sound,
        // feedback or state change.
        bool containsVowel = false;
        bool okVowel = false;
        for (int i = 0; i < currentWord.charArray.Length; i++)
        {
            if (m_syllableController.RemoveAccents(currentWord.charArray[i].ToString().ToLower()) == v.ToString().ToLower())
            {
                containsVowel = true;
                break;
            }
        }
		if (containsVowel)
		{
			//FIND VOWEL POSITION
			for (int i = 0; i < charsInGame.Count; i++)
			{
				if (charsInGame[i].vowel == ' ')
				{
					if (m_syllableController.RemoveAccents(charsInGame[i].letter.ToString()).ToLower() == v.ToString().ToLower())
					{
						okVowel = true;
					}
					break;
				}
			}
			if (okVowel)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
    }

    /// <summary>
    /// Enters paint mode on tile pos. Only that tile then accepts painting, and further vowel
    /// clicks are ignored until the fill finishes.
    /// </summary>
    public void OptionGood(int pos)
    {
		paintMode = true;
        currentCircleToPaint = pos;

        if (showHand)
        {
            handHintSecond = charsInGame[pos].transform;
            UIViewsController.instance.HideHandHint(hand1);
            hand2 = UIViewsController.instance.ShowHandHint(handHintSecond, handHintSecond, 1);
        }

        // The matching vowel gets a check mark and, through SetCorrect, sets fillColor. Every
        // other vowel button is disabled until OptionFillGood restores them.
        foreach (Medial_Final_Filling_Vowel vowel in vowelsInGame)
		{
			if(charsInGame[pos].letter.ToString().ToLower() == vowel.vowel.ToString().ToLower())
            {
                vowel.SetCorrect();
            }
			else
			{
				vowel.SetDisabled();
			}
		}

        // Plays the success sound followed by the letter's own clip, looked up by its accent-free
        // text.
        m_syllableController.PlayAudioSecuence(
            new AudioClip[]{
                GetAudioClip ("Touch/card_success"),
                soundsVfs.Get<AudioClip>(m_syllableController.RemoveAccents(charsInGame[pos].letter.ToString()))
            }
        );
    }

	/// <summary>
	/// Called by a tile once it has been painted fully. It clears the target and then checks
	/// whether any blank tiles remain.
	/// </summary>
	public void OptionFillGood(int pos)
	{
        UIViewsController.instance.HideHandHint(hand2);

        charsInGame[pos].ShowGlow();
        currentCircleToPaint = -1;

		bool isCompletedWord = true;
		foreach (Medial_Final_Filling_Letter letter in charsInGame)
		{
			if(letter.vowel == ' ')
			{
				isCompletedWord = false;
			}
		}

		if(isCompletedWord)
		{
            // Hand hints are shown only until the first word is completed.
            showHand = false;

            ChallengeController.instance.SetOptionInCard(currentWord.sylWord.idNormalized, true, UNAME_AC);
			blockInteraction = true;
			ChallengeController.instance.leverBar.IncreaseLevelBar();
			float time = m_syllableController.PlayAudioSecuence(
                new AudioClip[]{
					GetAudioClip ("Touch/card_success"),
					soundsVfs.Get<AudioClip>(currentWord.id),
					ChallengeController.instance.GetAudioClipRandomCongratulation()
                }
            );
            UIViewsController.instance.companionMsg.HideMessageNow();
            // The next round waits for the returned audio length plus the time returned by
            // AnimateExperience.
            StartCoroutine(StartGame(time+AnimateExperience(obj3d,0)));
		}
		else
		{
			// Not finished: the vowel buttons are re-enabled and paint mode ends, so the next
			// vowel can be chosen.
			foreach (Medial_Final_Filling_Vowel vowel in vowelsInGame)
			{
				vowel.Restore();
			}
			ChallengeController.instance.SetOptionInCard(currentWord.sylWord.idNormalized, false, UNAME_AC);
			paintMode = false;
			m_syllableController.PlayAudioSecuence(
                new AudioClip[]{
					GetAudioClip("Touch/card_success"),
					ChallengeController.instance.GetAudioClipRandomCongratulation()
                }
            );
        }
	}

	/// <summary>
	/// Always plays the wrong-answer sound. The tile hint is shown only for the wrong-order case,
	/// at pos.
	/// </summary>
	public void OptionBad(string error, int pos=0)
    {
		m_syllableController.PlayAudioSecuence(new AudioClip[]{GetAudioClip("Touch/card_wrong")});
		//Feedback
		if (error == "vowel_incorrect_order")
		{
			charsInGame[pos].ShowHint();
		}
    }
    /// <summary>
    /// Shuffles the array in place and returns the same array. Random.Range with int bounds
    /// excludes the maximum, so r falls in [i, Length−1].
    /// </summary>
    public VocalWord[] ShuffleVocalWords(VocalWord[] numbers)
    {
        for (int i = 0; i < numbers.Length; i++)
        {
            VocalWord tmp = numbers[i];
            int r = UnityEngine.Random.Range(i, numbers.Length);
            numbers[i] = numbers[r];
            numbers[r] = tmp;
        }
        return numbers;
    }
    #endregion
    #region Sounds
    /// <summary>
    /// The pencil clip is loaded on first use and not restarted while it is already playing.
    /// </summary>
    public void PlayePencilSound()
	{
		if(!sounds[0].isPlaying)
		{
			if(sounds[0].clip == null)
			{
				sounds[0].clip = GetAudioClip("Effects/Pencil_Noise2");
			}
			sounds[0].Play();
		}
	}
	public void StopPencilSound()
	{
		if(sounds[0].clip != null)
		{
			sounds[0].Stop();
		}
	}

	/// <summary>
	/// Bound to the raw3D button in Awake. It replays the current word's name unless a clip is
	/// already playing.
	/// </summary>
	public void PlayExperienceName()
	{
		if(!aEnv.isPlaying)
		{
			aEnv.clip = soundsVfs.Get<AudioClip>(currentWord.id);
			aEnv.Play();
		}
	}
    #endregion
	//PLATFORM ADJUSTMENTS================================================================

	public Camera cam3D;
	public RawImage raw3D;
	//========== GAME
	public int currentCircleToPaint;
	private GameObject prefabLetter;
	private GameObject prefabVowel;
	private VocalWord currentWord;
    /// <summary>
    /// Brush colour for painting; set by the vowel chosen in OptionGood and read by each stamp a
    /// tile creates.
    /// </summary>
    public Color32 fillColor;
	private NorriRex.Level[] challengeLevels;//Eg: challengeLevels[LVL1, LVL2, LVL3]
	private NorriRex.Level level;//Current level
    private VFS vfs;
	private VFS soundsVfs;
	private int currentLevel=0;
	/// <summary>
	/// When true, vowel clicks and tile presses are ignored. It is set during layout and after a
	/// word is completed.
	/// </summary>
	public bool blockInteraction;
	/// <summary>
	/// True from a correct vowel choice until that tile's fill completes.
	/// </summary>
	public bool paintMode;
    Button m_expButton;

	private GameObject obj3d;

	/// <summary>
	/// Targets for the two hint hands: the correct vowel button, then the tile to paint.
	/// </summary>
	public Transform handHintFirst;
    public Transform handHintSecond;
    GameObject hand1;
    GameObject hand2;
}
