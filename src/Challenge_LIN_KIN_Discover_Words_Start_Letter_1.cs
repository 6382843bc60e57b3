/*
 * Runs a word-search challenge: a square grid of letter cells is built, words are hidden in it,
 * and the player drags a mark across cells to find each word. Start sets up the asset lookup and
 * then runs NewLevel, after an intro if there is one. NewLevel calls GenerateGrid to place the
 * words and fill the remaining cells, then builds one card slot per placed word. Update tracks the
 * drag, highlights the cells under the mark and, on release, matches the highlighted cells against
 * unfound words. WinCR plays the feedback and, once every placed word is found, moves to the next
 * level or finishes; the locked flag blocks input while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using NorriRex;
using LIN_KIN_Discover_Words_Start_Letter_1;
using System.Linq;

public class Challenge_LIN_KIN_Discover_Words_Start_Letter_1 : Challenge {
	
	/// <summary>
	/// Used to build the intro and instruction clip names and chosen from in SetACBySlug.
	/// </summary>
	public string challengeSlug = "LIN_KIN_Discover_Words_Start_Letter_1";
	public Cell cellPrefab;
	public string fillingLetters = "abcdefghijklmnoqrstuvwxyz";
	/// <summary>
	/// Default side length of the letter grid; a nonzero WLevel.gridSize overrides it, in both
	/// GenerateGrid and GetCell.
	/// </summary>
	public int gridSize = 10;
	public bool diagonalWords = true;

	public StaticGridLayout layout;

	public bool hasIntro;

	public WLevel[] levels;

	public bool textPlaceholder = false; // Use this to set a text insted of clearing image field

	/// <summary>
	/// One word placed in the grid: the cells it occupies in reading order, its mark colour, card
	/// sprite, audio and whether it has been found.
	/// </summary>
	class GWord {
		public Sprite sprite;
		public Cell[] cells;
		public bool done;
		public Color color;
		public AudioClip audio;
		internal string text;
	}

	List<GWord> gwords = new List<GWord>();

	public Word[] words;

	GameObject cardPrefab;

	Cell[] cells;
	int currentCells = 0;

	/// <summary>
	/// Orientation codes for placement; GenerateGrid cycles through them as (hvd + retry) % 3.
	/// </summary>
	const int ST_H = 0;
	const int ST_V = 1;
	const int ST_D = 2;

	Image[] cardsToFill;
	/// <summary>
	/// Number of words found in the current level; also the next card slot when cards fill in the
	/// order words are found.
	/// </summary>
	int wordIndex;
	/// <summary>
	/// Cursor into the shuffled words array; GenerateGrid advances it cyclically and NewLevel
	/// resets it to 0.
	/// </summary>
	int wordCounter;

	/// <summary>
	/// Card grid layout indexed by the number of placed words, as (cols, rows); for example 5 words
	/// gives 3x2 = 6 slots, and NewLevel hides the extra one.
	/// </summary>
	Vector2Int[] arrangements = new Vector2Int[] {
		new Vector2Int(0,0),
		new Vector2Int(1,2),
		new Vector2Int(2,2),
		new Vector2Int(3,2),
		new Vector2Int(2,2),
		new Vector2Int(3,2),
		new Vector2Int(3,2),
		new Vector2Int(4,2),
		new Vector2Int(4,2),
		new Vector2Int(3,3)
	};

	/// <summary>
	/// Number of words actually placed by GenerateGrid, which can be fewer than the level's
	/// wordCount when words are skipped or cannot be placed.
	/// </summary>
	int maxWords = 0;

	int currentLevel = 0;

	public AudioSource audioSource;

	public StaticGridLayout cardGrid;

	public bool textBased;

	[System.Serializable]
	public struct WLevel {
		/// <summary>
		/// How many words this level asks for, which also sets its length on the level bar.
		/// </summary>
		public int wordCount;
		public bool noHorizontal;
		public bool noVertical;
		public bool noDiagonal;
		public int gridSize;
	}

	[System.Serializable]
	public struct Word {
		public string id;
		public string spriteId;
		public Color color;
		/// <summary>
		/// 0 lets the word appear on any level; otherwise it is only used on the level with this
		/// 1-based number.
		/// </summary>
		public int level;
	}

	Color[] randomColors;

	/// <summary>
	/// Mark stretched along the drag; its height (sizeDelta.y) is also the distance within which a
	/// cell counts as covered.
	/// </summary>
	public RectTransform markRT;

	public AudioSource win;
	public AudioSource fail;

	bool dragging;

	VFS vfs;

	AudioClip instructionClip;

	/// <summary>
	/// Set while WinCR plays feedback; GridMouseDown and Update ignore input while it is true.
	/// </summary>
	bool locked = false;

	public Color textWordColor;

    string UNAME_AC = "";
    string STATIC_OPT = "STATIC_OPT";

    IEnumerator WinCR(GWord w) {
		// When the last placed word is found, the bar is advanced once for each requested word
		// that could not be placed, so it still reaches the level's full wordCount.
		if (wordIndex >= maxWords) {
			int delta = levels[currentLevel].wordCount - maxWords;

			for (int i = 0; i < delta; i++) {
				ChallengeController.instance.leverBar.IncreaseLevelBar();				
			}
		}

		locked = true;
		yield return new WaitForSeconds(0.5f);
		audioSource.clip = w.audio;
		audioSource.Play();
		yield return new WaitForSeconds(w.audio.length+.1f);
		audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
		audioSource.Play();

		// wordIndex was already incremented by Update, so this holds right after the last placed
		// word is found.
		if (wordIndex >= maxWords) {
			currentLevel++;

			UIViewsController.instance.companionMsg.HideMessageNow();
			ChallengeController.instance.HideUICanvas();
			ChallengeController.instance.HideProgressBar();
			// currentLevel was incremented above, so this is true after the last level; otherwise
			// the next level is built and NewLevel clears locked.
			if (currentLevel == levels.Length) {
				yield return new WaitForSeconds(audioSource.clip.length + .1f);
				ChallengeController.instance.finishChallenge = true;
				SetCameraElements3DInLevelCompleted(currentLevel, GetComponent<Canvas>());
				yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
				FinishLevelCompleted( GetComponent<Canvas>(), currentLevel);
			} else {
				yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), currentLevel));
				yield return StartCoroutine(NewLevel());
			}
		} else {
			// More words remain in this level, so input is accepted again once the feedback audio
			// has started.
			locked = false;
		}
		yield return null;
	}

	void GenerateGrid() {
		// Recolours and reorders words each level, so placement order and mark colours vary
		// between plays.
		MathUtils.Mess(randomColors);
		maxWords = 0;
		MathUtils.Shuffle(words);

		int gS = gridSize;

		if (levels[currentLevel].gridSize != 0) {
			gS = levels[currentLevel].gridSize;
		}

		// On a rebuild, the previous level's cells and permanent word marks are destroyed before
		// new ones are created.
		if (cells != null) {
			foreach (var c in cells) {
				var cr = (Component)c;
				cr.transform.SetParent(null);
				Destroy(cr.gameObject);
			}

			foreach (var m in addedMarks) {
				Destroy(m.gameObject);
			}
			addedMarks.Clear();
		}
		gwords.Clear();
		cells = new Cell[gS*gS];

		for (int i = 0; i < gS*gS; i++) {
			cells[i] = Instantiate(cellPrefab, layout.transform);
		}

		layout.cols = gS;
		layout.rows = gS;

		layout.Arrange();

		// Texts of words placed so far in this level; a candidate that contains one of them or is
		// contained in one is rejected, so that no word is hidden inside another.
		var existingWordTags = new HashSet<string>();
		for (int i = 0; i < levels[currentLevel].wordCount; i++) {
			Word w = new Word();
			string text = null;
			bool overlaps = false;

			// Tries at most words.Length candidates, starting at wordCounter and wrapping around;
			// if all are rejected, overlaps stays true and the word is skipped.
			for (int j = 0; j < words.Length; j++) {
				overlaps = false;
				w = words[wordCounter];
				if (w.level != 0 && w.level != currentLevel+1) {
					overlaps = true;
				}
				text = DataController.instance.GetTextNameCharacter(w.id);
				wordCounter = (wordCounter + 1) % words.Length;

				foreach (var t in existingWordTags) {
					if (t.Contains(text) || text.Contains(t)) {
						overlaps = true;
						if (text != t)
							Debug.Log("Overlapping words "+text+t);
						break;
					}
				}

				if (!overlaps)
					break;
			}

			if (overlaps) {
				Debug.LogWarning("unable to find suitable word, many overlaps");
			}

			// Picks a random first orientation; the retry loop then tries the other two in cyclic
			// order, skipping those the level forbids.
			int hvd = Random.Range(0, 3);
			bool merged = false;
			List<Cell> mergedCells = new List<Cell>();

			for (int retry = 0; retry < 3 && !overlaps && !merged; retry++) {
				int st = (hvd + retry) % 3;
				
				// Diagonals have two sub-directions (up-right, nst 0, and down-right, nst 1, in
				// GetCell's coordinates), tried from a random one.
				int sts = 1;
				if (st == ST_D)
					sts = 2;
				int startSt = Random.Range(0, sts);
				if (st == ST_H && levels[currentLevel].noHorizontal) {
					continue;
				}

				if (st == ST_V && levels[currentLevel].noVertical) {
					continue;
				}

				if (st == ST_D && levels[currentLevel].noDiagonal) {
					continue;
				}

				for (int retryt = 0; retryt < sts && !merged; retryt++) {
					int nst = (retryt + startSt) % sts;

					if (st == ST_H) {
						// Random.Range is exclusive at the top here; the scan below covers every
						// start from 0 to gS-len by offsetting from this random value modulo
						// gS-len+1. Example: gS 10, length 4, gives starts 0..6 in rotated order.
						int randStartX = Random.Range(0, gS-text.Length);
						int randY = Random.Range(0, gS);

						for (int ii = 0; ii <= gS-text.Length && !merged; ii++) {
							int startX = (ii+randStartX) % (gS-text.Length+1);

							for (int jj = 0; jj < gS && !merged; jj++) {
								int y = (jj+randY) % gS;

								bool match = true;
								// A position fits when every cell on it is empty (letter 0) or
								// already holds the same letter, so words may cross on shared
								// letters.
								for (int j = 0; match && j < text.Length; j++) {
									var c = GetCell(startX + j, y);

									if (c.letter > 0 && c.letter != text[j]) {
										match = false;
									}
								}

								// The first fitting position found is used; cells are written and
								// recorded in word order, so cells[0] and the last entry are the
								// word's ends.
								if (match) {
									for (int j = 0; j < text.Length; j++) {
										GetCell(startX + j, y).SetLetter(text[j]);
										mergedCells.Add(GetCell(startX + j, y));
									}
									merged = true;
								}
							}
						}
					} else if (st == ST_V) {
						int randStartY = Random.Range(0, gS-text.Length);
						int randStartX = Random.Range(0, gS);

						for (int ii = 0; ii <= gS-text.Length && !merged; ii++) {
							int startY = (ii+randStartY) % (gS-text.Length+1);

							for (int jj = 0; jj < gS && !merged; jj++) {
								int x = (jj+randStartX) % gS;
								
								bool match = true;

								for (int j = 0; match && j < text.Length; j++) {
									var c = GetCell(x, startY + j);

									if (c.letter > 0 && c.letter != text[j]) {
										match = false;
									}
								}

								if (match) {
									for (int j = 0; j < text.Length; j++) {
										GetCell(x, startY + j).SetLetter(text[j]);
										mergedCells.Add(GetCell(x, startY + j));
									}
									merged = true;
								}
							}
						}
					} else {
						int randStartY = Random.Range(0, gS-text.Length);
						int randStartX = Random.Range(0, gS-text.Length);

						if (nst == 0) {
							for (int ii = 0; ii <= gS-text.Length && !merged; ii++) {
								int startY = (ii+randStartY) % (gS-text.Length+1);

								for (int jj = 0; jj <= gS-text.Length && !merged; jj++) {
									var startX = (jj+randStartX) % (gS-text.Length+1);

									bool match = true;
									for (int j = 0; match && j < text.Length; j++) {
										var c = GetCell(startX + j, startY + j);

										if (c.letter > 0 && c.letter != text[j]) {
											match = false;
										}
									}

									if (match) {
										for (int j = 0; j < text.Length; j++) {
											GetCell(startX + j, startY + j).SetLetter(text[j]);
											mergedCells.Add(GetCell(startX + j, startY + j));
										}
										merged = true;
									}
								}
							}
						} else {
							for (int ii = 0; ii <= gS-text.Length && !merged; ii++) {
								int startY = (ii+randStartY) % (gS-text.Length+1);

								for (int jj = 0; jj <= gS-text.Length && !merged; jj++) {
									var startX = (jj+randStartX) % (gS-text.Length+1);

									bool match = true;
									for (int j = 0; match && j < text.Length; j++) {
										// Walks x forward while y goes down from startY+len-1,
										// giving the second diagonal direction within the same
										// bounding square.
										var c = GetCell(startX + j, startY + text.Length - 1 - j);

										if (c.letter > 0 && c.letter != text[j]) {
											match = false;
										}
									}

									if (match) {
										for (int j = 0; j < text.Length; j++) {
											GetCell(startX + j, startY + text.Length - 1 - j).SetLetter(text[j]);
											mergedCells.Add(GetCell(startX + j, startY + text.Length - 1 - j));
										}
										merged = true;
									}
								}
							}
						}
					}
				}
			}

			// An unplaced word gets no GWord and no card; maxWords counts only placed words, and
			// WinCR makes up the bar difference.
			if (!merged) {
				Debug.LogWarning("<challenge> Unable to merge " + text);
				continue;
			} else {
				Debug.Log("<challenge> MERGED " + text);
			}

			// Colours cycle through the 8 shuffled randomColors by placement order.
			var gw = new GWord();
			// load sprite and colors in gw

			gw.color = randomColors[maxWords % randomColors.Length];
			maxWords++;

			gw.cells = mergedCells.ToArray();

			if (!textBased) {
				gw.sprite = Experience.GetExperienceCardSprite(w.spriteId);
			}
			gw.audio = Experience.GetExperienceNameAudio(w.id);
            gw.text = text;
			gwords.Add(gw);
			existingWordTags.Add(text);
		}

		// Any cell not claimed by a word gets a random letter from fillingLetters.
		foreach (var l in cells) {
			if (l.letter == 0) {
				l.SetLetter(fillingLetters[Random.Range(0, fillingLetters.Length)]);
			}
		}
	}

	public IEnumerator NewLevel() {
		if (cardsToFill != null) {
			foreach (var c in cardsToFill) {
				c.transform.SetParent(null);
				Destroy(c.gameObject);
			}
		}

		GenerateGrid();

		// The card grid is sized only after GenerateGrid, because the layout depends on how many
		// words were actually placed.
		cardGrid.cols = arrangements[maxWords].x;
		cardGrid.rows = arrangements[maxWords].y;
		cardsToFill = new Image[cardGrid.cols*cardGrid.rows];

		for (int i = 0; i < cardsToFill.Length; i++) {
			cardsToFill[i] = Instantiate(cardPrefab, cardGrid.transform).GetComponent<Image>();
			// Cards ignore raycasts until their word is found; Update turns this on.
			cardsToFill[i].GetComponent<Image>().raycastTarget = false;
		}

		// Arrange runs a frame later, after the aspect ratio change has had a frame to apply.
		cardGrid.GetComponent<AspectRatioFitter>().aspectRatio = (float) cardGrid.cols / cardGrid.rows;
		yield return null;
		cardGrid.Arrange();

		for (int i =  maxWords; i < cardsToFill.Length; i++) {
			cardsToFill[i].gameObject.SetActive(false);
		}

		// In placeholder mode each card shows its word text and audio up front, in gwords order,
		// and Update later fills the matching card by that same index.
		if (textPlaceholder)
		{
			for (int i = 0; i < maxWords; i++)
			{
				cardsToFill[i].GetComponentInChildren<Text>().text = gwords[i].text;
				cardsToFill[i].GetComponent<AudioSource>().clip = gwords[i].audio;
			}
		}
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instructionClip.name));
		UIViewsController.instance.companionMsg.ShowMessage();
		ChallengeController.instance.ShowUICanvas();
		audioSource.clip = instructionClip;
		audioSource.Play();

		// Counters are reset after the grid is built, so the next level's GenerateGrid starts from
		// the beginning of its freshly shuffled word list.
		wordCounter = 0;
		wordIndex = 0;
		locked = false;
	}

	Cell GetCell(int x, int y) {
		int gS = gridSize;

		if (levels[currentLevel].gridSize != 0) {
			gS = levels[currentLevel].gridSize;
		}
		// y counts rows from the end of the cells array: y = 0 maps to the last row. Example: gS
		// 10, (2, 0) gives index 92.
		return cells[x + (gS - y - 1) * gS];
	}

	IEnumerator PlayIntro() {
		var ic = vfs.Get<AudioClip>(challengeSlug+"_intro");
		UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(ic.name));
		UIViewsController.instance.companionMsg.ShowMessage();
		ChallengeController.instance.ShowUICanvas();
		audioSource.clip = ic;
		audioSource.Play();
		yield return new WaitForSeconds(ic.length);
		yield return StartCoroutine(NewLevel());
	}

    void Start() {
		randomColors = new Color[8];
		for (int i = 0; i < randomColors.Length; i++) {
			// Eight hues evenly spaced around the colour wheel, at half saturation and half alpha,
			// for the found-word marks.
			randomColors[i] = Color.HSVToRGB((float)i/randomColors.Length, 0.5f, 1);
			randomColors[i].a = 0.5f;
		}

		vfs = new VFS();
		// With asset bundles present, assets are looked up under language and root bundle paths;
		// otherwise under local challenge and common folders.
		vfs.useAB = (ABManager.GetInstance() != null);

        if (vfs.useAB)
        {
			vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			vfs.AddLocation("/");
        }
        else
        {
			vfs.AddLocation("AssetBundle/Challenges/" + challengeSlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
			vfs.AddLocation("AssetBundle/Challenges/LIN_KIN_Discover_Words_Common/");

		}

		cardPrefab = vfs.Get<GameObject>(textBased ? "WordTextCard" : "WordCard");

		ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();

        ChallengeController.instance.ShowUICanvas();

		// Registers one level-bar level per WLevel, numbered from 1, with its wordCount as its
		// length.
		ChallengeController.instance.leverBar.SetLevelInfo(levels.Select((l, i) => new Level(i+1, l.wordCount)).ToArray());

		instructionClip = vfs.Get<AudioClip>(challengeSlug + "_instruction");

		if (hasIntro) {
			StartCoroutine(PlayIntro());
		} else
		{
			StartCoroutine(NewLevel());
		}
	}

	public void GridMouseDown() {
		if (locked) {
			return;
		}
		markRT.gameObject.SetActive(true);
		Debug.Log("button down!!");
		// The mark's position is its anchor for the whole drag; Update stretches it from here
		// toward the pointer.
		markRT.position = Input.mousePosition;
		dragging = true;
	}

	void SetACBySlug() {
		// Maps the slug to the answer code passed to SetOptionInCard; an unknown slug leaves
		// UNAME_AC unchanged.
		switch (challengeSlug) {
			case "LIN_KIN_Discover_Words_Start_Letter_1" : UNAME_AC = "UAC_DWSL1"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_2" : UNAME_AC = "UAC_DWSL2"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_3" : UNAME_AC = "UAC_DWSL3"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_4" : UNAME_AC = "UAC_DWSL4"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_5" : UNAME_AC = "UAC_DWSL5"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_6" : UNAME_AC = "UAC_DWSL6"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_7" : UNAME_AC = "UAC_DWSL7"; break;
			case "LIN_KIN_Discover_Words_Start_Letter_8" : UNAME_AC = "UAC_DWSL8"; break;
			default: break;
		}
	}

	List<RectTransform> addedMarks = new List<RectTransform>();

	void Update() {
		if (locked) {
			return;
		}
		if (dragging) {
			// d runs from the drag start to the pointer; the mark is rotated to d's angle and
			// stretched to its length in local units, never shorter than its height.
			Vector3 d = Input.mousePosition-markRT.position;
			markRT.eulerAngles = new Vector3(0,0,Mathf.Atan2(d.y, d.x)*180/Mathf.PI);
			markRT.sizeDelta = new Vector2(Mathf.Max(markRT.sizeDelta.y, d.magnitude/transform.localScale.x), markRT.sizeDelta.y);

			float l2 = d.sqrMagnitude;

			foreach (var c in cells) {
				Vector3 p = c.transform.position;

				// Projects each cell centre onto the drag segment (t clamped to 0..1) and measures
				// its squared distance to the nearest point on the segment.
				float t = Mathf.Clamp(Vector3.Dot(p-markRT.position, d) / l2, 0, 1);
				float ds = (p-(markRT.position+d*t)).sqrMagnitude;
				
				// A cell is highlighted while its centre lies within one mark height of the
				// segment.
				c.SetHL( (ds < markRT.sizeDelta.y*markRT.sizeDelta.y));
			}

			// The result is judged when the mouse button is released.
			if (!Input.GetMouseButton(0)) {
				dragging = false;
				bool someone = false;
				int indw = -1;
				// The first unfound word whose cells are all highlighted wins, even if extra cells
				// are covered too; only one word is accepted per release.
				foreach (var w in gwords) {
					indw++;
					if (!w.done) {
						bool winner = true;
						foreach (var c in w.cells) {
							if (!c.hl) {
								winner = false;
							}
						}

						if (winner) {
							var rt = Instantiate(markRT, markRT.parent);
							rt.position = w.cells[0].transform.position;
							Vector3 rd = w.cells[w.cells.Length-1].transform.position-rt.position;
							rt.eulerAngles = new Vector3(0,0,Mathf.Atan2(rd.y, rd.x)*180/Mathf.PI);
							// The permanent mark spans the first to the last cell centre plus one
							// mark height, and its start moves back half a height along the word,
							// so it overhangs both end letters.
							rt.sizeDelta = new Vector2(Mathf.Max(rt.sizeDelta.y, rd.magnitude/transform.localScale.x + rt.sizeDelta.y), rt.sizeDelta.y);
							rt.position-=rd*0.5f*rt.sizeDelta.y/(rd.magnitude/transform.localScale.x);
							rt.GetComponent<ProceduralImage>().color = w.color;
							addedMarks.Add(rt);
							w.done = true;

							win.Play();							
							someone = true;
							Debug.Log("<challenge> Correct");
                            SetACBySlug();
                            ChallengeController.instance.SetOptionInCard(STATIC_OPT, true, UNAME_AC);
							ChallengeController.instance.leverBar.IncreaseLevelBar();
							// Cards normally fill in the order words are found; in placeholder
							// mode the card at the word's gwords index is used instead, because
							// that card already shows the word.
							int pos = wordIndex;

							if (textBased) {
								var t = cardsToFill[pos].GetComponentInChildren<Text>();
								t.text = w.text;
								t.gameObject.SetActive(true);
								var sw = w.color;
								sw.a = 1;
								cardsToFill[pos].color = sw;
							} else {
								if (textPlaceholder)
								{
									pos = indw;
									cardsToFill[pos].GetComponentInChildren<Text>().text = "";
								}
								cardsToFill[pos].sprite = w.sprite;
							}
							// A found card becomes clickable and carries the word's audio.
							cardsToFill[pos].raycastTarget = true;
							cardsToFill[pos].GetComponent<AudioSource>().clip = w.audio;
							wordIndex++;


							StartCoroutine(WinCR(w));

							break;
						}
					}
				}

				// A release that completes no word is reported as a wrong answer.
				if (!someone) {
					Debug.Log("<challenge> Fail");
                    SetACBySlug();
                    ChallengeController.instance.SetOptionInCard(STATIC_OPT, false, UNAME_AC);
                    fail.Play();
				}

				markRT.gameObject.SetActive(false);
				// Highlights are always cleared after a release, whether or not a word was found.
				foreach (var c in cells) {
					c.SetHL(false);
				}
			}
		}
	}
}
