/*
 * Runs a step-by-step drawing activity: the learner picks an object from a scrolling grid, hears
 * the basic shapes it is made of, confirms having materials, then watches each stroke traced and
 * says whether they drew it. Start sets up a VFS for every asset lookup, builds the object grid
 * and sizes the shape panel; picking an object runs OnItemSelect, and the public OnMaterialsYes/No
 * and OnStrokeDrawn/NotDrawn handlers take the learner's answers. Drawing moves through a chain of
 * coroutines (StartDrawing, PlayNextStroke, the tracer callback OnStrokeFinish,
 * ShowFinishQuestion, then NextStrokeTransition or RepeatStrokeTransition), all driven by the
 * shared lineIndex into the chosen object's steps. A step with a question adds a side-count quiz
 * with number cards before moving on. Waits follow audio clip lengths scaled by the source pitch,
 * and qCR holds the one hint coroutine that an answer can cancel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_VIS_MAT_Step_Drawing_1 : Challenge
{
    /// <summary>
    /// Its single member's name is passed as a string to SetOptionInCard when an object is chosen.
    /// </summary>
    [HideInInspector] public enum cards
    {
        UAC_SSDRA
    };

    /// <summary>
    /// One of these sprites is picked at random as the face of each quiz number card.
    /// </summary>
    public Sprite[] numberCardVariations;
    /// <summary>
    /// Gives the correct answer for the side-count quiz. Every shape name used in a step question
    /// must be a key here, because AskShapeQuestion reads it with the indexer, which throws on a
    /// missing key.
    /// </summary>
    Dictionary<string, int> shapeSides = new Dictionary<string, int>
    {
        { "triangle", 3 },
        { "square", 4 },
        { "rectangle", 4 },
        { "trapezium", 4 }
    };

    public VFS vfs;

    /// <summary>
    /// One entry per narrated line of an object; the index of a step also selects its text line in
    /// stepLines and its audio clip slug_NN.
    /// </summary>
    [System.Serializable]
    public class ObjectStep
    {
        public bool eraser = false;
        /// <summary>
        /// A value of zero makes the step narration only: PlayNextStroke plays its audio and skips
        /// it without tracing, and OnMaterialsYes leaves it out of the progress count.
        /// </summary>
        public int strokeCount = 1;
        public float thickness = 1f;
        /// <summary>
        /// Comma-separated shape names; an empty string means no quiz follows the stroke, otherwise
        /// one name is picked at random for the side-count question.
        /// </summary>
        public string question = "";
        /// <summary>
        /// When true, NextStrokeTransition plays a random praise clip after the learner confirms
        /// the stroke.
        /// </summary>
        public bool congrat = true;
    }

    [System.Serializable]
    public class ObjectInfo
    {
        /// <summary>
        /// Key for the object's grid image, drawing pattern, step text asset and every per-object
        /// audio clip.
        /// </summary>
        public string slug;
        public ObjectStep[] steps;
        public string text;
        public string product;
        public string name;
        /// <summary>
        /// Shape names shown one by one in OnItemSelect; each is also used as a sprite, audio clip
        /// and name-text key.
        /// </summary>
        public string[] shapes;
    }

    [System.Serializable]
    public class ShapeQuestion
    {
        public string text;
        public string shape;
    }

    [Header("OBJECTS")]
    public List<ObjectInfo> objects;

    [Header("UI - ScrollView")]
    public RectTransform contenScrollView;

    [Header("UI - Prefabs")]
    public GameObject rowLineContainer;
    public GameObject uiCalbenixItemGridOption;
    /// <summary>
    /// Layout state shared by BuildGridOptions and PutItemInRow: rectRow is the row being filled,
    /// itemIndex is the next object to place and keeps counting across rows, and the sizes are
    /// derived from the screen width.
    /// </summary>
    RectTransform rect;
    RectTransform rectRow;
    float hRow;
    float wRow;
    float hTemp;
    float wTemp;
    float width;
    float hTitle;
    float hSubTitle;
    float initialSpace;
    float initialPosRowY;
    float space;
    float lineSpace;
    float initialPosTemplateX;
    private int ITEMS_BY_ROWS;
    int itemIndex;
    bool rowSmall;
    int numSmall;
    /// <summary>
    /// Lines of the object's step text asset, indexed the same way as info.steps.
    /// </summary>
    string[] stepLines;
    /// <summary>
    /// Index of the current step; advanced by PlayNextStroke, NextStrokeTransition and the
    /// correct-card path, and reset when an object is chosen.
    /// </summary>
    int lineIndex;

    enum State
    {
        Choose,
        Materials,
        DrawingPlay,
        Challenge
    }

    public GameObject shapesView;
    public Transform shapesContainer;
    public RectTransform textGeometricFigures;
    public RectTransform textShapeSideQuestion;
    public GameObject shapeViewPrefab;
    public GameObject numberCardPrefab;

    public GameObject shapeQuestionView;
    public Transform numberCardsContainer;

    /// <summary>
    /// Cards from the previous quiz, destroyed when the next quiz starts so the container only
    /// holds the current four.
    /// </summary>
    GameObject[] addedNumbers;
    GameObject[] addedShapes;

    AudioClip i_before_question;

    #region Instructions
    AudioClip i_how_many_sides;
    AudioClip i_chooseObject;
    AudioClip i_shapes;
    AudioClip i_ask_materials;
    AudioClip[] i_materials_yes;
    AudioClip[] i_materials_no;
    AudioClip[] i_strokeNotDrawn;
    AudioClip[] i_strokeDrawn;
    AudioClip[] i_stroke_question;
    AudioClip i_follow_steps;
    AudioClip i_observe_forms;
    AudioClip i_observe_block;
    AudioClip i_try_again;
    #endregion

    public AudioSource audioSource;

    /// <summary>
    /// Loads every instruction clip through vfs, so it must run after Start has set up vfs's
    /// locations. The arrays hold variants that the array overload of PlayInstruction picks from.
    /// </summary>
    void PrepareInstructions()
    {
        i_chooseObject = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_select_object", true);
        i_shapes = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_figures", true);
        i_ask_materials = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_materials", true);
        i_before_question = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_before_shape_question", true);
        i_how_many_sides = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_how_many_sides", true);
        i_materials_yes = new AudioClip[]
        {
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_materials_ok_0", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_materials_ok_1", true)
        };

        i_materials_no = new AudioClip[]
        {
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_materials_no_0", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_materials_no_1", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_materials_no_2", true)
        };

        i_strokeNotDrawn = new AudioClip[]
        {
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_not_drawn_0", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_not_drawn_1", true)
        };

        i_strokeDrawn = new AudioClip[]
        {
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_drawn_0", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_drawn_1", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_drawn_2", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_drawn_3", true)
        };

        i_stroke_question = new AudioClip[]
        {
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_did_you_do_it_0", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_did_you_do_it_1", true),
            vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_did_you_do_it_2", true)
        };

        i_follow_steps = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_follow_steps", true);
        i_observe_forms = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_observe_shapes", true);
        i_observe_block = vfs.Get<AudioClip>("VIS_MAT_Step_Drawing_1_observe_and_draw", true);
        i_try_again = vfs.Get<AudioClip>("companion_oh_try_again", true);
    }

    /// <summary>
    /// The clip's name doubles as the key for the companion's text, so every instruction clip needs
    /// a matching activity text entry.
    /// </summary>
    private void PlayInstruction(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(audioSource.clip.name));
        UIViewsController.instance.companionMsg.ShowMessage();
    }

    /// <summary>
    /// Passes the element returned by PeekRandom on to the single-clip overload.
    /// </summary>
    private void PlayInstruction(AudioClip[] clip)
    {
        PlayInstruction(clip.PeekRandom());
    }

    /// <summary>
    /// Order matters here: vfs must be set up before any Get, the tracer callback must be set
    /// before any stroke is animated, and the clips must be loaded before the first
    /// PlayInstruction.
    /// </summary>
    void Start()
    {
        Challenge.complexity = TypeComplexity.Moderate;

		// With an asset bundle manager present, assets come from bundle paths for the current
		// language and then the root; otherwise they come from project folders for the teacher
		// shape sounds, this challenge's language, sound, instruction and step folders, object
		// names and shared shape art.
		vfs = new VFS();
		if (ABManager.GetInstance() != null)
		{
			vfs.useAB = true;
			vfs.AddLocation("/" + DataController.lang + "/");
			vfs.AddLocation("/");
		}
		else
		{
			vfs.AddLocation("AssetBundle/Sounds Teacher/Shapes/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Step_Drawing_1/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Step_Drawing_1/" + DataController.lang + "/Sounds/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Step_Drawing_1/" + DataController.lang + "/Sounds/Instructions/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Step_Drawing_1/" + DataController.lang + "/Sounds/Steps/");
			vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang + "/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Step_Drawing_1/");
			vfs.AddLocation("AssetBundle/Challenges/VIS_MAT_Step_Drawing_1/Shapes/");
		}

		// These prefabs come from the VFS, so they replace whatever the inspector fields held.
		rowLineContainer = vfs.Get<GameObject>("Prefabs/RowSelector", true);
		uiCalbenixItemGridOption = vfs.Get<GameObject>("Prefabs/UICalbenixItemGridStepDrawing", true);

		Challenge.complexity = TypeComplexity.Moderate;
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        yesSound = vfs.Get<AudioClip>("yes", true);
        noSound = vfs.Get<AudioClip>("no", true);

        // The tracer calls OnStrokeFinish each time it finishes animating a stroke, which drives
        // the repeat count and the did-you-draw-it question.
        tracer.onStrokeAnimationFinish = OnStrokeFinish;
        PrepareInstructions();
        BuildGridOptions();
        BuildShapesGrid();

        PlayInstruction(i_chooseObject);
    }

    /// <summary>
    /// Lays out the object grid: each row is a RowSelector instance stacked down the scroll
    /// content, PutItemInRow fills it with up to ITEMS_BY_ROWS items, and at the end the content
    /// height is set so it can scroll.
    /// </summary>
    public void BuildGridOptions()
    {
        gridOptions = new List<UICalbenixItemGrid3DColoring>();

        rect = GetComponent<RectTransform>();
        width = rect.rect.width;
        WelveLorInfo.SetWidthDevice(width);
        wRow = width;

        // Tablets use three items per row on a shorter row. Example: a 1000-wide phone gives hRow
        // 600, hTemp 540, wTemp 378, space 120, initialSpace 270 and hSubTitle 45.
        if (WelveLorInfo.IsTablet())
        {
            ITEMS_BY_ROWS = 3;
            hRow = wRow * 0.4f;
        }
        else
        {
            ITEMS_BY_ROWS = 2;
            hRow = wRow * 0.6f;
        }

        hTemp = hRow * 0.9f;
        wTemp = hTemp * 0.7f;
        space = hRow * 20 / 100;
        initialSpace = hRow * 0.45f;
        hTitle = hRow * 0.1f;
        hSubTitle = hTitle * 0.75f;
        lineSpace = hSubTitle * 0.5f;

        // The first row starts 0.7 of a row height below the top of the content.
        initialPosRowY -= hRow * 0.7f;

        int countGrids = objects.Count;

        int numRows = 0;
        int numArtelsByRow = 0;
        float division = 0;

        // Row count is the item count divided by items per row, rounded up. Example: 5 objects on
        // a phone give 2.5, which is a multiple of 0.5, so CeilToInt gives 3 rows; on a tablet 5
        // objects give 2 rows.
        if (WelveLorInfo.IsTablet())
        {
            numArtelsByRow = 3;
            division = (float)countGrids / numArtelsByRow;
            numRows = Mathf.CeilToInt(division);
        }
        else
        {
            numArtelsByRow = 2;
            division = (float)countGrids / numArtelsByRow;

            if (division % 0.5f == 0)
            {
                numRows = Mathf.CeilToInt(division);
            }
            else
            {
                numRows = Mathf.FloorToInt(division);
            }
        }

        itemIndex = 0;

        // Each pass creates one row, fills it, sizes it, then moves initialPosRowY down for the
        // next row.
        for (int i = 0; i < numRows; i++)
        {
            rowSmall = false;
            numSmall = 0;

            GameObject g = Instantiate(rowLineContainer);
            rectRow = g.GetComponent<RectTransform>();
            rectRow.SetParent(contenScrollView.transform, false);
            rectRow.anchoredPosition = new Vector2(0, initialPosRowY);

            PutItemInRow(objects, i);

            // A row flagged small is 0.7 of hRow tall, otherwise 0.9; the flag needs numSmall
            // above zero with a single object, or at least two otherwise.
            if (countGrids == 1)
            {
                if (numSmall > 0)
                {
                    rowSmall = true;
                }
            }
            else
            {
                if (numSmall >= 2)
                {
                    rowSmall = true;
                }
                else
                {
                    rowSmall = false;
                }
            }

            float hRowFinal = 0;

            if (rowSmall)
            {
                hRowFinal = hRow * 0.7f;
            }
            else
            {
                hRowFinal = hRow * 0.9f;
            }

            rectRow.sizeDelta = new Vector2(wRow, hRowFinal);

            // Every row but the last adds a subtitle-height gap below itself; after the last row
            // only its own height is taken off.
            if (i < numRows && i + 1 != numRows)
            {
                initialPosRowY -= hRowFinal + hSubTitle;
            }
            else
            {
                initialPosRowY -= hRowFinal;
            }
        }

        // Example with 3 rows on the 1000-wide phone: 600*3 + 3*120 + 270 = 2430 units of scroll
        // height.
        contenScrollView.sizeDelta = new Vector2(width, (hRow * numRows) + (numRows * space) + initialSpace);
    }

    /// <summary>
    /// Places up to ITEMS_BY_ROWS objects from the shared itemIndex into the current rectRow; slots
    /// past the end of the list are left empty. The x position depends on the slot j, the device
    /// type and the number of objects.
    /// </summary>
    public void PutItemInRow(List<ObjectInfo> items, int i)
    {
        float residual = 0;

        for (int j = 1; j <= ITEMS_BY_ROWS; j++)
        {
            if (itemIndex <= items.Count - 1)
            {
                // A lone object is centered. On a tablet with three or more objects the slots sit
                // left of center, at center and right of center: for a 2000-wide tablet (wTemp
                // 504, space 160) that is 336, 1000 and 1664.
                if (items.Count == 1)
                {
                    initialPosTemplateX = width / 2;
                }
                else
                {
                    if (WelveLorInfo.IsTablet())
                    {
                        // With exactly two objects on a tablet the first slot sits 0.7*wTemp left
                        // of center and the second 0.7*wTemp right of it, unless the item is the
                        // last one, which is centered.
                        if (j == 1)
                        {
                            if (items.Count > 2)
                            {
                                initialPosTemplateX = (width / 2) - wTemp - space;
                            }
                            else
                            {
                                if (itemIndex != items.Count - 1)
                                {
                                    initialPosTemplateX = (width / 2) - (wTemp * 0.7f);
                                }
                                else
                                {
                                    initialPosTemplateX = width / 2;
                                }
                            }
                        }
                        else if (j == 2)
                        {
                            if (items.Count > 2)
                            {
                                initialPosTemplateX = (width / 2);
                            }
                            else
                            {
                                initialPosTemplateX = (width / 2) + (wTemp * 0.7f);
                            }
                        }
                        else if (j == 3)
                        {
                            initialPosTemplateX = (width / 2) + wTemp + space;
                        }
                    }
                    else
                    {
                        // On a phone the first slot's center is space plus half an item from the
                        // left and the second sits one item and one more space further: 309 and
                        // 807 for the 1000-wide example. The last object in the list is centered
                        // instead.
                        if (j == 1)
                        {
                            if (itemIndex != items.Count - 1)
                            {
                                initialPosTemplateX = space + (wTemp / 2);
                            }
                            else
                            {
                                initialPosTemplateX = width / 2;
                            }
                        }
                        else if (j == 2)
                        {
                            initialPosTemplateX = (space * 2) + wTemp + (wTemp / 2);
                        }
                    }
                }

                GameObject template = null;
                ObjectInfo item = items[itemIndex];

                // Only objects before the last entry get a selectable card; the last entry of
                // objects becomes a transparent placeholder whose selection component is removed,
                // so it takes a slot but cannot be chosen.
                if (itemIndex != items.Count - 1)
                {
                    template = Instantiate(uiCalbenixItemGridOption);
                    CalbenixStepDrawingItem di = template.GetComponent<CalbenixStepDrawingItem>();
                    di.imageObject.sprite = vfs.Get<Sprite>("Images/" + item.slug, true);
                    di.textObject.text = item.name;
                    di.index = itemIndex;
                    // The selection coroutine is stored in qCR so that a materials answer can stop
                    // it and its hand hints with StopQCR.
                    di.OnSelect = () => qCR = StartCoroutine(OnItemSelect(di));
                }
                else
                {
                    template = Instantiate(uiCalbenixItemGridOption);
                    template.GetComponent<CanvasGroup>().alpha = 0;
                    Destroy(template.GetComponent<CalbenixStepDrawingItem>());
                }

                itemIndex++;

                if (template != null)
                {
                    template.name = "Template_" + j;
                    rect = template.GetComponent<RectTransform>();

                    rect.SetParent(rectRow.transform, false);
                    rect.sizeDelta = new Vector2(wTemp, hTemp);

                    // Each card is raised by 6% of its own height inside the row.
                    residual = rect.rect.height * 0.06f;
                    rect.anchoredPosition = new Vector2(initialPosTemplateX, residual);
                }
                else
                {
                    Debug.LogError("<ui><grid> - PutItemInRow - template null");
                }
            }
        }
    }

    /// <summary>
    /// Asks whether the learner drew the stroke, then shows the yes and the no button in turn with
    /// a hand hint and their sound for one second each. It runs as qCR, so an answer stops it at
    /// once.
    /// </summary>
    IEnumerator ShowFinishQuestion()
    {
        strokeQuestionContainer.SetActive(true);
        PlayInstruction(i_stroke_question);
        yield return waitSeconds(audioSource.clip.length);

        UIViewsController.instance.ShowHandHint(buttonYes, buttonYes, 1f, 25f, true, UIViewsController.HHMode.DRAG);
        audioSource.clip = yesSound;
        audioSource.Play();
        yield return waitSeconds(1);
        UIViewsController.instance.HideHandHint();

        UIViewsController.instance.ShowHandHint(buttonNo, buttonNo, 1f, 25f, true, UIViewsController.HHMode.DRAG);
        audioSource.clip = noSound;
        audioSource.Play();
        yield return waitSeconds(1);
        UIViewsController.instance.HideHandHint();

        qCR = null;
    }

    /// <summary>
    /// Counts down the animation repeats set by PlayNextStroke: with strokeLoops 3 the stroke is
    /// shown three times, and after the third the question appears.
    /// </summary>
    void OnStrokeFinish()
    {
        loopCount--;

        if (loopCount == 0)
        {
            qCR = StartCoroutine(ShowFinishQuestion());
        }
        else
        {
            tracer.RepeatStroke();
        }
    }

    /// <summary>
    /// The delays chain three sounds: the spoken number, then the wrong sound when it ends, then
    /// the try-again clip after both. Example: a 1 s number clip and 0.5 s wrong sound start
    /// try-again at 1.5 s.
    /// </summary>
    void OnTouchIncorrectCard(string id)
    {
        audioSource.clip = GetAudioClipTeacherNumber(id);
        audioSource.Play();
        wrongAudio.PlayDelayed(audioSource.clip.length);
        congratAudio.clip = i_try_again;
        congratAudio.PlayDelayed(wrongAudio.clip.length + audioSource.clip.length);
    }

    /// <summary>
    /// Plays the number clip that OnTouchCorrectCard assigned just before starting this coroutine,
    /// with the right sound 0.5 s in and praise after one second.
    /// </summary>
    IEnumerator OnTouchCorrectCardCR()
    {
        audioSource.Play();
        rightAudio.PlayDelayed(0.5f);
        yield return waitSeconds(1f);

        congratAudio.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        congratAudio.Play();
        yield return waitSeconds(congratAudio.clip.length);

        // Quiz steps advance lineIndex here instead of in NextStrokeTransition, so a quiz step
        // moves on only after a correct answer.
        lineIndex++;
        shapeQuestionView.SetActive(false);
        StartCoroutine(PlayNextStroke());
    }

    /// <summary>
    /// The clip must be set before the coroutine starts, because OnTouchCorrectCardCR plays
    /// whatever audioSource holds.
    /// </summary>
    void OnTouchCorrectCard(string id)
    {
        audioSource.clip = GetAudioClipTeacherNumber(id);
        StartCoroutine(OnTouchCorrectCardCR());
    }

    /// <summary>
    /// Builds the side-count quiz for the current step: a randomly chosen shape from the step's
    /// question, four number cards with the correct count among them, then the spoken question and
    /// the shape's name.
    /// </summary>
    IEnumerator AskShapeQuestion()
    {
        if (addedNumbers != null)
            foreach (GameObject g in addedNumbers)
                Destroy(g);

        shapeQuestionView.SetActive(true);
        // The chosen name is used as a sprite name, a shapeSides key, an audio clip name and a
        // text key, so all four must exist for it.
        var shape = info.steps[lineIndex].question.Split(',').PeekRandom();
        shapeImage.sprite = vfs.Get<Sprite>(shape, true);

        var sides = shapeSides[shape];

        PlayInstruction(i_before_question);
        yield return waitSeconds(audioSource.clip.length);

        // If the correct side count is not among the four candidates from MathUtils.RandomPermut,
        // one random slot (0 to 3) is overwritten with it, so the right answer is always offered.
        var candidates = MathUtils.RandomPermut(7, 4);
        if (!candidates.Contains(sides))
            candidates[Random.Range(0, 4)] = sides;

        addedNumbers = new GameObject[4];
        for (int i = 0; i < addedNumbers.Length; ++i)
        {
            var numCard = Instantiate(numberCardPrefab, numberCardsContainer);
            var ans = candidates[i];
            numCard.GetComponentInChildren<Text>().text = ans.ToString();
            // Each card gets its value as an id, a random face sprite and a flag that is true only
            // when the value equals the side count.
            numCard.GetComponent<ChallengeCard>().Set(gameObject, ans.ToString(), numberCardVariations.PeekRandom(), ans == sides);

            addedNumbers[i] = numCard;
        }
        numberCardsContainer.GetComponent<StaticGridLayout>().Arrange();

        // The question text has $shape$ replaced with the shape's display name.
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(i_how_many_sides.name).Replace("$shape$", DataController.instance.GetTextNameCharacter(shape)));
        UIViewsController.instance.companionMsg.ShowMessage();

        audioSource.clip = i_how_many_sides;
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        audioSource.clip = vfs.Get<AudioClip>(shape, true);
        audioSource.Play();
    }

    /// <summary>
    /// Scales waits to playback speed: with pitch 2 a 3 s clip is waited on for 1.5 s.
    /// </summary>
    WaitForSeconds waitSeconds(float s)
    {
        return new WaitForSeconds(s / audioSource.pitch);
    }

    /// <summary>
    /// After a yes answer: plays the yes sound, optional praise, then either the quiz or the next
    /// step. With a quiz, lineIndex stays put until the correct card is touched.
    /// </summary>
    IEnumerator NextStrokeTransition()
    {
        audioSource.clip = yesSound;
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        if (info.steps[lineIndex].congrat)
        {
            PlayInstruction(i_strokeDrawn);
            yield return waitSeconds(audioSource.clip.length);
        }

        if (info.steps[lineIndex].question != "")
            StartCoroutine(AskShapeQuestion());
        else
        {
            lineIndex++;
            StartCoroutine(PlayNextStroke());
        }
    }

    /// <summary>
    /// Stops any pending hint coroutine, adds one unit to the progress bar for the confirmed
    /// stroke, hides the question and moves on.
    /// </summary>
    public void OnStrokeDrawn()
    {
        StopQCR();
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        strokeQuestionContainer.SetActive(false);
        StartCoroutine(NextStrokeTransition());
    }

    /// <summary>
    /// Replays the observe instruction and then restarts the tracer's animation of the same stroke;
    /// OnStrokeFinish counts down again from the reset loopCount.
    /// </summary>
    IEnumerator RepeatStroke()
    {
        PlayInstruction(i_observe_block);
        strokeQuestionContainer.SetActive(false);
        yield return waitSeconds(audioSource.clip.length);

        tracer.RepeatStroke();
    }

    /// <summary>
    /// After a no answer: the no sound, a random not-drawn clip, then the replay of the stroke.
    /// </summary>
    IEnumerator RepeatStrokeTransition()
    {
        audioSource.clip = noSound;
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        PlayInstruction(i_strokeNotDrawn);
        yield return waitSeconds(audioSource.clip.length);

        StartCoroutine(RepeatStroke());
    }

    /// <summary>
    /// loopCount is reset so the stroke is shown strokeLoops more times before the question comes
    /// back.
    /// </summary>
    public void OnStrokeNotDrawn()
    {
        StopQCR();
        loopCount = strokeLoops;
        strokeQuestionContainer.SetActive(false);
        StartCoroutine(RepeatStrokeTransition());
    }

    /// <summary>
    /// Holds whichever hint coroutine is running (ShowFinishQuestion or OnItemSelect) so an answer
    /// can cancel it.
    /// </summary>
    Coroutine qCR;

    /// <summary>
    /// The hand hint is hidden before stopping because the coroutine may be stopped between showing
    /// and hiding it.
    /// </summary>
    void StopQCR()
    {
        if (qCR != null)
        {
            UIViewsController.instance.HideHandHint();
            StopCoroutine(qCR);
            qCR = null;
        }
    }

    /// <summary>
    /// Advances to the next step that has strokes, narrating every zero-stroke step passed on the
    /// way, then prepares the tracer for that stroke and starts its animation.
    /// </summary>
    IEnumerator PlayNextStroke()
    {
        // Each narration-only step shows its text line and plays slug_NN, where NN is the step
        // index as two digits: step 3 of slug lamp plays lamp_03.
        while (lineIndex < info.steps.Length && info.steps[lineIndex].strokeCount == 0)
        {
            UIViewsController.instance.companionMsg.SetLinesByLeght(stepLines[lineIndex]);
            UIViewsController.instance.companionMsg.ShowMessage();

            audioSource.clip = vfs.Get<AudioClip>(info.slug + "_" + lineIndex.ToString("D2"), true);
            audioSource.Play();
            yield return waitSeconds(audioSource.clip.length);
            lineIndex++;
        }

        // Once every step is used up, the drawing views close, the progress bar is hidden and
        // reset, and the choose-object prompt plays again so another object can be picked.
        if (lineIndex == info.steps.Length)
        {
            canvasView.SetActive(false);
            materialView.SetActive(false);
            shapesView.SetActive(false);
            imageView.SetActive(false);
            ChallengeController.instance.leverBar.HideLevelBar();
            ChallengeController.instance.leverBar.ResetLevelBarAll();
            
            PlayInstruction(i_chooseObject);
            yield break;
        }

        // stepNum counts only steps with strokes, starting at 1 from StartDrawing.
        stepText.text = "PASO " + stepNum;
        stepNum++;

        tracer.MakeTemplate(info.steps[lineIndex].strokeCount, info.steps[lineIndex].eraser, info.steps[lineIndex].thickness);

        UIViewsController.instance.companionMsg.SetLinesByLeght(stepLines[lineIndex]);
        UIViewsController.instance.companionMsg.ShowMessage();

        audioSource.clip = vfs.Get<AudioClip>(info.slug + "_" + lineIndex.ToString("D2"), true);
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        PlayInstruction(i_observe_block);
        yield return waitSeconds(audioSource.clip.length);

        // Sets the number of animation repeats before tracer.NextStroke starts the first one;
        // OnStrokeFinish counts them down.
        loopCount = strokeLoops;
        tracer.NextStroke();
    }

    /// <summary>
    /// Plays the object's introduction and drawing instructions, then opens the drawing canvas,
    /// loads the object's stroke pattern into the tracer and starts the first stroke.
    /// </summary>
    IEnumerator StartDrawing()
    {
        stepNum = 1;
        PlayInstruction(i_materials_yes);
        yield return waitSeconds(audioSource.clip.length);

        imageView.SetActive(true);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("VIS_MAT_Step_Drawing_1_" + info.slug));
        UIViewsController.instance.companionMsg.ShowMessage();

        audioSource.clip = vfs.Get<AudioClip>(info.slug + "_intro", true);
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        PlayInstruction(i_follow_steps);
        yield return waitSeconds(audioSource.clip.length);

        PlayInstruction(i_observe_forms);
        yield return waitSeconds(audioSource.clip.length);

        // One frame passes between activating the canvas and InitDrawing, so the tracer is
        // initialized only after its canvas has become active.
        state = State.DrawingPlay;
        canvasView.SetActive(true);
        yield return null;

        tracer.InitDrawing(Challenge_KIN_LIN_Cursive_Letters_Lower.LoadCurve(vfs.Get<TextAsset>("patterns/" + info.slug, true).text, 10));

        StartCoroutine(PlayNextStroke());
    }

    int stepNum;

    /// <summary>
    /// The hasMaterials guard makes the first yes win: repeated taps, and any later yes or no, are
    /// ignored until a new object is chosen.
    /// </summary>
    public void OnMaterialsYes()
    {
        if (hasMaterials)
            return;
        hasMaterials = true;
        StopQCR();

        ChallengeController.instance.ShowUICanvas();
        // One level whose length is the number of steps with strokes, matching the single
        // IncreaseLevelBar per confirmed stroke; stroke counts 0, 2, 1, 0, 3 give a bar of 3.
        ChallengeController.instance.leverBar.SetLevelInfo(new NorriRex.Level[]
        {
            new NorriRex.Level(1,
                (from s in info.steps
                 where s.strokeCount > 0
                 select 1).Sum())
        });

        StartCoroutine(StartDrawing());
    }

    /// <summary>
    /// A no answer stops the hint sequence and plays a random no-materials clip; the question stays
    /// open so yes can still be chosen.
    /// </summary>
    public void OnMaterialsNo()
    {
        if (hasMaterials)
            return;
        StopQCR();
        PlayInstruction(i_materials_no);
    }

    float hContainer;
    float wContainer;

    float wText;
    float hText;

    /// <summary>
    /// Sizes the shape panel's texts and container from the device size; phone and tablet differ
    /// only in text height, 10% or 7.5% of the text width.
    /// </summary>
    void BuildShapesGrid()
    {
        UIViewsController.instance.ReviewSizeDevice();
        float width = DataController.instance.width;
        float height = DataController.instance.height;

        if (WelveLorInfo.IsTablet())
        {
            wContainer = width * 0.8f;
            hContainer = height * 0.65f;

            wText = width * 0.8f;
            hText = wText * 0.075f;
        }
        else
        {
            wContainer = width * 0.8f;
            hContainer = height * 0.65f;

            wText = width * 0.8f;
            hText = wText * 0.1f;
        }

        textGeometricFigures.sizeDelta = new Vector2(wText, hText);
        // The three texts share one slot five text heights down and the container sits at 6.5 text
        // heights; a 1080-wide phone gives hText 86.4, texts at -432 and the container at -561.6.
        textGeometricFigures.anchoredPosition = new Vector3(0, -(hText * 5), 0);

        RectTransform rectStepTxt = stepText.gameObject.GetComponent<RectTransform>();
        rectStepTxt.sizeDelta = new Vector2(wText, hText);
        rectStepTxt.anchoredPosition = new Vector3(0, -(hText * 5), 0);

        RectTransform rectTxtShapeSideQuestion = textShapeSideQuestion.gameObject.GetComponent<RectTransform>();
        rectTxtShapeSideQuestion.sizeDelta = new Vector2(wText, hText);
        rectTxtShapeSideQuestion.anchoredPosition = new Vector3(0, -(hText * 5), 0);

        RectTransform rectContainer = shapesContainer.GetComponent<RectTransform>();
        rectContainer.sizeDelta = new Vector2(wContainer, hContainer);
        rectContainer.anchoredPosition = new Vector3(0, -(hText * 6.5f), 0);
    }

    ObjectInfo info;
    public GameObject imageView;
    public GameObject imageViewImage;

    /// <summary>
    /// Starts the chosen object: loads its step texts, shows its picture and introduction, then
    /// presents its shapes one at a time before asking about materials. It runs as qCR, so a
    /// materials answer stops it at whatever point it has reached.
    /// </summary>
    IEnumerator OnItemSelect(CalbenixStepDrawingItem item)
    {
        hasMaterials = false;

        info = objects[item.index];
        // One text line per step, matched to info.steps by index.
        stepLines = vfs.Get<TextAsset>(info.slug, true).text.Split('\n');

        lineIndex = 0;

        ChallengeController.instance.SetOptionInCard(info.slug.ToLower(), true, cards.UAC_SSDRA.ToString());

        imageViewImage.GetComponent<Image>().sprite = vfs.Get<Sprite>("Images/" + info.slug, true);
        imageView.SetActive(true);
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("VIS_MAT_Step_Drawing_1_" + info.slug) + DataController.instance.GetTextActivities(i_shapes.name));
        UIViewsController.instance.companionMsg.ShowMessage();
        audioSource.clip = vfs.Get<AudioClip>(info.slug + "_intro", true);
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        imageView.SetActive(false);
        shapesView.SetActive(true);
        audioSource.clip = i_shapes;
        audioSource.Play();
        yield return waitSeconds(audioSource.clip.length);

        // Shapes go in two columns, a sixth of the container width from center on a tablet and a
        // quarter on a phone, with the next row 1.1 item heights lower after each pair. Example:
        // hContainer 1300 gives items 325 by 406.25 and a second row at y -446.875.
        List<GameObject> addedShapes = new List<GameObject>();
        float hItemShape = 0;
        float wItemShape = 0;
        hItemShape = hContainer / 3.2f;
        wItemShape = hItemShape * 0.8f;

        bool leftColumn = true;
        float xPosItem = 0;
        float yPosItem = 0;
        int numItems = 0;

        foreach (string shape in info.shapes)
        {
            Debug.Log("<challenge> - Shape: <" + shape + ">");

            GameObject t = Instantiate(shapeViewPrefab, shapesContainer);
            RectTransform rectT = t.GetComponent<RectTransform>();
            rectT.sizeDelta = new Vector2(wItemShape, hItemShape);

            if (leftColumn)
            {
                leftColumn = false;

                if (WelveLorInfo.IsTablet())
                {
                    xPosItem = -wContainer / 6f;
                }
                else
                {
                    xPosItem = -wContainer / 4f;
                }
            }
            else
            {
                leftColumn = true;

                if (WelveLorInfo.IsTablet())
                {
                    xPosItem = wContainer / 6f;
                }
                else
                {
                    xPosItem = wContainer / 4f;
                }
            }

            rectT.anchoredPosition = new Vector2(xPosItem, yPosItem);

            numItems++;

            if (numItems == 2)
            {
                yPosItem -= hItemShape * 1.1f;
                numItems = 0;
            }

            SceneUtils.Find2(t.transform, "ImageObject").GetComponent<Image>().sprite = vfs.Get<Sprite>(shape, true);
            t.GetComponentInChildren<Text>().text = DataController.instance.GetTextNameCharacter(shape);

            audioSource.clip = vfs.Get<AudioClip>(shape, true);
            audioSource.Play();
            // Each shape's name clip is followed by a 0.7 s pause before the next shape appears.
            yield return waitSeconds(audioSource.clip.length + 0.7f);

            addedShapes.Add(t);
        }

        yield return waitSeconds(1f);

        // The shape cards are removed before the materials question so the panel is empty when
        // drawing starts.
        foreach (GameObject g in addedShapes)
            Destroy(g);

        materialView.SetActive(true);
        PlayInstruction(i_ask_materials);
        yield return waitSeconds(audioSource.clip.length);

        // Demonstrates the yes and then the no materials button with a hand hint and its sound for
        // one second each.
        UIViewsController.instance.ShowHandHint(buttonYesMaterials, buttonYesMaterials, 1f, 25f, true, UIViewsController.HHMode.DRAG);
        audioSource.clip = yesSound;
        audioSource.Play();
        yield return waitSeconds(1);
        UIViewsController.instance.HideHandHint();

        UIViewsController.instance.ShowHandHint(buttonNoMaterials, buttonNoMaterials, 1f, 25f, true, UIViewsController.HHMode.DRAG);
        audioSource.clip = noSound;
        audioSource.Play();
        yield return waitSeconds(1);
        UIViewsController.instance.HideHandHint();

        qCR = null;
    }

    [HideInInspector]
    public List<UICalbenixItemGrid3DColoring> gridOptions;

    public GameObject canvasView;
    public CalbenixStepTracing tracer;
    State state;
    public GameObject strokeQuestionContainer;
    /// <summary>
    /// Number of times each stroke animates before the learner is asked whether they drew it.
    /// </summary>
    public int strokeLoops = 3;
    int loopCount;
    public Transform buttonYes;
    public Transform buttonNo;
    public Transform buttonYesMaterials;
    public Transform buttonNoMaterials;
    AudioClip yesSound;
    AudioClip noSound;
    public AudioSource congratAudio;
    public Text stepText;
    public AudioSource rightAudio;
    public AudioSource wrongAudio;
    public Image shapeImage;

    public GameObject materialView;

    /// <summary>
    /// Set on the first yes to materials and cleared when an object is chosen; it blocks further
    /// materials answers.
    /// </summary>
    bool hasMaterials;
}
