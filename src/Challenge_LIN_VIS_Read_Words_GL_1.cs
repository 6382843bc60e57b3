/*
 * Runs a sequence of rounds in which the player drags one of two word options onto a picture; the
 * rounds come from a hard-coded WordGL list grouped by level. Start builds the asset lookups, the
 * level table and the layout sizes. StartGame then clears the board, checks whether the current
 * level is won, and either advances or deals the next round through CreateOption. LVRW_GL_Opt
 * instances call back through the static instance: a correct drop schedules StartGame again, while
 * a wrong drop re-deals at once and returns the missed word to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drag-a-word-onto-its-picture challenge: each round shows one picture card and two word options,
/// and a level is won once its NorriRex.Level reports CheckIfWin.
/// </summary>
public class Challenge_LIN_VIS_Read_Words_GL_1 : Challenge
{
	public enum ActivitySlug : int
	{
        LIN_VIS_Read_Words_GL_1
	}
	/// <summary>
	/// One round: level is one-based to match NorriRex.Level, correct names both the picture sprite
	/// and the drop target, and words are the option ids shown. picked keeps a round from being
	/// dealt again while it is in play or already solved.
	/// </summary>
	public class WordGL
    {
        public int level;
        public string correct;
        public string[] words;
        public bool picked;
        public WordGL(int l, string c, string[] w)
        {
            level = l;
            correct = c;
            words = w;
            picked = false;
        }
    }
	private List<WordGL> words = new List<WordGL>();

    [Header("Challenge_LIN_VIS_Read_Words_GL_1")]
	public int currentLevel = 0;
	/// <summary>
	/// Set in Awake so that LVRW_GL_Opt can report presses and drops without holding a reference.
	/// </summary>
	public static Challenge_LIN_VIS_Read_Words_GL_1 instance = null;
	public Challenge_LIN_VIS_Read_Words_GL_1.ActivitySlug slug = ActivitySlug.LIN_VIS_Read_Words_GL_1;
	public Transform			prefabOption;
	public Transform			prefabDrop;
    public Image                uiImageCard;
    public RectTransform        response;
    public Text                 uiTextResponse;

    public UIParticleSystemFX   uiParticles;

    WordGL currentWord;
	AudioPlayer 				m_audioPlayer;
	GridLayoutGroup 			glgOptions;
	GridLayoutGroup 			glgDrop;
    ProceduralImageGroup        pig;

    NorriRex.Level[]     challengeLevels;
    NorriRex.Level       level;
	string UNAME_AC = "";
	private VFS vfs;
	private VFS soundsVfs;

	float	blockSize;
	int		fontSize;
	string UNIQUE_OPT = "UNIQUE_OPT";

    CanvasGroup cg;
    void Awake ()
	{
		instance = this;
		m_audioPlayer = GetComponent<AudioPlayer> ();
		pig = GetComponent<ProceduralImageGroup> ();
		cg = GetComponent<CanvasGroup> ();
	}

    void Start ()
    {
        // The canvas stays invisible until StartGame fades it in after the first round is dealt.
        cg.alpha = 0;
        DataController.lang = DataController.LANGUAGE.ES;
        Challenge.complexity = TypeComplexity.Moderate;

        vfs = new VFS ();
        soundsVfs = new VFS ();

        // With an asset-bundle manager present, lookups use bundle-relative locations; otherwise
        // they point at the project's AssetBundle folders, with per-language folders taken from
        // the language forced to ES above.
        if (ABManager.GetInstance () != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation ("/");
            vfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/");
            soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
        } else {
            vfs.AddLocation ("AssetBundle/Objects Cards/");
            vfs.AddLocation ("AssetBundle/Challenges/" + "LIN_VIS_Read_Words_GL_1" + "/");
            vfs.AddLocation ("AssetBundle/Challenges/" + "LIN_VIS_Read_Words_GL_1" + "/" + DataController.lang.ToString ().ToUpper () + "/");
            vfs.AddLocation ("AssetBundle/Challenges/" + "LIN_VIS_Read_Words_GL_1" + "/prefabs/");
            soundsVfs.AddLocation ("AssetBundle/Challenges/" + "LIN_VIS_Read_Words_GL_1" + "/" + DataController.lang.ToString ().ToUpper () + "/Sounds/");
            soundsVfs.AddLocation ("AssetBundle/Challenges/" + "LIN_VIS_Read_Words_GL_1" + "/" + DataController.lang.ToString ().ToUpper () + "/Sounds/Instructions/");
            soundsVfs.AddLocation ("AssetBundle/Challenges/" + "LIN_VIS_Read_Words_GL_1" + "/Sounds/");
            soundsVfs.AddLocation ("AssetBundle/Objects Names/" + DataController.lang.ToString ().ToUpper () + "/");
        }

        GetSizesCanvas (this.gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours ();

		switch (slug) {
		case ActivitySlug.LIN_VIS_Read_Words_GL_1:
			// Each level's target equals its number of WordGL entries below (3, 3 and 2), so every
			// round of a level must be answered correctly before that level is won.
			challengeLevels = new NorriRex.Level[]
			{
                new NorriRex.Level (1, 3),
				new NorriRex.Level (2, 3),
				new NorriRex.Level (3, 2)
			};
			words.Add (new WordGL (1, "balloon", new string [] {"balloon", "ruler"}));
			words.Add (new WordGL (1, "igloo", new string [] {"igloo", "glove_s"}));
			words.Add (new WordGL (1, "glaciar", new string [] {"church", "glaciar"}));
			words.Add (new WordGL (2, "ruler", new string [] {"igloo", "ruler"}));
			words.Add (new WordGL (2, "church", new string [] {"flu", "church"}));
			words.Add (new WordGL (2, "jungle", new string [] {"farm", "jungle"}));
			words.Add (new WordGL (3, "gladiator", new string [] {"gladiator", "tear"}));
			words.Add (new WordGL (3, "gladiolus", new string [] {"gladiolus", "lagoon"}));
			break;
		}
		// Shuffling only changes the order in which rounds of the same level are dealt, since
		// CreateOptionCR takes the first unpicked entry of the current level.
		MathUtils.Shuffle (words);

		// All sizes scale from a quarter of the canvas width. For a width of 1200, blockSize is
		// 300 and fontSize 75; option cells are 360 by 150, picture cells 360 by 360, spacing 30,
		// corner radius 15, and the drop collider 300 by 300.
		blockSize = widthCanvas / 4;
		fontSize = Mathf.RoundToInt (blockSize / 4);

		glgOptions = prefabOption.parent.GetComponent<GridLayoutGroup> ();
		glgOptions.cellSize = new Vector2 (blockSize * 1.2f, blockSize / 2f);
		glgOptions.spacing = Vector2.one * blockSize / 10;

		glgDrop = uiImageCard.transform.parent.GetComponent<GridLayoutGroup> ();
		glgDrop.cellSize = Vector2.one * blockSize * 1.2f;
		glgDrop.spacing = Vector2.one * blockSize / 10;

		response.sizeDelta = glgOptions.cellSize;

		uiTextResponse.fontSize = fontSize;

		pig.Set (0, blockSize / 20f);//radious;

		prefabDrop.GetComponent<BoxCollider2D> ().size = Vector2.one * blockSize;

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);

        StartCoroutine(StartGame(0.5f));
    }

    void ClearGame()
    {
        cg.alpha = 0;
        response.gameObject.SetActive(false);

        foreach(Transform tr in prefabOption.parent)
        {

            // Only active children are destroyed; clones are activated explicitly in
            // CreateOptionCR, so an inactive template under the same parent is kept.
            if(tr.gameObject.activeInHierarchy)
            Destroy(tr.gameObject);
        }
    }

	IEnumerator StartGame (float startDelay = 0.5f)
    {
		// The level is read before the delay, while currentLevel still points at the level just
		// played.
		level = challengeLevels[currentLevel];
		yield return new WaitForSeconds (startDelay);

		ClearGame();

		if (this.level.CheckIfWin())
        {
            UIViewsController.instance.companionMsg.HideMessageNow();

            // Advancing currentLevel makes CreateOptionCR deal from the next level's entries.
            currentLevel++;

			if (currentLevel >= challengeLevels.Length) {
				Debug.Log ("<challenge> - GAME COMPLETE!!");
				ChallengeController.instance.finishChallenge = true;
			}
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
        }

        // After a won level that was not the last, play continues here with the first round of the
        // next level.
        if (!ChallengeController.instance.finishChallenge) {
            ChallengeController.instance.ShowUICanvas();

            UIViewsController.instance.companionMsg.ShowMessageByID("companion_drag_word_to_image", soundsVfs);
            CreateOption();

            LeanTween.alphaCanvas(cg, 1, 0.2f);

        }
    }

    IEnumerator CreateOptionCR (bool unpick)
    {
        // previous is remembered so that a missed round can be released after the new one is
        // chosen.
        WordGL previous = currentWord;

        foreach (WordGL w in words) {

            if (w.level == currentLevel + 1 && !w.picked) {
                w.picked = true;
                currentWord = w;
                break;
            }
        }

        // Release comes after the new pick, so the missed word is dealt again at once only when no
        // other unpicked word remains in the level. With one round left, the loop above finds
        // nothing, currentWord stays the same entry, and that entry is simply unpicked.
        if (unpick) {
            foreach (WordGL w in words) {
                if (w.correct == previous.correct) {
                    w.picked = false;
                    break;
                }
            }
        }

        // The picture sprite is the correct id plus "_1", and the drop target takes the correct id
        // as its name, because LVRW_GL_Opt compares the target's name with its own id.
        uiImageCard.sprite = vfs.Get<Sprite>(currentWord.correct + "_1");
        prefabDrop.name = currentWord.correct;

        // The grid is on only long enough to place the new options, then turned off so it no
        // longer repositions them while they are dragged.
        glgOptions.enabled = true;

        foreach (string o in currentWord.words) {
            Transform t = Instantiate (prefabOption, prefabOption.parent);
            LVRW_GL_Opt l = null;
            // The option component sits on a child of the clone; the prefab needs one such child,
            // or l stays null and Set fails.
            foreach (Transform v in t) {
                l = v.GetComponent<LVRW_GL_Opt> ();
                if (l != null) {
                    break;
                }
            }
            l.Set (o, fontSize, glgOptions.cellSize);
            t.gameObject.SetActive (true);
        }

        yield return new WaitForSeconds (0.2f);

        glgOptions.enabled = false;
    }

    void CreateOption (bool unpick = false)
    {
        // Old active option clones are cleared before the coroutine adds new ones. The coroutine
        // runs up to its first yield inside this call, so the new options exist when it returns.
        foreach(Transform tr in prefabOption.parent)
        {
            
            if(tr.gameObject.activeInHierarchy)
                Destroy(tr.gameObject);
        }
        StartCoroutine (CreateOptionCR (unpick));

    }

	void SetACBySlug ()
	{
		switch (slug) {
		case ActivitySlug.LIN_VIS_Read_Words_GL_1:
			UNAME_AC = "UAC_RWGL1";
			break;
		}
	}

    public void OnDropCorrect(string id)
    {
        SetACBySlug();
		if (!string.IsNullOrEmpty (UNAME_AC)) {
			ChallengeController.instance.SetOptionInCard (UNIQUE_OPT, true, UNAME_AC);
		}


        // The response label shows the localized name for the dropped id.
        uiTextResponse.text = DataController.instance.GetTextNameCharacter(id);
        response.gameObject.SetActive(true);

        uiParticles.Play();

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"),
														ChallengeController.instance.GetAudioClipRandomCongratulation()
										, });

        UIViewsController.instance.companionMsg.HideMessageNow();

        ChallengeController.instance.leverBar.IncreaseLevelBar();

		// The three-second delay lets the feedback play before StartGame clears the board and
		// checks the level.
		StartCoroutine (StartGame (3));
    }

    public void OnDropWrong(string id)
    {
        SetACBySlug();
		if (!string.IsNullOrEmpty (UNAME_AC)) {
			ChallengeController.instance.SetOptionInCard (UNIQUE_OPT, false, UNAME_AC);
		}

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"),
														ChallengeController.instance.GetAudioClipTryAgain()});

        // A wrong drop does not advance the bar; the round is re-dealt at once, with another word
        // of the same level when one is unpicked, and the missed word returns to the pool.
        CreateOption (true);

    }

    public void PlayAudio (string id)
    {
        // Called from LVRW_GL_Opt.OnPress with the option's id, which is also the name of its
        // sound in soundsVfs.
        aEnv.Stop ();
		aEnv.PlayOneShot (soundsVfs.Get<AudioClip>(id));
    }
}
