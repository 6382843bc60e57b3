/*
 * Runs a spelling game in which letters float on a sphere around the world origin, and the player
 * aims the view at them in the order of a target word. Start picks one of three set-ups: override
 * levels from the inspector, the built-in word tables in normal mode, or a CX grid of letter
 * groups chosen first. Then BuildWordsLevel and SetWordsCoroutine fill levels_words, GenerateSpace
 * scatters the letters and SetWord lays out the word bar. Update does the aiming, dwell timing and
 * match check each frame. CloseWord starts once the last letter is found; it rewards the player,
 * records achievement cards and moves on to the next word or level. The closing and
 * playingInstruction flags keep Update idle while these sequences run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SpaceLetters : Challenge
{
	// --- REFERENCES ---

	[Header("ELEMENTS CHALLENGE")]
	[Header("- References")]
	public Challenge_LIN_VIS_2_Space challenge;
	public Camera cam;

	// --- PREFABS ---
	[Header("- Prefabs")]
	public GameObject letter_capsule;
	public GameObject explosion;

	// --- PARAMETERS ---
	private float max_rot = 1.0f;
	[Header("- Parameters")]
	public float min_dis = 11, max_dis = 15, jitter = 1f;
	public float min_guide_cos = 0.5f;
	/// <summary>
	/// Grid size per cube face, so GenerateSpace makes 6 × letter_count² letters; the default 10
	/// gives 600.
	/// </summary>
	public int letter_count = 10;
	/// <summary>
	/// How many times every word's letters are copied into the space before random filler takes the
	/// remaining slots.
	/// </summary>
	public int letter_rep = 2;
	/// <summary>
	/// Index in wordInSpace of the letter to find next; it reaches wordInSpace.Length only when the
	/// word is complete.
	/// </summary>
	private int char_idx;
	/// <summary>
	/// SetWords reallocates this array on every BuildWordsLevel call, so only the slot of the level
	/// just built holds data.
	/// </summary>
	private string[][] levels_words;
	private SpaceLetterCard[] letters_card;
	private string[] words;
	/// <summary>
	/// Lower-case text the player must spell; in normal and override modes it comes from
	/// DataController rather than from the slug itself.
	/// </summary>
	private string wordInSpace;
	private int word_id;
	/// <summary>
	/// Countdown after a correct pick; while it is positive, Update skips aiming and only waits to
	/// advance char_idx.
	/// </summary>
	private float next_letter;
	private int num, numOld;

	// ASSETS
	private const string UI_LETTER_PATH = "AssetBundle/Letters/Typo 2D/";
	
	// DATA
	private Vector3 last_p;
	/// <summary>
	/// Half-angle of the aiming cone as a fraction of the camera's field of view: with a 60° view
	/// it is 0.212 × 60 = 12.72°.
	/// </summary>
	[Range(0, 1) ]public float circle_angle = 0.212f;
	/// <summary>
	/// Seconds the view must rest on the same letter before that letter is checked; ResetAll puts
	/// it back to 2.
	/// </summary>
	[Range(0, 1) ]public float think_time = 2f;
	/// <summary>
	/// Pause after a correct letter before the next one is asked for; ResetAll puts it back to 0.3.
	/// </summary>
	[Range(0, 1) ]public float next_letter_delay = 0.3f;
	
	// BEHAVIOUR
	private SpaceLetter current, last;
	/// <summary>
	/// Filled by GenerateSpace and set to null by DestroySpace until the next GenerateSpace.
	/// </summary>
	private SpaceLetter[] generated_letters;
	private List<char> acents = new List<char>() { 'á', 'é', 'í', 'ó', 'ú' };
	/// <summary>
	/// Dwell time left on the aimed letter before it is checked.
	/// </summary>
	private float remttime;
	/// <summary>
	/// Set after a wrong pick so that further checks of the same letter replay neither the wrong
	/// sound nor the letter name. It is cleared when the aimed letter changes or a pick is right.
	/// </summary>
	private bool wo = false;
	/// <summary>
	/// Lets the first-letter achievement record happen once per word; CloseWord clears it.
	/// </summary>
	private bool firtsLetterCorrect;

	// SETTED IN INSPECTOR
	public int max_numbers = 10;
	public int min_numbers = 4;
	private float rangeRotY;

	// AUDIOS
	[Header("- Audio")]
	public AudioSource right_audio;
	public AudioSource wrong_audio;
	public AudioSource word_audio;
	public AudioSource nameLetterInSpace;
	
	// SPRITES
	public Image spriteImage;
	public bool useSprites = false;
	public LevelOverride[] levelsOverride;
	/// <summary>
	/// Maps a word slug to its sprite name; Start fills it from levelsOverride when useSprites is
	/// set, and a later duplicate word overwrites an earlier one.
	/// </summary>
	private Dictionary<string, string> wordSprites = new Dictionary<string, string>();
	public string instructionOverride;
	public string challengeOverride;
	private AudioClip instructionClip;

	// WORDS EN, ES, PT
	private string[][] wordsByLevelES = new string[][]{
		new string[]{
			"sun",
			"ball",
			"home",
			"nest",
			"yeti",			
			"nnandu"
		},
		new string[]{
			"guitar",
			"magic",
			"organ",
			"robot",
			"turtle",
			"colour"
		},
		new string[]{
			"flower",
			"island",
			"jaguar",
			"karate",
			"lizard",
			"planet"
		},
		new string[]{
			"dolphin",
			"quixote",
			"unicorn",
			"volcano"		,
			"airplane"	,
			"elephant"		,
			"zeppelin"		,
			"xylophone"		,
			"windsurf"		,
		}
	};

	/// <summary>
	/// Holds the same levels as the ES table, except that the first level lacks the last ES entry.
	/// </summary>
	private string[][] wordsByLevelENPT = new string[][]{
		new string[]{
			"sun",
			"ball",
			"home",
			"nest",
			"yeti",
		},
		new string[]{
			"guitar",
			"magic",
			"organ",
			"robot",
			"turtle",
			"colour"
		},
		new string[]{
			"flower",
			"island",
			"jaguar",			
			"karate",
			"lizard",
			"planet"
		},
		new string[]{
			"dolphin",
			"quixote",
			"unicorn",
			"volcano"		,
			"airplane"	,
			"elephant"		,
			"zeppelin"		,
			"xylophone"		,
			"windsurf"		,
		}
	};

	/// <summary>
	/// CX word groups; indices 0 to 5 match the options M, P, S, L, T and MIXED in GetWordsString.
	/// </summary>
	private string[][] level_words_cx = new string[][]{
		new string[]{
			"mamá",
			"mimo",
			"momia",
			"memo"			
		},
		new string[]{
			"papá",
			"pipa",
			"puma",
			"pepa"			
		},
		new string[]{
			"suma",
			"sapo",
			"sopa",
			"susi"
		},
		new string[]{	
			"lupa",
			"lola",
			"loma",
			"lima"	,				
		},
		new string[]{
			"tele",
			"tapa",
			"tomate",
			"topo"			
		},
		new string[]{			
			"paleta",
			"sol",	
			"pileta",	
			"paloma",	
			"pelo",	
			"pala",	
			"maleta",	
			"pelota",	
			"pomelo",	
			"topo",
			"miel",	
			"mula",	
			"lima",	
			"palos",	
			"pesa",	
			"piso",	
			"oso",	
			"muela",	
			"pulpo",	
			"mapa",
			"seis"	
		}
	};

	// CX
	static public NorriRex.Level level;
	/// <summary>
	/// Index of the level being played; in CX it stays 0, since SetWords gives levels_words a
	/// single slot there.
	/// </summary>
	static public int numLv;
	[Header("CX")]
	public UIGridGeneric gridGeneric;
	private List<string> optionsGrid;
	private string optionSelected;
	private string questionDataByLetterAC;
	/// <summary>
	/// While true, Update does nothing; it is set during CloseWord, while the CX grid is shown and
	/// during teardown.
	/// </summary>
	private bool closing = false;

	/// <summary>
	/// Capsules and links added on correct picks; ClearWord fades them out together.
	/// </summary>
	List<Fadstroy> caps = new List<Fadstroy>();

	string[][] wordsToUse;
	public bool overrideMode = false;

	public string achievementCardOverride;

	/// <summary>
	/// Maps a CX option to its word group; any other option logs and returns null.
	/// </summary>
	public string[] GetWordsString(string s){
		switch(s){
			case "M":
				return level_words_cx[0];
			case "P":
				return level_words_cx[1];
			case "S":
				return level_words_cx[2];
			case "L":
				return level_words_cx[3];			
			case "T":
				return level_words_cx[4];
			case "MIXED":
				return level_words_cx[5];
			default:
				Debug.Log("<challenge> - NULL");	
				return null;		
		}
	}

	/// <summary>
	/// An empty string throws at word[0]; otherwise only the first character changes.
	/// </summary>
	private string ToUpperFirtsLetter(string word){
		return char.ToUpper(word[0]) + word.Substring(1);
	}

	private string GetWordInEnglish(string slug){
		return ToUpperFirtsLetter(DataController.instance.GetTextNameCharacterInEN(slug));
	}

	void Start()
	{
		ChallengeController.instance.ShowUICanvas();
		if (overrideMode){
			// Loads the instruction clip through the asset bundle manager when one exists, and
			// otherwise from Resources under the challenge and language folders.
			instructionClip = ABManager.GetInstance() != null ? ABManager.GetInstance().GetAsset<AudioClip>(instructionOverride):Resources.Load("AssetBundle/Challenges/" + challengeOverride + "/" + DataController.lang + "/" + instructionOverride) as AudioClip;
			// Builds one level per LevelOverride entry, numbered from 1, each with its own
			// optionCount.
			ChallengeController.instance.leverBar.SetLevelInfo(levelsOverride.MapArray((n, i) => new NorriRex.Level(i+1, n.optionCount)), 0);
			if (useSprites){
				foreach (var lv in levelsOverride){
					// sprites is read with the words index, so each override needs at least as
					// many sprites as words.
					for (int i = 0; i<lv.words.Length; i++){
						wordSprites[lv.words[i]] = lv.sprites[i];
					}
				}
			}
			numLv = 0;
			// Level 0 is built and started at once; later levels come from CloseWord.
			level = ChallengeController.instance.leverBar.infoLevels[numLv];
			BuildWordsLevel(numLv);
			if (levels_words != null && levels_words.Length >= numLv)
			{
				StartCoroutine(SetWordsCoroutine(levels_words[numLv]));
			}
		} else if (DataController.instance.IsNormalMode())
		{
			ChallengeController.instance.leverBar.SetLevelInfo(challenge.challengeLevels, 0);
			numLv = 0;
			level = ChallengeController.instance.leverBar.infoLevels[numLv];
			BuildWordsLevel(numLv);
			if (levels_words != null && levels_words.Length >= numLv)
			{
				StartCoroutine(SetWordsCoroutine(levels_words[numLv]));
			}
		}
		else
		{
			// CX
			closing = true;
			numLv = 0;
			gridGeneric.ShowGrid(true);
			optionsGrid = new List<string>() {"M", "P", "S", "L", "T", "MIXED"};
			string cxMessage = "AssetBundle/Challenges/LIN_VIS_2_Space/" + DataController.lang + "/Sounds/Instructions/choose_words_mode_to_play";
			gridGeneric.PlayInstruction(
				ABManager.GetInstance() != null ? ABManager.GetInstance().GetAsset<AudioClip>(DataController.lang + "/Sounds/Instructions/choose_words_mode_to_play"):gridGeneric.GetInstructionSelect(cxMessage + "choose_words_mode_to_play")
			);
			// HandleAction is the callback that runs when the player picks an option.
			gridGeneric.BuildGrid(optionsGrid, HandleAction, TYPE_GRID.TracingUp, "AC", false, true, false, false);
    		ProcessValuesCX();
			UIViewsController.instance.ShowButtonsExit(false);
		}
	}

	public void ProcessValuesCX()
	{
		// Shows stored star ratings on the grid cards by matching each option's slug against the
		// achievement's question data.
		ACUnique achievement = ChallengeController.instance.GetUniqueAchievementCard("UAC_RWWS");
		for (int i = 0; i < optionsGrid.Count; i++){
			// Each template's id becomes the slug of the option at the same index; MIXED gets an
			// empty slug.
			gridGeneric.templates[i].idAC = GetSlugQuestionData(optionsGrid[i]);
		}

		if (achievement.questionsCard == null)
		{
			achievement.questionsCard = new List<QuestionData>();
		}

		foreach (var option in optionsGrid)
		{
			var question = GetSlugQuestionData(option);
			// Only the first matching question counts, and within it only the first template with
			// the same id gets its stars.
			foreach (var q in achievement.questionsCard)
			{
				if (string.Equals(q.questionPlayed, question, System.StringComparison.OrdinalIgnoreCase)){		
					Debug.Log("<ac><cx> - Found Question Data: " +q.questionPlayed+ " " + q.rte);

					foreach (var gc in gridGeneric.templates)
					{
						if (string.Equals(gc.idAC, q.questionPlayed, System.StringComparison.OrdinalIgnoreCase)){		
							Debug.Log("<ac><cx> - Found Card for Question Data: " +q.questionPlayed+ " " + q.rte);
							gc.SetStars(q.rte);
							break;
						}
					}
					break;
				}
			}
		}		
	}

	/// <summary>
	/// MIXED and any unknown option both give an empty slug.
	/// </summary>
	private string GetSlugQuestionData(string l){
		switch(l){
			case "M":
				return "Magic";
			case "P":
				return "Planet";
			case "S":
				return "Sun";
			case "L":
				return "Lizard";			
			case "T":
				return "Turtle";
			case "MIXED":
				return "";
			default:
				return "";		
		}
	}

	private void HandleAction(string option)
	{
		Debug.Log("<grid><challenge> - OptionSelected() "+option);
		optionSelected = option;

		// MIXED has its own clip. Other options are named by their phonetic sound when
		// IsAConsonant holds, and by the teacher's letter clip otherwise.
		if (option == "MIXED"){
			gridGeneric.PlayOption(ABManager.GetInstance() != null ? ABManager.GetInstance().GetAsset<AudioClip>("/cx/" + WelveLorInfo.GetLanguage()+"/mixed"):Resources.Load("AssetBundle/Challenges/LIN_VIS_2_Space/cx/" + WelveLorInfo.GetLanguage() + "/mixed") as AudioClip);
		}else{	
			if (IsAConsonant(option)){
				gridGeneric.PlayOption(GetAudioClipAlphabetPhonetic(option));
			}else{
				gridGeneric.PlayOption(GetAudioClipTeacherLetter(option));
			}
		}
		gridGeneric.SetOptions(option);
		StartCoroutine(EnableChallenge());
	}

	IEnumerator EnableChallenge()
	{
		Debug.Log("<grid><challenge> - EnableChallenge()");
		if (gridGeneric.audioOpt != null){
			// Waits for the option's audio plus one second so it is heard before the grid closes.
			yield return new WaitForSeconds(gridGeneric.audioOpt.length + 1);
		}else{
			yield return new WaitForSeconds(1);
		}
		gridGeneric.ShowGrid(false);
		// CX play is a single level with 4 options.
		ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[]{new NorriRex.Level(1, 4)}, 0, true);
		// Marks the game view, so TouchButtonExit goes back to the grid instead of closing.
		numView = 1;		
		level = ChallengeController.instance.leverBar.infoLevels[numLv];
		BuildWordsLevel(numLv);
		StartCoroutine(SetWordsCoroutine(levels_words[numLv]));
		closing = false;
	}

	public void TouchButtonExit()
	{
		// Normal and override modes have no grid to return to, so exit always closes the
		// challenge.
		if (DataController.instance.IsNormalMode() || overrideMode)
		{
			CloseChallenge();
			return;
		}
		// CX
		if (numView == 0)
		{
			CloseChallenge();
		}
		else if (numView == 1)
		{
			// Stops Update first, then removes capsules, letters and the word bar before showing
			// the grid again.
			closing = true;
			ClearWord();
			DestroySpace();
			DestroyWorldBar();
			ResetAll();
			numView = 0;
			gridGeneric.ShowGrid(true);
			ChallengeController.instance.leverBar.ResetLevelBar();
			ChallengeController.instance.leverBar.HideLevelBar();
		}
	}

	bool playingInstruction = false;
	void Update()
	{
		if (closing || playingInstruction){
			return;
		}

		// Between letters no aiming happens; when the delay runs out, char_idx advances and either
		// the word closes or the next outline is shown.
		if (next_letter > 0)
		{
			next_letter -= Time.deltaTime;
			if (next_letter <= 0)
			{
				++char_idx;
				if (char_idx == wordInSpace.Length)
				{
					StartCoroutine(CloseWord());
				}
				else
				{
					letter_view.overrideSprite = letters_card[char_idx].outline_image;
				}
			}
		}
		else
		{
			// Clears the previous highlight so that only the letter chosen this frame stays
			// highlighted.
			if (current != null) current.highlight = false;
			SpaceLetter previous = current; current = null;
			float xdmax = 0;
			// World-space forward of this object, used as the aiming direction.
			Vector3 cam_dir = transform.TransformVector(new Vector3(0, 0, 1)).normalized;
			SpaceLetter nextCand = null;
			float ndotmax = -1e5f;
			foreach (var l in generated_letters)
			{
				if (l.taken || l == null) continue;
				// Direction from the world origin, so this test treats the origin as the viewing
				// point.
				Vector3 l_dir = l.transform.position.normalized;
				float xd = Vector3.Dot(cam_dir, l_dir);
				// Keeps the letter nearest the aim, but only inside the cone; because xdmax starts
				// at 0, letters more than 90° away are also ruled out.
				if (Mathf.Rad2Deg * Mathf.Acos(xd) < circle_angle * cam.fieldOfView && xd > xdmax)
				{
					current = l;
					xdmax = xd;
				}
				// Among untaken letters that match the needed character, the one closest to the
				// aim becomes the guide target; ndotmax starts very low, so any match qualifies.
				if (l.id == wordInSpace[char_idx] && xd > ndotmax) { nextCand = l; ndotmax = xd; }
			}

			if (nextCand != null)
			{
				Vector3 v = GetComponent<Camera>().WorldToViewportPoint(nextCand.transform.position);
				// The guide appears only when the target is behind the camera or outside the 0–1
				// viewport square.
				if (!(v.z > 0 && v.x > 0 && v.x < 1 && v.y > 0 && v.y < 1))
				{
					indicator.show();
					Vector3 n = nextCand.transform.position.normalized;
					// The cross product, taken in local space, gives the turn direction on screen;
					// Atan2 of its x and y becomes the indicator's roll in degrees.
					Vector3 cross = Vector3.Cross(cam_dir, n);
					Vector3 lcross = transform.worldToLocalMatrix.MultiplyVector(cross);
					float a = Mathf.Atan2(lcross.x, lcross.y) * 180 / Mathf.PI;

					indicator.transform.localRotation = Quaternion.Euler(0, 0, -a);
				}
				else
				{
					indicator.hide();
				}
			}
			
			// A new aimed letter restarts the dwell time, cancels the circle animation and forgets
			// the earlier wrong pick.
			if (current != previous)
			{
				remttime = think_time;
				circle_animator.SetTrigger("cancel");
				wo = false;
			}
			circle_animator.SetBool("thinking", current != null);
			if (current != null)
			{
				remttime -= Time.deltaTime;
				current.highlight = true;
				// When the dwell time runs out, the held letter is judged; the timer is then
				// refilled, so holding still re-judges it every think_time seconds.
				if (remttime <= 0)
				{
					circle_animator.ResetTrigger("cancel");
				
					// The name clip is assigned only when the letter object has no AudioSource of
					// its own.
					if (current.GetComponent<AudioSource>() == null){
						SetAudioClipLetter();
					}

					if (!wo){						
						nameLetterInSpace.Play();
					}

					// Compares the raw character, so an accented letter in the space only matches
					// the same accented letter in the word.
					if (current.id == wordInSpace[char_idx])
					{	
						right_audio.Play();

						circle_animator.SetTrigger("correct");
						// Fills the card, locks the letter, and adds a capsule plus a link from
						// the previous correct letter; ClearWord later fades out all of them
						// through caps.
						letters_card[char_idx].fill();
						current.taken = true;
						GameObject c = Instantiate(letter_capsule);
						c.transform.parent = current.transform;
						c.transform.localPosition = new Vector3(0, 0, 0);
						c.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
						caps.Add(c.AddComponent<Fadstroy>());
						if (last != null)
						{
							LetterLink l = Instantiate(link);
							l.SetPoints(last.transform.position, current.transform.position);
							caps.Add(l.gameObject.AddComponent<Fadstroy>());
						}
						GameObject exp = Instantiate(explosion);
						exp.transform.parent = current.transform;
						exp.transform.localPosition = new Vector3(0, 0, 0);

						// CX
						if (!firtsLetterCorrect){		
							if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES", System.StringComparison.Ordinal)){
																
								if (overrideMode){
									if (achievementCardOverride != ""){
										ChallengeController.instance.SetOptionInCard(currentSlugWord, false, achievementCardOverride);
									}
								}else if (DataController.instance.IsNormalMode()){
									if (ToUpperFirtsLetter(words[word_id]).Equals("Ñandu")){
										ChallengeController.instance.questionDataNotConsider = true;
									}
									ChallengeController.instance.SetOptionInCard(GetWordInEnglish(currentSlugWord), false, "UAC_RWWS");
								}else{									
									ChallengeController.instance.SetOptionInCard(GetRandomWordForAC(), false, "UAC_RWWS");
									ChallengeController.instance.SetOptionInCard(GetSlugQuestionData(optionSelected), false, "UAC_RWWS");
								}						
							}else{												
								ChallengeController.instance.SetOptionInCard(GetWordInEnglish(currentSlugWord), false, "UAC_RWWS");								
							}
							firtsLetterCorrect = true;						
						}

						last = current;
						// Starts the between-letters delay, which also blocks further picks until
						// it ends.
						next_letter = next_letter_delay;
						wo = false;
					}
					else
					{
						// The wrong sound plays once per aimed letter, but the wrong animation is
						// triggered on every check.
						if (!wo) {
							wo = true;
							wrong_audio.Play();
						}
						circle_animator.SetTrigger("wrong");
					}
					remttime = think_time;
				}
			}
		}

		// Runs every frame that Update does not return early, so the letter preview follows the
		// circle's color.
		letter_view.color = circle_image.color;
	}

	/// <summary>
	/// ES ñ uses the "NN" teacher clip. Other letters drop their accent first; in normal mode they
	/// always use the teacher clip, and in CX consonants use the phonetic clip.
	/// </summary>
	private void SetAudioClipLetter(){
		if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase) && current.id == 'ñ')
		{		
			nameLetterInSpace.clip = GetAudioClipTeacherLetter("NN");		
		}else{
			if (DataController.instance.IsNormalMode()){				
				nameLetterInSpace.clip = GetAudioClipTeacherLetter(GetLetterCharReviewed(current.id).ToString());								
			}else{				
				if (IsAConsonant(GetLetterCharReviewed(current.id).ToString())){								
					nameLetterInSpace.clip = GetAudioClipAlphabetPhonetic(GetLetterCharReviewed(current.id).ToString());			
				}else{				
					nameLetterInSpace.clip = GetAudioClipTeacherLetter(GetLetterCharReviewed(current.id).ToString());				
				}
			}
		}
	}

	/// <summary>
	/// Picks a random level and then a random word from the ES table, and returns its English name.
	/// </summary>
	private string GetRandomWordForAC(){
		int lvlRandom = UnityEngine.Random.Range(0,wordsByLevelES.Length);
		int lenghtRandom = wordsByLevelES[lvlRandom].Length;
		int wordRandom = UnityEngine.Random.Range(0, lenghtRandom);
		string wordForEn = wordsByLevelES[lvlRandom][wordRandom];
		return GetWordInEnglish(wordForEn);			
	}

	IEnumerator CloseWord()
	{
		firtsLetterCorrect = false;		
		// Blocks Update for the whole closing sequence; the flag is cleared at the end.
		closing = true;
		yield return new WaitForSeconds(0.2f);

		word_audio.Play();
		Debug.LogWarning("<challenge><ac> = CloseWord() " + words[word_id]);
		RewiewCard(words[word_id]);
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		SetNumRandom();
		challenge.sounds[0].clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
		// The clip is chosen first so that its length sets this wait, and it plays only after the
		// wait.
		yield return new WaitForSeconds(challenge.sounds[0].clip.length + 0.2f);
		challenge.sounds[0].Play();
		
		letters_backg.GetComponent<Animator>().SetTrigger("high");
		// Every 0.1 s one card grows by 0.4 while the previous one shrinks back, so a bump runs
		// along the word; the last card keeps its extra size.
		for (int i = 0; i < wordInSpace.Length; i++)
		{
			if (i > 0) letters_card[i - 1].scaler -= 0.4f;
			letters_card[i].scaler += 0.4f;
			yield return new WaitForSeconds(0.1f);
		}

		foreach (var letter in letters_card)
		{
			// Gives every card a random fall value between 0 and 1.
			letter.to_fall = (UnityEngine.Random.Range(0.0f, 1.0f));
		}

		yield return new WaitForSeconds(1.1f);
		cardWinner.SetActive(false);



		// Records the finished word as a success, using the same word choice per mode as the
		// first-letter record in Update.
		if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.Ordinal)){			
			if (overrideMode)
			{
				if (achievementCardOverride != ""){
					ChallengeController.instance.SetOptionInCardOnlySuccess(currentSlugWord, achievementCardOverride);
				}
			}else if (DataController.instance.IsNormalMode()){
				if (currentSlugWord == "nnandu"){
					ChallengeController.instance.questionDataNotConsider = true;
				}
				ChallengeController.instance.SetOptionInCardOnlySuccess(GetWordInEnglish(currentSlugWord), "UAC_RWWS");
			}else{				
				ChallengeController.instance.SetOptionInCardOnlySuccess(GetRandomWordForAC(), "UAC_RWWS");
				ChallengeController.instance.SetOptionInCardOnlySuccess(GetSlugQuestionData(optionSelected), "UAC_RWWS");
			}
		}else{			
			ChallengeController.instance.SetOptionInCardOnlySuccess(GetWordInEnglish(currentSlugWord), "UAC_RWWS");
		}

		// Resets selection state and frees all letters before word_id moves to the next word.
		ResetAll();
		ClearWord();
		word_id++;
		
		if (level.CheckIfWin())
		{
			level.ReviewDoneChallenge();
			// A won level removes the whole letter space; a new one is built for the next level.
			foreach (SpaceLetter l in generated_letters) l.DestroyLetter();
			yield return new WaitForSeconds(1.2f);
			numLv++;
			lights.SetActive(false);
			ChallengeController.instance.HideUICanvas();
			SetCameraElements3DInLevelCompleted(numLv, challenge.GetComponent<Canvas>());
			yield return new WaitForSeconds(timeShowLevelCompleted);

			FinishLevelCompleted(challenge.GetComponent<Canvas>(), numLv);
			lights.SetActive(true);
			// Unless the whole challenge is finished, builds the next level, generates a fresh
			// space and restarts at word 0.
			if (!ChallengeController.instance.finishChallenge)
			{
				level = ChallengeController.instance.leverBar.infoLevels[numLv];
				BuildWordsLevel(numLv);
				StartCoroutine(SetWordsCoroutine(levels_words[numLv]));
				ChallengeController.instance.ShowUICanvas();
				word_id = 0;
			}
		}
		else
		{
			// Otherwise the next word reuses the same letter space, whose letters ClearWord has
			// just released.
			SetWord(words[word_id]);
		}
		closing = false;
	}

	void ClearWord()
	{
		int n = caps.Count;
		int ll = generated_letters.Length; ;

		// Each capsule and link fades over 1 second; the letters become pickable again for the
		// next word.
		for (int i = 0; i < n; ++i) caps[i].Kill(1.0f);
		caps.Clear();
		for (int i = 0; i < ll; ++i) generated_letters[i].taken = false;
	}

	void DestroySpace()
	{
		int ll = generated_letters.Length; ;

		// Destroys every letter object, so generated_letters must be rebuilt by GenerateSpace
		// before Update runs again.
		for (int i = 0; i < ll; ++i) Destroy(generated_letters[i].gameObject);
		generated_letters = null;
	}
	void DestroyWorldBar()
	{
		foreach (var p in letters_card) Destroy(p.gameObject);
		letters_card = null;
	}

	/// <summary>
	/// Restores the timing fields to their defaults, overriding any inspector values, and clears
	/// the aiming state and letter index.
	/// </summary>
	void ResetAll()
	{
		think_time = 2f;
		next_letter_delay = 0.3f;

		next_letter = 0;
		current = null;
		last = null;
		char_idx = 0;
		remttime = 0;
		wo = false;
	}


	/// <summary>
	/// Chooses the word source for the mode and allocates levels_words: one slot per override
	/// level, 4 in normal mode, 1 in CX.
	/// </summary>
	void SetWords()
	{	
		if (overrideMode){
			wordsToUse = levelsOverride.MapArray((n, i) => n.words);
			levels_words = new string[wordsToUse.Length][];
			return;
		}

		if (DataController.instance.IsNormalMode()){
			if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase))
			{
				wordsToUse = wordsByLevelES;
			}else{
				wordsToUse = wordsByLevelENPT;
			}		
			levels_words = new string[4][];
		}
		else
		{
			// CX
			wordsToUse = level_words_cx;
			levels_words = new string[1][];
		}
	}

	/// <summary>
	/// Fills levels_words[n] with a shuffled copy of level n's list, or in CX with the group of
	/// optionSelected.
	/// </summary>
	void BuildWordsLevel(int n)
	{
		Debug.LogWarning("<challenge> = BuildWordsLevel() " + n);
		
		// SetWords runs first because it reallocates levels_words and sets wordsToUse for the
		// index below.
		SetWords();		
		string[] strArrayTemp = null;
		if (DataController.instance.IsNormalMode() || overrideMode){
			strArrayTemp = wordsToUse[n];
		}else{
			strArrayTemp = GetWordsString(optionSelected);
		}

		Challenge.DisorderStringOptions(strArrayTemp);
		
		for (int j = 0; j < NorriRex.Level.levelsInChallenge; j++)
		{	
			levels_words[n] = strArrayTemp;
		}
	}	

	/// <summary>
	/// Sets up a level: new letter space, first word without audio, then the optional instruction,
	/// then the word itself.
	/// </summary>
	IEnumerator SetWordsCoroutine(string[] ws)
	{
		// Keeps Update idle until the instruction has finished.
		playingInstruction = true;
		words = ws;
	 	GenerateSpace();
		word_id = 0;
		SetWord(words[0], false);
		if (instructionClip != null){
			challenge.sounds[0].clip = instructionClip;
			challenge.sounds[0].Play();
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(challenge.sounds[0].clip.name));
			UIViewsController.instance.companionMsg.ShowMessage(challenge.sounds[0].clip.length + 1, false);
			yield return new WaitForSeconds(challenge.sounds[0].clip.length);
		}
		PlayWord();
		playingInstruction = false;
		yield return new WaitForSeconds(0.0f);
	}

	/// <summary>
	/// Lays letters on the six faces of a cube, pushes each onto a sphere shell around the origin,
	/// and sets its rest rotation and its rotation toward the center.
	/// </summary>
	void GenerateSpace()
	{
		Debug.Log("<challenge> = GenerateSpace()");
		Vector3[][] cube_faces = new Vector3[][]
		{
			new Vector3[] {new Vector3(-1, -1, -1), new Vector3(1, -1, -1), new Vector3(1,1, -1), new Vector3(-1, 1, -1) },
			new Vector3[] {new Vector3(-1, -1, -1), new Vector3(1, -1, -1), new Vector3(1, -1, 1), new Vector3(-1, -1, 1) },
			new Vector3[] {new Vector3(-1, -1, -1), new Vector3(-1, 1, -1), new Vector3(-1, 1, 1), new Vector3(-1, -1, 1) },

			new Vector3[] {new Vector3(-1, -1, 1), new Vector3(1, -1, 1), new Vector3(1,1, 1), new Vector3(-1, 1, 1) },
			new Vector3[] {new Vector3(-1, 1, -1), new Vector3(1, 1, -1), new Vector3(1, 1, 1), new Vector3(-1, 1, 1) },
			new Vector3[] {new Vector3(1, -1, -1), new Vector3(1, 1, -1), new Vector3(1,1, 1), new Vector3(1, -1, 1) }
		};

		// One letter per grid cell on each of six faces; with letter_count 10 this is 600 slots.
		generated_letters = new SpaceLetter[6 * letter_count * letter_count];

		int i, k, ln, wln;

		wln = words.Length;
		i = 0;
		for (int r = 0; r < letter_rep; ++r)
		{
			for (int w = 0; w < wln && i < generated_letters.Length; ++w)
			{
				string word;
				if (DataController.instance.IsNormalMode() || overrideMode){
					// Normal and override modes use the lower-case display text from
					// DataController, so the space holds the same letters that SetWord asks for.
					word = DataController.instance.GetTextNameCharacter(words[w]).ToLower();
				}else{
					word = words[w];
				}

				int l = word.Length;
				Debug.Log(word + " -> " + words[w]);

				for (int j = 0; j < l && i < generated_letters.Length; ++j)
				{
					char letter = word[j];
					generated_letters[i++] = GetLetter(letter);
				}
			}
		}
		// Fills the remaining slots with random filler; the int overload of Random.Range excludes
		// 122, so the codes run from 97 to 121.
		for (; i < 6 * letter_count * letter_count; ++i)
		{
			generated_letters[i] = GetLetter((char)(UnityEngine.Random.Range(97, 122)));
		}
		// Swaps each slot with a random one, so word letters end up scattered among the filler
		// before being placed face by face.
		for (i = 0; i < 6 * letter_count * letter_count; ++i)
		{
			int r = UnityEngine.Random.Range(0, 6 * letter_count * letter_count);
			SpaceLetter t = generated_letters[i];
			generated_letters[i] = generated_letters[r];
			generated_letters[r] = t;
		}

		k = 0;
		ln = cube_faces.Length;
		for (i = 0; i < ln; ++i)
		{
			var face = cube_faces[i];
			for (int j = 0; j < letter_count; ++j)
			{
				for (int l = 0; l < letter_count; ++l)
				{
					// Cell fractions are inset from the edges: with letter_count 10 they run from
					// 1/11 ≈ 0.09 to 10/11 ≈ 0.91.
					float j01 = (j + 1) / (letter_count + 1.0f);
					float k01 = (l + 1) / (letter_count + 1.0f);
					// Bilinear blend of the face's four corners.
					Vector3 p = ((1 - j01) * face[0] + j01 * face[1]) * (1 - k01) + ((1 - j01) * face[3] + j01 * face[2]) * k01;
					p += randv() * jitter;
					// Normalizing moves the jittered point onto the unit sphere, and the random
					// scale sets its distance from min_dis to max_dis.
					p.Normalize();
					p *= UnityEngine.Random.Range(min_dis, max_dis);
					SpaceLetter star = generated_letters[k++];
					star.transform.position = p;

					star.transform.LookAt(new Vector3(0, 0, 0));
					// Random.Range with ints gives a roll from -180 up to 179.
					star.transform.RotateAround(star.transform.TransformVector(new Vector3(0, 0, 1)), UnityEngine.Random.Range(-180, 180));

					// Higher challenge levels allow a wider sideways tilt; for any other numLv the
					// previous value stays, which is 0 before the first set.
					switch (challenge.numLv)
					{
						case 0:
							rangeRotY = 0.7f;
						break;
						case 1:
							rangeRotY = 0.8f;
						break;
						case 2:
							rangeRotY = 0.9f;
						break;
						case 3:
							rangeRotY = 1f;
						break;
					}
					star.transform.RotateAround(star.transform.TransformVector(new Vector3(0, 1, 0)), (UnityEngine.Random.Range(-rangeRotY, rangeRotY)));
					star.rest_rot = star.transform.localRotation;

					star.transform.LookAt(new Vector3(0, 0, 0));
					// hl_rot faces the origin straight on; the letter can return to this pose when
					// highlighted.
					star.hl_rot = star.transform.localRotation;

					// The blend factor grows with level, so more of the random tilt is kept: level
					// 0 gives 0.3 and level 3 gives 0.3 + 0.7 × 3/4 = 0.825.
					star.rest_rot = Quaternion.Lerp(star.hl_rot, star.rest_rot, 0.3f + 0.7f*(max_rot * challenge.numLv)/4f );
					
					star.transform.localRotation = star.rest_rot;
				}
			}
		}
	}

  	private string currentSlugWord;
	/// <summary>
	/// Sets the target text and word audio, builds one card per character and centers the cards in
	/// the word bar.
	/// </summary>
	void SetWord(string w, bool play = true)
	{
		currentSlugWord = w;
		// CX		
		if (overrideMode)
		{
			wordInSpace = DataController.instance.GetTextNameCharacter(w).ToLower();	
			word_audio.clip = Experience.GetExperienceNameAudio(w);
		}
		else if (DataController.instance.IsNormalMode())
		{	
			wordInSpace = DataController.instance.GetTextNameCharacter(w).ToLower();
			word_audio.clip = GetAudioClipTeacherExperience(w);
		}
		else
		{
			wordInSpace = w.ToLower();
			// CX audio is looked up by the word with accents stripped and ñ written as nn, via
			// PrepareWord.
			word_audio.clip = ABManager.GetInstance() != null ? ABManager.GetInstance().GetAsset<AudioClip>("/cx/" + WelveLorInfo.GetLanguage() + "/" + PrepareWord(w).ToLower()):Resources.Load("AssetBundle/Challenges/LIN_VIS_2_Space/cx/" + WelveLorInfo.GetLanguage() + "/" + PrepareWord(w).ToLower()) as AudioClip;
		}

		if (useSprites && overrideMode){
			if (wordSprites == null){
				Debug.LogError("<error><challenge> wordSprites NULL");
			}else{
				Debug.Log("<challenge> wordSprites have " + wordSprites.Count);
			}
			// Needs an entry for w in wordSprites; a word without one throws KeyNotFoundException.
			spriteImage.sprite = Experience.GetExperienceCardSprite(wordSprites[w]);
		}

		// CX
		if (word_audio.clip == null){
			Debug.LogError("<error> - NULL " + w + " " + wordInSpace);
		}

		Debug.Log("<dad> - NULL " + w + " " + wordInSpace);
		letters_card = new SpaceLetterCard[wordInSpace.Length];
		string aux = "";

		int len = wordInSpace.Length;
		
		for (int i = 0; i < len; i++){
			char ch = wordInSpace[i];

			aux = aux + ch.ToString();
			
			SpaceLetterCard card = GetImageLetterCard(ch);
			letters_card[i] = card;			
		}
		
		containerBarBackRect.anchoredPosition = new Vector2(0, challenge.heightPanelWatermark + (challenge.heightPanelWatermark/4));

		float heightCanvas = challenge.heightCanvas;
		// Bar height is 10% of canvas height, card width 60% of that, and cards overlap by 20% of
		// a card width.
		float height = heightCanvas * 10 / 100;
		float widthCard = height * 60 / 100;
		float widthPadding = widthCard * 20 / 100;

		RectTransform backgroundRect = letters_backg.GetComponent<RectTransform>();		
		backgroundRect.anchoredPosition = new Vector2(0, 0);		
		// For heightCanvas 1000 and 4 letters: card 60, padding 12, so the background is 60 × 4 +
		// 60 − 4 × 12 = 252 wide.
		float widthBackg = ((widthCard * wordInSpace.Length) + widthCard) - ((wordInSpace.Length ) * widthPadding);
		backgroundRect.sizeDelta = new Vector2(widthBackg, height);

		float widthLetter = (wordInSpace.Length * widthCard) - ((wordInSpace.Length )*widthPadding);

		// Continuing that example, the letter span is 240 − 48 = 192; with the background at 252
		// the start is 60 − 96 − 30 − 6 = −72, giving x positions −72, −24, 24 and 72.
		float inicio =  (backgroundRect.rect.width - widthLetter) + ((widthLetter/2)*-1) - widthCard/2 - widthPadding/2;
		wordInSpace = aux;
		len = wordInSpace.Length;

		for (int i = 0; i < len; i++){
			Component rectCard = letters_card[i];
			rectCard.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(widthCard, widthCard);			
			rectCard.transform.SetParent(letterBar);
			rectCard.transform.localPosition = new Vector2(inicio, (letters_backg.transform.localPosition.y)-7);
			inicio += widthCard-widthPadding;
		}
		
		// The preview starts with the first letter's outline; Update advances it as letters are
		// found.
		letter_view.overrideSprite = letters_card[0].outline_image;		
		if (play)  PlayWord();
		rectCam.localPosition = Vector3.zero;
		rectSpace.localPosition = Vector3.zero;
	}

	public void setSpriteAlpha(float val){
		spriteImage.color = new Color(1,1,1,val);
	}

	/// <summary>
	/// Plays the word, and in sprite mode pulses the image to 1.05 scale, fades it in over 0.01 s
	/// and fades it out after 1 s.
	/// </summary>
	public void PlayWord()
	{
		word_audio.Play();
		if(useSprites){
			LeanTween.scale(spriteImage.gameObject, Vector3.one*1.05f, 0.25f).setEaseInOutSine();
			LeanTween.value(spriteImage.gameObject, setSpriteAlpha, 0, 1, 0.01f);
			LeanTween.value(spriteImage.gameObject, setSpriteAlpha, 1, 0, 0.01f).setDelay(1);
		}				
	}

	/// <summary>
	/// Accented vowels map to a doubled plain vowel; any other character is its own name.
	/// </summary>
	string GetLetterPrefabName(char c)
	{
		switch(c)
		{
			case 'á':
				return "aa";
			case 'é':
				return "ee";
			case 'í':
				return "ii";
			case 'ó':
				return "oo";
			case 'ú':
				return "uu";
			default:
				return c + "";
		}
	}

	/// <summary>
	/// Instantiates the letter prefab for c by language and tags it with c as its id, which Update
	/// compares with the word.
	/// </summary>
	SpaceLetter GetLetter(char c)
	{
		GameObject quad;

		// ES ñ and the PT special characters use their own prefab names; everything else goes
		// through GetLetterPrefabName.
		if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", System.StringComparison.OrdinalIgnoreCase) && c == 'ñ')
		{
			quad = Instantiate(GetPrefab("letter_nn", "LN")) as GameObject;
			quad.name = "letter_nn";
		}else 	if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", System.StringComparison.OrdinalIgnoreCase))
		{
			string _nameLetter = "";
			if (c.Equals('ã')){
				_nameLetter = "pt_ac";
			}else if (c.Equals('õ')){
				_nameLetter = "pt_oc"; 
			}else if (c.Equals('ç')){
				_nameLetter = "pt_cc";
			}else if (c.Equals('ô')){
				_nameLetter = "pt_op";
			}else if (c.Equals('ê')){
				_nameLetter = "pt_ep";
			}else{
				_nameLetter = GetLetterPrefabName(c);
			}

			_nameLetter = "letter_" + _nameLetter;
			quad = Instantiate(GetPrefab(_nameLetter, "LN")) as GameObject;
			quad.name = _nameLetter;
		}else{		
			Debug.Log("<challenge> - GetLetter EN/ES " + "letter_" + GetLetterPrefabName(c));
			quad = Instantiate(GetPrefab("letter_" + GetLetterPrefabName(c), "LN")) as GameObject;
		}

		SetParent(quad, mySpace, false);		
		var letter = quad.AddComponent<SpaceLetter>();		
		letter.transform.SetParent(mySpace.transform);
		letter.id = c;
		quad.AddComponent<BoxCollider>();
		return letter;
	}

	/// <summary>
	/// Only normal mode shows the winner card, and only when a texture exists for the current slug.
	/// </summary>
	void RewiewCard(string str)
	{
		if (DataController.instance.IsNormalMode()){
			RawImage cardTemplate = cardWinner.transform.Find("Card").GetComponent<RawImage>();
			Texture wordCardTexture = GetWordCardTexture(currentSlugWord);

			if (wordCardTexture != null)
			{
				cardTemplate.texture = wordCardTexture;		
				cardWinner.SetActive(true);
			}else{
				Debug.Log("<challenge> RewiewCard() - Texture: NULL");
			}
		}
	}

	/// <summary>
	/// Bundle assets are looked up by slug plus "_1", and Resources loads go through the
	/// words-cards path.
	/// </summary>
	public Texture GetWordCardTexture(string slug)
	{
		if(ABManager.GetInstance() != null){
			return ABManager.GetInstance().GetAsset<Texture>("Cards/Letters/" + slug + "_1");
		}else{
			return Resources.Load(WelveLorInfo.GetWordsCardsImagesPath() + slug + "_1") as Texture;
		}
	}
	
	/// <summary>
	/// Creates a bar card for c with its outline and filled sprites, loaded from Resources or from
	/// the asset bundle when one exists.
	/// </summary>
	SpaceLetterCard GetImageLetterCard(char c)
	{
		SpaceLetterCard card = Instantiate(letter_card_prov);
		card.name = c + "";
		card.letter = c;

		var outlinePath = "Outline/letter_challenge_03_outline_" + GetLetterCharForImage(c);
		var filledPath = "Filled/letter_challenge_03_fill_" + GetLetterCharForImage(c);

		if (ABManager.GetInstance() == null)
		{
			card.outline_image = Resources.Load<Sprite>(UI_LETTER_PATH + outlinePath);
			card.filled_image = Resources.Load<Sprite>(UI_LETTER_PATH + filledPath);
		}
		else{
			filledPath = "letter_challenge_03_fill_";
			outlinePath = "letter_challenge_03_outline_";
			card.outline_image = ABManager.GetInstance().GetAsset<Sprite>(outlinePath + GetLetterCharForImage(c));
			card.filled_image = ABManager.GetInstance().GetAsset<Sprite>(filledPath + GetLetterCharForImage(c));
		}

		return card;
	}

	/// <summary>
	/// Random offset with each axis from −1 to 1, scaled by jitter in GenerateSpace.
	/// </summary>
	Vector3 randv()
	{
		return new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
	}

	/// <summary>
	/// Builds the sprite suffix for c: an accented vowel becomes a doubled plain vowel, so 'á'
	/// gives "aa", while 'b' stays "b".
	/// </summary>
	string GetLetterCharForImage(char c)
	{
		string firstPart = ""; 
		if (acents.Contains(c)){			
			if(c.Equals('á')){			
				c = 'a';
			}else if(c.Equals('é')){			
				c = 'e';
			}else if(c.Equals('í')){			
				c = 'i';
			}else if(c.Equals('ó')){			
				c = 'o';
			}else if(c.Equals('ú')){		
				c = 'u';
			}
			firstPart = firstPart + c;		
		}
		
		string result =  firstPart + c;
		// ES ñ and the PT special characters get the same names used for their prefabs in
		// GetLetter.
		if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && result == "ñ")
		{
			result = "nn";
		}

		if(result == "ã"){
			result = "pt_ac";
		}else if(result == "õ"){
			result = "pt_oc"; 
		}else if(result == "ç"){
			result = "pt_cc";
		}else if(result == "ô"){
			result = "pt_op";
		}else if(result == "ê"){
			result = "pt_ep";
		}		
		
		return result;
	}



	/// <summary>
	/// Removes the accent from the five accented vowels and returns any other character unchanged.
	/// </summary>
	private char GetLetterCharReviewed(char c)
	{
		switch(c)
		{
			case 'á':
				return 'a';
			case 'é':
				return 'e';
			case 'í':
				return 'i';
			case 'ó':
				return 'o';
			case 'ú':
				return 'u';
			default:
				return c;
		}
	}

	/// <summary>
	/// Strips accents and writes ñ as nn, matching CX audio file names; a null word gives an empty
	/// string.
	/// </summary>
	private string PrepareWord(string w){
		string toReturn = "";
		if (w != null)
		{						
			for (int i = 0; i < w.Length; i++)
			{
				char s = w[i];
				switch(s)
				{
					case 'á':
						toReturn +=  "a";
					break;
					case 'é':
						toReturn +=  "e";
					break;
					case 'í':
						toReturn +=  "i";
					break;
					case 'ó':
						toReturn +=  "o";
					break;
					case 'ú':
						toReturn +=  "u";
					break;
					case 'ñ':
						toReturn +=  "nn";
					break;
					default:
						toReturn += s + "";
					break;
				}
			}
		}

		return toReturn;
	}

	/// <summary>
	/// Draws 0, 1 or 2, redrawing until the result differs from the previous draw.
	/// </summary>
	void SetNumRandom()
	{
		num = Random.Range(0, 3);

		while (num == numOld)
		{
			num = Random.Range(0, 3);
		}

		numOld = num;
	}

	// CX
	[System.Serializable]
	public class LevelOverride{	
		/// <summary>
		/// Number of options this level's entry in the level bar gets.
		/// </summary>
		public int optionCount;
		public string[] words;
		/// <summary>
		/// Parallel to words: sprites[i] is the sprite name for words[i].
		/// </summary>
		public string[] sprites;
	}

	public SpaceLetterCard letter_card_prov;
	public GameObject mySpace, letters_backg, cardWinner, lights;
	public Transform rectCam, rectSpace;
	public RectTransform letterBar;
	public Animator circle_animator;
	public Image circle_image;
	public LetterLink link;
	public SpaceGuide indicator;
	public RectTransform containerBarBackRect;
	public Image letter_view;
}
