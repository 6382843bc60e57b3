/*
 * Runs a cursive-letter tracing activity. Awake picks the letter list by language. Start loads the
 * instruction clips, then either builds the cursive letter grid (normal mode) or a generic option
 * grid chosen from the scanned trackable, the played challenge name and the CX mode. Choosing an
 * option plays its audio, waits, sets up a one-level bar and calls SetLevel, which hands one
 * letter to SetLetter. SetLetter parses that letter's path text into sampled Bezier strokes and
 * starts DynamicFreeTracing with callbacks that spawn dots, count errors and, through OnCorrect,
 * move to the next letter or the level-completed sequence. numView is 1 while tracing and 0 on a
 * grid, and TouchButtonExit branches on it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using NorriRex;
using System;
using System.Linq;
using System.Globalization;

public class Challenge_KIN_LIN_Cursive_Letters_Lower : Challenge {

	// <TYPE CURSIVE LETTER>
	public CURSIVE_LETTER typeCursiveLetter = CURSIVE_LETTER.LOWER;
	// </TYPE CURSIVE LETTER>

	// <UI CURSIVE LETTERS GRID>
	public UIGridCursivesLetters uIGridCursivesLetters;
	/// <summary>
	/// The Spanish list has 27 entries, with "nn" between "n" and "o". File and sprite names use
	/// "nn", while SetLetter shows it as "ñ".
	/// </summary>
	[HideInInspector]
	public List<string> lettersES = new List<string> { 
		"a",
		"b",
		"c",
		"d",
		"e",
		"f",
		"g",
		"h",
		"i",
		"j",
		"k",
		"l",
		"m",
		"n",
		"nn",
		"o",
		"p",
		"q",
		"r",
		"s",
		"t",
		"u",
		"v",
		"w",
		"x",
		"y",
		"z"		
	};
	/// <summary>
	/// 26 entries; Awake also uses this list for Portuguese.
	/// </summary>
	[HideInInspector]
	public List<string> lettersEN = new List<string> { 
		"a",
		"b",
		"c",
		"d",
		"e",
		"f",
		"g",
		"h",
		"i",
		"j",
		"k",
		"l",
		"m",
		"n",
		"o",
		"p",
		"q",
		"r",
		"s",
		"t",
		"u",
		"v",
		"w",
		"x",
		"y",
		"z"		
	};
	/// <summary>
	/// Set in Awake only for ES, EN and PT; for any other language it stays null.
	/// </summary>
	[HideInInspector]
	public List<string> letters;
	/// <summary>
	/// Built in Start in normal mode, one sprite per entry of letters, in the same order, for the
	/// cursive grid.
	/// </summary>
	[HideInInspector]
	public List<Sprite> lettersImgs;
	// </UI CURSIVE LETTERS GRID>

	// <CANVAS GROUPS>
	[Header("UI - Canvasgroup")]
	public CanvasGroup canvasGroupButtonNext;
	public CanvasGroup canvasGroupCheckmark;
	public CanvasGroup canvasGroupCheckmarkCircle;
	// </CANVAS GROUPS>
	// <ANIM CHECKMARK>
	[Header("UI - Anim")]
	public AnimateScaleUpDown animCheckmark;
	public AnimateScaleUpDown animCheckmarkCircle;
	// </ANIM CHECKMARK>
	// <RECT MASK>
	public RectTransform dynamicTracingRect;
	// </RECT MASK>

	// <MODE NORMAL WITH SOUND PHONETIC>
	[Header("Fonetic Sound")]
	public GameObject containerButtonFoneticSound;
	public UIButtonPhoneticSound uIButtonFoneticSound;
	[Header(" - Activity Audiosource")]
	public AudioSource audioSource;
	/// <summary>
	/// Makes PlaySelectCursiveLetter play the "choose" clip only once for the lifetime of this
	/// component.
	/// </summary>
	private bool firstTimeInstruction;
	// <MODE NORMAL WITH SOUND PHONETIC>

	// <CHALLENGE DYNAMIC FREE TRACING>
	public DynamicFreeTracing dynamic;
	// </CHALLENGE DYNAMIC FREE TRACING>

	// <CARD>
	string cardAC;
	// </CARD>

	// <dots spawning>
	public GameObject funnyDotPrefab;
	public Transform dotsContainer;
	/// <summary>
	/// Compared as squares in onTracePoint: with .05, a point spawns a dot only when it lies more
	/// than .05 from the last dot (sqrMagnitude &gt; .0025).
	/// </summary>
	public float minDotDistance = .05f;
	Vector2 lastDotPoint;
	// </dots spawning>

	// <Grid Challenge>
	[Header("CX")]
	public UIGridGeneric gridGeneric;
	public GameObject cameraChallenge;
	// </Grid Challenge>

	// <Grid Challenge>
	List<string> optionsGrid;
	// </Grid Challenge>

	string patternType;

	// <MAIN GAME ELEMENTS>
	public AudioClip dotScreamClip;
	/// <summary>
	/// Its location is set in Start; PrepareInstructions fetches the clips by name from it.
	/// </summary>
	VFS soundsVfs;
	/// <summary>
	/// Copied from ChallengeController.currentLevel in SetLevel and incremented in OnCorrect on a
	/// win, before it is passed to the completed sequence.
	/// </summary>
	int numLv;
	Level level;
	string currentLetter = "";
	string currentConcept = "";
	/// <summary>
	/// Dots spawned during the current stroke. They are cleared when a stroke or the path succeeds,
	/// and flung away and destroyed on an immediate wrong stroke.
	/// </summary>
	List<GameObject> addedDots = new List<GameObject>();
	// </MAIN GAME ELEMENTS>

	const string curVersion = "PLEIQB3PATH00";
	/// <summary>
	/// Counts tracing errors for the hint cycle in OnError; nothing shown resets it to 0 when a new
	/// letter starts.
	/// </summary>
	int timesWrong = 0;
	string letterWord;
	string letterUpper;
	/// <summary>
	/// Diagonal of this component's rect, used as the distance for far-off random points. For
	/// example, 1920×1080 gives about 2203.
	/// </summary>
	float cradius;
	/// <summary>
	/// Index 0 is "choose", 1 is "draw", 2 is "follow the pattern". This order is fixed by
	/// PrepareInstructions, and other code indexes by it.
	/// </summary>
	List<AudioClip> instructionsCompanion;
	/// <summary>
	/// Kept so that TouchButtonExit can stop the instruction audio sequence started by SetLetter.
	/// </summary>
	Coroutine letterCR;

	/// <summary>
	/// Runs before Start, so letters is set before Start builds the grid from it.
	/// </summary>
	void Awake() {
		if (DataController.lang.Equals(DataController.LANGUAGE.ES)) {
			letters = lettersES;
		} else if (DataController.lang.Equals(DataController.LANGUAGE.EN)) {
			letters = lettersEN;
		} else if (DataController.lang.Equals(DataController.LANGUAGE.PT)) {
			letters = lettersEN;
		}
	}

	void Start() {
		// <UI>
		containerButtonFoneticSound.SetActive(false);
		// Hands the challenge camera to the inherited camera3D field.
		camera3D = cameraChallenge;
		// </UI>

		soundsVfs = new VFS();
		// <SOUND>
		if (ABManager.GetInstance() != null) {
			// With the asset bundle manager present, clips come from a bundle-relative language
			// folder; otherwise they come from the full project path.
			soundsVfs.useAB = true;
			soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
		} else {
			soundsVfs.AddLocation("AssetBundle/Challenges/KIN_LIN_Cursive_Letters_Common/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
		}
		// </SOUND>

		// <CHALLENGE>
		ChallengeController.instance.PlayTimer();
		complexity = TypeComplexity.Moderate;
		// </CHALLENGE>

		GetSizesCanvas(gameObject);

		// <CARD>
		if (typeCursiveLetter.Equals(CURSIVE_LETTER.UPPER)) {
			patternType = "upper";
			cardAC = "UAC_RLCU";
		} else {
			patternType = "lower";
			cardAC = "UAC_RLCL";
		}
		// </CARD>

		// <INSTRUCTION>
		PrepareInstructions();
		// </INSTRUCTION>

		// <NORMAL>
		ChangeSizeByLetter("a");
		ShowButtonAndCheckmark(false);
		if (DataController.instance.IsNormalMode()) {
			// Normal mode shows the full alphabet grid; the else branch builds a CX grid of a few
			// letters.
			lettersImgs = GetImageLetters(letters);
			uIGridCursivesLetters.BuildGridLetters(letters, HandleActionStandard, lettersImgs, typeCursiveLetter);
			PlaySelectCursiveLetter();
		}
		// </NORMAL>
		// <CX>
		else {
			// <GRID>
			gridGeneric.ShowGrid(true);
			// Needs PrepareInstructions to have run first, because it reads index 0.
			gridGeneric.PlayInstruction(instructionsCompanion[0]);
			// Trackable 8, or a played challenge name containing "Upper", leads here. The grid is
			// built only if this component is set to UPPER; otherwise no grid options are set in
			// this branch.
			if (PleIQDataTrackable.trackableFound.Equals(PleIQARController.CX_TLN1.trackables[8].GetName()) ||
		    	ChallengeController.instance.challengePlayed.Contains("Upper")) {
				if (typeCursiveLetter.Equals(CURSIVE_LETTER.UPPER)) {
					// In TLN1, COCX adds M and P to the vowels. TLN2 gives the same ten letters in
					// both cases.
					if (DataController.instance.IsCOCX()) {
						if (DataController.cxMode.Equals(CXMODE.TLN1)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P" };
						} else if (DataController.cxMode.Equals(CXMODE.TLN2)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P", "S", "L", "T" };
						} else {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P" };
						}
					} else {
						if (DataController.cxMode.Equals(CXMODE.TLN1)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U" };
						} else if (DataController.cxMode.Equals(CXMODE.TLN2)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P", "S", "L", "T" };
						} else {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U" };
						}
					}
					SetInfoGrid(TYPE_GRID.TracingCursiveUp);
				}
			} else if (PleIQDataTrackable.trackableFound.Equals(PleIQARController.CX_TLN1.trackables[9].GetName()) ||
			           ChallengeController.instance.challengePlayed.Contains("Lower")) {
				if (typeCursiveLetter.Equals(CURSIVE_LETTER.LOWER)) {
					if (DataController.instance.IsCOCX()) {
						if (DataController.cxMode.Equals(CXMODE.TLN1)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P" };
						} else if (DataController.cxMode.Equals(CXMODE.TLN2)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P", "S", "L", "T" };
						} else {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P" };
						}
					} else {
						if (DataController.cxMode.Equals(CXMODE.TLN1)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U" };
						} else if (DataController.cxMode.Equals(CXMODE.TLN2)) {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U", "M", "P", "S", "L", "T" };
						} else {
							optionsGrid = new List<string>{ "A", "E", "I", "O", "U" };
						}
					}
					SetInfoGrid(TYPE_GRID.TracingCursiveLow);
				}
			} else {
				// With no matching trackable or challenge name, only the five vowels are offered.
				optionsGrid = new List<string>{ "A", "E", "I", "O", "U" };
				if (typeCursiveLetter.Equals(CURSIVE_LETTER.UPPER)) {
					SetInfoGrid(TYPE_GRID.TracingCursiveUp);
				} else if (typeCursiveLetter.Equals(CURSIVE_LETTER.LOWER)) {
					SetInfoGrid(TYPE_GRID.TracingCursiveLow);
				}
			}
			// </GRID>
		}
		// </CX>

		// <CHALLENGE>
		UIViewsController.instance.ShowButtonsExit(false);
		// </CHALLENGE>
	}

	// <NORMAL>
	void HandleActionStandard(string option) {
		// Callback from the cursive grid. option is an entry of letters, stored upper-cased, so
		// "nn" becomes "NN" in currentLetter.
		Debug.Log("<grid><challenge> - HandleActionStandard() " + option);
		currentLetter = option.ToUpper();
		audioSource.clip = GetAudioClipTeacherLetter(option);
		audioSource.Play();
		StartCoroutine(EnableChallengeStandard());
	}

	IEnumerator EnableChallengeStandard() {
		// Waits for the letter clip plus one second. This relies on GetAudioClipTeacherLetter
		// having returned a clip.
		yield return new WaitForSeconds(audioSource.clip.length + 1.0f);
		ChallengeController.instance.ShowUICanvas();
		// A single level using OPTIONS_BY_TIME. SetLevel then reads the level itself through
		// currentLevel rather than from its argument.
		ChallengeController.instance.leverBar.SetLevelInfo(new Level[] {
			new Level(1, OPTIONS_BY_TIME)
		});
		SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
	}
	// </NORMAL>

	// <CX>
	void SetInfoGrid(TYPE_GRID typeGrid) {
		// Images come from optionsGrid in the same order as the options passed to BuildGrid.
		gridGeneric.SetImgs(GetImageLetters(optionsGrid));
		gridGeneric.BuildGrid(optionsGrid, HandleActionCX, typeGrid, cardAC);
	}

	/// <summary>
	/// Callback from the CX grid. Outside normal mode, consonants play their phonetic clip and
	/// vowels play the teacher clip.
	/// </summary>
	void HandleActionCX(string option) {
		Debug.Log("<grid><challenge> - HandleActionCX() " + option);
		if (DataController.instance.IsNormalMode()) {
			gridGeneric.PlayOption(GetAudioClipTeacherLetter(option));
			containerButtonFoneticSound.SetActive(true);
		} else {
			if (IsAConsonant(option)) {
				gridGeneric.PlayOption(GetAudioClipAlphabetPhonetic(option));
			} else {
				gridGeneric.PlayOption(GetAudioClipTeacherLetter(option));
			}
		}
		ChangeSizeByLetter(option);
		// Stores the pick so that SetLevel can later read it as options[0].
		gridGeneric.SetOptions(option);
		StartCoroutine(EnableChallenge());
	}

	/// <summary>
	/// Makes the tracing area a square. Tablets use 75% of the screen width. Phones use 80% for "m"
	/// and "u" and the full width otherwise; for example, "m" on a 1080-wide phone gives 864.
	/// </summary>
	void ChangeSizeByLetter(string option) {
		float senwi = 0f;
		if (WelveLorInfo.IsTablet()) {
			senwi = WelveLorInfo.screenWidth * .75f;
		} else {
			if (option.ToLower() == "m" || option.ToLower() == "u") {
				senwi = WelveLorInfo.screenWidth * .8f;
			} else {
				senwi = WelveLorInfo.screenWidth;
			}
		}
		dynamicTracingRect.sizeDelta = new Vector2(senwi, senwi);
	}

	/// <summary>
	/// audioOpt is the clip last given to PlayOption; if it is null, the wait falls back to one
	/// second.
	/// </summary>
	IEnumerator EnableChallenge() {
		// <TIME>
		if (gridGeneric.audioOpt != null) {
			yield return new WaitForSeconds(gridGeneric.audioOpt.length + 1.0f);
		} else {
			yield return new WaitForSeconds(1.0f);
		}
		// </TIME>
		gridGeneric.ShowGrid(false);
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(new Level[] {
			new Level(1, OPTIONS_BY_TIME)
		});
		SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
	}
	// </CX>

	void SetLevel(Level lv) {
		numLv = ChallengeController.instance.currentLevel;
		Debug.Log("<challenge> - SetLevel() numLv " + numLv);
		level = ChallengeController.instance.leverBar.infoLevels[numLv];
		ShowButtonAndCheckmark(false);
		if (DataController.instance.IsNormalMode()) {
			SetLetter(currentLetter);
		} else {
			SetLetter(gridGeneric.options[0]);
		}
	}

	Sprite GetLetterSprite(string letter) {
		// Builds names such as "activity_trace_letter_cursive_fill_lowercase_a"; the letter is
		// always lower-cased.
		return Experience.GetLetterImageVariantSprite("activity_trace_letter_cursive_fill_" + patternType + "case_" + letter.ToLower());
	}
		
    /// <summary>
    /// Reads only the first token. If it is not curVersion, the text goes to
    /// Challenge_C2_Draw.readStroke as a point array; otherwise LoadCurve parses it again from the
    /// start.
    /// </summary>
    public static Vector2[][] LoadCurveWithFallback(string source, int resolution)
    {
        StringTokenReader tokenReader = new StringTokenReader(source);
        string major = tokenReader.ReadNext();
        if (major != curVersion)
        {
            Debug.LogWarning("path version string invalid, trying to load point array");
            return Challenge_C2_Draw.readStroke(source);
        }

        return LoadCurve(source, resolution);
    }
    
    /// <summary>
    /// Format: version token, stroke count, then for each stroke a segment count followed by 4
    /// control points (8 floats) per segment. Strokes with 0 segments are skipped, so the result
    /// can hold fewer strokes than the count.
    /// </summary>
    public static Vector2[][] LoadCurve(string source, int resolution)
    {
        StringTokenReader tokenReader = new StringTokenReader(source);
        tokenReader.ReadNext();
        int count = tokenReader.ReadInt();
        List<Vector2[]> strokes = new List<Vector2[]>();
        for (int i = 0; i < count; i++)
        {
            int beziersCount = tokenReader.ReadInt();
            if (beziersCount == 0) continue;
            // Cubic segments are stored back to back, four points each, with no shared endpoints.
            Vector2[] bezierPoints = new Vector2[beziersCount * 4];
            for (int j = 0; j < beziersCount * 4; j++)
            {
                bezierPoints[j] = new Vector2(tokenReader.ReadFloat(), tokenReader.ReadFloat());
            }

            var curvePoints = new List<Vector2>();
            for (int j = 0; j < beziersCount * 4; j += 4)
            {
                var p1 = bezierPoints[j + 0];
                var p2 = bezierPoints[j + 1];
                var p3 = bezierPoints[j + 2];
                var p4 = bezierPoints[j + 3];
                // Samples t = s/resolution for s = 0..resolution-1, which excludes t = 1. With
                // resolution 10 and 2 segments, this gives 20 points, plus the end point added
                // below, for 21.
                for (int s = 0; s < resolution; s++)
                {
                    float t = (float) s / resolution;
                    float it = 1 - t;
                    
                    // Cubic Bezier Bernstein weights: (1-t)³, 3(1-t)²t, 3(1-t)t², t³.
                    curvePoints.Add(
                        p1 * (it * it * it) +
                            p2 * (it * it * t * 3) +
                            p3 * (it * t * t * 3) +
                            p4 * (t * t * t)
                    );
                }
            }
            // Adds the last control point because the sampling loop never reaches t = 1.
            curvePoints.Add(bezierPoints[bezierPoints.Length - 1]);

            strokes.Add(curvePoints.ToArray());
        }

        return strokes.ToArray();
    }
    
    /// <summary>
    /// Walks whitespace-separated tokens in order. After the last token, ReadNext returns "", and
    /// int.Parse and float.Parse reject that with a FormatException.
    /// </summary>
    public class StringTokenReader {
        
        string[] tokens;
        int i = 0;

        public StringTokenReader() { }

        public StringTokenReader(string source) {
            // A null separator splits on any whitespace, and RemoveEmptyEntries lets runs of
            // spaces or newlines act as one separator.
            tokens = source.Split(null as char[], Int32.MaxValue, StringSplitOptions.RemoveEmptyEntries);
        }

        public string ReadNext() {
            if (i < tokens.Length) {
                i++;
                return tokens[i - 1];
            } else {
                return "";
            }
        }

        public int ReadInt() {
            return int.Parse(ReadNext());
        }

        public float ReadFloat() {
            // The invariant culture reads "0.5" the same way on devices whose locale uses a
            // decimal comma.
            return float.Parse(ReadNext(), NumberFormatInfo.InvariantInfo);
        }

    }

	/// <summary>
	/// Marks the tracing view, so TouchButtonExit goes back to the grid instead of closing.
	/// </summary>
	void SetLetter(string letter) {
		uIButtonFoneticSound.SetLetterSound(letter);
		numView = 1;
		// <destroy dots>
		for (int i = 0; i < dotsContainer.childCount; ++i) {
			Destroy(dotsContainer.GetChild(i).gameObject);
		}
		// </destroy dots>
		// <LETTER>
		letterWord = letter;
		currentConcept = letter;
		// "nn" is the file-name form of ñ; only the shown word uses "ñ".
		if (letter == "nn") {
			letterWord = "ñ";
		}
        if (typeCursiveLetter.Equals (CURSIVE_LETTER.UPPER)) {
			letterWord = letterWord.ToUpper ();
			currentConcept = currentConcept.ToUpper ();
		}
		letterUpper = letter.ToUpper ();
		currentLetter = letter;
		Debug.Log("<challenge> - LETTER: " + currentLetter);
		// </LETTER>
		// <GRID>
		uIGridCursivesLetters.Show(false);
		// </GRID>
		// <CHECKPATH>
		string work = "";
		// The pattern folder depends on the app type; any other app type leaves the prefix empty.
		if (DataController.appType.Equals(APPTYPE.WELVELOR)) {
			work = "Challenges/Patterns/Letters/Letters Cursive/";
		} else if (DataController.appType.Equals(APPTYPE.CX)) {
			work = "Challenges/Patterns/Letters/Letters Cursive CX/";
		}
		// For example, "Challenges/Patterns/Letters/Letters Cursive/a_lower_cursive".
		string rootFolder = work + letter + "_" + patternType + "_cursive";
			Debug.Log("<letter><path> rootFolder: " + rootFolder);
		// Each Bezier segment is sampled at 10 points.
		dynamic.StartDrawing(LoadCurveWithFallback(Experience.GetLetterPatternVariant(rootFolder).text, 10), GetLetterSprite(letter).texture);
		// Assignment replaces the previous letter's callbacks instead of adding to them.
		dynamic.onPathFinishCallback = OnCorrect;
		dynamic.onStrokeWrongCallback = OnError;
		dynamic.onStrokeRightCallback = () => {
			addedDots.Clear();
		};
		var rect = GetComponent<RectTransform>();
		var width = rect.rect.width;
		var height = rect.rect.height;
		cradius = Mathf.Sqrt(width * width + height * height);
		// Sends each dot of the failed stroke to a random point at distance cradius over .4 s,
		// then destroys it.
		dynamic.onStrokeImmediateWrongCallback = () => {
			foreach (var dot in addedDots)
			{
				StartCoroutine(SceneUtils.MoveObject(dot,
					UnityEngine.Random.rotation * Vector3.left * cradius,
					.4f, () => Destroy(dot)));
			}
			addedDots.Clear();
		};
		// Each dot's holder starts far off at a random direction and flies to the traced point in
		// world space over .4 s. The child gets FunnyDot jitter and the holder plays the dot clip
		// with pitch 1–1.6 and volume .2–.4.
		dynamic.onTracePoint = point => {
			if ((point - lastDotPoint).sqrMagnitude > (minDotDistance * minDotDistance)) {
				lastDotPoint = point;
				var pf = new GameObject();
				pf.transform.SetParent(dotsContainer);
				pf.transform.position = UnityEngine.Random.rotation * Vector3.left * cradius; // some random far away position
				var obj = Instantiate(funnyDotPrefab);
				obj.transform.SetParent(pf.transform);
				obj.transform.localPosition = Vector3.zero;
				obj.AddComponent<FunnyDot>();
				if (dynamic == null) {
					Debug.Log("<challenge> - Dynamic NULL");
				}
				if (pf == null) {
					Debug.Log("<challenge> - pf NULL");
				}
				StartCoroutine(SceneUtils.MoveObject(pf,
					dynamic.Canvas2World(point),
					.4f));
				var aus = pf.AddComponent<AudioSource>();
				aus.clip = dotScreamClip;
				aus.pitch = UnityEngine.Random.Range(1f, 1.6f);
				aus.volume = UnityEngine.Random.Range(.2f, .4f);
				aus.Play();

				addedDots.Add(pf);
			}
		};
		// </CHECKPATH>
		letterCR = StartCoroutine(PlayTraceTheLetter());
	}

	IEnumerator ChangeToTraceView() {
		yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// Returns one sprite per entry, in order; a null list is logged before iteration.
	/// </summary>
	public List<Sprite> GetImageLetters(List<string> letters) {
		List<Sprite> luppercases = new List<Sprite>();
		if (letters == null) {
			Debug.LogError("<challenge> - NULL");
		}
		foreach (string item in letters) {
			luppercases.Add(GetLetterSprite(item));
		}
		return luppercases;
	}

	/// <summary>
	/// Records the card id as cardAC plus the upper-case letter, for example "UAC_RLCLA". A win
	/// sets finishChallenge, so the check below then skips RunNext.
	/// </summary>
	public void OnCorrect() {
		string option = currentLetter.ToUpper();
		ChallengeController.instance.SetOptionInCard(option, true, cardAC + option);
		addedDots.Clear();
		ChallengeController.instance.leverBar.IncreaseLevelBar();
		// <LEVEL COMPLETED>
		if (level.CheckIfWin()) {
			ChallengeController.instance.finishChallenge = true;
			numLv++;
			StartCoroutine(RunCompleted());
		}
		// </NEXT>
		if (ChallengeController.instance.finishChallenge == false) {
			StartCoroutine(RunNext());
		}
	}

	/// <summary>
	/// Waits 1.5 s, hides the UI, shows the level-completed elements for the inherited
	/// timeShowLevelCompleted, then finishes the level.
	/// </summary>
	IEnumerator RunCompleted() {
		// <TIME>
		yield return new WaitForSeconds(1.5f);
		// </TIME>
		ChallengeController.instance.HideUICanvas();
		// <SET LEVEL COMPLETED>
		SetCameraElements3DInLevelCompleted(numLv, GetComponent<Canvas>());
		// </SET LEVEL COMPLETED>
		// <TIME>
		yield return new WaitForSeconds(timeShowLevelCompleted);
		// <TIME>
		FinishLevelCompleted(GetComponent<Canvas>(), numLv);
	}

	/// <summary>
	/// Shows the checkmark without the next button, then after 2 s loads the level at numLv and
	/// shows the UI again.
	/// </summary>
	IEnumerator RunNext() {
		StartCoroutine(DisplayButtonAndCheckmark(false));
		yield return new WaitForSeconds(2f);
		SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
		ChallengeController.instance.ShowUICanvas();
	}

	/// <summary>
	/// Plays the hint at counts 2 and 4, and resets to 1 at 4. So hints play on errors 2, 4, 5, 7,
	/// 8 and so on.
	/// </summary>
	public void OnError() {
		timesWrong++;
		if (timesWrong == 2 || timesWrong == 4) {
			audioSource.clip = instructionsCompanion[2];
			audioSource.Play();
			if (timesWrong == 4) {
				timesWrong = 1;
			}
		}
		string option = currentLetter.ToUpper();
		ChallengeController.instance.SetOptionInCard(option, false, cardAC + option);
	}

	/// <summary>
	/// The order of Add calls sets the indices that other code uses. The third clip differs only
	/// for MX CX in Spanish. soundsVfs must already be set up.
	/// </summary>
	private void PrepareInstructions() {
		instructionsCompanion = new List<AudioClip>();
		// 1
		instructionsCompanion.Add(soundsVfs.Get<AudioClip>("choose_cursive_letter_to_draw"));
		// 2
		instructionsCompanion.Add(soundsVfs.Get<AudioClip>("draw_the_letter"));
		if (DataController.instance.IsMXCX()) {
			if (DataController.lang == DataController.LANGUAGE.ES) {
				Debug.Log("<mx> ENTER");
				instructionsCompanion.Add(soundsVfs.Get<AudioClip>("you_must_follow_the_model_letter"));
			} else {
				instructionsCompanion.Add(soundsVfs.Get<AudioClip>("you_must_follow_the_pattern_letter"));
			}
		} else {
			instructionsCompanion.Add(soundsVfs.Get<AudioClip>("you_must_follow_the_pattern_letter"));
		}
	}

	private void PlaySelectCursiveLetter() {
		if (firstTimeInstruction == false) {
			firstTimeInstruction = true;
			audioSource.clip = instructionsCompanion[0];
			audioSource.Play();
		}
	}

	/// <summary>
	/// Waits one frame, then plays "draw the letter", waits its length, and plays the letter.
	/// Outside normal mode, consonants use their phonetic clip after ReviewConsonantString.
	/// </summary>
	IEnumerator PlayTraceTheLetter() {
		yield return null;
		audioSource.clip = instructionsCompanion[1];
		audioSource.Play();
		yield return new WaitForSeconds(audioSource.clip.length);
		if (DataController.instance.IsNormalMode()) {
			audioSource.clip = GetAudioClipTeacherLetter(currentLetter.ToUpper());
			audioSource.Play();
		} else {
			if (IsAConsonant(currentLetter.ToLower()) == true) {
				audioSource.clip = GetAudioClipAlphabetPhonetic(ReviewConsonantString(currentLetter.ToLower()));
				audioSource.Play();
			} else {
				audioSource.clip = GetAudioClipTeacherLetter(currentLetter.ToUpper());
				audioSource.Play();
			}
		}
	}

	/// <summary>
	/// sounds is inherited; when no congratulation clip comes back, nothing plays.
	/// </summary>
	public void PlayCongratsSound() {
		sounds[0].clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
		if (sounds[0].clip != null) {
			sounds[0].Play();
		}
	}

	/// <summary>
	/// From a grid, this closes the challenge. From tracing, it stops the instruction coroutine and
	/// the tracer and returns to the grid; in CX it also resets and hides the level bar.
	/// </summary>
	public void TouchButtonExit() {
		if (numView == 0) {
			CloseChallenge();
		} else if (numView == 1) {
			// <STOP LETTER>
			StopCoroutine(letterCR);
			// </STOP LETTER>

			// <DYNAMIC TRACING>
			dynamic.Cancel();
			// </DYNAMIC TRACING>
			audioSource.Stop();
			ShowButtonAndCheckmark(false);
			// <NORMAL>
			if (DataController.instance.IsNormalMode()) {
				// <GRID CURSIVE>
				uIGridCursivesLetters.Show(true);
				// </GRID CURSIVE>
			} else {
				// <GRID>
				gridGeneric.ShowGrid(true);
				// </GRID>
				ChallengeController.instance.leverBar.ResetLevelBar();
				ChallengeController.instance.leverBar.HideLevelBar();
			}
			// </NORMAL>
			numView = 0;
		}
	}

	/// <summary>
	/// The checkmark shows, congratulations play after .5 s, and the circle follows. The next
	/// button appears 1.5 s later only when showButton is true.
	/// </summary>
	IEnumerator DisplayButtonAndCheckmark(bool showButton = true) {
		// <ANIM CHECKMARK>
		animCheckmark.SetAnimToTarget();
		// </ANIM CHECKMARK>
		// <CHECKMARK CORRECT>
		ShowCheckmarkCorrect(true);
		// </CHECKMARK CORRECT>
		// <TIME>
		yield return new WaitForSeconds(.5f);
		// </TIME>
		// <CONGRATULATION>
		PlayCongratsSound();
		// </CONGRATULATION>
		// <ANIM CHECKMARK>
		animCheckmark.SetAnimToOrigin();
		// </ANIM CHECKMARK>
		// <ANIM CHECKMARK CIRCLE>
		animCheckmarkCircle.SetAnimToTarget();
		// </ANIM CHECKMARK CIRCLE>
		// <CHECKMARK CIRCLE>
		ShowCheckmarkCircle(true);
		// </CHECKMARK CIRCLE>
		if (showButton) {
			// <TIME>
			yield return new WaitForSeconds(1.5f);
			// </TIME>
			// <NEXT BUTTON SHOW>
			ShowNextButton(true);
			// </NEXT BUTTON SHOW>
		}
	}

	/// <summary>
	/// Always returns to the normal-mode cursive grid and replays the choose instruction at most
	/// once.
	/// </summary>
	public void TouchNextOption() {
		ShowButtonAndCheckmark(false);
		numView = 0;
		// <GRID CURSIVE>
		uIGridCursivesLetters.Show(true);
		// </GRID CURSIVE>
		PlaySelectCursiveLetter();
	}

	/// <summary>
	/// Setting alpha to 0 alone would leave hidden controls clickable, so raycasts and interaction
	/// follow the same flag.
	/// </summary>
	void ActiveCanvasGroup(CanvasGroup cg, bool act) {
		if (act == true) {
			cg.alpha = 1;
		} else {
			cg.alpha = 0;
		}
		cg.blocksRaycasts = act;
		cg.interactable = act;
	}

	public void ShowNextButton(bool show) {
		ActiveCanvasGroup(canvasGroupButtonNext, show);
	}

	public void ShowCheckmarkCorrect(bool show) {
		ActiveCanvasGroup(canvasGroupCheckmark, show);
	}

	public void ShowCheckmarkCircle(bool show) {
		ActiveCanvasGroup(canvasGroupCheckmarkCircle, show);
	}

	/// <summary>
	/// Hiding also resets both animations, so the next SetAnimToTarget starts from the origin.
	/// </summary>
	public void ShowButtonAndCheckmark(bool show) {
		ShowNextButton(show);
		ShowCheckmarkCorrect(show);
		ShowCheckmarkCircle(show);
		if (show == false) {
			animCheckmark.SetAnimToOrigin();
			animCheckmarkCircle.SetAnimToOrigin();
		}
	}

	/// <summary>
	/// movt falls by 3–5 per second. Below 0, it picks a new target at rpos plus a random offset of
	/// length shakeA and resets to 1. Otherwise Lerp(movd, current, movt) pulls the dot toward the
	/// target more strongly as movt drops; at .5 it moves halfway each frame.
	/// </summary>
	class FunnyDot : MonoBehaviour {
		public float shakeA = 1f;
		public Vector3 rpos;
		float movt;
		Vector3 movd;

		void Update() {
			movt -= Time.deltaTime * UnityEngine.Random.Range(3f, 5f);
			if (movt < 0f) {
				movd = rpos + UnityEngine.Random.rotation * Vector3.left * shakeA;
				movt = 1;
			} else {
				transform.localPosition = Vector3.Lerp(movd, transform.localPosition, (movt));
			}
		}
	}
}
