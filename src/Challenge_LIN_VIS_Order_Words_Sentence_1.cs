/*
 * Runs a sentence-ordering challenge in which each round shows a picture, a row of blank slots for
 * the sentence's words in correct order, and a row of draggable word tiles in a scrambled order.
 * Start builds the level table and sentence list for the chosen slug, sizes the grids from the
 * canvas width and launches the StartGame coroutine. That coroutine checks the current level for a
 * win, advances levels and draws the next unpicked sentence. Order_Words_Drag tiles report each
 * drop through the static instance to OnTouchCorrectCard or OnTouchIncorrectCard, and placing a
 * sentence's last word restarts StartGame once the feedback audio ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Order_Words_Sentence_1 : Challenge {

    [Header("Challenge_LIN_VIS_Order_Words_Sentence_1")]
    public int currentLevel = 0;
    /// <summary>
    /// Set in Awake and read by Order_Words_Drag in its own Awake, so the challenge must be awake
    /// before any tile is created; a later instance overwrites it.
    /// </summary>
    public static Challenge_LIN_VIS_Order_Words_Sentence_1 instance = null;
    /// <summary>
    /// Selects which sentence set Start loads and which code SetACBySlug reports.
    /// </summary>
    public ActivitySlug slug = ActivitySlug.LIN_VIS_Order_Words_Sentence_1;
    
    //References
    public Image phraseImage;
    public GridLayoutGroup glgCard;
    public Transform phraseContainer;
    public Transform optionContainer;
    public GameObject phraseWordPrefab;
    public GameObject phraseWordDragPrefab;
    
    //private
    private Sentence current;
    /// <summary>
    /// Filled once in Start; entries are marked picked rather than removed, so each sentence is
    /// shown at most once per run.
    /// </summary>
    public List<Sentence> sentences = new List<Sentence>();
    
    //ChallengeControllerStuff    
    private NorriRex.Level[] challengeLevels;
    private NorriRex.Level level;

    /// <summary>
    /// vfs serves the card sprites; soundsVfs serves word audio, card-name audio and the companion
    /// instruction.
    /// </summary>
    private VFS vfs;
    private VFS soundsVfs;
    private GridLayoutGroup glgTop;
    private GridLayoutGroup glgBottom;
    private AudioPlayer m_audioPlayer;
    private float blockSize;
    /// <summary>
    /// True until the first correct drop; while true, the first slot and its matching tile are
    /// remembered and a drag hint is shown between them.
    /// </summary>
    private bool handHint = true;
    /// <summary>
    /// Assigned only while null, so it keeps the first slot created.
    /// </summary>
    private Transform hintFrom = null;
    private Transform hintTo = null;
    /// <summary>
    /// Correct drops in the current sentence, reset to 0 once the sentence is complete.
    /// </summary>
    private int wordCount = 0;
    private string UNAME_AC = "";
    
    //Enum
    public enum ActivitySlug
    {
        LIN_VIS_Order_Words_Sentence_1,
        LIN_VIS_Order_Words_Sentence_2
    }
    
    // Use this for initialization
	void Awake() {
		instance = this;

        glgTop = phraseContainer.GetComponent<GridLayoutGroup>();
        glgBottom = optionContainer.GetComponent<GridLayoutGroup>();
        
        m_audioPlayer = GetComponent<AudioPlayer>();
        // An AudioPlayer is added at runtime when the object lacks one, so m_audioPlayer is set
        // from here on.
        if (m_audioPlayer == null) {
            m_audioPlayer = gameObject.AddComponent<AudioPlayer>();
        }
    }
	
	void Start () {     
        Challenge.complexity = TypeComplexity.Moderate;
        
		vfs = new VFS();
        soundsVfs = new VFS();

        // With the asset-bundle manager present, paths are relative to bundle roots, shared first
        // and then the upper-cased language folder; otherwise they point into the project's
        // AssetBundle folder.
        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        } else {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_Sentence_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_Sentence_1/" + DataController.lang.ToString().ToUpper() + "/");
            
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_Sentence_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_Sentence_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");
            soundsVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Order_Words_Sentence_1/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");

        }
        
        GetSizesCanvas(this.gameObject);
        
        UIViewsController.instance.companionMsg.SetBannerBlueColours();
        
        switch (slug)
        {
	        case ActivitySlug.LIN_VIS_Order_Words_Sentence_1:

				// Levels are indexed from 0 by currentLevel, while Sentence.level is one-based.
				challengeLevels = new NorriRex.Level[3] {
					new NorriRex.Level(1, 2),
					new NorriRex.Level(2, 2),
					new NorriRex.Level(3, 2)
				};
				
				// Each Sentence takes its one-based level, the card key used for the p_ sprite and
				// card audio, and the word ids in correct order; the ids also name the slots and
				// look up word audio and text.
				sentences.Add(new Sentence(1, "racquet", new string[] { "the_la", "racquet" }));
				sentences.Add(new Sentence(1, "cheese", new string[] { "the", "cheese" }));
				sentences.Add(new Sentence(1, "guitar", new string[] { "the_la", "guitar" }));
				sentences.Add(new Sentence(1, "airplane", new string[] { "the", "airplane" }));
				sentences.Add(new Sentence(1, "candle", new string[] { "the_la", "candle" }));
				sentences.Add(new Sentence(1, "drum", new string[] { "the", "drum" }));
	            
				sentences.Add(new Sentence(2, "sunshade", new string[] { "the", "sunshade", "pink" }));
				sentences.Add(new Sentence(2, "package", new string[] { "the", "package", "purple" }));
				sentences.Add(new Sentence(2, "shoe", new string[] { "the", "shoe", "black" }));
				sentences.Add(new Sentence(2, "heart", new string[] { "the", "heart", "red" }));
	            
				sentences.Add(new Sentence(3, "indian", new string[] { "the", "indian", "eats", "an", "cake_queque" }));
				sentences.Add(new Sentence(3, "pancake", new string[] { "the", "pancake", "have", "honey" }));
				sentences.Add(new Sentence(3, "gardener", new string[] { "the", "gardener", "to_water", "the_las", "flower_s" }));
				sentences.Add(new Sentence(3, "train_2", new string[] { "the", "train", "runs", "very", "fast_2" }));

	            
	            break;
	            
	        case ActivitySlug.LIN_VIS_Order_Words_Sentence_2:

				challengeLevels = new NorriRex.Level[3] {
					new NorriRex.Level(1, 2),
					new NorriRex.Level(2, 2),
					new NorriRex.Level(3, 2)
				};
				
				sentences.Add(new Sentence(1, "trumpet", new string[] { "the_la", "trumpet", "is", "golden_f" }));
				sentences.Add(new Sentence(1, "star", new string[] { "the_la", "star", "is", "blue" }));
				sentences.Add(new Sentence(1, "spinning_top", new string[] { "my", "spinning_top", "is", "blue" }));
				sentences.Add(new Sentence(1, "dessert", new string[] { "the", "dessert", "is", "delicious" }));
	            
				sentences.Add(new Sentence(2, "otter", new string[] { "the_la", "otter", "have", "four", "paw_s" }));
				sentences.Add(new Sentence(2, "clover", new string[] { "the", "clover", "have", "four", "leaf_s" }));
				sentences.Add(new Sentence(2, "trophy", new string[] { "the", "trophy", "its_esta", "on", "the_la", "table" }));
				sentences.Add(new Sentence(2, "sled", new string[] { "the", "sled", "its_se", "slides", "in", "the_la", "snow" }));
	            
				sentences.Add(new Sentence(3, "braid", new string[] { "the_la", "braid", "have", "hair_ties", "yellow_s" }));
				sentences.Add(new Sentence(3, "train", new string[] { "the", "train", "stops", "in", "each", "station" }));
				sentences.Add(new Sentence(3, "suit", new string[] { "the", "suit", "black", "is", "elegant" }));
				sentences.Add(new Sentence(3, "tricycle", new string[] { "the", "tricycle", "red", "its_esta", "new" }));
            
	            break;
        }

        // Shuffling before any pick means the first unpicked sentence of a level differs between
        // runs.
        sentences.Shuffle();
        
        // Example: a canvas width of 1060 gives blockSize 200, a 440x440 card, 360x80 word cells
        // and 25x25 spacing.
        blockSize = widthCanvas / 5.3f; 
        glgCard.cellSize = Vector2.one * blockSize * 2.2f;
        glgTop.cellSize = new Vector2(blockSize * 1.8f, blockSize / 2.5f);
        
        // Both rows share cell size and spacing so each slot and tile have matching dimensions.
        glgBottom.cellSize = glgTop.cellSize;
        
        glgTop.spacing = Vector2.one * blockSize / 8.0f;
        glgBottom.spacing = glgTop.spacing;
        
        ChallengeController.instance.challengeInitiated = true;
		ChallengeController.instance.PlayTimer();
		ChallengeController.instance.ShowUICanvas();
		ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
		
		StartCoroutine(StartGame());

    }

    /// <summary>
    /// Only active children are destroyed; inactive children stay in the containers.
    /// </summary>
    private void ClearGame()
    {
        foreach (Transform transf in phraseContainer)
        {
            if(transf.gameObject.activeInHierarchy)
            {
                Destroy(transf.gameObject);
            }
        }
        
        foreach (Transform transf in optionContainer)
        {
            if(transf.gameObject.activeInHierarchy)
            {
                Destroy(transf.gameObject);
            }
        }
    }

    IEnumerator StartGame(float startDelay = 0.5f)
    {	
	    // Fetched before currentLevel can change below; the next call re-reads it for the new
	    // index.
	    level = challengeLevels[currentLevel];

        yield return new WaitForSeconds(startDelay);

        ClearGame();
        
        // A won level advances currentLevel, and once it passes the last index finishChallenge is
        // set and no new sentence is drawn; the level-completed view is shown for
        // Challenge.timeShowLevelCompleted seconds either way.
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
			yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
			FinishLevelCompleted(GetComponent<Canvas>(), currentLevel);
		}
	    
		if (!ChallengeController.instance.finishChallenge) {
			
			ChallengeController.instance.ShowUICanvas();

			int gi = 0;
			// Takes the first unpicked sentence whose one-based level equals currentLevel + 1; gi
			// follows the same index, so sentences[gi] is sen. If none matches, current keeps the
			// previous sentence.
			foreach (Sentence sen in sentences)
			{
				if (sen.level == (currentLevel + 1) && !sen.picked)
				{
					current = sen;
					sentences[gi].Pick();
					break;
				}
				gi++;
			}
			
			//Show card
			phraseImage.sprite = vfs.Get<Sprite>("p_" + current.card);
			// Grid layout arranges the new slots and tiles into rows; it is switched off after a
			// short wait so it stops placing children and dragged tiles can move freely.
			glgTop.enabled = true;

			//Show sorted words
			string firstWord = "";
			foreach (string s in current.GetOrdered())
			{
				GameObject prefabGO = Instantiate(phraseWordPrefab, phraseContainer);
				
				Order_Words_Slot textSlot = prefabGO.GetComponent<Order_Words_Slot>();
				
				// Slots start blank because showText is false, and useBlueColor true makes
				// Complete apply the blue styling.
				textSlot.Set(s, blockSize, glgTop.cellSize, false, true);
				
				if (firstWord == "") {
					firstWord = s;
				}
				
				if (handHint && hintFrom == null) {
					hintFrom = textSlot.transform;
				}
			}
			
			//Show blank words
			glgBottom.enabled = true;
			foreach (string s in current.GetShuffled())
			{
				GameObject prefabGO = Instantiate(phraseWordDragPrefab, optionContainer);
				
				// Only the child named DRAG gets the label and the Order_Words_Drag setup.
				foreach (Transform t in prefabGO.transform) {
					if (t.name == "DRAG") {
						
						// The first word's label is passed through UCFirst and the last gets a
						// trailing period, so the completed row reads as a sentence; because of
						// else-if, a word matching the first id never also gets the period.
						string nameChild = DataController.instance.GetTextNameCharacter(s).ToLower();
						if (s == current.GetFirst()) {
							nameChild = nameChild.UCFirst();
						} else
						if (s == current.GetLast()) {
							nameChild += ".";
						}
						
						Order_Words_Drag textSlot = t.GetComponent<Order_Words_Drag>();
						textSlot.Set(s, nameChild, blockSize, glgBottom.cellSize);
						
						prefabGO.SetActive(true);

						// Slot Set names each slot after its word id, so this finds the tile whose
						// id matches the first slot.
						if (handHint && hintTo == null && hintFrom.name == s) {
							hintTo = textSlot.transform;
						}
					}
				}
			}
			
			// Gives the layout groups time to position the children before they are disabled.
			yield return new WaitForSeconds(0.1f);
			
			glgBottom.enabled = false;
			glgTop.enabled = false;
			
			UIViewsController.instance.companionMsg.ShowMessageByID("companion_read_and_sort_words", soundsVfs);

			if (handHint) {
				// The hint runs from the tile (hintTo) to the slot it belongs in (hintFrom).
				UIViewsController.instance.ShowHandHint(hintTo, hintFrom, 2.0f, 25, true, UIViewsController.HHMode.DRAG);
			}
		}
    }

    /// <summary>
    /// Maps the slug to the code passed to SetOptionInCard; it runs on every drop.
    /// </summary>
    private void SetACBySlug() {
	    switch (slug.ToString())
	    {
		    case "LIN_VIS_Order_Words_Sentence_1":
			    
			    UNAME_AC = "UAC_OWRS1";
			    break;

		    case "LIN_VIS_Order_Words_Sentence_2":
			    
			    UNAME_AC = "UAC_OWRS2";
			    break;
	    }
    }

    public void OnTouchCorrectCard(){
	    Debug.Log("<challenge> OnTouchCorrectCard() " + current.card);
	    
	    SetACBySlug();
	    
	    ChallengeController.instance.SetOptionInCard(current.card, true, UNAME_AC);
	    
        if (handHint) {
			UIViewsController.instance.HideHandHint();
			handHint = false;
        }

        // Example: with two words, the first correct drop moves wordCount from 0 to 1; on the
        // second, 1 < 1 fails and the sentence completes.
        if (wordCount < (current.words.Length - 1)) {
	        Debug.Log("<challenge> OnTouchCorrectCard() Added to sentence");
        	wordCount++;
        	m_audioPlayer.PlaySequence(aEnv, new[]{GetAudioClip("Touch/card_success", "EN")});
        } else {
	        Debug.Log("<challenge> OnTouchCorrectCard() - Complete sentence");
	        UIViewsController.instance.companionMsg.HideMessageNow();
	        // The value PlaySequence returns is used as the wait before the next round, plus one
	        // second, so the congratulation and card audio are not cut off.
	        float timeDelay = m_audioPlayer.PlaySequence(aEnv, 
				new[] { 
					GetAudioClip("Touch/card_success", "EN"),
					ChallengeController.instance.GetAudioClipRandomCongratulation(),
					soundsVfs.Get<AudioClip>("p_" + current.card)
				});
	        wordCount = 0;
	        ChallengeController.instance.leverBar.IncreaseLevelBar();
	        
	        // StartGame checks the level for a win before drawing the next sentence.
	        StartCoroutine(StartGame(timeDelay + 1f));
        }
    }

    public void OnTouchIncorrectCard(){
	    Debug.Log("<challenge> OnTouchIncorrectCard() " + current.card);
	    
	    SetACBySlug();
	    
	    ChallengeController.instance.SetOptionInCard(current.card, false, UNAME_AC);
        // The tile stays in place and wordCount is unchanged, so the same word can be tried again.
        m_audioPlayer.PlaySequence(aEnv, new[]{GetAudioClip("Touch/card_wrong", "EN"), ChallengeController.instance.GetAudioClipTryAgain()});
    }
    
    public void PlayWord(string id)
    {
        // The word id doubles as the audio clip name.
        aEnv.PlayOneShot(soundsVfs.Get<AudioClip>(id));
    }

    /// <summary>
    /// Holds one picture card with its words; picked keeps StartGame from drawing it again.
    /// </summary>
    public class Sentence
    {
        public int level;
        public string card;
        public string[] words;
        public bool picked;
        private string[] initWords;

        public Sentence(int _level, string _card, string[] _words)
        {
            level = _level;
            card = _card;
            // words and initWords refer to the same array, and neither method reorders it.
            words = _words;
            initWords = _words;
            picked = false;
        }

        public void Pick()
        {
            picked = true;
        }

        public string[] GetOrdered()
        {
            return initWords;
        }

        public string[] GetShuffled()
        {
            // Builds rotations of the reversed word list and returns one. Lengths 2 to 7 give at
            // least one option.
            int length = words.Length;

            // Number of rotated orders of the reversed sentence that can be offered
            int optionCount = 0;
            if (length == 2) {
                optionCount = 1;
            } else if (length >= 3 && length <= 7) {
                optionCount = Mathf.Min(length, 6);
            }

            List<string[]> options = new List<string[]>();
            for (int shift = 0; shift < optionCount; shift++)
            {
                string[] option = new string[length];
                for (int j = 0; j < length; j++)
                {
                    // shift 0 gives the reversed list; for words a b c d, shift 1 gives a d c b.
                    // For two or more distinct words, no rotation of the reversal matches the
                    // original order, so the tile row never starts solved.
                    option[j] = words[length - 1 - ((j - shift + length) % length)];
                }
                options.Add(option);
            }

            // Integer Random.Range excludes its upper bound, so indices 0 through options.Count -
            // 2 can be drawn; with two words, Range(0, 0) returns 0 and the reversed pair is used.
            return options[Random.Range(0, options.Count - 1)];
        }

        public string GetFirst()
        {
            return initWords[0];
        }

        public string GetLast()
        {
            return initWords[initWords.Length - 1];
        }
    }
}

/// <summary>
/// Draggable word tile that plays its word when picked up and, when dropped over a slot, checks its
/// id against the slot's name and reports the result to the challenge.
/// </summary>
public class Order_Words_Drag : MonoBehaviour {

    public string id;
    public Text[] texts;
    public BoxCollider2D boxCollider2;

    private Transform col = null;
    private Challenge_LIN_VIS_Order_Words_Sentence_1 mainScript;

    private void Awake()
    {
        mainScript = Challenge_LIN_VIS_Order_Words_Sentence_1.instance;
    }

    public void Set(string word, string wordi18, float blockSize, Vector2 cellSize)
    {
        id = word;
        foreach (Text text in texts) {
            text.text = wordi18;
            text.fontSize = Mathf.RoundToInt(blockSize / 4.0f);
        }
        boxCollider2.size = new Vector2(cellSize.x * 0.4f, cellSize.y * 0.8f);
    }

    public void OnDrag()
    {
        // Moving to the last sibling draws the tile above the others while dragging; clearing col
        // means only slots entered during this drag count.
        transform.SetAsLastSibling();
        mainScript.PlayWord(id);
        col = null;
    }

    public void OnDrop()
    {
        // A drop over no collider does nothing: no feedback and no attempt recorded.
        if (col == null) {
            return;
        }

        // Slots are named after their word id in Order_Words_Slot.Set, so a name match means the
        // right slot.
        if (id == col.name)
        {
	        // The slot gets the tile's displayed label, including any capital or period added in
	        // StartGame.
	        col.gameObject.GetComponent<Order_Words_Slot>().Complete(texts[0].text);
            mainScript.OnTouchCorrectCard();
            Destroy(gameObject);
        }
        else
        {
            mainScript.OnTouchIncorrectCard();
        }
    }

    /// <summary>
    /// Only the last collider entered is remembered. Leaving it clears it, so a drop counts
    /// against the slot the tile is over.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        col = collision.transform;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (col == collision.transform)
            col = null;
    }
}
