/*
 * Runs a picture-based subtraction exercise in Unity for one of three activity slugs. Start picks
 * that slug's asset search paths, levels, number range, object names and equation table, then
 * StartGame runs each round as a coroutine: it picks an unused equation for the current level and
 * builds a circle of 3D objects for the first number. It then narrates the story with text and
 * audio, marks the subtracted objects as "rotten" and offers draggable number cards. OptionRight
 * stops that coroutine and starts FinalPhase, which shows the remaining count and restarts
 * StartGame. The subject, left and sex strings set in StartGame are read later by FinalPhase, so
 * the two must run in that order.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using NorriRex;

/// <summary>
/// One component drives the whole exercise; the card prefabs report back to it through OptionRight,
/// OptionWrong, OnTouch and OnTouchedExperienceGroup.
/// </summary>
public class Challenge_MAT_VIS_1_Subtraction_Sets : Challenge
{

	/// <summary>
	/// Set in Awake to the last instance that woke, so other objects can reach this component
	/// without a reference.
	/// </summary>
	public static Challenge_MAT_VIS_1_Subtraction_Sets instance;
	/// <summary>
	/// Static, so a caller can set it before this scene starts; when it is empty, Start falls back
	/// to "MAT_VIS_1_Subtraction_Sets", and any value matching none of the three cases leaves the
	/// level and equation tables empty.
	/// </summary>
	public static string activitySlug = "";

	[Header("=== GAME ===")]
	public GameObject circular_green_check;
	public Transform cardsContainer;
	public Transform cardsContainer2;
	public Transform optionsContainer;
	public Transform container3D_1;
	public Transform container3D_2;
	public ProceduralImageGroup finalGroup;
	public Text uiTextFinalCount;
	public ParticleSystem fxSparkle;

	public RawImage uiExp_3;
	public Camera camExp_1;
	public Camera camExp_2;
	/// <summary>
	/// Loaded in Start; rt_1 is shared by camExp_1, uiExp_3 and the first group, so what the camera
	/// sees around container3D_1 is what the UI shows.
	/// </summary>
	RenderTexture rt_1;
	RenderTexture rt_2;

	/// <summary>
	/// Counts right answers in the current round; ClearGame resets it to zero.
	/// </summary>
	int correctCount;

	public CanvasGroup canvasGroupPhase1;
	public CanvasGroup canvasGroupPhase2;
	public CanvasGroup canvasGroupOptions;

	/// <summary>
	/// Rebuilt each round; every entry gets its size and border set in one pass near the end of the
	/// build in StartGame.
	/// </summary>
	List<ProceduralImageGroup> proceduralImageGroups = new List<ProceduralImageGroup>();
	List<ChallengeNumberCardDrag> cardsInGame = new List<ChallengeNumberCardDrag>();
	/// <summary>
	/// Objects built in each 3D container, in creation order, so index 0 is the centre object and
	/// the first `second` entries are the ones marked "rotten".
	/// </summary>
	List<GameObject> expsg1 = new List<GameObject>();
	List<GameObject> expsg2 = new List<GameObject>();

	GameObject groupPrefab;
	GameObject groupPrefab2;
	GameObject plusPrefab;
	GameObject numberPrefab;
	GameObject smokePrefab;

	/// <summary>
	/// Filled once in Start; each entry carries its level (1 to 3) and a picked flag, so no
	/// equation repeats within a session.
	/// </summary>
	List<NumberEquation> equations = new List<NumberEquation>();
	NumberEquation currentEquation = null;

	/// <summary>
	/// Object names for the 3D items; shuffled once in Start and indexed by pickExperienceIndex,
	/// which ClearGame advances every round.
	/// </summary>
	string[] experiences = new string[]{};
	int pickExperienceIndex = 0;

	/// <summary>
	/// Used both as the options grid column count and as the target size of the answer pool.
	/// </summary>
	int answerAmount = 5;

	/// <summary>
	/// Group references for the current round; only ssg1 is created in StartGame, and ClearGame
	/// nulls all three.
	/// </summary>
	Sum_Sets_Group ssg1 = null;
	Sum_Sets_Group ssg2 = null;
	Sum_Sets_Group ssg3 = null;
	/// <summary>
	/// countg1 is reused as the walk index in OnTouchedExperienceGroupCR; both are reset by
	/// ClearGame.
	/// </summary>
	int countg1 = 0;
	int countg2 = 0;
	/// <summary>
	/// Option card size derived from the canvas width with 6 per row; also drives the final count's
	/// font size and the option grid cell size.
	/// </summary>
	float optsRatio;

	private HorizontalLayoutGroup m_cardsHorizontalLayoutGroup;
	private GridLayoutGroup m_cardsGridLayoutGroup;
	private GridLayoutGroup m_optionsGridLayoutGroup;
	public GridLayoutGroup m_finalGridLayoutGroup;

	/// <summary>
	/// Per-slug level list from Start; StartGame indexes it with currentLevel, which is zero-based
	/// while equation levels start at 1.
	/// </summary>
	private NorriRex.Level[] challengeLevels = new NorriRex.Level[] { };
	/// <summary>
	/// Inclusive range of numbers the activity teaches; it limits which equations are recorded
	/// through SetOptionInCard and sets the answer pool range.
	/// </summary>
	int countFrom;
	int countTo;

	NorriRex.Level level;

	AudioHelper m_audioHelper;

	VFS vfs;
	VFS soundsVfs;
	string slugAC;

	/// <summary>
	/// Runs before Start, so the layout group lookups and the audio helper are ready before any
	/// round is built; cardsContainer and optionsContainer must be assigned in the inspector.
	/// </summary>
	void Awake()
	{
		instance = this;
		m_cardsHorizontalLayoutGroup = cardsContainer.GetComponent<HorizontalLayoutGroup>();
		m_cardsGridLayoutGroup = cardsContainer.GetComponent<GridLayoutGroup>();
		m_optionsGridLayoutGroup = optionsContainer.GetComponent<GridLayoutGroup>();

		m_audioHelper = gameObject.AddComponent<AudioHelper>();
	}

	// Use this for initialization
	void Start()
	{
		Challenge.complexity = Challenge.TypeComplexity.Moderate;
		vfs = new VFS();
		soundsVfs = new VFS();

		// An empty slug means the component was loaded without a caller choosing an activity, so
		// the first activity is used.
		activitySlug = string.IsNullOrEmpty(activitySlug) ? "MAT_VIS_1_Subtraction_Sets" : activitySlug;

		// With an asset bundle manager present, lookups are by language folder and then root; the
		// language-specific path is added first in each VFS so it is searched before the shared
		// one.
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
			// Without the manager, assets come from folders under "AssetBundle/", with one path
			// per slug and language for challenge data and separate folders for object names and
			// spoken numbers.
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
			vfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/");

			soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
			soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
		}

		// Must run before StartGame, which reads widthCanvas to size cards and options.
		GetSizesCanvas(this.gameObject);
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Each case sets the same fields; equations are added per level so StartGame can filter on
		// ne.level, and levels need enough entries for the rounds each one is played.
		switch (activitySlug)
		{

			case "MAT_VIS_1_Subtraction_Sets":

				slugAC = "UAC_RDC05";

				challengeLevels = new NorriRex.Level[]{
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
					new NorriRex.Level(3,4)
				};

				countFrom = 1;
				countTo = 5;

				answerAmount = 5;

				// Nine names, so the object kind cycles through all of them before one repeats.
				experiences = new string[] { "apple", "pear", "banana", "avocado", "coconut", "pineapple", "tomato", "lemon", "orange" };

				equations.Add(new NumberEquation(1, 3, 2, false, '-'));
				equations.Add(new NumberEquation(1, 3, 1, false, '-'));
				equations.Add(new NumberEquation(1, 2, 1, false, '-'));
				equations.Add(new NumberEquation(1, 1, 1, false, '-'));
				equations.Add(new NumberEquation(2, 5, 4, false, '-'));
				equations.Add(new NumberEquation(2, 5, 3, false, '-'));
				equations.Add(new NumberEquation(2, 5, 2, false, '-'));
				equations.Add(new NumberEquation(2, 5, 1, false, '-'));
				equations.Add(new NumberEquation(2, 4, 4, false, '-'));
				equations.Add(new NumberEquation(3, 4, 3, false, '-'));
				equations.Add(new NumberEquation(3, 4, 2, false, '-'));
				equations.Add(new NumberEquation(3, 4, 1, false, '-'));
				equations.Add(new NumberEquation(3, 3, 3, false, '-'));
				equations.Add(new NumberEquation(3, 2, 2, false, '-'));

				break;

			case "MAT_VIS_2_Subtraction_Sets":

				slugAC = "UAC_RDC610";

				challengeLevels = new NorriRex.Level[]{
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
					new NorriRex.Level(3,4)
				};

				countFrom = 6;
				countTo = 10;

				answerAmount = 5;

				experiences = new string[] { "ball" };

				////level 1
				equations.Add(new NumberEquation(1, 7, 7, false, '-'));
				equations.Add(new NumberEquation(1, 7, 6, false, '-'));
				equations.Add(new NumberEquation(1, 7, 5, false, '-'));
				equations.Add(new NumberEquation(1, 7, 4, false, '-'));
				equations.Add(new NumberEquation(1, 7, 3, false, '-'));
				equations.Add(new NumberEquation(1, 7, 2, false, '-'));
				equations.Add(new NumberEquation(1, 7, 1, false, '-'));
				equations.Add(new NumberEquation(1, 7, 0, false, '-'));
				equations.Add(new NumberEquation(1, 6, 6, false, '-'));
				equations.Add(new NumberEquation(1, 6, 5, false, '-'));
				equations.Add(new NumberEquation(1, 6, 4, false, '-'));
				equations.Add(new NumberEquation(1, 6, 3, false, '-'));
				equations.Add(new NumberEquation(1, 6, 2, false, '-'));
				equations.Add(new NumberEquation(1, 6, 1, false, '-'));
				equations.Add(new NumberEquation(1, 6, 0, false, '-'));

				////level 2
				equations.Add(new NumberEquation(2, 9, 4, false, '-'));
				equations.Add(new NumberEquation(2, 9, 3, false, '-'));
				equations.Add(new NumberEquation(2, 9, 2, false, '-'));
				equations.Add(new NumberEquation(2, 9, 1, false, '-'));
				equations.Add(new NumberEquation(2, 9, 0, false, '-'));
				equations.Add(new NumberEquation(2, 8, 7, false, '-'));
				equations.Add(new NumberEquation(2, 8, 6, false, '-'));
				equations.Add(new NumberEquation(2, 8, 5, false, '-'));
				equations.Add(new NumberEquation(2, 8, 4, false, '-'));
				equations.Add(new NumberEquation(2, 8, 3, false, '-'));
				equations.Add(new NumberEquation(2, 8, 2, false, '-'));
				equations.Add(new NumberEquation(2, 8, 1, false, '-'));
				equations.Add(new NumberEquation(2, 8, 0, false, '-'));

				////level 3
				equations.Add(new NumberEquation(3, 9, 9, false, '-'));
				equations.Add(new NumberEquation(3, 9, 8, false, '-'));
				equations.Add(new NumberEquation(3, 9, 7, false, '-'));
				equations.Add(new NumberEquation(3, 9, 6, false, '-'));
				equations.Add(new NumberEquation(3, 9, 5, false, '-'));
				equations.Add(new NumberEquation(3, 9, 4, false, '-'));
				equations.Add(new NumberEquation(3, 9, 3, false, '-'));
				equations.Add(new NumberEquation(3, 9, 2, false, '-'));
				equations.Add(new NumberEquation(3, 9, 1, false, '-'));
				equations.Add(new NumberEquation(3, 9, 0, false, '-'));
				equations.Add(new NumberEquation(3, 10, 7, false, '-'));
				equations.Add(new NumberEquation(3, 10, 6, false, '-'));
				equations.Add(new NumberEquation(3, 10, 5, false, '-'));
				equations.Add(new NumberEquation(3, 10, 4, false, '-'));
				equations.Add(new NumberEquation(3, 10, 3, false, '-'));
				equations.Add(new NumberEquation(3, 10, 2, false, '-'));
				equations.Add(new NumberEquation(3, 10, 1, false, '-'));
				equations.Add(new NumberEquation(3, 10, 0, false, '-'));

				break;

			case "MAT_VIS_3_Subtraction_Sets":

				slugAC = "UAC_RDC1120";

				challengeLevels = new NorriRex.Level[]{
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
					new NorriRex.Level(3,4)
				};

				countFrom = 11;
				countTo = 20;

				answerAmount = 5;

				experiences = new string[] { "ship_nave", "rocket", "train", "motorcycle", "submarine", "car", "bus", "boat", "balloon" };

				equations.Add(new NumberEquation(1, 13, 13, false, '-'));
				equations.Add(new NumberEquation(1, 13, 12, false, '-'));
				equations.Add(new NumberEquation(1, 13, 11, false, '-'));
				equations.Add(new NumberEquation(1, 13, 10, false, '-'));
				equations.Add(new NumberEquation(1, 13, 9, false, '-'));
				equations.Add(new NumberEquation(1, 13, 8, false, '-'));
				equations.Add(new NumberEquation(1, 13, 7, false, '-'));
				equations.Add(new NumberEquation(1, 13, 6, false, '-'));
				equations.Add(new NumberEquation(1, 13, 5, false, '-'));

				equations.Add(new NumberEquation(2, 17, 17, false, '-'));
				equations.Add(new NumberEquation(2, 17, 16, false, '-'));
				equations.Add(new NumberEquation(2, 17, 15, false, '-'));
				equations.Add(new NumberEquation(2, 17, 14, false, '-'));
				equations.Add(new NumberEquation(2, 17, 13, false, '-'));
				equations.Add(new NumberEquation(2, 17, 12, false, '-'));
				equations.Add(new NumberEquation(2, 17, 11, false, '-'));
				equations.Add(new NumberEquation(2, 17, 10, false, '-'));
				equations.Add(new NumberEquation(2, 17, 9, false, '-'));

				equations.Add(new NumberEquation(3, 20, 20, false, '-'));
				equations.Add(new NumberEquation(3, 20, 19, false, '-'));
				equations.Add(new NumberEquation(3, 20, 18, false, '-'));
				equations.Add(new NumberEquation(3, 20, 17, false, '-'));
				equations.Add(new NumberEquation(3, 20, 16, false, '-'));
				equations.Add(new NumberEquation(3, 20, 15, false, '-'));
				equations.Add(new NumberEquation(3, 20, 14, false, '-'));
				equations.Add(new NumberEquation(3, 20, 13, false, '-'));
				equations.Add(new NumberEquation(3, 20, 12, false, '-'));

				// Only this activity puts smoke on removed objects, so the smoke prefab is loaded
				// only here.
				smokePrefab = vfs.Get<GameObject>("prefabs/Smoke");

				break;
		}

		// Starts the shared timer and UI before the first round; the level bar starts at level
		// index 0 with the table chosen above.
		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();

		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

		groupPrefab = vfs.Get<GameObject>("prefabs/Group");
		groupPrefab2 = vfs.Get<GameObject>("prefabs/Group2");
		plusPrefab = vfs.Get<GameObject>("prefabs/Plus");
		// The number card prefab comes from Resources rather than the VFS, so it does not change
		// with activity or language.
		numberPrefab = Resources.Load<GameObject>("prefabs/challenges/NumberCardDragAndDrop");

		// Shuffled before the first ClearGame, which already advances the index: with nine names
		// the first round uses experiences[1], and with the single "ball" entry the index stays 0.
		MathUtils.Shuffle(experiences);

		rt_1 = vfs.Get<RenderTexture>("textures/Experience_in_UI_1");
		rt_2 = vfs.Get<RenderTexture>("textures/Experience_in_UI_2");;

		// Both cameras render into textures; uiExp_3 shows rt_1, the same texture passed to the
		// first group.
		camExp_1.targetTexture = rt_1;
		camExp_2.targetTexture = rt_2;
		uiExp_3.texture = rt_1;

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Resets per-round state before a round is built; Destroy takes effect at the end of the
	/// frame, so the foreach loops can iterate children while destroying them.
	/// </summary>
	void ClearGame()
	{
		oneTime = false;
		animating = false;
		currentEquation = null;
		proceduralImageGroups = new List<ProceduralImageGroup>();
		cardsInGame = new List<ChallengeNumberCardDrag>();

		// Wraps to 0 after the last name, so with a one-element array the index never moves.
		if (pickExperienceIndex < experiences.Length - 1)
			pickExperienceIndex++;
		else
			pickExperienceIndex = 0;

		// HIDE CANVAS GROUPS
		canvasGroupPhase1.alpha = 0;
		canvasGroupPhase2.alpha = 0;

		correctCount = 0;

		ssg1 = null;
		ssg2 = null;
		ssg3 = null;
		countg1 = 0;
		countg2 = 0;
		expsg1 = new List<GameObject>();
		expsg2 = new List<GameObject>();

		// Clears 3D objects, number groups and option cards left by the previous round.
		foreach (Transform tc in container3D_1)
			Destroy(tc.gameObject);

		foreach (Transform tc in container3D_2)
			Destroy(tc.gameObject);

		foreach (Transform tc in cardsContainer)
			Destroy(tc.gameObject);

		foreach (Transform tc in cardsContainer2)
			Destroy(tc.gameObject);

		foreach (Transform tc in optionsContainer)
			Destroy(tc.gameObject);
	}

	/// <summary>
	/// Limits OptionWrong to one recorded miss per round; ClearGame clears it.
	/// </summary>
	bool oneTime = false;
	/// <summary>
	/// Zero-based index into challengeLevels; equations are matched with currentLevel + 1.
	/// </summary>
	int currentLevel = 0;
	/// <summary>
	/// One round: wait, clear, advance the level if it is won, then build the equation, objects and
	/// cards and narrate it before enabling the cards. FinalPhase calls it again with a 1.5 s delay
	/// to start the next round.
	/// </summary>
	IEnumerator StartGame(float startDelay = .5f)
	{
		// Read before the delay and ClearGame, so the win check below uses the level this round
		// started on.
		level = challengeLevels[currentLevel];

		yield return new WaitForSeconds(startDelay);

		ClearGame();

		// When the level's win test passes, the level index advances and the level-complete view
		// is shown; past the last level finishChallenge is set and no new round is built.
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
			SetCameraElements3DInLevelCompleted(currentLevel, this.GetComponent<Canvas>());
			yield return new WaitForSeconds(timeShowLevelCompleted);
			FinishLevelCompleted(this.GetComponent<Canvas>(), currentLevel);
		}

		// Also reached right after a level change, so a new round of the next level follows the
		// completion screen.
		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();

			// Canvas width sets sizes: the group cards by a 3-per-row ratio and the options by a
			// 6-per-row ratio.
			float cardRatio = UIViewsController.instance.GetCardRatio(widthCanvas, 3);
			float borderRatio = UIViewsController.instance.GetBorderRatio(widthCanvas);
			optsRatio = UIViewsController.instance.GetCardRatio(widthCanvas, 6);

			m_cardsHorizontalLayoutGroup.spacing = UIViewsController.instance.GetSpacingRatio().x;

			// Requires at least one unpicked equation for the level; possibleEquations[0] is read
			// without a count check.
			List<NumberEquation> possibleEquations = new List<NumberEquation>();

			foreach (NumberEquation ne in equations)
			{
				if (ne.level == currentLevel + 1 && !ne.picked)
					possibleEquations.Add(ne);
			}

			// Shuffling and taking index 0 picks a random unused equation.
			MathUtils.Shuffle(possibleEquations);

			currentEquation = possibleEquations[0];

			// currentEquation is the same object as the list entry, so setting picked here keeps
			// it out of later rounds.
			foreach (NumberEquation ne in equations)
			{
				if (currentEquation == ne)
				{
					ne.picked = true;
					break;
				}
			}

			// Random.Range(0, 100) returns 0 to 99, so values 51 to 99 call Swap: 49 rounds in 100
			// on average.
			if (UnityEngine.Random.Range(0, 100) > 50)
				currentEquation.Swap();

			// The layout is off while the group is built and sized, and turned back on after a 0.2
			// s wait so it arranges the finished cards.
			m_cardsHorizontalLayoutGroup.enabled = false;

			GameObject g1 = Instantiate(groupPrefab, cardsContainer);
			ProceduralImageGroup g1pig = g1.GetComponent<ProceduralImageGroup>();
			proceduralImageGroups.Add(g1pig);
			ssg1 = g1pig.GetComponent<Sum_Sets_Group>();
			// The group shows rt_1 and is given the equation's answer, so the first group card is
			// tied to the first 3D container.
			ssg1.Set(1, currentEquation.GetResponse(), rt_1, optsRatio, 45.0f);

			// One object per unit of the first number, placed in a circle in container3D_1; expsg1
			// then holds them in order.
			CreateExperiencesCircle(currentEquation.first, container3D_1, 1);

			yield return new WaitForSeconds(0.2f);

			// Built after the short wait; holds the right answer and the distractors for the
			// option cards.
			List<int> pool = CreateOptionsPool();

			m_finalGridLayoutGroup.cellSize = new Vector2(widthCanvas / 2f, widthCanvas / 2f);

			proceduralImageGroups.Add(finalGroup);

			// The final count text scales with the option card size.
			uiTextFinalCount.fontSize = Mathf.RoundToInt(optsRatio);

			m_optionsGridLayoutGroup.enabled = true;
			m_optionsGridLayoutGroup.cellSize = new Vector2(optsRatio * 0.8f, optsRatio);
			// The grid lays out one row of answerAmount cards while they are created; it is turned
			// off again once narration ends.
			m_optionsGridLayoutGroup.constraintCount = answerAmount;

			foreach (int i in pool)
			{
				GameObject card = Instantiate(numberPrefab, optionsContainer);
				proceduralImageGroups.Add(card.GetComponent<ProceduralImageGroup>());
				ChallengeNumberCardDrag cg = card.GetComponent<ChallengeNumberCardDrag>();
				cg.Set(i, optsRatio / 2, this.gameObject, false);
				cardsInGame.Add(cg);
			}

			// Cards named "operator" get a third of cardRatio; every other group, the final group
			// and the option cards get 1.5 times cardRatio.
			foreach (ProceduralImageGroup g in proceduralImageGroups)
			{
				g.GetComponent<RectTransform>().sizeDelta = g.name.Equals("operator") ? Vector2.one * cardRatio / 3 : Vector2.one * cardRatio * 1.5f;
				g.Set(borderRatio, borderRatio + 2f);
			}

			yield return new WaitForSeconds(0.2f);

			// Re-enabling after the wait lets the horizontal layout arrange the now-sized cards.
			m_cardsHorizontalLayoutGroup.enabled = true;

			LeanTween.alphaCanvas(canvasGroupPhase1, 1, 1);

			Debug.Log("<challenge> CURRENT EQ: " + currentEquation.first + " " + currentEquation.operatorType + " " + currentEquation.second + " = " + currentEquation.GetResponse());

			// Picks the singular or plural "left" phrase by the answer; FinalPhase uses it for
			// text and, outside English, for audio.
			left = currentEquation.GetResponse() == 1 ? "companion_very_good_there_is_left" : "companion_very_good_there_are_left";

			// Each activity builds its story text and matching clip sequence; the word order
			// differs between English and the other languages, so each case has two branches.
			switch (activitySlug)
			{

				case "MAT_VIS_1_Subtraction_Sets":
					// subject is kept for FinalPhase; "_f" selects the feminine "one" clip, and
					// English uses the plain clip.
					subject = currentEquation.GetResponse() == 1 ? "fruit" : "fruit_s";
					sex = "_f";
					if (DataController.lang == DataController.LANGUAGE.EN)
					{
						sex = "";
					}

					if (DataController.lang != DataController.LANGUAGE.EN)
					{
						UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_at_first_i_had") + " " + currentEquation.first + " " + DataController.instance.GetTextNameCharacter((currentEquation.first == 1 ? "fruit": "fruit_s")) + ", " + DataController.instance.GetTextActivities((currentEquation.second == 1) ? "companion_but_then_got_damaged" : "companion_but_then_were_damaged") + " " + currentEquation.second + " " + DataController.instance.GetTextNameCharacter((currentEquation.second == 1 ? "fruit": "fruit_s")) + ", " + DataController.instance.GetTextActivities("companion_how_many_fruits_left"));

						UIViewsController.instance.companionMsg.ShowMessage(0);

						// The coroutine waits for the whole clip sequence to finish before marking
						// objects, so the graying follows the spoken story.
						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
						aEnv,
						new AudioClip[] {
											soundsVfs.Get<AudioClip>("instructions/companion_at_first_i_had"),
											soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/one_singular" + sex : currentEquation.first.ToString()),
											soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/fruit" : "instructions/fruit_s"),
											soundsVfs.Get<AudioClip>((currentEquation.second == 1) ? "instructions/companion_but_then_got_damaged" : "instructions/companion_but_then_were_damaged"),
											soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/one_singular" + sex : currentEquation.second.ToString()),
											soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/fruit" : "instructions/fruit_s")
						},
						0
					));
					}
					else
					{
						UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_at_first_i_had") + " " + currentEquation.first + " " + DataController.instance.GetTextNameCharacter((currentEquation.first == 1 ? "fruit" : "fruit_s")).ToLower() + ", but " + currentEquation.second + " " + DataController.instance.GetTextNameCharacter((currentEquation.second == 1 ? "fruit" : "fruit_s")).ToLower() + " " + DataController.instance.GetTextActivities((currentEquation.second == 1) ? "companion_but_then_got_damaged" : "companion_but_then_were_damaged") + ". " + DataController.instance.GetTextActivities("companion_how_many_fruits_left"));

						UIViewsController.instance.companionMsg.ShowMessage(0);

						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] {
								soundsVfs.Get<AudioClip>("instructions/companion_at_first_i_had"),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/one_singular" + sex : currentEquation.first.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/fruit" : "instructions/fruit_s"),
								soundsVfs.Get<AudioClip>("instructions/companion_but"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/one_singular" + sex : currentEquation.second.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/fruit" : "instructions/fruit_s"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/companion_but_then_got_damaged" : "instructions/companion_but_then_were_damaged")
							},
							0
						));
					}

					// The first `second` objects are grayed and renamed "rotten"; the name is how
					// the counting coroutine skips them. Example: 5 - 2 marks indices 0 and 1.
					for (int i = 0; i < currentEquation.second; i++)
					{
						ColorizeExperience(expsg1[i], new Color32(192, 192, 192, 100), true);
						expsg1[i].name = "rotten";
					}

					// English and other languages order the question clips differently; both wait
					// for playback before cards become interactable.
					if (DataController.lang == DataController.LANGUAGE.EN)
					{
						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] { soundsVfs.Get<AudioClip>("instructions/companion_how_many" + sex), soundsVfs.Get<AudioClip>("instructions/companion_fine_fresh"), soundsVfs.Get<AudioClip>("instructions/fruit_s"), soundsVfs.Get<AudioClip>("instructions/companion_there_are_left") },
							0.5f
						));
					}
					else
					{
						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] { soundsVfs.Get<AudioClip>("instructions/companion_how_many" + sex), soundsVfs.Get<AudioClip>("instructions/fruit_s"), soundsVfs.Get<AudioClip>("instructions/companion_fine_fresh"), soundsVfs.Get<AudioClip>("instructions/companion_there_are_left") },
							0.5f
						));
					}
					break;

				case "MAT_VIS_2_Subtraction_Sets":
					// "_cl" picks the other-language noun and clip variants; English drops both
					// suffixes.
					string isCl = "_cl";
					if (DataController.lang == DataController.LANGUAGE.EN) {
						sex = "";
						isCl = "";
					}
					else
					{
						sex = "_f";
					}

					// Example: an answer of 1 gives "ball_cl" outside English and "ball" in
					// English.
					subject = currentEquation.GetResponse() == 1 ? "ball" + isCl : "ball_s" + isCl;

					if (DataController.lang == DataController.LANGUAGE.EN)
					{
						UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_at_first_i_had") + " " + currentEquation.first + " " + DataController.instance.GetTextNameCharacter((currentEquation.first == 1) ? "ball": "ball_s").ToLower() + ", but " + currentEquation.second + " " + DataController.instance.GetTextNameCharacter((currentEquation.second == 1) ? "ball" : "ball_s").ToLower() + " " + DataController.instance.GetTextActivities((currentEquation.second == 1) ? "companion_but_then_got_damaged" : "companion_but_then_were_damaged") + ". " + DataController.instance.GetTextActivities("companion_how_many_balls_left"));

						UIViewsController.instance.companionMsg.ShowMessage(0);

						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] {
								soundsVfs.Get<AudioClip>("instructions/companion_at_first_i_had"),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/one_singular" + sex : currentEquation.first.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "ball" : "ball_s"),
								soundsVfs.Get<AudioClip>("instructions/companion_but"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/one_singular" + sex : currentEquation.second.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "ball" : "ball_s"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/companion_but_then_got_damaged" : "instructions/companion_but_then_were_damaged")
							},
							0
						));
					}
					else
					{
						UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_at_first_i_had") + " " + currentEquation.first + " " + DataController.instance.GetTextNameCharacter(currentEquation.first == 1 ? "ball_cl" : "ball_s_cl") + ", " + DataController.instance.GetTextActivities("companion_but_then_i_lost") + " " + currentEquation.second + ", " + DataController.instance.GetTextActivities("companion_how_many_balls_left"));

						UIViewsController.instance.companionMsg.ShowMessage(0);

						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] {
								soundsVfs.Get<AudioClip>("instructions/companion_at_first_i_had"),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/one_singular"+sex : currentEquation.first.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "ball" + isCl : "ball_s" + isCl),
								soundsVfs.Get<AudioClip>("instructions/companion_but_then_i_lost"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/one_singular"+sex : currentEquation.second.ToString())
							},
							0
						));
					}

					// Removed balls are crossed out, halved in x scale and renamed "rotten".
					for (int i = 0; i < currentEquation.second; i++)
					{
						CrossOutExperience(expsg1[i], Color.red, 0.1f);
						expsg1[i].transform.localScale = new Vector3(expsg1[i].transform.localScale.x / 2, expsg1[i].transform.localScale.y, expsg1[i].transform.localScale.z);
						expsg1[i].name = "rotten";
					}

					yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
						aEnv,
						new AudioClip[] { soundsVfs.Get<AudioClip>("instructions/companion_how_many" + sex), soundsVfs.Get<AudioClip>("ball_s" + isCl), soundsVfs.Get<AudioClip>("instructions/companion_there_are_left") },
						0.5f
					));
					break;

				case "MAT_VIS_3_Subtraction_Sets":
					// Uses the same name index that built the objects, so the narration names what
					// is on screen.
					string expId = experiences[pickExperienceIndex];
					subject = currentEquation.GetResponse() == 1 ? expId : expId + "_s";
					sex = "";
					// These two names take the "_f" clip variant outside English; English always
					// uses "".
					if (expId == "ship_nave" || expId == "motorcycle")
					{
						sex = "_f";
					}

					if (DataController.lang == DataController.LANGUAGE.EN)
					{
						sex = "";
					}

					if (DataController.lang == DataController.LANGUAGE.EN)
					{
						UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_at_first_i_had") + " " + currentEquation.first + " " + DataController.instance.GetTextNameCharacter((currentEquation.first == 1 ? expId : expId + "_s")).ToLower() + ", but " + currentEquation.second + " " + DataController.instance.GetTextNameCharacter((currentEquation.second == 1 ? expId : expId + "_s")).ToLower() + " " + DataController.instance.GetTextActivities((currentEquation.second == 1 ? "companion_but_then_got_damaged" : "companion_but_then_were_damaged")) + ". " + DataController.instance.GetTextActivities("companion_how_many") + " " + DataController.instance.GetTextNameCharacter(expId + "_s") + " " + DataController.instance.GetTextActivities("companion_there_are_left"));

						UIViewsController.instance.companionMsg.ShowMessage(0);

						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] {
								soundsVfs.Get<AudioClip>("instructions/companion_at_first_i_had"),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/one_singular" + sex : currentEquation.first.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? expId : expId + "_s"),
								soundsVfs.Get<AudioClip>("instructions/companion_but"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/one_singular" + sex : currentEquation.second.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? expId : expId + "_s"),
								soundsVfs.Get<AudioClip>((currentEquation.second == 1) ? "instructions/companion_but_then_got_damaged" : "instructions/companion_but_then_were_damaged")
							},
							0
						));
					}
					else
					{
						UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_at_first_i_had") + " " + currentEquation.first + " " + DataController.instance.GetTextNameCharacter((currentEquation.first == 1 ? expId : expId + "_s")) + ", " + DataController.instance.GetTextActivities(currentEquation.second == 1 ? "companion_but_then_got_damaged" : "companion_but_then_were_damaged") + " " + currentEquation.second + ". " + DataController.instance.GetTextActivities("companion_how_many"+sex) + " " + DataController.instance.GetTextNameCharacter(expId + "_s") + " " + DataController.instance.GetTextActivities("companion_there_are_left"));

						UIViewsController.instance.companionMsg.ShowMessage(0);

						yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
							aEnv,
							new AudioClip[] {
								soundsVfs.Get<AudioClip>("instructions/companion_at_first_i_had"),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? "instructions/one_singular": currentEquation.first.ToString()),
								soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? expId : expId + "_s"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/companion_but_then_got_damaged" : "instructions/companion_but_then_were_damaged"),
								soundsVfs.Get<AudioClip>(currentEquation.second == 1 ? "instructions/one_singular" + sex : currentEquation.second.ToString())
							},
							0
						));
					}

					for (int i = 0; i < currentEquation.second; i++)
					{
						// Each removed object gets a smoke child on layer 14 at its centre, then a
						// red cross and the "rotten" name.
						GameObject smoke = Instantiate(smokePrefab, expsg1[i].transform);
						smoke.layer = 14;
						smoke.transform.localPosition = Vector3.zero;
						CrossOutExperience(expsg1[i], Color.red, 0.1f);
						expsg1[i].name = "rotten";
					}

					yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
						aEnv,
						new AudioClip[] { soundsVfs.Get<AudioClip>("instructions/companion_how_many" + sex), soundsVfs.Get<AudioClip>(currentEquation.first == 1 ? expId : expId + "_s"), soundsVfs.Get<AudioClip>("instructions/companion_there_are_left") },
						0.5f
					));
					break;

			}

			// Turning the grid off keeps it from moving cards while they are dragged.
			m_optionsGridLayoutGroup.enabled = false;

			// Cards only accept input after all narration has played.
			foreach (ChallengeNumberCardDrag cg in cardsInGame)
				cg.interactable = true;
		}
		

	}

	/// <summary>
	/// Builds the answer choices: the right answer plus four distinct random numbers, shuffled.
	/// </summary>
	List<int> CreateOptionsPool()
	{
		int response = currentEquation.GetResponse();

		List<int> pool = new List<int>();
		pool.Add(response);

		// At least 5 wide: countFrom 1 gives values 0 to 4, countFrom 11 gives 0 to 10, because
		// Random.Range excludes the upper bound.
		int range = countFrom < 5 ? 5 : countFrom;

		// The retry counter is shared by all four picks; past 1000 total retries the loop stops
		// and the last pick is added even if it repeats.
		int catchBreak = 0;
		for (int i = 0; i < 4; i++)
		{
			// Example with range 5 and answer 2: distinct picks from 0 to 4 other than 2 fill the
			// pool with 0, 1, 3 and 4.
			int rint = UnityEngine.Random.Range(0, range);
			while (pool.Contains(rint))
			{
				rint = UnityEngine.Random.Range(0, range);
				catchBreak++;
				if (catchBreak > 1000)
					break;
			}
			pool.Add(rint);
		}

		// After the loop the pool already holds 5 entries, so with answerAmount 5 this adds
		// nothing; larger answer counts get extra values above the answer.
		while (pool.Count < answerAmount)
		{
			pool.Add(UnityEngine.Random.Range(countFrom, countTo) + response);
		}

		// Shuffled so the right answer is not always first.
		MathUtils.Shuffle(pool);
		return pool;
	}

	/// <summary>
	/// Creates amt objects and spreads them around the container in a circle, adding them to the
	/// list for gid 1 or 2; other gids are created but not tracked.
	/// </summary>
	void CreateExperiencesCircle(int amt, Transform container, int gid)
	{
		// Also avoids dividing by zero in the integer division below.
		if (amt == 0)
			return;

		// 360 / amt is integer division before conversion to float: amt 7 gives 51, not 51.43, so
		// the steps do not close the circle exactly.
		float singleAngle = 360 / amt;
		float angle = singleAngle;

		for (int i = 0; i < amt; i++)
		{
			GameObject exp1 = CreateExperience(experiences[pickExperienceIndex], vfs, container, true);

			Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
			Vector3 pos = Vector3.zero;
			float distanceFromCenter = 0f;
			// The first object stays at the centre; later ones alternate between radius 0.55 for
			// odd and 0.35 for even indexes, each jittered by up to 0.05.
			if (i > 0)
			{
				distanceFromCenter = i % 2 == 0 ? 0.35f : 0.55f;
				distanceFromCenter += UnityEngine.Random.Range(-0.05f, 0.05f);
			}

			// The offset is added to wherever CreateExperience placed the object, along the angle
			// rotated about the z axis.
			pos = exp1.transform.position + (rot * Vector3.right) * distanceFromCenter;
			exp1.transform.position = pos;


			angle += singleAngle;

			// The list order matches creation order, which the "rotten" marking and counting rely
			// on.
			if (gid == 1)
				expsg1.Add(exp1);
			else if (gid == 2)
				expsg2.Add(exp1);
		}
	}

	/// <summary>
	/// Set in StartGame for each round and read by FinalPhase; subject may gain an "instructions/"
	/// prefix there.
	/// </summary>
	string subject = "";
	string left = "";
	string sex = "";
	/// <summary>
	/// Public phase marker; no method in this file changes it.
	/// </summary>
	public int currentPhase = 1;

	/// <summary>
	/// Runs after a right answer: speaks the result, swaps to the second panel, rebuilds the circle
	/// with only the remaining objects, pops them one by one, then starts the next round.
	/// </summary>
	IEnumerator FinalPhase()
	{

		if (DataController.lang == DataController.LANGUAGE.EN)
		{
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextCompanion("companion_i_have") + " " + currentEquation.GetResponse() + " " + DataController.instance.GetTextNameCharacter(subject).ToLower() + " " + DataController.instance.GetTextActivities(left) + ".");

			UIViewsController.instance.companionMsg.ShowMessage(0);

			// PLAY AUDIO
			if (subject == "fruit" || subject == "fruit_s")
			{
				// Fruit clips are stored under instructions/, while ball and vehicle clips are
				// looked up by name alone.
				subject = "instructions/" + subject;
			}

			yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
				aEnv,
				new AudioClip[] {
					soundsVfs.Get<AudioClip>("instructions/companion_i_have"),
					soundsVfs.Get<AudioClip>(currentEquation.GetResponse() == 1 ? "instructions/one_singular" + sex : currentEquation.GetResponse().ToString()),
					soundsVfs.Get<AudioClip>(subject),
					soundsVfs.Get<AudioClip>("instructions/companion_left")
				},
				0
			));
		}

		else
		{
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(left) + " " + currentEquation.GetResponse() + " " + DataController.instance.GetTextNameCharacter(subject).ToLower() + " " + DataController.instance.GetTextActivities("companion_fine_fresh") + ".");

			UIViewsController.instance.companionMsg.ShowMessage(0);

			// PLAY AUDIO
			if (subject == "fruit" || subject == "fruit_s")
			{
				subject = "instructions/" + subject;
			}

			yield return new WaitForSeconds(m_audioHelper.PlayAudioSequence(
				aEnv,
				new AudioClip[] {
					soundsVfs.Get<AudioClip>("instructions/" + left),
					soundsVfs.Get<AudioClip>(currentEquation.GetResponse() == 1 ? "instructions/one_singular" + sex : currentEquation.GetResponse().ToString()),
					soundsVfs.Get<AudioClip>(subject),
					soundsVfs.Get<AudioClip>("instructions/companion_fine_fresh")
				},
				0
			));
		}

		// A one-second pause after the spoken result before the message hides.
		yield return new WaitForSeconds(1f);

		UIViewsController.instance.companionMsg.HideMessageNow();

		// Plays the answer's number clip again as the second panel fades in.
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(currentEquation.GetResponse().ToString()));

		canvasGroupPhase1.alpha = 0;
		LeanTween.alphaCanvas(canvasGroupPhase2, 1, 1);

		// The old circle is cleared and a new one built with only the remaining count; Destroy is
		// deferred, so old and new objects share the container until the frame ends.
		foreach (Transform tc_1 in container3D_1)
			Destroy(tc_1.gameObject);

		expsg1 = new List<GameObject>();
		// Example: 5 - 2 rebuilds 3 objects, and uiTextFinalCount shows "3".
		CreateExperiencesCircle(currentEquation.GetResponse(), container3D_1, 1);

		uiTextFinalCount.text = currentEquation.GetResponse().ToString();

		fxSparkle.Play();

		// Each object animates 0.2 s after the one before it.
		foreach (GameObject exp in expsg1)
		{
			yield return new WaitForSeconds(0.2f);
			AnimateExperience(exp);
		}

		// The result stays for 3 s, fades out over 1 s, and the next round starts after
		// StartGame's 1.5 s delay.
		yield return new WaitForSeconds(3f);
		LeanTween.alphaCanvas(canvasGroupPhase2, 0, 1);
		StartCoroutine(StartGame(1.5f));

	}

	/// <summary>
	/// Speaks the number of a touched card; a clip named by the digits must exist in the sounds
	/// VFS.
	/// </summary>
	public void OnTouch(int value)
	{
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(value.ToString()));
	}

	/// <summary>
	/// Called by a card on a wrong drop; plays the error sound and, once per round, records both
	/// numbers of the equation as missed.
	/// </summary>
	public void OptionWrong(object[] param)
	{

		Debug.Log("<challenge> Wrong");

		aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));

		// Only numbers within the activity range are recorded. Example: MAT_VIS_2 with 7 - 0
		// records nothing, since 0 is below countFrom 6.
		if (!oneTime
			&& currentEquation.first >= countFrom
			&& currentEquation.second >= countFrom
			&& currentEquation.second <= countTo
			&& currentEquation.second <= countTo
		)
		{
			// Set before recording so later wrong drops in the same round do not repeat it.
			oneTime = true;
			ChallengeController.instance.SetOptionInCard(currentEquation.first.ToString(), false, slugAC);
			ChallengeController.instance.SetOptionInCard(currentEquation.second.ToString(), false, slugAC);
		}

	}

	/// <summary>
	/// Called with param[0] as the chosen number and param[1] as the card object; records success,
	/// disables all cards and hands control to FinalPhase.
	/// </summary>
	public void OptionRight(object[] param)
	{
		// Setting animating here blocks OnTouchedExperienceGroup during the final phase; the
		// counting coroutine is stopped by StopAllCoroutines below, and ClearGame clears the flag
		// when the next round starts.
		animating = true;

		// The cast requires a boxed int at index 0; any other type throws.
		int response = (int)param[0];

		correctCount++;

		((GameObject)param[1]).SendMessage("OnEndDragCallback", response);

		// Same range test as OptionWrong: 3 - 2 in MAT_VIS_1 records "3" and "2" as right.
		if (currentEquation.first >= countFrom
			&& currentEquation.second >= countFrom
			&& currentEquation.second <= countTo
			&& currentEquation.second <= countTo
)
		{
			ChallengeController.instance.SetOptionInCard(currentEquation.first.ToString(), true, slugAC);
			ChallengeController.instance.SetOptionInCard(currentEquation.second.ToString(), true, slugAC);
		}

		// Each right answer moves the level bar; StartGame's win check decides when the level
		// ends.
		ChallengeController.instance.leverBar.IncreaseLevelBar();

		aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
		// The success sound plays at once and a random congratulation follows after one second on
		// the same source.
		aEnv.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
		aEnv.PlayDelayed(1f);

		// Disabling the cards stops further drops during the final phase.
		foreach (ChallengeNumberCardDrag cg in cardsInGame)
			cg.interactable = false;

		// Stops the round coroutine and any counting coroutine, so their waits cannot resume into
		// the final phase.
		StopAllCoroutines();
		StartCoroutine(FinalPhase());
	}

	/// <summary>
	/// True while counting or in the final phase; blocks new counting starts and is cleared by
	/// ClearGame or at the end of counting.
	/// </summary>
	bool animating;

	/// <summary>
	/// Called when the player touches an object group; ignores touches while a count is running so
	/// two counts cannot overlap.
	/// </summary>
	public void OnTouchedExperienceGroup(int gid, int value)
	{
		if (animating)
			return;
		StartCoroutine(OnTouchedExperienceGroupCR(gid, value));
	}

	/// <summary>
	/// Counts the fresh objects aloud: walks the first `first` entries of expsg1, skips "rotten"
	/// ones and speaks 1, 2, 3 for the rest.
	/// </summary>
	IEnumerator OnTouchedExperienceGroupCR(int gid, int value)
	{
		animating = true;

		// Each count restarts from the first object.
		countg1 = 0;
		int countg = 0;

		// With no objects built it just speaks "0".
		if (expsg1.Count == 0)
		{
			aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("0"));
			animating = false;
			yield break;
		}

		// Relies on expsg1 holding at least `first` objects, which StartGame's circle guarantees
		// during a round.
		while(countg1 < currentEquation.first)
        {
            GameObject exp = expsg1[countg1];

            // Example for 5 - 2: indices 0 and 1 are skipped, indices 2, 3 and 4 speak "1", "2"
            // and "3".
            if (exp.name != "rotten")
            {
                aEnv.PlayOneShot(soundsVfs.Get<AudioClip>((countg + 1).ToString()));

                // The object grows to 1.3 times its scale and back over one ping-pong loop.
                LeanTween.scale(exp, exp.transform.localScale * 1.3f, 0.5f).setLoopPingPong(1);

                // A green check is attached to the counted object, moved onto its sphere, set to
                // the "Experience" layer and turned toward the first camera.
                GameObject go = Instantiate(circular_green_check, exp.transform);
                MathUtils.FixObjectIntoSphere(go);
                go.layer = LayerMask.NameToLayer("Experience");
                go.transform.LookAt(camExp_1.transform);
                go.transform.rotation = Quaternion.Euler(go.transform.localRotation.x-20, go.transform.localRotation.y, go.transform.localRotation.z);

                // countg tracks spoken numbers separately from countg1, so skipped objects do not
                // consume a number.
                countg++;

                // Pauses 1.1 s only after a counted object, so rotten ones are passed without
                // delay: three fresh objects take about 3.3 s.
                yield return new WaitForSeconds(1.1f);
            }
            countg1++;
        }

		// Lets the next touch start a new count.
		animating = false;
	}

}
