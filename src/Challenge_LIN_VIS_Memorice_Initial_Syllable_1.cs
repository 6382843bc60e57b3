/*
 * Runs a memory card game where the player flips cards to pair words that share a syllable, over
 * three grid sizes with two games per size. Start loads assets and a JSON word list, then calls
 * NewLevel, which reshuffles and resets per-level state before NewGame deals the pairs into the
 * grid. AddWord connects each card's tap to the SelectCard coroutine. SelectCard compares two
 * face-up cards, reports each match or miss to ChallengeController, and once the grid is cleared
 * deals a new game, moves to the next level or ends the challenge. The selectedCard,
 * selectingCard, cardsSeen and usedWords fields carry state between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using LIN_VIS_Memorice_Initial_Syllable_1;

public class Challenge_LIN_VIS_Memorice_Initial_Syllable_1 : Challenge {
    /// <summary>
    /// Holds every card and filler placed in the grid, so NewGame can destroy all of them before
    /// dealing again.
    /// </summary>
    private List<Transform> addedObjects = new List<Transform>();
    /// <summary>
    /// Holds only the cards of the current game, so SelectCard can search them for a card's
    /// partner.
    /// </summary>
    private List<RotatingCard> cards = new List<RotatingCard>();
    /// <summary>
    /// The first card turned face-up in the current attempt, or null while no card is waiting for a
    /// partner.
    /// </summary>
    private RotatingCard selectedCard = null;
    private RotatingCard cardPrefab = null;

    /// <summary>
    /// Each entry sets the grid columns (rx) and rows (ry) for one level, and the array length is
    /// the number of levels.
    /// </summary>
    private LevelDef[] levels = {
        new LevelDef{
            rx = 2,
            ry = 2
        },
        new LevelDef{
            rx = 3,
            ry = 2
        },
        new LevelDef{
            rx = 3,
            ry = 3
        }
    };

    public StaticGridLayout gridLayout;
    public AudioSource soundRight;
    public AudioSource soundWrong;
    public AudioSource audioSource;
    public Speak companionSpeak;
    public Syllable syllable;

    
    private List<Word> words = new List<Word>();
    /// <summary>
    /// Ids of cards turned face-up at least once in the current game; NewGame clears it.
    /// </summary>
    private HashSet<string> cardsSeen = new HashSet<string>();
    /// <summary>
    /// Ids already dealt during the current level, so the two games of a level use different words;
    /// NewLevel clears it.
    /// </summary>
    private HashSet<string> usedWords = new HashSet<string>();
    private Sprite[] backSprites = null;

    private GameObject fillerPrefab = null;
    private AudioClip instr_sound = null;
    private VFS vfs = null;
    private VFS syllableVfs = null;

    private class Word {
        public string syllable = null;
        public string id = null;
        public int level = 0;

        public Word(string id, string syllable, int level = 0) {
            this.syllable = syllable;
            this.id = id;
            this.level = level;
        }
    }

    [System.Serializable]
    private class Definition {
        /// <summary>
        /// Indexed by level; each key is a word id and each value is that word's syllable, as Start
        /// reads them.
        /// </summary>
        public Dictionary<string, string>[] wordsPerLevel = null;
        public Dictionary<string, string> syllableSounds = new Dictionary<string, string>();

        /// <summary>
        /// Looks up the sound asset id for a syllable and falls back to the syllable text itself
        /// when no mapping exists.
        /// </summary>
        public string getSyllableSoundId(string syllable) {
            if (syllableSounds.ContainsKey(syllable)) {
                return syllableSounds[syllable];
            }
            return syllable;
        }
    }

    private struct LevelDef {
        public int rx;
        public int ry;
    }

    /// <summary>
    /// Puts the two ids in ordinal order, so a pair gets the same id whichever card was flipped
    /// first; for example ("tomato", "apple") and ("apple", "tomato") both give "apple_tomato".
    /// </summary>
    private string buildId(string a, string b) {
        if (a.CompareTo(b) > 0) {
            return b + "_" + a;
        }
        return a + "_" + b;
    }

    IEnumerator SelectCard(RotatingCard card) {
        // Set before the flip animation so that taps on other cards are ignored until this
        // coroutine finishes.
        selectingCard = true;
        yield return StartCoroutine(card.FlipCR(true));
        cardsSeen.Add(card.id);
        if (selectedCard != null) {
            syllable.HideSyllable();
            if (selectedCard.syllable != card.syllable) {
                soundWrong.Play();
                // Flipear ambas cartas
                yield return StartCoroutine(card.FlipCR(false));
                yield return StartCoroutine(selectedCard.FlipCR(false));
                // Finds the true partner of the first card, meaning the other card in the grid
                // with the same syllable.
                RotatingCard theOtherCard = cards.Find(c => c.id != selectedCard.id && c.syllable == selectedCard.syllable);
                // A miss is recorded for the first card's pair only when its partner has already
                // been seen, so the player had the information to match it.
                if (cardsSeen.Contains(theOtherCard.id)) {
                    ChallengeController.instance.SetOptionInCard(buildId(selectedCard.id, theOtherCard.id), false, acSlug);
                }
            }
            else {
                // Marcar como resueltas
                selectedCard.checkMark.SetActive(true);
                card.checkMark.SetActive(true);
                ChallengeController.instance.SetOptionInCard(buildId(selectedCard.id, card.id), true, acSlug);
                missingPairs--;
                soundRight.Play();
                // The grid is clear, so the cards shrink away and the progress bar advances by one
                // game.
                if (missingPairs == 0) {
                    yield return new WaitForSeconds(0.25f);
                    foreach (var c in gridLayout.GetComponentsInChildren<RotatingCard>()) {
                        c.Shrink();
                    }
                    yield return new WaitForSeconds(0.25f);
                    ChallengeController.instance.leverBar.IncreaseLevelBar();
                    currentOptionId++;
                    // After two games (optionsPerLevel) the level advances; for example the 3x2
                    // level ends once its second game is cleared.
                    if (currentOptionId == optionsPerLevel) {
                        currentOptionId = 0;
                        currentLevelId++;
                        ChallengeController.instance.HideUICanvas();
                        ChallengeController.instance.HideProgressBar();
                        UIViewsController.instance.companionMsg.HideMessageNow();
                        // After the third level currentLevelId equals levels.Length, so the
                        // challenge is flagged as finished and the last animation plays.
                        if (currentLevelId == levels.Length) {
                            ChallengeController.instance.finishChallenge = true;
                            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), currentLevelId));
                        }
                        else {
                            yield return StartCoroutine(LevelCompletedAnimation(GetComponent<Canvas>(), currentLevelId));
                            ChallengeController.instance.ShowUICanvas();
                            NewLevel();
                        }
                    }
                    else {
                        audioSource.clip = ChallengeController.instance.GetAudioClipRandomCongratulation(false);
                        audioSource.Play();
                        companionSpeak.PlayVoiceSeq(new VoiceSeq(audioSource.clip), false);
                        NewGame();
                    }
                }
            }
            // Cleared after either outcome, so the next tap starts a new attempt; this also runs
            // after NewGame or NewLevel have already dealt new cards.
            selectedCard = null;
        }
        else {
            // First card of an attempt: shows its syllable in upper case and plays its sound from
            // the syllable locations.
            syllable.ShowSyllable(card.syllable.ToUpper(), syllableVfs.Get<AudioClip>(definition.getSyllableSoundId(card.syllable)));
            selectedCard = card;
        }
        selectingCard = false;
    }

    void AddWord(Word w) {
        var instance = Instantiate(cardPrefab, gridLayout.transform);
        instance.syllable = w.syllable;
        instance.id = w.id;
        // The card back changes each game: (level * 2 + game) % 3, so level 1 game 1 gives 3 % 3 =
        // 0, the first back sprite again.
        instance.Init(vfs.Get<AudioClip>(w.id), vfs.Get<Sprite>(w.id + "_1"), backSprites[(currentLevelId * optionsPerLevel + currentOptionId) % backSprites.Length]);
        instance.onSelect = () => {
            // Taps are ignored on a card that is already face-up or while another selection is
            // still animating.
            if (!instance.flipped && !selectingCard) {
                StartCoroutine(SelectCard(instance));
            }
        };
        cards.Add(instance);
        addedObjects.Add(instance.transform);
    }

    private const int optionsPerLevel = 2;

    private int currentLevelId = 0;
    private int currentOptionId = 0;
    private bool selectingCard = false;

    void NewLevel() {
        // Reshuffling and rewinding the cursor gives each level a new word order, while clearing
        // usedWords allows words from earlier levels to appear again.
        MathUtils.Shuffle(words);
        uwordId = 0;
        usedWords.Clear();
        audioSource.clip = instr_sound;
        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities("companion_lin_vis_memorice_instruction"));
		UIViewsController.instance.companionMsg.ShowMessage();
        audioSource.Play();
        NewGame();
    }

    int missingPairs = 0;
    int uwordId = 0;

    void NewGame() {
        foreach (var addedObject in addedObjects) {
            var o = addedObject.GetComponent<Transform>();
            o.SetParent(null);
            Object.Destroy(o.gameObject);
        }

        addedObjects.Clear();
        cards.Clear();
        var level = levels[currentLevelId];
        // 2x2 gives 2 pairs, 3x2 gives 3 pairs, and 3x3 gives 4 pairs with one cell left over, so
        // replaceWithTraps is 1 only for odd grids.
        var totalItems = level.rx * level.ry;
        var pairsLeft = totalItems / 2;
        var replaceWithTraps = totalItems - pairsLeft * 2;

        missingPairs = pairsLeft;                
        cardsSeen.Clear();
        var chosenSyllables = new HashSet<string>();
        for (var i = 0; i < pairsLeft; i++) {
            // The filler goes in when half the pairs are placed; in 3x3 that is at i = 2, after
            // four cards, so it takes the fifth, centre cell.
            if(replaceWithTraps > 0 && i==pairsLeft/2)
            {
                var filler = Instantiate(fillerPrefab, gridLayout.transform);
                addedObjects.Add(filler.transform);
            }
            Word word = null;
            // Palabra aleatoria de este nivel no seleccionada
            for (var j = 0; j < words.Count; j++) {
                // The cursor keeps going from where the last search stopped and wraps, so one pass
                // of words.Count steps checks every word once, preferring current-level words
                // whose syllable and id are unused.
                var currentWord = words[uwordId];
                uwordId = (uwordId + 1) % words.Count;
                if (currentWord.level == currentLevelId && !chosenSyllables.Contains(currentWord.syllable) && !usedWords.Contains(currentWord.id)) {
                    word = currentWord;
                    break;
                }
            }

            if (word == null) {
                // Palabra aleatoria no seleccionada
                foreach (var currentWord in words) {
                    if (!chosenSyllables.Contains(currentWord.syllable) && !usedWords.Contains(currentWord.id)) {
                        word = currentWord;
                        break;
                    }
                }
            }

            Word sq = null;
            // Palabra de este nivel con la misma sílaba no seleccionada
            for (var j = 0; j < words.Count; j++) {
                var currentWord = words[uwordId];
                uwordId = (uwordId + 1) % words.Count;
                if (currentWord.level == currentLevelId && currentWord != word && currentWord.syllable == word.syllable && !usedWords.Contains(currentWord.id)) {
                    sq = currentWord;
                    break;
                }
            }

            if (sq == null) {
                // Palabra con la misma sílaba no seleccionada
                foreach (var currentWord in words) {
                    if (currentWord != word && currentWord.syllable == word.syllable && !usedWords.Contains(currentWord.id)) {
                        sq = currentWord;
                    }
                }
            }

            // Marking the syllable and both ids blocks them for the rest of this grid, and the ids
            // for the rest of the level.
            chosenSyllables.Add(word.syllable);
            usedWords.Add(word.id);
            usedWords.Add(sq.id);
            AddWord(word);
            AddWord(sq);
        }

        // Re-acomodando grilla
        gridLayout.rows = level.ry;
        gridLayout.cols = level.rx;
        // Keeps the grid's shape equal to its cell counts; for example 3 columns by 2 rows gives
        // 1.5.
        gridLayout.GetComponent<AspectRatioFitter>().aspectRatio = level.rx / (float)level.ry;
		gridLayout.Arrange();
    }

    private const string acSlug = "UAC_RSIPV";
    private Definition definition = null;


    void Start() {
        vfs = new VFS();
        syllableVfs = new VFS();

        // With an asset bundle manager present, assets come from a short list of bundle paths;
        // otherwise both loaders search the longer project folder list, with language folders
        // named by the upper-case language.
        if (ABManager.GetInstance() != null) {
            vfs.useAB = true;
            vfs.AddLocation("/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");
            syllableVfs.useAB = true;
            syllableVfs.AddLocation("/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            syllableVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Syllables/");
        }
        else {
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Memorice_Initial_Syllable_1/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Memorice_Initial_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Memorice_Initial_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            vfs.AddLocation("AssetBundle/Letters/Typo 2D/Filled/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Letters/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Letters2/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Letters3/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Experiences2/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Sounds Teacher/Shapes/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("AssetBundle/Objects Cards/");
            vfs.AddLocation("AssetBundle/Cards/Letters2/");
            vfs.AddLocation("AssetBundle/Cards/Letters3/");
            vfs.AddLocation("AssetBundle/Cards/Letters4/");
            vfs.AddLocation("AssetBundle/Icons/");
            vfs.AddLocation("AssetBundle/TextAssets/Definitions/"+DataController.lang.ToString().ToUpper()+"/");
            syllableVfs.AddLocation("AssetBundle/Sounds Teacher/Syllables/" + DataController.lang.ToString().ToUpper() + "/");
            syllableVfs.AddLocation("AssetBundle/Challenges/LIN_VIS_Memorice_Initial_Syllable_1/" + DataController.lang.ToString().ToUpper() + "/Syllables/");
        }
        backSprites = new Sprite[] {
            vfs.Get<Sprite>("PleIQ_Logo_Card_orange"),
            vfs.Get<Sprite>("PleIQ_Logo_Card_green"),
            vfs.Get<Sprite>("PleIQ_Logo_Card_yellow")
        };

        string defAsset = "";
        // The base definition is used when FromChile is true, the language is not Spanish, or no
        // variant resource exists; only otherwise is the variant file read.
        if(DataController.instance.FromChile() || (DataController.lang != DataController.LANGUAGE.ES)
            || Resources.Load("Challenges/Definitions/" + DataController.lang + "/LIN_VIS_Memorice_Initial_Syllable_1_latam")==null)
        {
            defAsset = vfs.Get<TextAsset>("LIN_VIS_Memorice_Initial_Syllable_1").text;
        }
        else
        {
            defAsset = vfs.Get<TextAsset>("LIN_VIS_Memorice_Initial_Syllable_1_latam").text;
        }
        definition = NotSoSimpleJSON.Parse<Definition>(defAsset);
        for (var i = 0; i < definition.wordsPerLevel.Length; i++)
        {
            foreach (var d in definition.wordsPerLevel[i])
            {
                // The "peanut" word is left out unless FromChile is true.
                if (!DataController.instance.FromChile() && d.Key == "peanut")
                    continue;
                words.Add(new Word(d.Key, d.Value, i));
            }
        }
        MathUtils.Shuffle(words);
        instr_sound = vfs.Get<AudioClip>("Instructions/instruction_0");
        // The syllable display is created under this object and replaces any value set on the
        // public field.
        syllable = Object.Instantiate(vfs.Get<GameObject>("syllablePrefab"), this.transform).GetComponent<Syllable>();
        cardPrefab = vfs.Get<GameObject>("RCard").GetComponent<RotatingCard>();
        fillerPrefab = vfs.Get<GameObject>("FIller");
        ChallengeController.instance.challengeInitiated = true;
        ChallengeController.instance.PlayTimer();
        ChallengeController.instance.ShowUICanvas();
        // Gives the progress bar one entry per level, numbered from 1, each with optionsPerLevel
        // games.
        ChallengeController.instance.leverBar.SetLevelInfo(
            MathUtils.MapArray(levels, (element, index) => { return new NorriRex.Level(index + 1, optionsPerLevel); }), 0, false);
        NewLevel();
    }

    void Update() {

    }
}
