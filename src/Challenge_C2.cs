using System.Collections;
using System.Collections.Generic;
using NorriRex;
using UnityEngine;

/// <summary>
/// Tracing challenge of the scene Challenge_C2 (on "CanvasChallengeDoubleView"), shared by the
/// slugs KIN_LIN_1_Uppercase, KIN_LIN_2_Lowercase, KIN_MAT_1_Numbers, KIN_MAT_2_Shapes and
/// KIN_MAT_2_Numbers. It shows one level object at a time (a Challenge_C2_Level subclass with its
/// card and draw canvas); the levels trace the items, record them on the achievement card and
/// call SetLevel again once won. The PleIQ app outside a school plays the four levels in order;
/// any other mode first shows a grid of items (gridGeneric) and plays the chosen one as a single
/// level.
/// </summary>
public class Challenge_C2 : Challenge
{
    // Achievement card id prefixes, followed by the item.
    public const string ID_N = "UAC_WNT";
    public const string ID_L3 = "UAC_WNT2_";
    public const string ID_UL = "UAC_ELU";
    public const string ID_LL = "UAC_ELL";
    public const string ID_S = "UAC_DFG";

    /// <summary>
    /// Strokes drawn right since the item's last record; the levels record one success each.
    /// </summary>
    public static int successCount;
    public static Level level;
    /// <summary>
    /// The level being played, from 0.
    /// </summary>
    public static int numLv;

    [HideInInspector]
    public Canvas canvas;

    [Header("LEVELS (one object per level, in order)")]
    public GameObject[] levelsLetters;
    public GameObject[] levelsNumbers;
    public GameObject[] levelsShapes;
    [Tooltip("Items traced right to win a level")]
    public int timesToWin = 5;

    [Header("CX")]
    public UIGridGeneric gridGeneric;
    public UIButtonPhoneticSound uIButtonFoneticSound;

    /// <summary>
    /// True when the items are shapes, which some levels show without a colour card.
    /// </summary>
    [HideInInspector]
    public bool isShape;

    private GameObject currentLevel;

    static Dictionary<int, ShapeInfo> shapes = new Dictionary<int, ShapeInfo>
    {
        { 1, new ShapeInfo("circle", "Circle") },
        { 2, new ShapeInfo("triangle", "Triangle") },
        { 3, new ShapeInfo("square", "Square") },
        { 4, new ShapeInfo("rectangle", "Rectangle") },
        { 5, new ShapeInfo("rhombus", "Rhombus") },
        { 6, new ShapeInfo("pentagon", "Pentagon") },
        { 7, new ShapeInfo("oval", "Oval") },
        { 8, new ShapeInfo("trapezoid", "Trapezoid") },
        { 9, new ShapeInfo("parallelogram", "Parallelogram") },
        { 10, new ShapeInfo("arrow", "Arrow") },
        { 11, new ShapeInfo("semicircle", "Semicircle") },
        { 12, new ShapeInfo("hexagon", "Hexagon") },
        { 13, new ShapeInfo("octagon", "Octagon") },
        { 14, new ShapeInfo("star", "Star") },
        { 15, new ShapeInfo("heptagon", "Heptagon") },
        { 16, new ShapeInfo("nonagon", "Nonagon") },
        { 17, new ShapeInfo("decagon", "Decagon") },
        { 18, new ShapeInfo("isosceles_triangle", "Isosceles_Triangle") },
        { 19, new ShapeInfo("right_triangle", "Right_Triangle") },
        { 20, new ShapeInfo("four_point_star", "Four_Point_Star") },
    };

    /// <summary>
    /// The level objects derive from this class but have their own Start. The sources are ready
    /// before any level starts: the draw canvases play the item on sounds[0] and the stroke
    /// result on sounds[1].
    /// </summary>
    void Start()
    {
        canvas = GetComponent<Canvas>();
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Voice");

        complexity = TypeComplexity.Moderate;
        GetSizesCanvas(gameObject);
        ChallengeController.instance.PlayTimer();

        successCount = 0;
        isShape = ChallengeController.instance.challengePlayed.Contains("Shapes");

        if (DataController.appType == APPTYPE.WELVELOR && !DataController.instance.IsASchool())
        {
            GameObject[] levels = GetLevels();
            Level[] infoLevels = new Level[levels.Length];
            for (int i = 0; i < levels.Length; i++)
                infoLevels[i] = new Level(i + 1, timesToWin);

            gridGeneric.ShowGrid(false);
            ChallengeController.instance.leverBar.SetLevelInfo(infoLevels, 0);
            ChallengeController.instance.finishChallenge = false;
            SetLevel(infoLevels[0]);
        }
        else
        {
            ShowGrid();
        }
    }

    GameObject[] GetLevels()
    {
        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            return levelsNumbers;
        if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
            return levelsShapes;
        return levelsLetters;
    }

    /// <summary>
    /// Replaces the level object by the one of the bar's current level. In the grid mode a
    /// two-digit number is traced on the two-canvas level (the third one).
    /// </summary>
    public void SetLevel(Level lv)
    {
        numLv = ChallengeController.instance.currentLevel;
        level = ChallengeController.instance.leverBar.infoLevels[numLv];

        int index = numLv;
        if (!(DataController.appType == APPTYPE.WELVELOR && !DataController.instance.IsASchool()))
        {
            index = ChallengeController.instance.challengePlayed.Contains("Numbers") && gridGeneric.options[0].Length > 1 ? 2 : 0;
        }

        if (currentLevel != null)
            Destroy(currentLevel);

        GameObject[] levels = GetLevels();
        currentLevel = Instantiate(levels[Mathf.Min(index, levels.Length - 1)]);
        currentLevel.transform.SetParent(transform, false);
        currentLevel.SetActive(true);
    }

    public ShapeInfo GetShapeInfo(int id)
    {
        ShapeInfo info;
        if (shapes.TryGetValue(id, out info))
            return info;
        return new ShapeInfo(id.ToString(), id.ToString());
    }

    /// <summary>
    /// Card and file key of a letter: Ñ is kept as "NN".
    /// </summary>
    public string ReviewNN(string letter)
    {
        return letter == "Ñ" ? "NN" : letter;
    }

    /// <summary>
    /// Draw canvas callback: one stroke traced right.
    /// </summary>
    public void SegmentCompleted()
    {
        successCount++;
    }

    #region grid (CX and school)

    void ShowGrid()
    {
        string slug = ChallengeController.instance.challengePlayed;
        List<string> options = new List<string>();
        TYPE_GRID typeGrid;
        string acSlug;

        if (slug == "KIN_MAT_2_Numbers")
        {
            for (int i = 90; i <= 99; i++)
                options.Add(i.ToString());
            typeGrid = TYPE_GRID.TracingNumbers;
            acSlug = ID_L3;
        }
        else if (slug.Contains("Numbers"))
        {
            for (int i = 0; i <= 20; i++)
                options.Add(i.ToString());
            typeGrid = TYPE_GRID.TracingNumbers;
            acSlug = ID_N;
        }
        else if (slug.Contains("Shapes"))
        {
            for (int i = 1; i <= 20; i++)
                options.Add(i.ToString());
            typeGrid = TYPE_GRID.TracingShapes;
            acSlug = ID_S;
        }
        else
        {
            foreach (char c in WelveLorInfo.instance.GetAllLetters())
                options.Add(c.ToString());
            Challenge_C2_Level.isUppercase = slug.Contains("Uppercase");
            typeGrid = Challenge_C2_Level.isUppercase ? TYPE_GRID.TracingUp : TYPE_GRID.TracingLow;
            acSlug = Challenge_C2_Level.isUppercase ? ID_UL : ID_LL;
        }

        // The card of Ñ is NN, so each card's id is given rather than built from the option.
        gridGeneric.specificACs = new List<string>();
        foreach (string o in options)
            gridGeneric.specificACs.Add(acSlug + ReviewNN(o));

        ChallengeController.instance.HideUICanvas();
        gridGeneric.SetRandomColorBackground();
        gridGeneric.ShowGrid(true);
        gridGeneric.BuildGrid(options, OnOptionSelected, typeGrid, acSlug, true);
    }

    void OnOptionSelected(string option)
    {
        AudioClip clip;
        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
            clip = GetAudioClipTeacherNumber(option);
        else if (isShape)
            clip = GetAudioClipTeacherShape(GetShapeInfo(int.Parse(option)).nameAudio);
        else
            clip = GetAudioClipTeacherLetter(ReviewNN(option));
        gridGeneric.PlayOption(clip);
        gridGeneric.SetOptions(option);

        StartCoroutine(StartOption());
    }

    /// <summary>
    /// Lets the item's name finish, then plays it as the single level.
    /// </summary>
    IEnumerator StartOption()
    {
        if (gridGeneric.audioOpt != null)
            yield return new WaitForSeconds(gridGeneric.audioOpt.length + 0.5f);
        else
            yield return new WaitForSeconds(0.5f);

        gridGeneric.ShowGrid(false);
        ChallengeController.instance.ShowUICanvas();

        ChallengeController.instance.leverBar.SetLevelInfo(new Level[] { new Level(1, timesToWin) }, 0, true);
        ChallengeController.instance.finishChallenge = false;
        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
    }

    #endregion
}
