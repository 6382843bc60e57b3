/*
 * Runs a word search challenge: words drawn from the option banks are hidden in a square grid of
 * letter cells and found by dragging a mark across them. Init rebuilds the card slots and colours,
 * then GenerateGrid places up to wordCount words horizontally, vertically or diagonally and fills
 * the other cells with random letters. GridMouseDown starts a drag; Update stretches the mark,
 * highlights the cells under it and, on release, tests each unfound word. A hit starts WinCR,
 * which plays the word audio and calls onFinish once every placed word is found. The locked flag
 * blocks input meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using LIN_KIN_Discover_Words_Start_Letter_1;
using System.Collections;
using System.Collections.Generic;

public class WordSearchDynamic : ChallengeDynamic
{
    public string uniqueAC = "";
    public string uniqueOption = "STATIC_OPT";
    public string fillingLetters = "abcdefghijklmnoqrstuvwxyz";
    public Cell cellPrefab;
    public StaticGridLayout layout;
    public int wordCount;
    public bool noHorizontal;
    public bool noVertical;
    public bool noDiagonal;
    public int gridSize;
    /// <summary>
    /// Runtime record of one placed word: its cells in letter order (first letter first), its mark
    /// colour, the audio played when it is found, and the card slot it was pre-assigned to.
    /// </summary>
    private class GWord
    {
        public Sprite sprite;
        public Cell[] cells;
        public bool done;
        public Color color;
        public AudioClip audio;
        internal string text;
        internal int cardIndex;
    }

    private List<GWord> gwords = new List<GWord>();
    public WordSearchOptionBank[] banks;
    public GameObject cardPrefab;
    private Cell[] cells;
    private int currentCells = 0;
    private List<RectTransform> addedMarks = new List<RectTransform>();

    /// <summary>
    /// Orientation codes tried by GenerateGrid. The diagonal has two variants, one with y rising
    /// along the word and one with y falling.
    /// </summary>
    const int ST_H = 0;
    const int ST_V = 1;
    const int ST_D = 2;

    public bool textBased = false;
    public bool preAddCards = true;
    private Image[] cardsToFill;

    /// <summary>
    /// wordIndex counts words found so far and, without preAddCards, picks the next card slot to
    /// fill. maxWords counts words actually placed, which can be fewer than wordCount.
    /// </summary>
    private int wordIndex = 0;
    private int maxWords = 0;

    /// <summary>
    /// Anchors the mark at the pointer and starts a drag that Update then follows. It is ignored
    /// while locked, so no drag starts during WinCR or after the finish.
    /// </summary>
    public void GridMouseDown()
    {
        if (locked) return;
        markRT.gameObject.SetActive(true);
        markRT.position = Input.mousePosition;
        dragging = true;
    }
    public StaticGridLayout cardGrid;
    
    Canvas canv;
    private Color[] randomColors;
    public RectTransform markRT;
    public AudioSource win;
    public AudioSource fail;
    
    public override void Init()
    {
        canv = GetComponentInParent<Canvas>();

        // Eight colours with evenly spaced hues at half saturation and half alpha; for example j =
        // 2 gives hue 0.25. Placed words take entries in order, so at most eight placed words can
        // be coloured.
        randomColors = new Color[8];
        for (int j = 0; j < randomColors.Length; j++)
        {
            randomColors[j] = Color.HSVToRGB(((float)j / randomColors.Length), 0.5f, 1f);
            randomColors[j].a = 0.5f;
        }

        // A repeated Init destroys the old slot objects and refills the array at the same length;
        // the first Init sizes it from cardGrid cols × rows. Slots are indexed by word number, so
        // this size must be at least wordCount.
        if (cardsToFill != null)
        {
            foreach (Image ct in cardsToFill)
            {
                ct.transform.SetParent(null);
                Destroy(ct.gameObject);
            }
        }
        else
        {
            cardsToFill = new Image[cardGrid.cols * cardGrid.rows];
        }
        for (int i = 0; i < cardsToFill.Length; i++)
        {
            cardsToFill[i] = GameObject.Instantiate(cardPrefab, cardGrid.transform).GetComponent<Image>();
            // Slots start unclickable and become raycast targets only when a word is put in them.
            cardsToFill[i].GetComponent<Image>().raycastTarget = false;
        }
        cardGrid.Arrange();
        wordIndex = 0;
        locked = false;
        PlayInstruction(null);
        GenerateGrid();
    }
    private bool dragging;
    private bool locked;
    /// <summary>
    /// Plays found-word feedback while input is locked: a scale pulse on the pre-assigned card, the
    /// word audio, then a random congratulation clip. Update has already incremented wordIndex, so
    /// comparing it with maxWords shows whether this was the last word.
    /// </summary>
    System.Collections.IEnumerator WinCR(GWord w)
    {
        // On the last word the level bar is raised once for each requested word that could not be
        // placed. For example, wordCount 6 with maxWords 5 gives one extra step.
        if (wordIndex >= maxWords)
        {
            for (int i = 0; i < wordCount - maxWords; i++)
            {
                ChallengeController.instance.leverBar.IncreaseLevelBar();
            }
        }
        locked = true;
        if (preAddCards)
        {
            LeanTween.scale(cardsToFill[w.cardIndex].gameObject, (Vector3.one * 1.02f), 0.25f);
        }
        yield return new WaitForSeconds(0.5f);
        audioSource.clip = w.audio;
        audioSource.Play();
        if (preAddCards)
        {
            LeanTween.scale(cardsToFill[w.cardIndex].gameObject, Vector3.one, 0.25f);
        }
        // Waits for the whole word clip plus 0.1 s, because the congratulation reuses audioSource
        // and would replace it.
        yield return new WaitForSeconds(w.audio.length + 0.1f);
        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
        audioSource.Play();
        // After the last word, input stays locked and onFinish is raised; otherwise dragging is
        // allowed again.
        if (wordIndex >= maxWords)
        {
            onFinish?.Invoke();
        }
        else
        {
            locked = false;
        }
        yield return null;
    }
    public Color textWordColor;
    private void GenerateGrid()
    {

        MathUtils.Mess(randomColors);

        maxWords = 0;
        // Cells and found-word marks from a previous grid are detached before Destroy, which only
        // takes effect at the end of the frame, so the new layout does not include them.
        if (cells != null)
        {
            foreach (Cell c in cells)
            {
                Transform t = c.transform;
                t.SetParent(null);
                Destroy(t.gameObject);
            }
            foreach (RectTransform r in addedMarks)
            {
                Destroy(r.gameObject);
            }
            addedMarks.Clear();
        }

        gwords.Clear();

        // Placement treats a cell whose letter is 0 as free, and the final pass fills every cell
        // still at 0.
        cells = new Cell[gridSize * gridSize];
        for (int i = 0; i < gridSize * gridSize; i++)
        {
            cells[i] = GameObject.Instantiate(cellPrefab, layout.transform);
        }
        layout.cols = gridSize;
        layout.rows = gridSize;
        layout.Arrange();


        // Holds the words placed so far. A new word that contains one of them or is contained in
        // one is rejected, for example "sun" after "sunflower", since one would show up inside the
        // other.
        HashSet<string> alreadyPuttedWords = new HashSet<string>();

        for (int wi = 0; wi < wordCount; wi++)
        {

            WordSearchPairOption so = new WordSearchPairOption();


            string word = null;
            bool tryAgain = false;
            // Up to wordCount draws are made from the banks. If every draw overlaps, tryAgain
            // stays true, the placement loop is skipped and the word is dropped.
            for (int u = 0; u < wordCount; u++)
            {

                tryAgain = false;
                so = banks.GetOption<WordSearchPairOption>();
                word = so.searchWordText;
                foreach(string ws in alreadyPuttedWords)
                {
                    if(ws.Contains(word) || word.Contains(ws))
                    {
                        tryAgain = true;
                        if (word == ws) break;
                        Debug.Log("Overlapping words " + word + ws);
                        break;
                    }
                }
                if(!tryAgain)
                {
                    break;
                }

            }
            if (tryAgain)
            {
                Debug.LogWarning("unable to find suitable word, many overlaps");
            }


            // Orientation order starts at prefO and rotates through the three codes, skipping
            // disabled ones; prefO 1 tries vertical, then diagonal, then horizontal. Integer
            // Random.Range excludes its maximum, so prefO is 0 to 2.
            int prefO = UnityEngine.Random.Range(0, 3);
            bool merged = false;
            List<Cell> tempCells = new List<Cell>();

            for (int oi = 0; oi < 3 && !tryAgain && !merged; oi++)
            {
                int ri = (oi + prefO) % 3;
                // type is the number of variants: 1 for horizontal and vertical, 2 for diagonal.
                // limit chooses which diagonal variant is tried first.
                int type = 1;
                if (ri == 2) type = 2;
                int limit = UnityEngine.Random.Range(0, type);
                if (ri == ST_H && noHorizontal) continue;
                if (ri == ST_V && noVertical) continue;
                if (ri == ST_D && noDiagonal) continue;

                for (int li = 0; li < type && !merged; li++)
                {
                    int l = (limit + li) % type;

                    if (ri == ST_H)
                    {
                        // Start positions are scanned from a random offset with wrap-around, so
                        // every start is tried once. With gridSize 8 and a 5-letter word, x covers
                        // 0 to 3 modulo 4 and y covers all 8 rows.
                        int prefX = UnityEngine.Random.Range(0, gridSize - word.Length);
                        int prefY = UnityEngine.Random.Range(0, gridSize);

                        for (int i = 0; i <= (gridSize - word.Length) && !merged; i++)
                        {
                            int x = (i + prefX) % (gridSize - word.Length + 1);

                            for (int j = 0; j < gridSize && !merged; j++)
                            {
                                int y = (j + prefY) % gridSize;

                                bool usable = true;
                                for (int k = 0; usable && k < word.Length; k++)
                                {
                                    Cell c = GetCell(x + k, y);
                                    // A cell fits if it is empty or already holds the same letter,
                                    // so words may cross on shared letters.
                                    if (c.letter > 0 && c.letter != word[k]) usable = false;
                                }
                                if (usable)
                                {
                                    for (int k = 0; k < word.Length; k++)
                                    {
                                        GetCell(x + k, y).SetLetter(word[k]);
                                        tempCells.Add(GetCell(x + k, y));
                                    }
                                    merged = true;
                                }
                            }
                        }
                    }
                    else if (ri == ST_V)
                    {
                        // Uses the same scan with the axes swapped: the word runs along GetCell's
                        // second coordinate, x + k, at first coordinate y.
                        int prefX = UnityEngine.Random.Range(0, gridSize - word.Length);
                        int prefY = UnityEngine.Random.Range(0, gridSize);

                        for (int i = 0; i <= (gridSize - word.Length) && !merged; i++)
                        {
                            int x = (i + prefX) % (gridSize - word.Length + 1);
                            for (int j = 0; j < gridSize && !merged; j++)
                            {
                                int y = (j + prefY) % gridSize;
                                bool usable = true;
                                for (int k = 0; usable && k < word.Length; k++)
                                {
                                    Cell c = GetCell(y, x + k);
                                    if (c.letter > 0 && c.letter != word[k]) usable = false;
                                }
                                if (usable)
                                {
                                    for (int k = 0; k < word.Length; k++)
                                    {
                                        GetCell(y, x + k).SetLetter(word[k]);
                                        tempCells.Add(GetCell(y, x + k));
                                    }
                                    merged = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Both start coordinates are limited so the whole diagonal stays inside
                        // the grid.
                        int prefX = UnityEngine.Random.Range(0, gridSize - word.Length);
                        int prefY = UnityEngine.Random.Range(0, gridSize - word.Length);
                        // Variant 0 steps +1 on both coordinates. The other variant starts at y +
                        // length − 1 and steps y down, so a 3-letter word at (0,0) uses (0,2),
                        // (1,1) and (2,0).
                        if(l == 0)
                        {
                            for (int i = 0; i <= (gridSize - word.Length) && !merged; i++)
                            {
                                int x = (i + prefX) % (gridSize - word.Length + 1);
                                
                                for (int j = 0; j <= (gridSize - word.Length) && !merged; j++)
                                {
                                    int y = (j + prefY) % (gridSize - word.Length + 1);

                                    bool usable = true;
                                    for (int k = 0; usable && k < word.Length; k++)
                                    {
                                        Cell c = GetCell(x + k, y + k);
                                        if (c.letter > 0 && c.letter != word[k]) usable = false;
                                    }
                                    if (usable)
                                    {
                                        for (int k = 0; k < word.Length; k++)
                                        {
                                            GetCell(x + k, y + k).SetLetter(word[k]);
                                            tempCells.Add(GetCell(x + k, y + k));
                                        }
                                        merged = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i <= (gridSize - word.Length) && !merged; i++)
                            {
                                int x = (i + prefX) % (gridSize - word.Length + 1);

                                for (int j = 0; j <= (gridSize - word.Length) && !merged; j++)
                                {
                                    int y = (j + prefY) % (gridSize - word.Length + 1);

                                    bool usable = true;
                                    for (int k = 0; usable && k < word.Length; k++)
                                    {
                                        Cell c = GetCell(x + k, y + (word.Length - 1) - k);
                                        if (c.letter > 0 && c.letter != word[k]) usable = false;
                                    }
                                    if (usable)
                                    {
                                        for (int k = 0; k < word.Length; k++)
                                        {
                                            GetCell(x + k, y + (word.Length-1) - k).SetLetter(word[k]);
                                            tempCells.Add(GetCell(x + k, y + (word.Length - 1) - k));
                                        }
                                        merged = true;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // An unplaced word gets no GWord, colour or slot content, and maxWords counts only
            // placed words.
            if (!merged)
            {
                Debug.LogWarning("<challenge> Unable to merge " + word);
            }
            else
            {

                Debug.Log("<challenge> MERGED " + word);
                GWord gw = new GWord();
                // Colours follow placement order, while the card slot uses wi, the draw index, so
                // a dropped word leaves its slot empty.
                gw.color = randomColors[maxWords];
                maxWords++;
                gw.cells = tempCells.ToArray();

                if (!textBased)
                {
                    gw.sprite = Experience.GetExperienceCardSprite(so.hintSpriteId);
                }

                gw.audio= GetAudioClip(so.searchWordAudioId);

                gw.text = word;
                gwords.Add(gw);
                alreadyPuttedWords.Add(word);
                // With preAddCards the hint is shown before the word is found, and the hint audio
                // goes on the slot's AudioSource. Text hints are tinted in the word's colour at
                // full alpha; otherwise the sprite is shown.
                if (preAddCards)
                {
                    if (textBased)
                    {
                        Text txt = cardsToFill[wi].GetComponentInChildren<Text>();
                        txt.text = so.hintWordText;
                        txt.gameObject.SetActive(true);
                        Color cl = gw.color;
                        cl.a = 1;
                        cardsToFill[wi].color = cl;
                    }
                    else
                    {
                        cardsToFill[wi].sprite = gw.sprite;
                        cardsToFill[wi].color = Color.white;
                    }
                    gw.cardIndex = wi;
                    cardsToFill[wi].raycastTarget = true;
                    cardsToFill[wi].GetComponent<AudioSource>().clip = GetAudioClip(so.hintWordAudioId);
                }

            }
        }

        // Card slots holding no placed word are hidden.
        for (int i = 0; i < cardsToFill.Length; i++)
        {
            // With preAddCards a slot stays visible if a placed word claimed it. Without
            // preAddCards the first maxWords slots stay visible and are filled in the order words
            // are found.
            if (preAddCards ? !gwords.Exists(g => g.cardIndex == i) : i >= maxWords)
            {
                cardsToFill[i].gameObject.SetActive(false);
            }
        }

        // Filling runs only after all words are placed, so filler letters never block placement.
        foreach (Cell c in cells)
        {
            if (c.letter == 0)
            {
                c.SetLetter(fillingLetters[UnityEngine.Random.Range(0, fillingLetters.Length)]);
            }
        }
    }


    /// <summary>
    /// Maps grid coordinates to the cells array with y counted from the last row of the array. With
    /// gridSize 8, (2, 0) is index 2 + 7 × 8 = 58 and (2, 7) is index 2.
    /// </summary>
    Cell GetCell(int x, int y)
    {
        return cells[x + ((gridSize - y - 1) * gridSize)];
    }
    
    private void Update()
    {
        if (locked) return;
        if (dragging)
        {
            // The mark points from its anchor to the pointer. Its length is the pointer distance
            // in canvas units (divided by canvas scale), but never shorter than its height.
            Vector3 d = Input.mousePosition - markRT.position;
            markRT.eulerAngles = new Vector3(0, 0, Mathf.Atan2(d.y, d.x) * 180 / Mathf.PI);
            markRT.sizeDelta = new Vector2(Mathf.Max(markRT.sizeDelta.y, d.magnitude / canv.transform.localScale.x), markRT.sizeDelta.y);

            // A cell is highlighted when its centre lies within the mark height of the segment
            // from anchor to pointer. DOT projects the centre onto the segment, clamped to 0 to 1,
            // and dist is the squared distance to that closest point.
            float SQUAREDMAGDIFF = d.sqrMagnitude;
            foreach (Cell c in cells)
            {
                Vector3 cp = c.transform.position;
                float DOT = Mathf.Clamp(Vector3.Dot(cp - markRT.position, d) / SQUAREDMAGDIFF, 0, 1);
                float dist = (cp - (markRT.position + (d * DOT))).sqrMagnitude;
                c.SetHL(dist < (markRT.sizeDelta.y * markRT.sizeDelta.y));
            }

            // On release, the first unfound word whose cells are all highlighted counts as found.
            // Extra highlighted cells do not matter, and at most one word is accepted per drag.
            if (!Input.GetMouseButton(0))
            {

                dragging = false;


                bool correct = false;
                foreach (GWord word in gwords)
                {
                    if (!word.done)
                    {

                        bool found = true;
                        foreach (Cell c in word.cells)
                        {

                            if (!c.hl)
                            {
                                found = false;
                            }
                        }
                        if (found)
                        {

                            // A copy of the mark is left over the found word, aimed from its first
                            // cell to its last, in the word's colour.
                            RectTransform m = GameObject.Instantiate(markRT, markRT.parent);
                            m.position = word.cells[0].transform.position;
                            Vector3 d2 = word.cells[word.cells.Length - 1].transform.position - m.position;
                            m.eulerAngles = new Vector3(0, 0, Mathf.Atan2(d2.y, d2.x) * 180 / Mathf.PI);
                            // Its length is the cell span in canvas units plus one mark height.
                            // Its position is moved back by half a height along the word,
                            // converted to world units through the canvas scale.
                            m.sizeDelta = new Vector2(Mathf.Max(m.sizeDelta.y, d2.magnitude / canv.transform.localScale.x + m.sizeDelta.y), m.sizeDelta.y);
                            m.position -= (d2 * 0.5f * m.sizeDelta.y) / (d2.magnitude / canv.transform.localScale.x);

                            m.GetComponent<UnityEngine.UI.ProceduralImage.ProceduralImage>().color = word.color;

                            addedMarks.Add(m);
                            word.done = true;
                            win.Play();
                            correct = true;
                            onRightOption?.Invoke(new OptionData(uniqueAC, uniqueOption));
                            // Without preAddCards, the next slot in found order gets the found
                            // word's own text or sprite and its word audio, not the hint.
                            if (!preAddCards)
                            {
                                if (textBased)
                                {
                                    Text txt = cardsToFill[wordIndex].GetComponentInChildren<Text>();
                                    txt.text = word.text;
                                    txt.gameObject.SetActive(true);
                                    Color cl = word.color;
                                    cl.a = 1;
                                    cardsToFill[wordIndex].color = cl;
                                }
                                else
                                {
                                    cardsToFill[wordIndex].sprite = word.sprite;
                                    cardsToFill[wordIndex].color = Color.white;
                                }
                                cardsToFill[wordIndex].raycastTarget = true;
                                cardsToFill[wordIndex].GetComponent<AudioSource>().clip = word.audio;
                            }
                            // Incremented before WinCR starts, so the coroutine can tell whether
                            // this was the last word.
                            wordIndex++;

                            StartCoroutine(WinCR(word));
                            break;
                        }
                    }
                }
                // A release that matches no word counts as a wrong option.
                if (!correct)
                {
                    fail.Play();
                    onWrongOption?.Invoke(new OptionData(uniqueAC, uniqueOption));
                }

                // The live mark is hidden and all highlights are cleared whether or not a word was
                // found.
                markRT.gameObject.SetActive(false);
                foreach (Cell c in cells)
                {
                    c.SetHL(false);
                }
            }
        }
    }

    /// <summary>
    /// Reports the requested word count, which can exceed the number of words actually placed.
    /// </summary>
    public override int GetTotalOptions()
    {
        return wordCount;
    }
}

/// <summary>
/// One bank entry: the search word text and audio belong to the word hidden in the grid, and the
/// hint fields to what its card slot shows.
/// </summary>
[System.Serializable]
public class WordSearchPairOption
{
    [ExperienceAudioAttribute]
    public string searchWordAudioId;

    public string searchWordText;

    [ExperienceAudioAttribute]
    public string hintWordAudioId;

    public string hintWordText;

    [ExperienceSpriteAttribute]
    public string hintSpriteId;
}

/// <summary>
/// Non-generic subclass that fixes the bank's option type to WordSearchPairOption, as used by the
/// banks array.
/// </summary>
public class WordSearchOptionBank:ChallengeOptionBank<WordSearchPairOption> {}
