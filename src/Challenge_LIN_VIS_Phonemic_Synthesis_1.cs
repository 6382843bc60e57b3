/*
 * Runs a drag-and-drop rhyme round. A card for wordA is shown, then a 3D letter flies from the
 * companion's hand while its phoneme plays. That letter is the first letter of wordB's Spanish
 * word, which matches wordA's word from the second character on. The player must drag the wordB
 * card, not the wordC distractor, onto the target. NewGame picks the words and starts ShowLetter,
 * which builds both option cards and enables play; a card's Drag trigger starts a drag, Update
 * follows the pointer and resolves the drop, and a correct drop runs NextOption, which steps
 * through two options per level and three levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Challenge_LIN_VIS_Phonemic_Synthesis_1 : Challenge
{
    public RectTransform imageLeft;
    public RectTransform imageRight;
    public RectTransform imageTarget;
    public RectTransform imageQuestion;
    public Image imagePrefab;

    bool canPlay;
    bool isCorrect;
    Image draggingImage;
    public AudioSource rightAudio;
    public AudioSource wrongAudio;
    public AudioSource audioSource;
    public AudioSource audioSourceInstruction;
    public Image upImage;
    int optionIndex;
    int levelIndex;
    AudioClip instructionClip;
    /// <summary>
    /// Maps each word id to its Spanish word; NewGame compares these by first character and by the
    /// rest (Substring(1)), e.g. "cat" gives "Gato", first letter 'G', tail "ato".
    /// </summary>
    Dictionary<string, string> words = new Dictionary<string, string>
    {
        {"duck", "Pato"},
        {"cat", "Gato"},
        {"pineapple", "Piña"},
        {"girl", "Niña" },
        {"coat", "Bata" },
        {"can", "Lata" },
        { "ball_bola", "Bola" },
        {"tail", "Cola" },
        {"sum", "Suma" },
		{ "cougar", "Puma" },
        { "table", "Mesa" },
        { "weight", "Pesa" },
        { "monkey", "Mono" },
        { "cone", "Cono" },
        { "soup", "Sopa" },
        { "stemware", "Copa" },
        { "moon", "Luna" },
        { "cradle", "Cuna" },
        { "knoll", "Loma" },
        { "rubber", "Goma" },
        { "wool", "Lana" },
        { "frog", "Rana" },
        { "cup", "Taza" },
        { "house", "Casa" },
    };
    /// <summary>
    /// Pairs written "idA_idB" that may be matched although their tails differ, as "Taza" and
    /// "Casa" ("aza" vs "asa"); NewGame checks both orders.
    /// </summary>
    HashSet<string> similarWords = new HashSet<string>
    {
        "cup_house"
    };
    /// <summary>
    /// Phoneme asset name for the first letter of each Spanish word, read only for wordB when
    /// ShowLetter loads the sound.
    /// </summary>
    Dictionary<string, string> wordPhonemes = new Dictionary<string, string>
    {
         {"house", "c_2" },
         {"cup", "t" },

        {"duck", "p" },
        {"cat", "g_1" },
        {"pineapple", "p" },
        {"girl", "n" },
        {"coat", "b" },
        {"can", "l" },
        {"ball_bola", "b" },
        {"tail", "c_2" },
        {"sum", "s" },
        {"cougar", "p" },
        {"table", "m" },
        {"weight", "p" },
        {"monkey", "m" },
        {"cone", "c_2" },
        {"soup", "s" },
        {"stemware", "c_2" },
        {"moon", "l" },
        {"cradle", "c_2" },
        {"knoll", "l" },
        {"rubber", "g_1" },
        {"wool", "l" },
        { "frog", "r_1" },
    };
    /// <summary>
    /// Keys of words left after Start's region filter, reshuffled at every NewGame so the first
    /// fitting candidate varies.
    /// </summary>
    string[] wordQueue;
    int wordIndex;
    /// <summary>
    /// Words already played as wordA or wordB; never cleared, so they stay out of later levels too,
    /// while wordC is not added and may repeat.
    /// </summary>
    HashSet<string> usedWords = new HashSet<string>();
    /// <summary>
    /// First letters of words already played as wordB in this level; NewGame skips a wordA whose
    /// own first letter is in the set, and NewLevel clears it.
    /// </summary>
    HashSet<char> usedLetters = new HashSet<char>();
    const int optionsPerLevel = 2;

    const int numberOfLevels = 3;

    int currentLevel;
    List<Image> createdImages = new List<Image>();

    public Transform gusContainer;
    Companion_Gus gus;
	public GameObject gusHand;
	public Transform targetLetter;
    public RectTransform targetRT;

    GameObject currentLetter3d;
    int showObjectHash = Animator.StringToHash("showing_object");

    bool inDrag;

    string currentOptionId;

	/// <summary>
	/// Maps an id to its audio asset name; only "stemware" differs, using "cup_copa".
	/// </summary>
	string GetAudioName(string id) {
        if(id == "stemware") {
            return "cup_copa";
        }
		return id;
	}

    string wordB, wordA, wordC;

    AudioClip GetAudio(string id)
    {
        return Experience.GetExperienceNameAudio(GetAudioName(id));
    }

    /// <summary>
    /// Instantiates imagePrefab under parent with card sprite slug + "_1" and the word's name
    /// audio, e.g. "cat" loads sprite "cat_1".
    /// </summary>
    Image CreateImageInParent(string slug, RectTransform parent)
    {
        var spriteName = slug + "_1";
        var image = Instantiate(imagePrefab, parent,false);
        image.sprite = Experience.GetExperienceCardSprite(spriteName);
        image.GetComponent<AudioSource>().clip = GetAudio(slug);
        image.gameObject.SetActive(true);
        return image;
    }

    /// <summary>
    /// The Drag listener starts a drag only while play is on and no image is already dragged; the
    /// source card is hidden, upImage shows its sprite and follows the pointer in Update, and
    /// correct is kept in isCorrect for the drop.
    /// </summary>
    Image CreateOptionImage(string sprite, RectTransform parent, bool correct)
    {
        var image = CreateImageInParent(sprite, parent);
        image.GetComponent<EventTrigger>().triggers.Find(et => et.eventID == EventTriggerType.Drag).callback.AddListener(data =>
        {
            if (!canPlay || draggingImage)
                return;
            draggingImage = image;
            isCorrect = correct;
            image.enabled = false;
            image.raycastTarget = false;
            upImage.sprite = image.sprite;
            upImage.gameObject.SetActive(true);
            UIViewsController.instance.HideHandHint();
        });
        return image;
    }

    /// <summary>
    /// Zeroing localPosition puts the card at its parent's origin, which is the target when Update
    /// has reparented it first.
    /// </summary>
    void ReturnImage()
    {
        draggingImage.enabled = true;
        upImage.gameObject.SetActive(false);
        draggingImage.rectTransform.localPosition = Vector3.zero;
        draggingImage.raycastTarget = true;
        draggingImage = null;
    }

    IEnumerator NextOption()
    {
        // Cleared first so no drag starts during the congratulation and wait.
        canPlay = false;
        rightAudio.Play();
        ChallengeController.instance.leverBar.IncreaseLevelBar();


        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length + 1f);

        optionIndex++;
        if (optionIndex >= optionsPerLevel)
        {
            levelIndex++;
            yield return StartCoroutine(NextLevelTransition());
        }
        else
            NewGame();
    }

    /// <summary>
    /// After the third level (levelIndex 3) the challenge finishes; otherwise the level animation
    /// plays and NewLevel starts the next one.
    /// </summary>
    IEnumerator NextLevelTransition()
    {
        UIViewsController.instance.companionMsg.HideMessageNow();
		if (levelIndex >= numberOfLevels)
        {
            ChallengeController.instance.finishChallenge = true;
            ChallengeController.instance.HideUICanvas();
            ChallengeController.instance.HideProgressBar();
            UIViewsController.instance.companionMsg.HideMessageNow();

            SetCameraElements3DInLevelCompleted(numberOfLevels, GetComponent<Canvas>());

            yield return new WaitForSeconds(timeShowLevelCompleted);

            FinishLevelCompleted(GetComponent<Canvas>(), numberOfLevels);
        }
        else
        {
            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), levelIndex));

            ChallengeController.instance.ShowUICanvas();
            ChallengeController.instance.ShowProgressBar();
            NewLevel();
        }
    }

    void NewLevel()
    {
        // Only per-level state is reset; usedWords is kept across levels.
        optionIndex = 0;
        usedLetters.Clear();
        NewGame();
    }

    public void OnGusClick()
    {
        if (!canPlay)
            return;
		// Replays whatever clip audioSource holds, which during play is the phoneme ShowLetter
		// loaded.
		audioSource.Play();
    }

    IEnumerator ShowLetter(char letter, string phoneme)
    {
		if(currentLetter3d)
			Destroy(currentLetter3d);

		GameObject go = GetPrefab("letter_" + letter, "LN") as GameObject;

		// On a level's first option the instruction plays first, and the wait ends two seconds
		// before the clip does.
		if(optionIndex == 0) {
			audioSourceInstruction.clip = instructionClip;
			UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(instructionClip.name));
			UIViewsController.instance.companionMsg.ShowMessage(0f, false);
			audioSourceInstruction.Play();
			yield return new WaitForSeconds(instructionClip.length - 2f);
		}

        gus.AnimateShowObject(null, false);

        // Polls each frame until animator layer 0 is in the showing_object state.
        while (gusAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash != showObjectHash)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2f);

        // Spawned at the hand, then unparented so it keeps its world position instead of following
        // the hand.
        currentLetter3d = Instantiate(go, gusHand.transform);
        currentLetter3d.transform.SetParent(null);
        currentLetter3d.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		currentLetter3d.SetActive(false);

        yield return new WaitForSeconds(1f);
		currentLetter3d.SetActive(true);

        audioSource.clip = Experience.GetExperiencesAssetsGeneric<AudioClip>(phoneme, "/Sounds Companion/Alphabet Phonetics/" + DataController.lang + "/");
        audioSource.Play();

		Vector3 prevPos = currentLetter3d.transform.position;

		// i accumulates frame time, so the letter slides toward targetLetter over about one
		// second.
		for (float i = 0; i < 1; i += Time.deltaTime)
		{
			currentLetter3d.transform.position = Vector3.Lerp(prevPos, targetLetter.position, i);
			yield return null;
		}

        // b true puts the correct card left, false puts it right.
        bool b = Random.value > .5f;
        createdImages.Add(CreateOptionImage(wordB, b ? imageLeft : imageRight, true));
        createdImages.Add(CreateOptionImage(wordC, !b ? imageLeft : imageRight, false));

        imageQuestion.GetComponentInChildren<InteractiveElement>().OnTouch();
        canPlay = true;

        // createdImages[0] is the wordA card from NewGame, so [1] is the correct wordB card; the
        // hint drags from it to the target on the very first round only.
        if(optionIndex == 0 && levelIndex == 0)
        {
            UIViewsController.instance.ShowHandHint(createdImages[1].transform, imageTarget.transform, 2f, 25f, true, 
                UIViewsController.HHMode.DRAG);
        }
	}

    /// <summary>
    /// Cards from the previous round, including the question card, are destroyed before new words
    /// are picked by linear scans of the shuffled queue.
    /// </summary>
    void NewGame()
    {
        foreach (Image i in createdImages)
            Destroy(i.gameObject);
        createdImages.Clear();
        MathUtils.Shuffle(wordQueue);
        wordA = "";
        for (int i = 0; i < wordQueue.Length; i++)
        {
            string word = wordQueue[i];
            if (usedWords.Contains(word))
                continue;
            if (usedLetters.Contains(words[word][0]))
                continue;
            wordA = word;
            break;
        }

        wordB = "";
        for (int i = 0; i < wordQueue.Length; i++)
        {
            string word = wordQueue[i];
            if (usedWords.Contains(word))
                continue;

            if (word == wordA)
                continue;
            // wordB must share wordA's tail, e.g. "Gato" and "Pato" share "ato", or be listed in
            // similarWords.
            if (words[word].Substring(1) != words[wordA].Substring(1) && !similarWords.Contains(word + "_" + wordA) && !similarWords.Contains(wordA + "_" + word))
                continue;

            wordB = word;
            break;
        }
        wordC = "";
        for (int i = 0; i < wordQueue.Length; i++)
        {
            string word = wordQueue[i];
            if (word == wordA || word == wordB)
                continue;
            // The distractor is any other word whose tail differs from wordA's, e.g. "Luna"
            // against "Gato".
            if (words[word].Substring(1) == words[wordA].Substring(1))
                continue;
            wordC = word;
            break;
        }
        usedWords.Add(wordA);
        usedWords.Add(wordB);

		// Orders the pair alphabetically so both orders give one id, e.g. "duck" and "cat" give
		// "cat_duck".
		currentOptionId = wordA.CompareTo (wordB) > 0 ? wordB +"_" + wordA : wordA +"_" + wordB;

        usedLetters.Add(words[wordB][0]);
        createdImages.Add(CreateImageInParent(wordA, imageQuestion));
        // The letter is wordB's first character, e.g. 'P' for "Pato" with phoneme "p".
        StartCoroutine(ShowLetter(words[wordB][0], wordPhonemes[wordB]));
    }

	public Animator gusAnimator;

    void Start()
    {
        var prefab = Experience.GetExperiencePrefab("companion_gus");
        gus = Instantiate(prefab, gusContainer).GetComponent<Companion_Gus>();
        gusAnimator = gus.m_animator;
        gusHand = gus.gusHand.gameObject;

        complexity = TypeComplexity.Moderate;

        instructionClip = Experience.GetExperiencesAssetsGeneric<AudioClip>("LIN_VIS_Phonemic_Synthesis_1_instruction",
                        "/Challenges/LIN_VIS_Phonemic_Synthesis_1/" + DataController.lang + "/Sounds/Instructions/");

        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // Three levels, each needing optionsPerLevel (2) correct drops.
        ChallengeController.instance.leverBar.SetLevelInfo(MathUtils.MapArray(new int[numberOfLevels], (int element, int index) =>
        {
            return new NorriRex.Level(index + 1, optionsPerLevel);
        }), 0, false);

        // When FromChile is false "house" and "cup" are removed, otherwise "frog" and "wool";
        // wordPhonemes keeps every entry but is read only for keys still in words.
        if (!DataController.instance.FromChile())
        {
            words.Remove("house");
            words.Remove("cup");
        }
        else
        {
            words.Remove("frog");
            words.Remove("wool");
        }

        wordQueue = new List<string>(words.Keys).ToArray();
        MathUtils.Shuffle(wordQueue);
        
        NewLevel();
    }
    /// <summary>
    /// Sets inDrag; the drop test in Update does its own rect check on targetRT.
    /// </summary>
    public void OnDragExit()
    {
        inDrag = false;
    }

    public void OnDragTargetEnter()
    {
        inDrag = true;
    }


    private class StateListener
    {
        Animator animator;
        int layer;

        string lastState = "";

        public void OnStateChange()
        {
        }

        public void update()
        {
        }
    }

    void Update()
    {
        if (draggingImage)
        {
            upImage.rectTransform.position = Input.mousePosition;
            if (Input.GetMouseButtonUp(0))
            {
                // On release the screen point is converted into targetRT's local space and tested
                // against its rect.
                Rect r = targetRT.rect;
                if (r.Contains(targetRT.worldToLocalMatrix.MultiplyPoint(Input.mousePosition)))
                {
                    inDrag = false;
                    if (isCorrect)
                    {
						ChallengeController.instance.SetOptionInCard (currentOptionId, true, "UAC_ASNP");
                        // Reparenting before ReturnImage makes the zeroed localPosition centre the
                        // card in the target.
                        draggingImage.transform.SetParent(imageTarget);
                        draggingImage.transform.Find("check_mark").gameObject.SetActive(true);
                        ReturnImage();
                        StartCoroutine(NextOption());
                    }
                    else
                    {
						// A wrong drop records a miss and returns the card while play continues.
						ChallengeController.instance.SetOptionInCard (currentOptionId, false, "UAC_ASNP");
                        wrongAudio.Play();
                        ReturnImage();
                    }
                }
                else
                    ReturnImage();
            }
        }
    }
}
