/*
 * A pattern-tracing challenge. The player picks a pattern card from a grid, and that choice fills
 * curveExps with animal experiences grouped by level. StartGame loads the Bezier path for the next
 * unpicked experience into the tracing component, which spawns snack dots as the player traces.
 * When the whole path is finished, Update walks the rendered animal along the flattened strokePath
 * one segment at a time, and then calls StartGame again to check for a level win. The back button
 * stops coroutines, clears all per-card state and shows the grid again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_KIN_VIS_Pattern_Trace_1 : Challenge
{
	/// <summary>
	/// Set in Awake, so it refers to the last instance that woke.
	/// </summary>
	public static Challenge_KIN_VIS_Pattern_Trace_1 instance;

	/// <summary>
	/// Filled by CardSelected with three entries per level. StartGame takes the first unpicked
	/// entry whose level equals currentLevel+1.
	/// </summary>
	public List<ExperienceInCurve>	 	curveExps = new List<ExperienceInCurve>();
	
	private List<string>			 	optionsGrid = new List<string>();
	/// <summary>
	/// Compared squared in onTracePoint: 0.05 gives a threshold of 0.0025 on sqrMagnitude.
	/// </summary>
	public float						minDotDistance = 0.05f;
	[Header("Challenge")]
	public DynamicFreeTracing			dynamic;
	public GameObject					funnyDotPrefab;
	public Transform					dotsContainer;
	public AudioClip					dotScreamClip;

	/// <summary>
	/// Dots spawned since the last stroke verdict. A right stroke only forgets them, leaving them
	/// in the scene; an immediately wrong stroke flies them away and destroys them.
	/// </summary>
	private List<GameObject>			addedDots = new List<GameObject>();
	/// <summary>
	/// All sampled routes flattened in order. Update interpolates between indices ppCurrent and
	/// ppNext.
	/// </summary>
	private List<Vector2>				strokePath = new List<Vector2>();
	/// <summary>
	/// At a multiplier of 1, moveExpTime rises by about 6.5 per second, so each segment takes
	/// roughly 0.15 s.
	/// </summary>
	private float						experienceMovementSpeed = 6.5f;
	/// <summary>
	/// Kept one ahead of ppCurrent; both are reset together in ClearGame.
	/// </summary>
	private int							ppNext = 1;

	public Transform			experienceContainer;
	public Camera				renderExpCamera;
	public RawImage				renderExpImage;
	public Image				expGoalImage;
	public UIParticleSystemFX	uiParticleSystem;
	public ExperienceInCurve	currentCurveExp;
	public ExperienceStrokeColor[]		strokeColors;

	[Header("Grid")]
	public UIGridGeneric				gridGeneric;
	public string						selectedOption = "";
	public RectTransform				viewPortRect;
	private CanvasGroup					m_canvasGroupGenericGrid;

	[Header("Buttons")]
	public GameObject[]					buttonExit;
	public GameObject					buttonBack;
	private Vector2						lastDotPoint;
	/// <summary>
	/// Canvas diagonal, used as the distance from the origin where dots appear and where they fly
	/// off to.
	/// </summary>
	private float                       cradius;
	private Image						m_dotImage;
	private RectTransform				m_renderExpImageRect;
	private RectTransform				m_renderGoalImageRect;
	private AudioClip					m_audioSnack;
	private AudioHelper					m_audioHelper;

	private List<GameObject>	locksList = new List<GameObject>();
	private List<Transform>		cardOrderInGrid = new List<Transform>();

	private NorriRex.Level[] 	challengeLevels;
	private int[]              			challengeLevelsOptions;
	private NorriRex.Level   	level;

	private VFS							vfs;
	private VFS							soundsVfs;
	private GameObject					obj3d;
	/// <summary>
	/// Half the canvas width. It sizes the render image (ratio*2), the goal image (ratio*0.25) and
	/// the dot scale (ratio/250), and it sets w in CardSelected.
	/// </summary>
	private float						ratio;
	private string						slugAC;
	/// <summary>
	/// Lerp parameter for the current segment, from 0 to 1.
	/// </summary>
	private float						moveExpTime;
	private int							ppCurrent;
	private int							currentLevel;
	/// <summary>
	/// Carried from card to card in HandleLocks, so each card's lock depends on the stars of the
	/// card before it.
	/// </summary>
	private bool						lockEverythingAfter;

	void Awake() 
	{
		instance = this;
		m_audioHelper = GetComponent<AudioHelper>();
		m_renderExpImageRect = renderExpImage.GetComponent<RectTransform>();
		m_renderGoalImageRect = expGoalImage.GetComponent<RectTransform>();
		m_dotImage = funnyDotPrefab.GetComponentInChildren<Image>();
		// The added CanvasGroup lets HandleActionCX block further card taps once a card is chosen.
		m_canvasGroupGenericGrid = gridGeneric.gameObject.AddComponent<CanvasGroup>();
	}

	void Start () 
	{
		vfs = new VFS();
		soundsVfs = new VFS();

		// With the bundle manager present, assets are searched in the language folder and the
		// root. Otherwise local AssetBundle folders for this challenge, shared objects and object
		// names are used.
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			soundsVfs.useAB = true;

			//GameObjects
			vfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
			vfs.AddLocation("/");
			//Sounds
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
			soundsVfs.AddLocation("/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("/Sounds/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Objects/");
			vfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Pattern_Trace_1/");	
			vfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Pattern_Trace_1/"+DataController.lang.ToString().ToUpper()+"/");
			soundsVfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Pattern_Trace_1/"+DataController.lang.ToString().ToUpper()+"/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Challenges/KIN_VIS_Pattern_Trace_1/Sounds/");
			soundsVfs.AddLocation("AssetBundle/Objects Names/"+DataController.lang.ToString().ToUpper()+"/");
		}

		Challenge.complexity = Challenge.TypeComplexity.Low;

		GetSizesCanvas( gameObject );		

		//Setting 			
		UIViewsController.instance.companionMsg.SetBannerBlueColours();

		// Example: a canvas 1000 wide gives ratio 500, a render image 1000×1000 and a goal image
		// 125×125.
		ratio = widthCanvas / 2;
		ShowGrid();		
	}
	/// <summary>
	/// Moves the experience image only while the current experience is in the moving state, which
	/// OnCorrect sets and OnAnimationComplete ends.
	/// </summary>
	void Update()
	{
		if(currentCurveExp == null)
			return;

		if(currentCurveExp.animationState == ExperienceInCurve.AnimStateEIC.moving)
		{
			if(moveExpTime < 1)
			{
				moveExpTime += Time.deltaTime * experienceMovementSpeed * currentCurveExp.animationSpeedMultiplier;
			}
			else
			{
				// With 31 path points, ppCurrent stops at 29 and ppNext at 30. The next time
				// moveExpTime reaches 1, the animation completes instead of advancing.
				if(ppCurrent < strokePath.Count-2)
				{
					ppCurrent++;
					ppNext++;
				}
				else
				{
					OnAnimationComplete();
				}
				moveExpTime = 0;
			}
			// Vector2.Lerp clamps its parameter, so a frame that pushes moveExpTime past 1 lands
			// exactly on the next point.
			m_renderExpImageRect.position = Vector2.Lerp( dynamic.Canvas2World(strokePath[ppCurrent]),dynamic.Canvas2World(strokePath[ppNext]),moveExpTime );
		}
	}

	public void CardSelected( string option)
	{
		// Crunchy is the default snack sound; the two sine options replace it with bubble below.
		m_audioSnack = soundsVfs.Get<AudioClip>("crunchy");
		dynamic.gameObject.SetActive(true);
		currentLevel = 0;

		// A quarter of the canvas width, used for the start and goal offsets. Example: ratio 500
		// gives w 250.
		float w = (ratio*1f)/2;
		float rbasico = 0.1f;
		float rintermedio = 0.09f;
		float ravanzado = 0.08f;
		
        // Each case sets the slug reported for the card, the levels shown on the level bar, and
        // three experiences per level with falling values 0.1, 0.09 and 0.08. StartGame uses a
        // level's entries in list order, one per round, so the later ones are used only while the
        // level is not yet won.
        switch (option)
        {
			case "flat_1":
				slugAC = "UAC_PT1";
				challengeLevels = new NorriRex.Level[] {new NorriRex.Level(1,3)};
				curveExps.Add(new ExperienceInCurve(1,"dog","flat_1",new Vector2(-w,0),new Vector2(w,0),rbasico,7,0));
				curveExps.Add(new ExperienceInCurve(1,"dog","flat_1",new Vector2(-w,0),new Vector2(w,0),rintermedio,7,0));
				curveExps.Add(new ExperienceInCurve(1,"dog","flat_1",new Vector2(-w,0),new Vector2(w,0),ravanzado,7,0));
			break;
			case "flat_2":
				slugAC = "UAC_PT2";
				challengeLevels = new NorriRex.Level[] {new NorriRex.Level(1,3)};
				curveExps.Add(new ExperienceInCurve(1,"cat","flat_2",new Vector2(0,w),new Vector2(0,-w),rbasico,4,3,180));
				curveExps.Add(new ExperienceInCurve(1,"cat","flat_2",new Vector2(0,w),new Vector2(0,-w),rintermedio,4,3,180));
				curveExps.Add(new ExperienceInCurve(1,"cat","flat_2",new Vector2(0,w),new Vector2(0,-w),ravanzado,4,3,180));
			break;
			case "square_1":
				slugAC = "UAC_PT3";
				challengeLevels = new NorriRex.Level[] {
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
					new NorriRex.Level(3,3),
					new NorriRex.Level(4,3)
				};
				curveExps.Add(new ExperienceInCurve(1,"monkey","square_1",new Vector2(0,w),new Vector2(w,0),rbasico,4,0,140));
				curveExps.Add(new ExperienceInCurve(1,"monkey","square_1",new Vector2(0,w),new Vector2(w,0),rintermedio,4,0,140));
				curveExps.Add(new ExperienceInCurve(1,"monkey","square_1",new Vector2(0,w),new Vector2(w,0),ravanzado,4,0,140));
				
				curveExps.Add(new ExperienceInCurve(2,"monkey","square_2",new Vector2(-w,0),new Vector2(0,w), rbasico,4,0,60));
				curveExps.Add(new ExperienceInCurve(2,"monkey","square_2",new Vector2(-w,0),new Vector2(0,w), rintermedio,4,0,60));
				curveExps.Add(new ExperienceInCurve(2,"monkey","square_2",new Vector2(-w,0),new Vector2(0,w), ravanzado,4,0,60));
				
				curveExps.Add(new ExperienceInCurve(3,"monkey","square_3",new Vector2(0,-w),new Vector2(0,w), rbasico,4,0,60));
				curveExps.Add(new ExperienceInCurve(3,"monkey","square_3",new Vector2(0,-w),new Vector2(0,w), rintermedio,4,0,60));
				curveExps.Add(new ExperienceInCurve(3,"monkey","square_3",new Vector2(0,-w),new Vector2(0,w), ravanzado,4,0,60));
				
				curveExps.Add(new ExperienceInCurve(4,"monkey","square_4",new Vector2(0,w), new Vector2(0,w), rbasico,4,0,90));
				curveExps.Add(new ExperienceInCurve(4,"monkey","square_4",new Vector2(0,w), new Vector2(0,w), rintermedio,4,0,90));
				curveExps.Add(new ExperienceInCurve(4,"monkey","square_4",new Vector2(0,w), new Vector2(0,w), ravanzado,4,0,90));
			break;
			case "saw_1":
				slugAC = "UAC_PT4";
				challengeLevels = new NorriRex.Level[] {
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
					new NorriRex.Level(3,3),
					new NorriRex.Level(4,3)
				};

				curveExps.Add(new ExperienceInCurve(1,"rabbit", "saw_1",new Vector2(-w,0),new Vector2(w,0), rbasico,3,0,90));
				curveExps.Add(new ExperienceInCurve(1,"rabbit", "saw_1",new Vector2(-w,0),new Vector2(w,0), rintermedio,3,0,90));
				curveExps.Add(new ExperienceInCurve(1,"rabbit", "saw_1",new Vector2(-w,0),new Vector2(w,0), ravanzado,3,0,90));
				
				curveExps.Add(new ExperienceInCurve(2,"rabbit", "saw_2",new Vector2(-w,0),new Vector2(w,0), rbasico,3,0,90));
				curveExps.Add(new ExperienceInCurve(2,"rabbit", "saw_2",new Vector2(-w,0),new Vector2(w,0), rintermedio,3,0,90));
				curveExps.Add(new ExperienceInCurve(2,"rabbit", "saw_2",new Vector2(-w,0),new Vector2(w,0), ravanzado,3,0,90));
				
				curveExps.Add(new ExperienceInCurve(3,"rabbit", "saw_3",new Vector2(-w,0),new Vector2(w,0), rbasico,3,0,90));
				curveExps.Add(new ExperienceInCurve(3,"rabbit", "saw_3",new Vector2(-w,0),new Vector2(w,0), rintermedio,3,0,90));
				curveExps.Add(new ExperienceInCurve(3,"rabbit", "saw_3",new Vector2(-w,0),new Vector2(w,0), ravanzado,3,0,90));
				
				curveExps.Add(new ExperienceInCurve(4,"rabbit", "saw_4",new Vector2(0,-w),new Vector2(0,-w), rbasico,3,0,90));
				curveExps.Add(new ExperienceInCurve(4,"rabbit", "saw_4",new Vector2(0,-w),new Vector2(0,-w), rintermedio,3,0,90));
				curveExps.Add(new ExperienceInCurve(4,"rabbit", "saw_4",new Vector2(0,-w),new Vector2(0,-w), ravanzado,3,0,90));
			break;
			case "sine_1":
				slugAC = "UAC_PT5";
				challengeLevels = new NorriRex.Level[] {
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
				};
				m_audioSnack = soundsVfs.Get<AudioClip>("bubble");

				curveExps.Add(new ExperienceInCurve(1,"fish", "sine_1",new Vector2(-w,0),new Vector2(w,0), rbasico,0,1,90, 1.5f));
				curveExps.Add(new ExperienceInCurve(1,"fish", "sine_1",new Vector2(-w,0),new Vector2(w,0), rintermedio,0,1,90, 1.5f));
				curveExps.Add(new ExperienceInCurve(1,"fish", "sine_1",new Vector2(-w,0),new Vector2(w,0), ravanzado,0,1,90, 1.5f));
				

				curveExps.Add(new ExperienceInCurve(2,"fish", "sine_2",new Vector2(0,-w),new Vector2(0,-w), rbasico,0,1,90, 4f));
				curveExps.Add(new ExperienceInCurve(2,"fish", "sine_2",new Vector2(0,-w),new Vector2(0,-w), rintermedio,0,1,90, 4f));
				curveExps.Add(new ExperienceInCurve(2,"fish", "sine_2",new Vector2(0,-w),new Vector2(0,-w), ravanzado,0,1,90, 4f));
				
			break;

			case "sine_3":
				slugAC = "UAC_PT6";
				challengeLevels = new NorriRex.Level[] {
					new NorriRex.Level(1,3),
					new NorriRex.Level(2,3),
				};
				m_audioSnack = soundsVfs.Get<AudioClip>("bubble");

				curveExps.Add(new ExperienceInCurve(1,"shark", "sine_3",new Vector2(0,w),new Vector2(0,-w), rbasico,1,3,180));
				curveExps.Add(new ExperienceInCurve(1,"shark", "sine_3",new Vector2(0,w),new Vector2(0,-w), rbasico,1,3,180));
				curveExps.Add(new ExperienceInCurve(1,"shark", "sine_3",new Vector2(0,w),new Vector2(0,-w), rintermedio,1,3,180));
				
				curveExps.Add(new ExperienceInCurve(2,"shark", "sine_4",new Vector2(0,w),new Vector2(0,-w), rbasico,1,3,180,3f));
				curveExps.Add(new ExperienceInCurve(2,"shark", "sine_4",new Vector2(0,w),new Vector2(0,-w), rbasico,1,3,180,3f));
				curveExps.Add(new ExperienceInCurve(2,"shark", "sine_4",new Vector2(0,w),new Vector2(0,-w), rintermedio,1,3,180,3f));
				
			break;
		}


		ChallengeController.instance.challengeInitiated = true;		
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		// Level index 0 matches the reset of currentLevel above.
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels,0,false);


		// The camera and the raw image share one render texture, so the 3D animal appears inside
		// the UI.
		var texture = vfs.Get<RenderTexture>("textures/experience_in_UI");
		renderExpCamera.targetTexture = texture;
		renderExpImage.texture = texture;
		
		ShowExitButton(false);
		m_renderExpImageRect.sizeDelta = new Vector2(ratio*2, ratio*2);
		m_renderGoalImageRect.sizeDelta = new Vector2(ratio*0.25f, ratio*0.25f);

		// Removes dots and models left from an earlier round before the first StartGame runs after
		// a 1 s delay.
		ClearGame();

		StartCoroutine( StartGame(1f) );
	}

	/// <summary>
	/// Resets path playback and destroys the children of the dot and experience containers. Only
	/// clearEverything (used by the back button) also drops the experiences, so the next card
	/// starts with an empty list.
	/// </summary>
	private void ClearGame(bool clearEverything = false)
	{
		moveExpTime = 0;
		ppCurrent = 0;
		ppNext = 1;
		strokePath = new List<Vector2>();

		addedDots.Clear();
		addedDots = new List<GameObject>();

		foreach (Transform t in dotsContainer)
		{
			Destroy(t.gameObject);
		}

		foreach (Transform t in experienceContainer)
		{
			Destroy(t.gameObject);
		}

		if(clearEverything)
		{
			currentCurveExp = null;
			curveExps = new List<ExperienceInCurve>();
		}
	}

	/// <summary>
	/// Runs at the start of each card and after each completed animation. It first checks whether
	/// the current level is won, then sets up the next experience.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
	{
		// Read before the delay, so the win check below uses the level that was current when the
		// coroutine began.
		level = challengeLevels[currentLevel];		
		
		//Esperar a que el companion termine
		
		yield return new WaitForSeconds(startDelay);
		//Hidden the grid of options
		gridGeneric.ShowGrid(false);
		ClearGame();

		if (level.CheckIfWin())
		{
			UIViewsController.instance.companionMsg.HideMessageNow();
			currentLevel++;
			// With four levels, winning the level at index 3 sets currentLevel to 4 and finishes
			// the challenge. No further experience is then set up.
			if (currentLevel >= challengeLevels.Length)
			{
				Debug.Log("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}

			ChallengeController.instance.HideUICanvas();

			SetCameraElements3DInLevelCompleted ( currentLevel, GetComponent<Canvas>() );			
			yield return new WaitForSeconds( Challenge.timeShowLevelCompleted );
			FinishLevelCompleted( GetComponent<Canvas>(), currentLevel );			
		}

		if (!ChallengeController.instance.finishChallenge)
		{
			ChallengeController.instance.ShowUICanvas();

			int iFil = 0;
			foreach (ExperienceInCurve curveExp in curveExps)
			{
				// Writing picked through curveExps[iFil] marks the same entry as curveExp, since
				// iFil counts the loop position.
				if(curveExp.level == (currentLevel+1) && !curveExp.picked)
				{
					curveExps[iFil].picked = true;
					currentCurveExp = curveExp;
					break;
				}
				iFil++;
			}

			if(currentCurveExp == null)
				yield break;


			currentCurveExp.animationState = ExperienceInCurve.AnimStateEIC.idle;
			
			// If several colour entries share the id, the last one wins.
			foreach (ExperienceStrokeColor esc in strokeColors)
			{
				if(esc.id == currentCurveExp.id)
				{
					dynamic.colorStroke = esc.color;
				}
			}

			// Path files sit under Resources by pattern name and are sampled with 10 points per
			// Bezier segment.
			TextAsset curveText = Resources.Load("Challenges/Patterns/Roads/"+currentCurveExp.pattern) as TextAsset;
			var curveRoutes = LoadCurve( curveText.text,10 );
			for (int i = 0; i < curveRoutes.GetLength(0); i++)
			{
				for (int ii = 0; ii < curveRoutes[i].Length; ii++)
				{
					strokePath.Add(curveRoutes[i][ii]);	
				}
			}
			
			//Patterns textures have the same name as the pattern.
			dynamic.StartDrawing(curveRoutes, vfs.Get<Texture2D>("textures/"+currentCurveExp.pattern));
			dynamic.maxError = currentCurveExp.maxError;
			// Finishing the whole path triggers OnCorrect. Wrong and right strokes drive the card
			// result and the dot bookkeeping.
			dynamic.onPathFinishCallback = () => {OnCorrect();};
			dynamic.onStrokeWrongCallback = OnError;
			dynamic.onStrokeRightCallback = () => 
			{ 
				addedDots.Clear();
			};

			var canvasRect = GetComponent<RectTransform>();
			float w = canvasRect.rect.width;
			float h = canvasRect.rect.height;
			// Example: a 1920×1080 canvas gives about 2203, far enough to start dots off screen.
			cradius = Mathf.Sqrt(w*w + h*h);
			dynamic.onStrokeImmediateWrongCallback = () =>
			{
				foreach(GameObject go in addedDots)
				{
					StartCoroutine(SceneUtils.MoveObject(go, UnityEngine.Random.rotation * Vector3.left * cradius, 0.4f, () => 
					{
						Destroy(go);
					}));
				}
				addedDots.Clear();
			};

			// A dot is added only when the traced point is more than minDotDistance from the last
			// dot. It starts at a random direction at cradius and flies to the traced point in 0.4
			// s with a randomized pitch and volume.
			dynamic.onTracePoint = (point) =>
			{
				if((point - lastDotPoint).sqrMagnitude > minDotDistance*minDotDistance)
				{
					lastDotPoint = point;
					var go = new GameObject();
					go.transform.SetParent(dotsContainer);
					go.transform.position = UnityEngine.Random.rotation * Vector3.left * cradius;
					var dotgo = GameObject.Instantiate(funnyDotPrefab);
					dotgo.transform.SetParent(go.transform);
					dotgo.transform.localPosition = Vector3.zero;
					dotgo.transform.localScale = Vector2.one * (ratio/250);
					dotgo.AddComponent<FunnyDot>();

					if (dynamic == null)
						Debug.Log("<challenge> - Dynamic NULL");
					
					if (go == null)
						Debug.Log("<challenge> - pf NULL");

					StartCoroutine(SceneUtils.MoveObject(go, dynamic.Canvas2World(point), 0.4f, null));
					var audiosource = go.AddComponent<AudioSource>();
					audiosource.clip = dotScreamClip;
					audiosource.pitch = UnityEngine.Random.Range(1.0f, 1.6f);
					audiosource.volume = UnityEngine.Random.Range(0.2f, 0.4f);
					audiosource.Play();
					addedDots.Add(go);
				}
			};

			// The model is placed in experienceContainer, so the next ClearGame destroys it. Only
			// the shark is tilted 45 degrees on X.
			obj3d = CreateExperience(currentCurveExp.id, vfs, experienceContainer, true);
			float shy = 0;
			if (currentCurveExp.id == "shark")
				shy = 45;
			
			obj3d.transform.localRotation = Quaternion.Euler (shy, currentCurveExp.rotation, 0f);

			// The animal starts at the first path point and the goal sits at the last one, each
			// shifted by the experience's own offset.
			Vector2 startPos = dynamic.Canvas2World(strokePath[0]);
			startPos += currentCurveExp.startOffset;
			m_renderExpImageRect.position = startPos;

			Vector2 lastPoint = dynamic.Canvas2World(strokePath[strokePath.Count-1]);
			lastPoint += currentCurveExp.goalOffset;
			expGoalImage.gameObject.GetComponent<RectTransform>().position = lastPoint;
			expGoalImage.sprite = vfs.Get<Sprite>("textures/goals/" + currentCurveExp.id);
			expGoalImage.preserveAspect = true;

			// m_dotImage belongs to the prefab, so the new snack sprite shows on dots instantiated
			// after this point.
			m_dotImage.sprite = vfs.Get<Sprite>("textures/snacks/" + currentCurveExp.id);
			m_dotImage.preserveAspect = true;

			UIViewsController.instance.companionMsg.SetLinesByLeght (DataController.instance.GetTextActivities ("companion_help_to_the_animal") + ".");
			UIViewsController.instance.companionMsg.ShowMessage (0, false);

			aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_help_to_the_animal");
			aEnv.Play();
		}
	}

	/// <summary>
	/// Reads a path text. The first token is skipped, then comes a curve count; each curve gives a
	/// segment count n followed by n*4 x,y pairs, taken as cubic Bezier control points p0..p3 per
	/// segment. Curves with n of 0 are skipped, so the result can hold fewer routes than the count.
	/// </summary>
	public static Vector2[][] LoadCurve(string source, int resolution)
	{
		StringTokenReader reader = new StringTokenReader(source);

		reader.ReadNext();

		int controlId = reader.ReadInt();

		List<Vector2[]> completeCurve = new List<Vector2[]>();

		for (int k = 0; k < controlId; k++)
		{
			int n = reader.ReadInt();
			if (n == 0)
				continue;

			Vector2[] points = new Vector2[n * 4];
			for (int i = 0; i < n * 4; i++)
				points[i] = new Vector2(reader.ReadFloat(), reader.ReadFloat());

			List<Vector2> curve = new List<Vector2>();

			// Each segment is sampled at u = 0, 1/resolution, … up to but not including 1.
			// Example: n=2 and resolution 10 give 20 samples, plus the final point appended below,
			// for 21.
			for (int i = 0; i < n * 4; i += 4)
			{
				var p0 = points[i];
				var p1 = points[i + 1];
				var p2 = points[i + 2];
				var p3 = points[i + 3];

				//Enrich curve
				for (int j = 0; j < resolution; j++)
				{
					float u = (float)j / resolution;
					float t = 1 - u;
					// Cubic Bernstein form with t = 1-u. At u=0 it returns p0, so a segment's end
					// point appears only as the next segment's start.
					curve.Add(p0 * (t * t * t) +
								  p1 * (t * t * u * 3) +
								  p2 * (t * u * u * 3) +
								  p3 * (u * u * u));
				}
			}

			//Pass last value
			curve.Add(points[points.Length - 1]);
			completeCurve.Add(curve.ToArray());
		}

		return completeCurve.ToArray();
	}

	/// <summary>
	/// Called when the full path is traced: plays particles, starts the animal animation and
	/// switches Update into moving the image along strokePath.
	/// </summary>
	public void OnCorrect()
	{
        Debug.Log("<challenge> - OnCorrect()");
		uiParticleSystem.Play();
		AnimateExperience(obj3d, currentCurveExp.animationId, true);
		currentCurveExp.animationState = ExperienceInCurve.AnimStateEIC.moving;

		ChallengeController.instance.SetOptionInCard(currentCurveExp.pattern, true, slugAC);
	}

	public void OnError()
	{
        Debug.Log("<challenge> - OnError()");
		// Reports failure only once a card and experience are set, so errors before setup are
		// ignored.
		if(currentCurveExp != null && currentCurveExp.pattern != null && !string.IsNullOrEmpty(slugAC))
			ChallengeController.instance.SetOptionInCard(currentCurveExp.pattern, false, slugAC);
	}
	
	/// <summary>
	/// Removes the oldest dot. For sine_1 it also removes the next two when at least two remain.
	/// Example: 5 dots drop to 4, then to 2.
	/// </summary>
	public void OnEatenSnack()
	{
		if(addedDots.Count > 0)
		{
			Destroy(addedDots[0].gameObject);
			addedDots.RemoveAt(0);
		}
		
		if(selectedOption == "sine_1" && addedDots.Count > 1)
		{
			Destroy(addedDots[0].gameObject);
			Destroy(addedDots[1].gameObject);
			addedDots.RemoveRange(0, 2);
		}

		sounds[0].pitch = UnityEngine.Random.Range(0.8f, 1.3f);
		sounds[0].PlayOneShot(m_audioSnack);

	}

	/// <summary>
	/// Reached from Update after the last segment. The complete state stops the movement, and
	/// StartGame after 3 s runs the level-win check.
	/// </summary>
	public void OnAnimationComplete()
	{
		aEnv.clip = 
			ChallengeController.instance.GetAudioClipRandomCongratulation();
		aEnv.Play ();
		
		currentCurveExp.animationState = ExperienceInCurve.AnimStateEIC.complete;
		AnimateExperience(obj3d, currentCurveExp.animationIdGoal, true);

		ChallengeController.instance.leverBar.IncreaseLevelBar();
		StartCoroutine( StartGame(3f) );
	}

	public void OnBackButtonPress()
	{
        // Stopped first so a pending StartGame or dot flight cannot act on the state cleared
        // below.
        StopAllCoroutines();
		dynamic.gameObject.SetActive(false);

		ChallengeController.instance.leverBar.ResetLevelBar();
        ChallengeController.instance.leverBar.ResetLevelBarAll();
        ChallengeController.instance.leverBar.HideLevelBar();

		ShowGrid();

		ClearGame(true);
	}

	public void OnAnimalTouch()
	{
		// Plays the animal's clip only when the environment source is idle, so it never cuts off
		// instructions.
		if(!aEnv.isPlaying)
			aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(currentCurveExp.id));
	}

	#region Load Grid
    /// <summary>
    /// True shows the exit buttons and hides back; false does the opposite. Null entries in
    /// buttonExit are skipped.
    /// </summary>
    private void ShowExitButton(bool h)
    {
		UIViewsController.instance.ShowButtonsExit(h);
		foreach (GameObject b in buttonExit) {
			if(b != null)
				b.SetActive(h);
		}
		
        buttonBack.SetActive(!h);
	}

	private void ShowGrid()
	{        
		ShowExitButton(true);
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_select_an_activity_and_follow_instructions"));
		UIViewsController.instance.companionMsg.ShowMessage();

		UIViewsController.instance.ShowButtonsExit(true);

		aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_select_an_activity_and_follow_instructions");
		aEnv.Play();

		// Both lists are in the same order, pairing UAC_PT1 with flat_1 through UAC_PT6 with
		// sine_3, matching the slugAC set per option in CardSelected.
		gridGeneric.specificACs = new List<string>{"UAC_PT1", "UAC_PT2", "UAC_PT3", "UAC_PT4", "UAC_PT5", "UAC_PT6" };
		optionsGrid = new List<string>{"flat_1", "flat_2", "square_1", "saw_1","sine_1","sine_3" };
		// Pushes the grid viewport down by 1.5 times the companion banner height so the banner
		// does not cover the cards.
		float gridBannerTop = UIViewsController.instance.companionMsg.bannerMessage.rect.height * 1.5f;
		viewPortRect.anchoredPosition = new Vector2 (0f, -gridBannerTop);
		// Re-enabled here because HandleActionCX disables it when a card is chosen.
		m_canvasGroupGenericGrid.interactable = true;
		gridGeneric.ShowGrid();		

		SetInfoGrid(TYPE_GRID.Other);
	}

	private void SetInfoGrid(TYPE_GRID typeGrid)
	{
		gridGeneric.letterColor = Color.black;
		// Card images are loaded as textures named after each option, in grid order.
		gridGeneric.SetImgs(GetImageLetters(optionsGrid));
		gridGeneric.BuildGrid(optionsGrid, HandleActionCX, typeGrid, "", true, false, false, false);
	}


	public List<Sprite> GetImageLetters(List<string> letters)
	{
		List<Sprite> imgs = new List<Sprite>();

		if (letters == null)
			Debug.LogError("<challenge> - NULL");

		foreach (string letter in letters)
		{
			imgs.Add(vfs.Get<Sprite>("textures/" + letter));
		}

		return imgs;
	}

	private void HandleActionCX(string option)
	{
		// Stops the grid instructions and records the option that OnEatenSnack checks for sine_1.
		aEnv.Stop ();
		aEnv.PlayOneShot(soundsVfs.Get<AudioClip>("selected"));
		m_canvasGroupGenericGrid.interactable = false;
        UIViewsController.instance.companionMsg.HideMessageNow();
        Debug.Log("<challenge> - " + option);
		selectedOption = option;
		CardSelected(option);
	}
	#endregion

	#region Grid Stars and locks
	/// <summary>
	/// The first call records card order by walking each row of the grid content; later calls reuse
	/// that order. Lock overlays from the previous pass are destroyed before new ones are added.
	/// </summary>
	private void RefreshStarsAndLocks()
	{
		Debug.Log("<grid><stars> = RefreshStarsAndLocks()");
		lockEverythingAfter = false;

		foreach (GameObject go in locksList)
		{
			Destroy(go);
		}
		locksList = new List<GameObject>();

		if(cardOrderInGrid.Count == 0)
		{
			//first time
			foreach(Transform row in gridGeneric.contenScrollView)
			{
				foreach(Transform card in row)
				{
					cardOrderInGrid.Add(card);
					HandleLocks(card);
				}
			}

		}
		else
		{
			//refreshin
			foreach(Transform card in cardOrderInGrid)
			{
				HandleLocks(card);
			}					
		}
	}

	/// <summary>
	/// A card with zero stars is locked only when the card before it had zero or one star; the
	/// first card is never locked because the flag starts false. Example: stars 2,0,0 leave the
	/// second card open and lock the third.
	/// </summary>
	private void HandleLocks(Transform card)
	{
		UIGridGenericCard cgc = card.GetComponent<UIGridGenericCard>();
		int ns = cgc.starsNumber;
		Debug.Log("<grid><stars> = HandleLocks() ns: " + ns);
		if(ns == 0)
		{
			//AddLock
			if(lockEverythingAfter)
			{	
				cgc.GetComponent<Button>().interactable = false;
				var lockobj = GameObject.Instantiate(vfs.Get<GameObject>("prefabs/CardLocked", true), card);
				var rect = lockobj.GetComponent<RectTransform>();
				var rectCard = card.GetComponent<RectTransform>();
				rect.anchoredPosition3D = Vector3.zero;

				rect.sizeDelta = rectCard.sizeDelta;

				locksList.Add(rect.gameObject);
			}
			lockEverythingAfter = true;
		}
		else if(ns > 0)
		{
			lockEverythingAfter = false;
			if(ns < 2)
			{
				lockEverythingAfter = true;
			}

			// Integer division before the float conversion: 1, 2 and 3 stars give 33, 66 and 100.
			float starP = (ns * 100) / 3;

			cgc.SetStars(starP);
		}
	}
	#endregion
}
