/*
 * Runs a four-phase sequence challenge in which numbered holes on a water path must be filled.
 * Start sets up localized audio lookups, plays the intro and calls GameFlow, which sizes the phase
 * and calls NewGame. NewGame builds a snaking path, closes random holes and spawns draggable
 * cards. The cards report back through OptionGood and OptionBad, and CheckWaterFlow opens valves
 * up to the first unfilled hole. When every hole is filled, LevelCompleteSequence either queues
 * another round of the same phase or, through OnNextButton, advances the phase; finishing the
 * fourth phase ends the challenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_MAT_VIS_1_Sequence : Challenge
{

    [Header("GAME")]
    public Button nextButton;

    public GameObject screenShowerIntro;
    public GameObject screenShowerRound;
    public GameObject screenGame;

    public Sprite startIcon;
    public Sprite goalIcon;

    public Material waterMaterialShader;

    public List<Color> activityColors;

    private GridLayoutGroup hGroup;

    /// <summary>
    /// Set in Awake. Holes and cards read blockInteraction and call back through this reference.
    /// </summary>
    public static Challenge_MAT_VIS_1_Sequence _instance;

    [Header("Options")]
    public RectTransform optionBar;
    public GameObject optionPrefab;
    public bool complexLevelCompleted;
    public AudioSource audioBathWater;
    public AudioSource audioCompNoVisible;
    public Companion_In_Canvas m_companionInCanvas;
    private NorriRex.Level[] challengeLevels = {
        new NorriRex.Level(1, 2),
        new NorriRex.Level(2, 2),
        new NorriRex.Level(3, 3),
        new NorriRex.Level(4, 3)
    };

    private string slugUAC = "UAC_USN";

    private VFS vfs;
    private VFS soundsVfs;

    public RectTransform gameArea;
    public GameObject prefabHole;
    int maxColumns = 3;
    int maxRows = 4;
    /// <summary>
    /// Set while instructions play and during the completion sequence. Holes and cards ignore input
    /// while it is true.
    /// </summary>
    public bool blockInteraction;
    int holePadding = 100;
    float gameAreaBottomPadding = 30f;
    List<Challenge_MAT_VIS_1_Hole> holes = new List<Challenge_MAT_VIS_1_Hole>();
    bool isFirstGame = true;

    void Awake()
    {
        _instance = this;

        hGroup = optionBar.GetComponent<GridLayoutGroup>();

        nextButton.onClick.AddListener(OnNextButton);
    }

    IEnumerator Start()
    {
        GetSizesCanvas(gameObject);

        vfs = new VFS();
        soundsVfs = new VFS();

        // Both branches register a shared folder and a folder for the current language,
        // upper-cased. The sound lookup also gets that language's Sounds subfolder.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            soundsVfs.AddLocation("/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
        }
        else
        {
            vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Sequence/");
            vfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Sequence/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Sequence/");
            soundsVfs.AddLocation("AssetBundle/Challenges/MAT_VIS_1_Sequence/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }

        UIViewsController.instance.companionMsg.SetBannerWhiteColours();
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        camera3D.gameObject.SetActive(false);
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        nextButton.gameObject.SetActive(false);
        screenGame.SetActive(false);
        optionBar.gameObject.SetActive(false);
        screenShowerRound.SetActive(false);
        screenShowerIntro.SetActive(true);

        yield return new WaitForSeconds(1);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_sequence_help_me_clean"));
        UIViewsController.instance.companionMsg.ShowMessage();
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_sequence_help_me_clean");
        aEnv.Play();
        yield return new WaitForSeconds(aEnv.clip.length + 1);

        Vector3 scaleScreenShower = Vector3.one;

        // Scales the board by the canvas width-to-height ratio. For example, a 1080×1920 canvas
        // gives 0.5625 on both axes.
        float ratioScreenA = widthCanvas / heightCanvas;
        scaleScreenShower = new Vector3(ratioScreenA, ratioScreenA, 1);
        screenGame.transform.localScale = scaleScreenShower;

        // The looping clip that AnimateWater plays while water flows.
        sounds[0].clip = Resources.Load<AudioClip>("Sounds/Effects/water_pour_loop");
        sounds[0].loop = true;

        GameFlow();
    }

    private bool Rand()
    {
        // Integer Random.Range excludes its upper bound, so values 0 to 50 (51 of 100) return
        // false and the result is true 49% of the time.
        if (Random.Range(0, 100) <= 50) return false;
        return true;
    }

    int phase;
    int totalHoles;
    int holesToFill;
    int numberOptions;
    int roundsByLevel;
    int currentRound;

    public void GameFlow()
    {
        ChallengeController.instance.ShowUICanvas();
        camera3D.gameObject.SetActive(false);

        // Each phase sets the path length, the holes to hide, the card count and the rounds.
        // ShowProgressScreen no longer calls this once the fourth phase ends.
        switch (phase)
        {
            case 0:
                InitGame(total: 3, fill: 1, opts: 2, rounds: challengeLevels[0].timesToWin);
                break;
            case 1:
                InitGame(total: 4, fill: 2, opts: 3, rounds: challengeLevels[1].timesToWin);
                break;
            case 2:
                InitGame(total: 5, fill: 3, opts: 4, rounds: challengeLevels[2].timesToWin);
                break;
            case 3:
                InitGame(total: 8, fill: 4, opts: 4, rounds: challengeLevels[3].timesToWin);
                break;
            default:
                break;
        }
        NewGame();
    }


    IEnumerator ShowHandHint()
    {
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_sequence_help_me_fix"));
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_sequence_help_me_fix");
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length);

        aEnv.Play();
        yield return new WaitForSeconds(aEnv.clip.length + 1);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_sequence_drag_number"));
        UIViewsController.instance.companionMsg.ShowMessage(0f);
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_sequence_drag_number");
        aEnv.Play();
        yield return new WaitForSeconds(aEnv.clip.length);

        blockInteraction = false;
    }

    IEnumerator ShowInstructions()
    {
        aEnv.clip = soundsVfs.Get<AudioClip>("instructions/companion_sequence_drag_number");
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_sequence_drag_number"));
        UIViewsController.instance.companionMsg.ShowMessage(aEnv.clip.length);
        aEnv.Play();
        yield return new WaitForSeconds(aEnv.clip.length);

        blockInteraction = false;
    }

    private void InitGame(int total, int fill, int opts, int rounds = 1)
    {
        totalHoles = total;
        holesToFill = fill;
        numberOptions = opts;
        // At least one round is played even if the level asks for none. Starting a phase resets
        // the round counter.
        roundsByLevel = rounds < 1 ? 1 : rounds;
        currentRound = 1;
    }

    void NewGame()
    {
        blockInteraction = true;

        if (isFirstGame)
        {
            StartCoroutine(ShowHandHint());
        }
        else
        {
            StartCoroutine(ShowInstructions());
        }

        // AnimateWater is always started by name, so a flow animation left over from the previous
        // round can be stopped here.
        StopCoroutine("AnimateWater");

        screenShowerIntro.SetActive(false);
        screenShowerRound.SetActive(false);

        screenGame.SetActive(true);
        optionBar.gameObject.SetActive(true);

        foreach (Transform child in gameArea) Destroy(child.gameObject);
        holes = new List<Challenge_MAT_VIS_1_Hole>();

        // x is the column and y the row (0 at the top, negative downward). dir is the step: 1
        // right, 0 down, -1 left. lastDir holds the horizontal direction to resume after a mid-row
        // step down.
        int x = 0;
        int y = 0;
        int dir = 1;

        int lastDir = 0;
        // Trace: i=0 moves from x=0 to x=1, which becomes the start tile. i=1 keeps going right to
        // x=2. At x=2 a coin flip may step down a row and resume the same way on the next pass. At
        // x=3 the path steps down and turns left, and back at x=1 it steps down and turns right,
        // snaking within columns 1 to 3.
        for (int i = 0; i < totalHoles + 1; i++)
        {
            // Stops once an earlier step has reached row -(maxRows-1). The path therefore spans at
            // most four rows and can hold fewer than totalHoles+1 cells; its last cell still
            // becomes the goal.
            if (maxRows - 1 == y * -1) break;
            if (x > maxColumns - 1)
            {
                if (dir == 0)
                {
                    dir = -1;
                }
                else
                {
                    dir = 0;
                    y -= 1;
                }
            }
            else if (x == 1)
            {
                if (dir == 0 || i == 1)
                {
                    dir = 1;
                }
                else
                {
                    dir = 0;
                    y -= 1;
                }
            }
            else if (x > 1 && x <= maxColumns - 1)
            {
                if (lastDir != 0)
                {
                    dir = lastDir;
                    lastDir = 0;
                }
                else
                {
                    if (Rand())
                    {
                        if (dir != 0)
                        {
                            lastDir = dir;
                            dir = 0;
                            y -= 1;
                        }
                    }
                }
            }

            x += dir;

            GameObject h = Instantiate(prefabHole, gameArea);
            h.transform.localPosition = new Vector3(x * holePadding, y * holePadding);
            Challenge_MAT_VIS_1_Hole hole = h.GetComponent<Challenge_MAT_VIS_1_Hole>();
            // A cell's number is its index along the path, so 0 is the start and Count-1 the goal.
            hole.SetData(dir, i, GetRandomColor());
            holes.Add(hole);
        }

        int currentOpensInGrid = 0;
        for (int i = 0; i < holes.Count; i++)
        {
            Challenge_MAT_VIS_1_Hole current = holes[i];
            Challenge_MAT_VIS_1_Hole next = null;
            if (i + 1 < holes.Count)
                next = holes[i + 1];

            // NotAHole runs before IsOpen is read, so start and goal are left out and
            // currentOpensInGrid counts only numbered holes.
            if (i == 0) current.NotAHole(startIcon, true);
            else if (i == holes.Count - 1) current.NotAHole(goalIcon);

            if (current.IsOpen()) currentOpensInGrid += 1;

            // Each pipe points toward the next cell: that cell's arrival step (1, 0 or -1) selects
            // Right, Down or Left. The last cell gets no pipe.
            if (next != null)
            {
                if (next.direction == 1)
                {
                    current.SetPipe(Challenge_MAT_VIS_1_Hole.PIPEDIR.Right);
                }
                else if (next.direction == 0)
                {
                    current.SetPipe(Challenge_MAT_VIS_1_Hole.PIPEDIR.Down);
                }
                else if (next.direction == -1)
                {
                    current.SetPipe(Challenge_MAT_VIS_1_Hole.PIPEDIR.Left);
                }
            }
        }

        // Centres the path. px uses integer maths: 100*(3+1)/2 = 200, so px = -200. py lifts by
        // half the path's height plus 30; a path ending at y=-2 gives 100+30 = 130.
        float px = (holePadding * (maxColumns + 1) / 2 * -1);
        float py = (holePadding * (y * -1) / 2) + gameAreaBottomPadding;

        gameArea.anchoredPosition = new Vector2(px, py);

        // The cap keeps the random loop below finite. It is written back to the field, so later
        // rounds of the same phase keep the lower value until InitGame resets it.
        if (holesToFill > currentOpensInGrid) holesToFill = currentOpensInGrid;
        int holesLeft = holesToFill;

        List<int> finalCloseHoles = new List<int>();

        // Random picks of cells that are not open holes are simply retried. Each closed hole's
        // number becomes a correct card.
        while (holesLeft > 0)
        {
            Challenge_MAT_VIS_1_Hole hole = holes[Random.Range(0, holes.Count)];
            if (hole.IsOpen())
            {
                hole.Close();
                finalCloseHoles.Add(hole.GetNumber());
                holesLeft -= 1;
            }
        }

        foreach (Transform child in optionBar) Destroy(child.gameObject);
        hGroup.enabled = true;
        // Pads the card set with distinct decoys from 1 to 8. If closed holes already reach
        // numberOptions, no decoys are added. For example, phase 0 closes 1 hole and adds 1 decoy
        // for 2 cards.
        int optionsToComplete = numberOptions - finalCloseHoles.Count;
        for (int i = 0; i < optionsToComplete; i++)
        {
            finalCloseHoles.Add(GetRandomNotInArray(1, 9, finalCloseHoles.ToArray()));
        }
        int[] finalCloseHolesArray = ShuffleArray(finalCloseHoles.ToArray());

        List<Seq_Option> currentOpts = new List<Seq_Option>();

        int c3 = 0;
        foreach (int num in finalCloseHolesArray)
        {
            Seq_Option seqOption = Instantiate(optionPrefab, optionBar).GetComponentInChildren<Seq_Option>();
            seqOption.SetData(num, GetRandomColor());
            currentOpts.Add(seqOption);
            c3++;
        }

        // Each cell is 15% of the canvas width on tablets and 18% otherwise. The bar spans all
        // cells, cards use 80% of a cell and the bar sits 90% of a cell up. For example, width
        // 1000 on a phone with 3 cards gives cells of 180, a 540×180 bar and 144 cards.
        float cellSize = 0;
        if (WelveLorInfo.IsTablet(widthCanvas))
        {
            cellSize = (widthCanvas * 15) / 100;
            optionBar.sizeDelta = new Vector2(c3 * cellSize, cellSize);
        }
        else
        {
            cellSize = (widthCanvas * 18) / 100;
            optionBar.sizeDelta = new Vector2(c3 * cellSize, cellSize);
        }
        hGroup.constraintCount = c3;
        hGroup.cellSize = new Vector2(cellSize * .8f, cellSize * .8f);
        optionBar.anchoredPosition = new Vector2(0, cellSize * .9f);

        StartCoroutine("PrepareOptions", currentOpts);

        // Sets the initial valves, with water reaching up to the first closed hole.
        CheckWaterFlow();
    }

    /// <summary>
    /// Waits 0.2 s so the grid layout places the cards, then turns the layout off so dragged cards
    /// are not pulled back. Only after that does each card record its laid-out position as its
    /// return point.
    /// </summary>
    IEnumerator PrepareOptions(List<Seq_Option> currentOpts)
    {
        yield return new WaitForSeconds(.2f);
        if (hGroup.isActiveAndEnabled)
            hGroup.enabled = false;

        foreach (Seq_Option opt in currentOpts)
        {
            opt.EnableDrag();
        }
    }

    public void OptionGood(int n)
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        if (isFirstGame)
        {
            StopCoroutine("ShowHandHint");
            isFirstGame = false;
        }
        UIViewsController.instance.companionMsg.HideMessageNow();
        Debug.Log("<challenge><ac> - GOOD MOVEMENT " + n);
        // Only numbers 1 to 5 are recorded on the score card, under slugUAC plus the number, e.g.
        // UAC_USN3.
        if (n >= 1 && n <= 5)
        {
            string nString = n.ToString();
            ChallengeController.instance.SetOptionInCard(nString, true, slugUAC + nString);
        }
        audioCompNoVisible.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioCompNoVisible.Play();
        // Moves the water on to the next closed hole, or finishes the round if none is left.
        CheckWaterFlow(true);
    }

    public void OptionBad(int n)
    {
        aEnv.PlayOneShot(GetAudioClip("Touch/card_wrong", "EN"));
        Debug.Log("<challenge><ac> - BAD MOVEMENT " + n);
        if (n >= 1 && n <= 5)
        {
            string nString = n.ToString();
            ChallengeController.instance.SetOptionInCard(nString, false, slugUAC + nString);
        }
    }

    /// <summary>
    /// Walks the path in order and opens valves on filled holes until the first hole still closed.
    /// That hole and every cell after it, start and goal included, get closed valves. With no
    /// closed hole left the round is complete; otherwise a correct drop plays 100 frames of flow.
    /// </summary>
    public void CheckWaterFlow(bool childrenRigthOption = false)
    {
        bool completed = false;
        foreach (Challenge_MAT_VIS_1_Hole hole in holes)
        {
            if (completed) hole.CloseValve();
            else
            {
                if (hole.IsAHole())
                {
                    if (!hole.IsOpen())
                    {
                        completed = true;
                        hole.CloseValve();
                    }
                    else
                    {
                        hole.OpenValve();
                    }
                }
            }
        }

        if (!completed)
        {
            LevelComplete();
        }
        else
        {
            if (childrenRigthOption)
                StartCoroutine("AnimateWater", 100);
        }
    }

    /// <summary>
    /// Scrolls the texture left by 0.05 per frame, so 100 frames move it 5 units. The offset
    /// restarts at 0 on each call and affects every graphic using this material.
    /// </summary>
    IEnumerator AnimateWater(int frames)
    {
        sounds[0].Play();

        float xoffset = 0;
        for (int i = 0; i < frames; i++)
        {
            xoffset -= .05f;
            waterMaterialShader.SetTextureOffset("_MainTex", new Vector2(xoffset, 0));
            yield return new WaitForEndOfFrame();
        }
        sounds[0].Stop();
    }

    void LevelComplete()
    {
        StartCoroutine("LevelCompleteSequence");
    }

    /// <summary>
    /// Input stays blocked until the next round's instructions finish. After 1 s the water flows
    /// for up to 1000 frames while each numbered hole (not start or goal) flashes and its number is
    /// spoken, one per second.
    /// </summary>
    IEnumerator LevelCompleteSequence()
    {
        blockInteraction = true;
        yield return new WaitForSeconds(1);
        StartCoroutine("AnimateWater", 1000);

        foreach (Challenge_MAT_VIS_1_Hole hole in holes)
        {
            if (hole.GetNumber() != 0 && hole.GetNumber() != (holes.Count - 1))
            {
                hole.CompletedEffect();
                aEnv.PlayOneShot(GetAudioClipTeacherNumber(hole.GetNumber().ToString()));
                yield return new WaitForSeconds(1);
            }
        }

        yield return new WaitForSeconds(2);
        // Stops the flow sound even if the 1000-frame scroll is still running.
        sounds[0].Stop();

        ChallengeController.instance.leverBar.IncreaseLevelBar();

        // If rounds remain, the Next button rebuilds the board for the same phase; otherwise it
        // advances the phase.
        if (currentRound < roundsByLevel)
        {
            currentRound += 1;
            complexLevelCompleted = false;
            ShowShowerScene();
        }
        else
        {
            complexLevelCompleted = true;
            ShowShowerScene();
        }
    }

    private void ShowShowerScene()
    {
        screenGame.SetActive(false);
        optionBar.gameObject.SetActive(false);
        screenShowerRound.SetActive(true);
        nextButton.gameObject.SetActive(true);
        m_companionInCanvas.SetCelebration();

        audioBathWater.clip = soundsVfs.Get<AudioClip>("sounds/bath_water");
        if (audioBathWater.clip != null)
        {
            audioBathWater.Play();
        }
        aEnv.PlayOneShot(GetAudioClip("Touch/card_success", "EN"));
        aEnv.clip = Resources.Load<AudioClip>("Sounds/Effects/effect_weee");
        aEnv.Play();
    }

    public void OnNextButton()
    {
        audioBathWater.Stop();
        if (complexLevelCompleted)
        {
            // Reaching phase 4 flags the challenge as finished before the progress screen, which
            // then skips GameFlow.
            phase += 1;
            if (phase == 4)
            {
                ChallengeController.instance.finishChallenge = true;
            }
            StartCoroutine("ShowProgressScreen");
        }
        else
        {
            NewGame();
        }
        nextButton.gameObject.SetActive(false);
    }

    IEnumerator ShowProgressScreen()
    {
        screenGame.SetActive(false);
        screenShowerRound.SetActive(false);
        camera3D.gameObject.SetActive(true);
        ChallengeController.instance.HideUICanvas();
        SetCameraElements3DInLevelCompleted(phase, GetComponent<Canvas>());
        yield return new WaitForSeconds(timeShowLevelCompleted);

        FinishLevelCompleted(GetComponent<Canvas>(), phase);
        if (!ChallengeController.instance.finishChallenge)
        {
            GameFlow();
        }
    }

    public void PlayNumberSound(int n)
    {
        aEnv.PlayOneShot(GetAudioClipTeacherNumber(n.ToString()));
    }

    private Color GetRandomColor()
    {
        return activityColors[Random.Range(0, activityColors.Count)];
    }

    /// <summary>
    /// Returns a random value in [to, from) that is absent from array, ignoring zeros. Called with
    /// 1 and 9 and {3, 5}, it picks among 1, 2, 4, 6, 7 and 8.
    /// </summary>
    private int GetRandomNotInArray(int to, int from, int[] array)
    {
        List<int> numbers = new List<int>();

        for (int i = to; i < from; i++)
        {
            bool find = false;
            foreach (int a in array)
            {
                if (a == 0) continue;
                if (a == i)
                {
                    find = true;
                    break;
                }
            }
            if (!find)
                numbers.Add(i);
        }

        return numbers[Random.Range(0, numbers.Count)];
    }

    /// <summary>
    /// In-place Fisher–Yates shuffle. Each index swaps with a random index at or after it (the
    /// integer upper bound is excluded), and the same array is returned.
    /// </summary>
    private int[] ShuffleArray(int[] numbers)
    {
        for (int i = 0; i < numbers.Length; i++)
        {
            int tempNumber = numbers[i];
            int randomIndex = Random.Range(i, numbers.Length);
            numbers[i] = numbers[randomIndex];
            numbers[randomIndex] = tempNumber;
        }
        return numbers;
    }
}
