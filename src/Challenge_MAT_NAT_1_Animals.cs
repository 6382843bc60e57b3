/*
 * Runs a counting challenge: animals are shown for a target number and the player taps the
 * matching card among distractors in a small grid. Start sets up sounds and per-mode tables of
 * grid sizes and levels, then calls SetLevel. SetLevel picks a number range, draws the next target
 * from a shuffled list, builds the cards and places them in a container kept in static fields.
 * Each tap runs TouchCard, which plays feedback and records the result. A correct tap clears the
 * board and either rebuilds it through SetLevel or ends the challenge after the last level.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Challenge_MAT_NAT_1_Animals : Challenge
{
    private List<int> numberList = new List<int>();

    /// <summary>
    /// Shuffled targets for the current level; SetOptionsToPlay fills it only while empty, and
    /// TouchCard clears it when a level is won so the next level gets a fresh list.
    /// </summary>
    private List<int> numbers = new List<int>();
    private static List<Texture> textureColorsSourcesList = new List<Texture>();
    /// <summary>
    /// Static, so it outlives this component; Start resets it to false so PutImagesOptions builds a
    /// new container once per run.
    /// </summary>
    private static bool createdGame; //create a common container to PutImages
    /// <summary>
    /// Set when a new level begins so SetLevel plays the instruction clip once; cleared right
    /// after.
    /// </summary>
    private static bool newLevel;

    public static int numLv;
    public static int lastNumber;
    public int numBeging;
    public int numLast;
    /// <summary>
    /// Card value the player must pick, also passed to the animal board as its number.
    /// </summary>
    public int numberCorrect;
    //Private variables
    private static int PERCENT_BORDER_INS = 2;
    private static float borderSizeIns; //size border
    private static float imgSize; //size images
    private static GameObject container;  //Transform to put images
    private static RectTransform conRectTransform; //Rect transform to put images
    private int numColumns; //number columns
    private int numRows; //number rows
    public NorriRex.Level level;
    /// <summary>
    /// Cards by row and column; rebuilt for each round in SetLevel.
    /// </summary>
    private GameObject[,] matrixOptions;
    public static GameObject cardTouched;
    /// <summary>
    /// Wrong taps in the current round; the instruction replays on the second and the count
    /// restarts.
    /// </summary>
    private int timesIncorrect;
    public Challenge_MAT_NAT_1_Animals_In_Matrix animals;

    private NorriRex.Level[] challengeLevels;

    /// <summary>
    /// Grid size per level index; each round has nr times nc cards.
    /// </summary>
    Matrix[] levelsMatrix;

    private const string PATH_PREFAB_CARD = "Prefabs/Challenges/NumberCard";

    /// <summary>
    /// Index into numbers of the next target; past the end, SetNumberCorrect reuses the last entry.
    /// </summary>
    int nextNumber;

    VFS soundsVfs;

    void Start()
    {
		// Inicializate List
		soundsVfs = new VFS ();

        complexity = TypeComplexity.Low; //Set Type Complexity Challenge

        canvasRaycaster = gameObject.GetComponent<GraphicRaycaster>();
        // Forces a new container on the first layout, since the static flag may still be true from
        // an earlier run.
        createdGame = false;

        ChallengeController.instance.PlayTimer();
        GetSizesCanvas(gameObject);

        SetAudiosCompanion();//Set sounds and sources
        WelveLorInfo.SetColors();//Set colors

        // Instruction clips come from the bundle's language folder when an asset-bundle manager
        // exists, otherwise from the challenge's language folder under AssetBundle/.
        if (ABManager.GetInstance () != null) {
			soundsVfs.useAB = true;
			soundsVfs.AddLocation ("/" + DataController.lang.ToString ().ToUpper () + "/Sounds/Instructions/");
		} else {
			soundsVfs.AddLocation ("AssetBundle/Challenges/MAT_NAT_1_Animals/" + DataController.lang.ToString ().ToUpper () + "/Sounds/Instructions/");
		}

		textureColorsSourcesList = WelveLorInfo.GetListColorTextureNumbers ();
        newLevel = true;

        if (DataController.instance.IsNormalMode())
        {
            // Normal mode uses four levels whose grids grow to 9 cards, each built as Level(n, 4);
            // the other mode tops out at 6 cards and uses Level(n, 2).
            levelsMatrix = new Matrix[]{
                new Matrix(1, 2),
                new Matrix(2, 2),
                new Matrix(3, 3),
                new Matrix(3, 3)};
			challengeLevels = new NorriRex.Level[] {
                new NorriRex.Level(1, 4),
                new NorriRex.Level(2, 4),
                new NorriRex.Level(3, 4),
                new NorriRex.Level(4, 4),
            };
            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        }
        else
        {
            levelsMatrix = new Matrix[]{
                new Matrix(1, 2),
                new Matrix(2, 2),
                new Matrix(2, 3),
                new Matrix(2, 3)};
            challengeLevels = new NorriRex.Level[] {
                new NorriRex.Level(1, 2),
                new NorriRex.Level(2, 2),
                new NorriRex.Level(3, 2),
                new NorriRex.Level(4, 2),
            };
            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels);
        }

        SetLevel();
    }

    private void SetLevel()
    {
        // The level index comes from ChallengeController, not from numLv as advanced in TouchCard.
        numLv = ChallengeController.instance.currentLevel;//To Test enable value change in inspector with startup level in 1

        canvasRaycaster.enabled = true;

        // Indices beyond the table reuse the last grid, e.g. index 5 becomes 3.
        if (numLv > levelsMatrix.Length - 1)
        {
            numLv = levelsMatrix.Length - 1;
        }

        numRows = levelsMatrix[numLv].nr;
        numColumns = levelsMatrix[numLv].nc;

        level = ChallengeController.instance.leverBar.infoLevels[numLv];

        //Set level range for pitagora
        if (DataController.instance.IsNormalMode())
        {
            // Normal mode ranges: level 1 uses 1..5, level 2 uses 5..9, levels 3 and 4 use 0..9.
            switch (level.numLevel)
            {
                case 1:
                    numBeging = 1;
                    numLast = 5;
                    break;
                case 2:
                    numBeging = 5;
                    numLast = 9;
                    break;
                case 3:
                    numBeging = 0;
                    numLast = 9;
                    break;
                case 4:
                    numBeging = 0;
                    numLast = 9;
                    break;
                default:
                    numBeging = 1;
                    numLast = 5;
                    break;
            }
        }
        else
        {
            // In the other mode the range depends on the activity's logo name and, for
            // "ui_logo_123", on cxMode; unmatched level numbers in these tables keep the previous
            // range.
            if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_123")
            {
                if (DataController.cxMode == CXMODE.BN3 || DataController.cxMode == CXMODE.CICP)
                {
                    numBeging = 1;
                    numLast = 5;
                }
                else
                {
                    switch (level.numLevel)
                    {
                        case 1:
                            numBeging = 1;
                            numLast = 3;
                            break;
                        case 2:
                            numBeging = 3;
                            numLast = 6;
                            break;
                        case 3:
                            numBeging = 5;
                            numLast = 10;
                            break;
                        case 4:
                            numBeging = 1;
                            numLast = 10;
                            break;
                        default:
                            break;
                    }
                }                
            }
            else if (ChallengeController.instance.currentAccessInfo.imgActivity == "ui_logo_10_20")
            {
                switch (level.numLevel)
                {
                    case 1:
                        numBeging = 1;
                        numLast = 5;
                        break;
                    case 2:
                        numBeging = 5;
                        numLast = 10;
                        break;
                    case 3:
                        numBeging = 5;
                        numLast = 15;
                        break;
                    case 4:
                        numBeging = 10;
                        numLast = 20;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                numBeging = 1;
                numLast = 5;
            }
        }

        // Order matters: the target list needs the range, the target needs the list, and
        // FillOptionsInMatrix needs the target.
        SetOptionsToPlay();
        FillNumbers();
        SetNumberCorrect();

        //Change the rows, col when levels finisch
        matrixOptions = new GameObject[numRows, numColumns];

        // The wrong-tap count restarts for every new round.
        timesIncorrect = 0;
        FillOptionsInMatrix();

        // The instruction plays only at the start of a level, not on each new round within it.
        if (newLevel)
        {
            if (sounds.Length >= 1)
            {
				// statement: "choose the right amount"
				sounds[0].clip = soundsVfs.Get<AudioClip>("companion_how_many_animals");
                sounds[0].Play();
            }
            newLevel = false;
        }               
    }

    void SetOptionsToPlay()
    {
        // Builds the list once per level, e.g. range 1..5 gives the values 1 to 5 in shuffled
        // order; later rounds in the same level keep drawing from it.
        if(numbers.Count == 0)
        {

            // A zero upper bound falls back to 5.
            if (numLast == 0)
            {
                numLast = 5;
            }

            for (int i = numBeging; i <= numLast; i++)
            {
                numbers.Add(i);
            }

            int[] sourceArray = numbers.ToArray<int>();


            Challenge.DisorderIntOptions(sourceArray);
            numbers = sourceArray.ToList();


            nextNumber = 0;
        }
    }

    private void SetNumberCorrect()
    {
        // Beyond the list the last target repeats; with five targets the sixth round asks for
        // numbers[4] again.
        if (nextNumber <= numbers.Count - 1)
        {
            numberCorrect = numbers[nextNumber];
        }
        else
        {
            numberCorrect = numbers[numbers.Count - 1];
        }

        nextNumber++;

        // Passes the target to the animal board through its number field and GetBoxes.
        StartCoroutine(PutAnimals());
    }

    private void FillNumbers()
    {
        for (int i = 0; i <= 9; i++)
        {
            numberList.Add(i);
        }
    }

    private void ClearNumbers()
    {
        numbers.Clear();
    }

    IEnumerator PutAnimals()
    {
        animals.number = numberCorrect;
        animals.GetBoxes(numberCorrect);
        yield return new WaitForSeconds(0);
    }

    //Add information to Card
    private void AddInfoToCard(GameObject card, int n)
    {
        // The card prefab must contain a ColorImageCard child whose first child holds a Text.
        GameObject colorImageCard = card.transform.Find("ColorImageCard").gameObject;
        // The color texture is chosen by WelveLorInfo.GetColorNumber for the value.
        colorImageCard.GetComponent<RawImage>().texture = textureColorsSourcesList[WelveLorInfo.GetColorNumber(n.ToString())];  //Change Color Image
        // The name is the value as text; TouchCard compares it with numberCorrect to judge a tap.
        card.name = n.ToString();  //Change Name
        Text number = colorImageCard.transform.GetChild(0).GetComponent<Text>();
        if (DataController.instance.IsNormalMode())
        {
            number.text = n.ToString();  //Change Number
        }
        else
        {
            // Outside normal mode the label text comes from WelveLorInfo.GetStringNumber instead
            // of the digits.
            number.text = WelveLorInfo.GetStringNumber(n.ToString(), n);  //Change Number
        }
    }

    //Method test to tap button\\ work well 
    private void AddEventTriggerToCard(GameObject card)
    {
        // The prefab must already carry an EventTrigger; two PointerDown entries are added and
        // fire in the order added, so SetCardTouched runs before CardOptionTouched starts
        // TouchCard, which reads cardTouched.
        EventTrigger trigger = card.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;

        entry.callback.AddListener((data) =>
        {
            card.GetComponent<Challenge_MAT_NAT_1_Animals_Card>().SetCardTouched();
        });
        trigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) =>
        {
            CardOptionTouched();
        });
        trigger.triggers.Add(entry);
    }

    private int GetRandomNumber()
    {
        // Random.Range is exclusive at the top for ints, so the +1 makes numLast possible.
        return Random.Range(numBeging, numLast + 1);
    }

    /// <summary>
    /// True once every value from numBeging to numLast is present in numbersAdded.
    /// </summary>
    private bool AllNumberUsed()
    {
        List<int> allValues = new List<int>();
        for (int i = numBeging; i <= numLast; i++)
        {
            allValues.Add(i);
        }

        foreach (int number in allValues)
        {
            if (!numbersAdded.Contains(number))
            {
                return false;
            }
        }

        return true;
    }

    List<int> numbersAdded;

    int numCards;

    private bool NotOptionsReady()
    {
        // Cards are ready once numbersAdded holds one value per grid cell.
        if (numbersAdded.Count != numCards) return true;
        else return false;
    }

    private void FillOptionsInMatrix()
    {
        // A 3 by 3 grid, for example, needs 9 values.
        numCards = numColumns * numRows;//Row incapace to the numbers, correct number is random and is number between Math_Level

        numbersAdded = new List<int>();
        // The target is always included, and the loop below never adds it again.
        numbersAdded.Add(numberCorrect); //Add correct way number

        while (NotOptionsReady())
        {
            int number = GetRandomNumber();

            // Distractors stay distinct until the whole range is used; then repeats are allowed,
            // still excluding the target. With range 1..5, target 3 and 9 cards, 1, 2, 4 and 5 are
            // added once, then four more repeats of them.
            if (!AllNumberUsed())
            {
                if (!(numbersAdded.Contains(number)) && (number != numberCorrect))
                {
                    numbersAdded.Add(number);
                }
            }
            else
            {
                if (number != numberCorrect)
                {
                    numbersAdded.Add(number);
                }
            }
        }

        int[] numbersAux = numbersAdded.ToArray();
        // Shuffled so the target lands in a random cell; cells are filled row by row.
        Challenge.DisorderIntOptions(numbersAux);
        numbersAdded = numbersAux.ToList();
        
        int cont = 0;
        //Instantiate the object and put the label in the squares
        for (int i = 0; i < numRows; i++)
        {            
            for (int j = 0; j < numColumns; j++)
            {
                GameObject option = Instantiate(Resources.Load(PATH_PREFAB_CARD)) as GameObject;
                // Each card gets a new Challenge_MAT_NAT_1_Animals_Card component, whose sounds
                // TouchCard plays.
                option.AddComponent<Challenge_MAT_NAT_1_Animals_Card>();
                AddInfoToCard(option, numbersAdded[cont]);
                AddEventTriggerToCard(option);
                matrixOptions[i, j] = option;
                cont++;
            }
        }
        PutImagesOptions();
    }

    public void CardOptionTouched()
    {
        StartCoroutine(TouchCard());
    }

    //Method for touch event
    private IEnumerator TouchCard()
    {
        // cardTouched must already point at the tapped card; the target index is passed through
        // CheckStatusOptionsUsed first.
        Challenge_MAT_NAT_1_Animals_Card card = cardTouched.GetComponent<Challenge_MAT_NAT_1_Animals_Card>();
        nextNumber = CheckStatusOptionsUsed(numbers.Count, nextNumber);

        if (cardTouched.name == numberCorrect.ToString())
        {
            // Raycasting is turned off so no further taps arrive during feedback; SetLevel turns
            // it back on.
            canvasRaycaster.enabled = false;
            card.SetIsCorrect(true);
            card.PlayAnimationCardTouched();
            card.sounds[1].Play();   //Success

            GameObject letter = Instantiate(Resources.Load("Prefabs/Challenges/C1/CardCheckmark")) as GameObject;
            letter.transform.SetParent(cardTouched.transform, false);
            letter.GetComponent<RectTransform>().sizeDelta = new Vector2(imgSize, imgSize);

            ChallengeController.instance.leverBar.IncreaseLevelBar();

            // card.sounds[1] is the result sound and card.sounds[0] the card's number; a missing
            // number clip waits 1 second instead.
            yield return new WaitForSeconds(card.sounds[1].clip.length);

            card.sounds[0].Play(); //Dijo numero           
            if (card.sounds[0].clip != null)
            {
                yield return new WaitForSeconds(card.sounds[0].clip.length);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }

            sounds[0].clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
            sounds[0].Play();

            yield return new WaitForSeconds(sounds[0].clip.length);

            // Recorded under an id built from the target, e.g. "UAC_CECS7" for 7.
            ChallengeController.instance.SetOptionInCard(numberCorrect.ToString(), true, "UAC_CECS" + numberCorrect.ToString());

            if (level.CheckIfWin())
            {
                newLevel = true;
                // numLv 3 is the last of the four levels; reaching it finishes the challenge
                // instead of clearing the targets.
                if (numLv == 3)
                {
                    ChallengeController.instance.finishChallenge = true;
                    numLv++;
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    // Clearing the targets makes the next SetLevel build a new list for the new
                    // range.
                    ClearNumbers();
                    numLv++;
                    level = ChallengeController.instance.leverBar.infoLevels[numLv];
                }

                //--Clear Animals Image Board
                Destroy(animals.gameObject.transform.Find("Matrix").gameObject);
                DestroyChilds(container);

                ChallengeController.instance.HideUICanvas();

                // The level-completed scene uses the advanced numLv.
                SetCameraElements3DInLevelCompleted(numLv, GetComponent<Canvas>());
                yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
                FinishLevelCompleted(GetComponent<Canvas>(), numLv);
            }
            else
            {
                // A correct tap that doesn't win the level still removes the animal board and
                // cards, since SetLevel builds new ones.
                Destroy(animals.gameObject.transform.Find("Matrix").gameObject);
                DestroyChilds(container);
            }

            // Unless the challenge ended, the next round is built right away.
            if (!ChallengeController.instance.finishChallenge)
            {
                SetLevel();
                ChallengeController.instance.ShowUICanvas();
            }

        }
        else
        {
            ChallengeController.instance.SetOptionInCard(numberCorrect.ToString(), false, "UAC_CECS" + numberCorrect.ToString());
            // A wrong tap resets the level bar, so progress within the level starts over.
            ChallengeController.instance.leverBar.ResetLevelBar();

            card.SetIsCorrect(false);
            card.PlayAnimationCardTouched();
            card.sounds[1].Play();   //error

            if (card.sounds[1].clip != null)
            {
                yield return new WaitForSeconds(card.sounds[1].clip.length); 
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }

            card.sounds[0].Play(); //Dijo numero malo           
            if (card.sounds[0].clip != null)
            {
                yield return new WaitForSeconds(card.sounds[0].clip.length);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }            

            timesIncorrect++;
            // The second miss in a round replays the counting instruction.
            if (timesIncorrect == 2)
            {
                timesIncorrect = 0;
                StartCoroutine(PlaySoundIntrucction());
            }
        }        
    }

    //Relocate all UI
    private void ResizeBackgroudCanvas()
    {
        // Sizes the object named Background to the canvas width and two-thirds of its height,
        // moved down a quarter of the height.
        RectTransform Backgroud = GameObject.Find("Background").GetComponent<RectTransform>();
        Backgroud.sizeDelta = new Vector2(widthCanvas, (float)(heightCanvas / 1.5));
        Backgroud.anchoredPosition = new Vector2(0, -(heightCanvas / 4));
        Backgroud.localScale = new Vector2(1, 1);
    }
    //Reallocate Container
    private void SetContainer()
    {
        // The container is a new square object under CanvasChallengeDoubleView, 65% of the canvas
        // width on tablets and 80% otherwise; a 1000-wide canvas gives 650 or 800.
        container = new GameObject();
        container.name = "ImagesOptions";
        container.transform.SetParent(GameObject.Find("CanvasChallengeDoubleView").transform);
        container.AddComponent<RectTransform>();
        conRectTransform = container.GetComponent<RectTransform>();

        float containerSize = 0;

        if (WelveLorInfo.IsTablet())
        {
            containerSize = widthCanvas * 0.65f;
        }
        else
        {
            containerSize = widthCanvas * 0.8f;
        }

        Debug.Log("<ui> SetContainer() " + containerSize + " " + WelveLorInfo.IsTablet());

        conRectTransform.sizeDelta = new Vector2(containerSize, containerSize);
        conRectTransform.anchoredPosition = new Vector2(0, -(heightCanvas / 6.5f));
        conRectTransform.localScale = new Vector2(1, 1);
    }

    private void SetBorderSize()
    {
        // A 600-wide container gives a 12-unit border.
        borderSizeIns = (conRectTransform.rect.width * PERCENT_BORDER_INS) / 100;
    }

    private void SetImagesSize(int numColumnsPass)
    {
        // Card size is the container height minus the borders between rows, divided by the
        // columns; a single row still subtracts one border. With height 600, 3 rows, 3 columns and
        // border 12: (600 - 24) / 3 = 192.
        float containterSize = conRectTransform.rect.height;
        float totalBorderSize;
        if (numRows == 1)
        {
            totalBorderSize = borderSizeIns;
        }
        else
        {
            totalBorderSize = (borderSizeIns) * (numRows - 1);
        }
        imgSize = (containterSize - totalBorderSize) / numColumnsPass;
    }

    void SetInPositionNumberCard(GameObject obj, float x, float y)
    {
        RectTransform trans = obj.GetComponent<RectTransform>();
        RectTransform colorImageCard = obj.transform.Find("ColorImageCard").GetComponent<RectTransform>();
       
        colorImageCard.sizeDelta = new Vector2(imgSize, imgSize);

        trans.sizeDelta = new Vector2(imgSize, imgSize);
        trans.localScale = new Vector2(1, 1);
        trans.anchoredPosition = new Vector2(x, y);
    }

    private void PutImagesOptions()
    {
        // The container and border are computed only once per run; later rounds reuse them and
        // only recompute the card size.
        if (!createdGame)
        {
            //Setting the container and Border
            SetContainer();
            SetBorderSize();
            createdGame = true;
        }
        SetImagesSize(numColumns);//Set image size

        float pos0_x;
        float pos1_x;
        float pos2_x;

        // Below level 3, columns 0 and 1 sit symmetrically one border apart: with card 192 and
        // border 12, x is -102 and +102. From level 3 the positions shift to fit a third column.
        if (level.numLevel < 3)
        {
            pos0_x = -imgSize / 2 - borderSizeIns / 2;
            pos1_x = borderSizeIns / 2 + imgSize / 2;
            pos2_x = imgSize + (borderSizeIns * 2);
        }
        else
        {
            pos0_x = -imgSize - (borderSizeIns / 2);
            pos1_x = borderSizeIns / 2 + ((borderSizeIns / 2) / 2);
            pos2_x = imgSize + (borderSizeIns * 2);
        }

        float y;

        // The first row's y is 0 for one row, about half a card for two, and a card plus a border
        // for three; each row then steps down by a card plus a border, e.g. 204, 0, -204 for three
        // rows of 192 with border 12.
        if (numRows == 1)
        {
            y = 0;
        }
        else if (numRows == 2)
        {
            y = imgSize / 1.9f;
        }
        else
        {
            y = imgSize + (borderSizeIns);
        }

        for (int i = 0; i < numRows; i++)
        {           
            for (int j = 0; j < numColumns; j++)
            {
                GameObject cardObj = matrixOptions[i, j].gameObject;
                if (cardObj != null)
                {
                    cardObj.transform.SetParent(container.transform);

                    // Only columns 0 to 2 get a position.
                    if (j == 0)
                    {
                        SetInPositionNumberCard(cardObj.gameObject, pos0_x, y);
                    }

                    if (j == 1)
                    {
                        SetInPositionNumberCard(cardObj.gameObject, pos1_x, y);
                    }

                    if (j == 2)
                    {
                        SetInPositionNumberCard(cardObj.gameObject, pos2_x, y);
                    }
                }
                else
                {
                    Debug.LogError("<error> - PutImagesOptions() - Null cardOption");
                }
            }

            y = y - (imgSize + borderSizeIns);
        } 
    }

    IEnumerator PlaySoundIntrucction()
    {
		// Replays the counting instruction on sounds[0].
		sounds[0].clip = soundsVfs.Get<AudioClip>("companion_how_many_animals");
        sounds[0].Play();
        yield return new WaitForSeconds(sounds[0].clip.length);
    }

    //Set Audios Sources and Mixer on Sound Companion
    private void SetAudiosCompanion()
    {
        // One extra AudioSource is added, then all sources on the object become sounds; sounds[0]
        // carries the instruction and congratulation clips.
        AddAudioSources(gameObject, 1);

        //Get AudioSource
        sounds = GetComponents<AudioSource>();

        //Assigning the mixers to the respective AudioSources
        SetAudioMixers(sounds, "Challenges", "Character");
    }
}
