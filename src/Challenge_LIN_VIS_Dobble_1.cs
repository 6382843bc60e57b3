/*
 * Runs a three-level spot-the-match game: each round fills a circular area with sticker images and
 * shows one of them as the target next to a magnifier. Start configures the asset lookups, level
 * table and per-level image counts, shuffles the sticker keys, sizes the circle and grid from a
 * quarter of the canvas width, and starts looping background music before launching StartGame.
 * StartGame checks whether the last level was won, clones the template image once per sticker,
 * lets the grid place the clones, picks one at random as the target and enables input after the
 * instruction message. OnDropCorrect and OnDropWrong report the result and play feedback; a
 * correct pick restarts StartGame after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Dobble_1 : Challenge {

    [Space(10)][Header("===== LIN_VIS_Dobble_1 =====")]

    public int currentLevel = 0;
    /// <summary>
    /// Shuffled once in Start and consumed in order through stickerIndex, which wraps to the first
    /// key after the last one, so a sticker repeats only after the whole list has been used.
    /// </summary>
    private string[] stickers = { //CAUTION: The sprites are neccessary saved as Sprite (2D and UI)
		"sticker_airplane_1",
		"sticker_alien_1",
		"sticker_ant_1",
		"sticker_ball_1",
		"sticker_bee_1",
		"sticker_blackboard_1",
		"sticker_boat_1",
		"sticker_bone_1",
		"sticker_bottle_1",
		"sticker_bread_1",
		"sticker_brush_1",
		"sticker_camel_1",
		"sticker_canoe_1",
		"sticker_car_1",
		"sticker_cat_1",
		"sticker_caterpillar_1",
		"sticker_chair_1",
		"sticker_clover_1",
		"sticker_cookie_1",
		"sticker_crab_1",
		"sticker_cube_1",
		"sticker_dinosaur_1",
		"sticker_dolphin_1",
		"sticker_dove_1",
		"sticker_drop_1",
		"sticker_fish_1",
		"sticker_fist_1",
		"sticker_fly_1",
		"sticker_ghost_1",
		"sticker_giraffe_1",
		"sticker_grapefruit_1",
		"sticker_hat_1",
		"sticker_heart_1",
		"sticker_hose_1",
		"sticker_ice_cream_1",
		"sticker_library_1",
		"sticker_lifesaver_1",
		"sticker_magnifier_1",
		"sticker_motorcycle_1",
		"sticker_nail_clavo_1",
		"sticker_nose_1",
		"sticker_octopus_1",
		"sticker_palace_1",
		"sticker_palm_1",
		"sticker_penguin_1",
		"sticker_rabbit_1",
		"sticker_rainbow_1",
		"sticker_rhino_1",
		"sticker_rocket_1",
		"sticker_rose_1",
		"sticker_shark_1",
		"sticker_sheep_1",
		"sticker_skull_1",
		"sticker_sled_1",
		"sticker_spider_1",
		"sticker_submarine_1",
		"sticker_sun_1",
		"sticker_sunflower_1",
		"sticker_sunscreen_1",
		"sticker_telescope_1",
		"sticker_thread_1",
		"sticker_tree_1",
		"sticker_twins_1",
		"sticker_unicorn_1",
		"sticker_wave_1",
		"sticker_whale_1",
		"sticker_witch_1",
		"sticker_yeti_1",
		"sticker_zebra_1",
		"sticker_paw_1"
	};
    /// <summary>
    /// Rebuilt each round from clones of image; the target is drawn from this list.
    /// </summary>
    private System.Collections.Generic.List<Dobble_Image> images = new System.Collections.Generic.List<Dobble_Image>();
	public static Challenge_LIN_VIS_Dobble_1 instance;

    public enum ActivitySlug
    {
        LIN_VIS_Dobble_1,
    }
    public ActivitySlug slug;
    public RectTransform circle;
    public Image target;
    public Image magnifier;
    public GameObject image;

    /// <summary>
    /// The target image for the round, chosen at random in StartGame.
    /// </summary>
    public Dobble_Image current;

    // ORGANIZACION 3
    private AudioPlayer m_audioPlayer;
    private CanvasGroup m_canvasGroupMain;

    [Space(10)] 
    public HorizontalLayoutGroup m_horizontalLayoutGroup;
    public VerticalLayoutGroup m_verticalLayoutGroup;
    public GridLayoutGroup m_gridLayoutGroup;

    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;
    /// <summary>
    /// Number of clones per level index. The target index is drawn from the same count, so it
    /// always falls inside images.
    /// </summary>
    private int[] imagesPerLevel;
    private int stickerIndex = 0;
    private VFS vfs;
    private VFS soundsVfs;
	private float blockSize;


    /// <summary>
    /// This class has no RequireComponent attribute, so a missing AudioPlayer is added here.
    /// </summary>
    void Awake()
    {
        instance = this;
        m_audioPlayer = GetComponent<AudioPlayer>();
		if (m_audioPlayer == null)
		{
			m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
		}
		m_canvasGroupMain = GetComponent<CanvasGroup>();
    }

    //START
    void Start()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            DataController.lang = DataController.LANGUAGE.ES;
		}
		//From ChallengeController

		complexity = TypeComplexity.Moderate;

        vfs = new VFS();
        soundsVfs = new VFS();

        // Same lookup setup as other challenges: bundle-root paths when an asset-bundle manager
        // exists, project folders otherwise.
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
            vfs.AddLocation("AssetBundle/Stickers/");
            vfs.AddLocation("AssetBundle/Objects/");
            vfs.AddLocation("AssetBundle/Objects Names/");

            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Dobble_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Dobble_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Dobble_1/prefabs/");

            //sounds
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Dobble_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Dobble_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Dobble_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Companion/Names Colours/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Sounds Teacher/Numbers/" + DataController.lang.ToString().ToUpper() + "/");
        }

		GetSizesCanvas(gameObject);

        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Dobble_1:
				challengeLevels = new NorriRex.Level[] {
					new NorriRex.Level(1, 2),
					new NorriRex.Level(2, 2),
					new NorriRex.Level(3, 2)
				};
                // Nine images on each of the three levels.
                imagesPerLevel = new int[]
                {
                    9, 9 , 9,
                };
                break;
        }

        magnifier.sprite = vfs.Get<Sprite>("sticker_magnifier_1");

        MathUtils.Shuffle(stickers);
        // For example, a canvas width of 800 gives blockSize 200: circle 640, grid cells 140,
        // spacing 10, and target and magnifier 210.
        blockSize = widthCanvas / 4;

        circle.sizeDelta = Vector2.one * blockSize * 3.2f;
        m_gridLayoutGroup.cellSize = Vector2.one * blockSize * 0.7f;
        m_gridLayoutGroup.spacing = Vector2.one * (blockSize / 20);
        target.GetComponent<RectTransform>().sizeDelta = m_gridLayoutGroup.cellSize * 1.5f;
        magnifier.GetComponent<RectTransform>().sizeDelta = m_gridLayoutGroup.cellSize * 1.5f;

        // The canvas stays hidden and locked until StartGame has built the round.
        m_canvasGroupMain.interactable = false;
        m_canvasGroupMain.alpha = 0;

        // Background music comes from Resources rather than the VFS and loops for the whole
        // challenge.
        aEnv.clip = Resources.Load<AudioClip>("Sounds/Background/babys_adventure");
        aEnv.loop = true;
        aEnv.Play();

		ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo( this.challengeLevels , 0);

        StartCoroutine(StartGame(0.5f));

	}

	/// <summary>
	/// Hides and locks the canvas and destroys each active child under the template's parent.
	/// </summary>
	void ClearGame()
	{
		m_canvasGroupMain.interactable = false;
		m_canvasGroupMain.alpha = 0;

		foreach (Transform cell in image.transform.parent)
		{
			if (cell.gameObject.activeInHierarchy)
			{
				Destroy(cell.gameObject);
			}
		}
	}

	/// <summary>
	/// The level is read before the delay and before currentLevel may be incremented, so the win
	/// check applies to the level just played.
	/// </summary>
	IEnumerator StartGame(float startDelay = 0.5f)
    {
        level = challengeLevels[currentLevel];
        yield return new WaitForSeconds(startDelay);

        ClearGame();

		//Verificamos si gana el nivel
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

			yield return new WaitForSeconds(timeShowLevelCompleted);

			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);

		}

		if (!ChallengeController.instance.finishChallenge)
		{
			// The grid is enabled for a short wait so the layout can settle before the clones are
			// added.
			m_gridLayoutGroup.enabled = true;
			yield return new WaitForSeconds(0.1f);

			image.SetActive(false);

			images = new List<Dobble_Image>();

			for (int i = 0; i < imagesPerLevel[currentLevel]; i++)
			{
				Dobble_Image newImage = Instantiate(image, image.transform.parent).GetComponent<Dobble_Image>();
				newImage.SetImage(stickers[stickerIndex], i, vfs.Get<Sprite>(stickers[stickerIndex]));
				images.Add(newImage);

				// Advances through the shuffled keys; at the last index it resets to 0 instead of
				// running past the end.
				if (stickerIndex < stickers.Length - 1)
				{
					stickerIndex++;
				}
				else
				{
					stickerIndex = 0;
				}
			}

			// Once the grid has placed the clones it is disabled, so later AdjustPosition changes
			// are not overridden by the layout.
			yield return new WaitForSeconds(0.1f);
			m_gridLayoutGroup.enabled = false;

			foreach (Dobble_Image dobbleImage in images)
			{
				dobbleImage.AdjustPosition();
			}

			// Integer Random.Range excludes the upper bound: the rotation is -30 to 29 degrees and
			// the target index is 0 to 8 for nine images.
			circle.localRotation = Quaternion.Euler(0, 0, Random.Range(-30, 30));
			current = images[Random.Range(0, imagesPerLevel[currentLevel])];
			target.sprite = current.sprite;

			m_canvasGroupMain.alpha = 1;

			ChallengeController.instance.ShowUICanvas();
			// The canvas is visible during the instruction, but clicks stay blocked until its
			// returned duration has passed.
			float timeInstruction = UIViewsController.instance.companionMsg.ShowMessageByID("companion_search_and_find_in_group", soundsVfs);
			yield return new WaitForSeconds(timeInstruction);
			m_canvasGroupMain.interactable = true;

			//Sizes
			float t = 0;
			foreach (Dobble_Image dobbleImage in images)
			{
				Transform trans = dobbleImage.transform;
				Vector3 scale = trans.localScale;
				LeanTween.scale(dobbleImage.gameObject, scale * 1.05f, 1).setLoopPingPong().setEaseInOutSine().setDelay(t);
				t += 0.2f;
			}
		}
		
    }

    string UNAME_AC = "";

    /// <summary>
    /// The only slug sets a non-empty key, so both result handlers always report to the card.
    /// </summary>
    void SetACBySlug()
    {
        switch (slug)
        {
            case ActivitySlug.LIN_VIS_Dobble_1:
                UNAME_AC = "UAC_DOBB1";
                break;
        }
    }

	//OnDrop Done
	public void OnDropCorrect(string id)
	{
        m_canvasGroupMain.interactable = false;
        SetACBySlug();

        if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard("UNIQUE_OPTION", true, UNAME_AC);
        }
        

		m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_success", "EN"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipRandomCongratulation(false) });
		UIViewsController.instance.companionMsg.HideMessageNow();
        ChallengeController.instance.leverBar.IncreaseLevelBar();

		StartCoroutine(StartGame(3));
    }

	//OnDrop Fail
	public void OnDropWrong(string id)
	{
		SetACBySlug();

		if (!string.IsNullOrEmpty(UNAME_AC))
        {
            ChallengeController.instance.SetOptionInCard("UNIQUE_OPTION", false, UNAME_AC);
        }

        m_audioPlayer.PlaySequence(sounds[0], new AudioClip[] { GetAudioClip("Touch/card_wrong", "EN"), soundsVfs.Get<AudioClip>(id), ChallengeController.instance.GetAudioClipTryAgain() });

	}

}
