/*
 * Builds animated 3D text for an AR experience: a "Text" container under the shared experience
 * object, an optional large character or syllable row above it, and a word whose letter prefabs
 * are spawned one by one by coroutines spaced INTERVAL_LETTER seconds apart while the word's audio
 * clip plays. AddText3D creates and places the container, then calls the character, syllable and
 * word builders, and CreateWord3D later swaps the word under that same container; words over
 * twelve characters can be split into two rows. Each word letter coroutine checks wordFinish,
 * continueWord and its iteration token when it wakes, so changing them stops pending letters, and
 * ContinueWord restarts from the first unhandled entry using restLetters. The static experience
 * must be set, by AddText3D, SetExp or SetObjectExperience, before AddEnvironment or
 * AddCharacterExp run. The class also wraps environment and character models under that object and
 * builds hub buttons for named activities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static DataController;

public class WelveLorGeneration : Experience
{
    [HideInInspector]
    public bool fromBundleExp = false;
    /// <summary>
    /// Source of the word clip for non-numeric characters in AddAndPlaySoundWord: its clip is used
    /// when set, otherwise the clip is looked up in its bank by path, so it must be assigned before
    /// a word is built for a letter.
    /// </summary>
    [HideInInspector]
    public AsyncExperienceLoader asynExpLoader;

    /// <summary>
    /// Placement offsets read by MoveText3D; they stay zero until SetDistancesText runs at the
    /// start of AddText3D, and CreateWord3D reuses whatever was set then.
    /// </summary>
    [HideInInspector]
    public float TEXT_3D_Y;
    [HideInInspector]
    public float TEXT_3D_Z;

    /// <summary>
    /// TEXT_SCALE is the uniform scale of the Text container and also converts word widths to
    /// parent units when positioning it; ROTATION_X is the container's x tilt in degrees, raised by
    /// 60 or 90 when PleIQTrackableEventHandler.rotate90 is set.
    /// </summary>
    [HideInInspector]
    public float TEXT_SCALE;
    [HideInInspector]
    public float ROTATION_X;

    public bool generated = false;

    /// <summary>
    /// Seconds between successive letter coroutines; static, so a change affects every instance.
    /// </summary>
    public static float INTERVAL_LETTER = 0.12f;



    /// <summary>
    /// Gap added after each letter's measured width when placing letters and when stepping over
    /// spaces or hyphens.
    /// </summary>
    public static float SPACE_LETTER = 0.25f;

    /// <summary>
    /// Nominal letter width used only to estimate layout widths before any letter exists: width =
    /// (n - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER, so a 4-character word gives 3 * 0.87 +
    /// 0.62 = 3.23.
    /// </summary>
    public static float SIZE_LETTER = 0.62f;

    /// <summary>
    /// When non-empty, AddText3D shows this word instead of the one passed in; it is static and
    /// nothing here clears it, so it stays in effect for later calls.
    /// </summary>
    public static string specialWord = null;

    [HideInInspector]
    public GameObject environment;

    /// <summary>
    /// text is the container created by each AddText3D call; word holds the current word's letters
    /// and audio source; character is the wrapper created by AddCharacterExp.
    /// </summary>
    GameObject text, word, character;

    /// <summary>
    /// Set when the entry at the last index has been placed; every later word letter coroutine then
    /// skips its work.
    /// </summary>
    public bool wordFinish;

    /// <summary>
    /// Lowercase acute vowels; PrepareWord and PrepareSylables map these to doubled-letter prefab
    /// codes.
    /// </summary>
    List<char> acents = new List<char>
        {
            'á',
            'é',
            'í',
            'ó',
            'ú'
        };

    /// <summary>
    /// Static parent for the Text, Environment and Character objects, shared by all instances; the
    /// last assignment wins.
    /// </summary>
    public static GameObject experience;

    /// <summary>
    /// audioCha plays the large character or syllable sound; audioSub is the word's source, which
    /// the first word letter may also start.
    /// </summary>
    AudioSource audioCha, audioSub;

    /// <summary>
    /// Checked by every word letter coroutine before it places anything; CreateWord,
    /// CreateTwoWords, CreateWord3D and ContinueWord set it back to true.
    /// </summary>
    public bool continueWord = true;

    /// <summary>
    /// Wobble state for GetRotationLetter; writing 1 restarts its cycle, which the word and
    /// syllable builders do before spawning letters.
    /// </summary>
    public int lastRotation = 0;

    /// <summary>
    /// restLetters counts the word's entries not yet handled, so wordLimitLength - restLetters is
    /// the next index. iteration is a token each word coroutine must match with the iter it was
    /// started with, and it becomes 0 when the word finishes. aux is the token passed when a word
    /// or syllable row starts.
    /// </summary>
    public int restLetters, iteration = 0, aux = 1;
    /// <summary>
    /// Running x, in the word object's local space, of the next letter's left edge.
    /// </summary>
    float pos;
    /// <summary>
    /// Estimated width of the single-row word, or of the wider row in two-row mode; the container
    /// offset, the word offset and the character and syllable positions derive from it.
    /// </summary>
    float wordLength;

    public string trackable;

    /// <summary>
    /// Character passed to AddText3D; when it parses as an integer, the word audio comes from the
    /// number clips and the first letter does not start the word sound.
    /// </summary>
    string charText3D;

    /// <summary>
    /// Character count of the current word. Each character maps to exactly one entry in
    /// nameLettersWord, so index wordLimitLength - 1 is the last entry.
    /// </summary>
    public static int wordLimitLength;

    bool firstLetter;

    /// <summary>
    /// Supplies wordId for the audio path and object names, plus the move flags and the tPY and tPZ
    /// offsets read by MoveText3D.
    /// </summary>
    public Letter letterScript;
    InfoTypeLetters infoTypeLetters;

    /// <summary>
    /// PrepareTwoWords keeps adding words to row one while its running length is below this value.
    /// </summary>
    int LIMIT_LINE_ONE = 10;

    /// <summary>
    /// Number of entries handled in two-row mode; AddLetterInWord compares it with the row-one
    /// length to pick the row.
    /// </summary>
    int lettersTwoLinesAdded = 0;

    bool twoLines;

    /// <summary>
    /// The two rows built by PrepareTwoWords and the full text they came from; CreateTwoWords
    /// spawns letters from wordAllLines.
    /// </summary>
    string wordLineOne, wordLineTwo, wordAllLines;

    /// <summary>
    /// Estimated widths of row one, row two and the wider of the two, from the same formula as
    /// wordLength.
    /// </summary>
    float wordLenghtLineOne, wordLenghtLineTwo, wordLenghtLarge;

    /// <summary>
    /// Each flag makes AddLetterInWord reset pos to its row's start only once, on that row's first
    /// entry.
    /// </summary>
    bool lineOneReady, lineTwoReady;

    //Prefix Syllables
    List<string> nameLettersSyllables;
    /// <summary>
    /// x of the next syllable letter inside the syllable object.
    /// </summary>
    float posSyllable;
    int restLettersSyllables;
    /// <summary>
    /// syllablesFinish and iterationSyllables gate syllable coroutines the way wordFinish and
    /// iteration gate word letters; after the last syllable letter they become true and 0, and
    /// nothing here resets them.
    /// </summary>
    bool syllablesFinish = false;
    int iterationSyllables = 1;

    /// <summary>
    /// Delay in seconds before the first word letter: 1 in CreateWord, 0 in CreateTwoWords and
    /// CreateWord3D.
    /// </summary>
    int secondBeging;
    /// <summary>
    /// onlySound of the last word built by CreateWord or CreateTwoWords; when true, ContinueWord
    /// does nothing.
    /// </summary>
    bool finalOnlySound;

    /// <summary>
    /// Set by AddAndPlaySoundFromClip; once true, the first word letter no longer starts audioSub.
    /// Nothing here clears it.
    /// </summary>
    bool notPlay;

    /// <summary>
    /// Prefab codes for the current word, one per character, built by PrepareWord.
    /// </summary>
    List<string> nameLettersWord;
    /// <summary>
    /// spx is the measured width of the last word letter and also the step used for spaces and
    /// hyphens; spy is the current row's y offset inside the word object.
    /// </summary>
    float spx, spy;


    /// <summary>
    /// AddText3D calls this before MoveText3D so the offsets are in place when the container is
    /// positioned.
    /// </summary>
    void SetDistancesText()
    {
        TEXT_3D_Y = 0.9f;
        TEXT_3D_Z = 0.5f;
        TEXT_SCALE = 0.25f;
        ROTATION_X = 20f;
    }

    /// <summary>
    /// Sets the static parent shared by every instance.
    /// </summary>
    public void SetExp(GameObject exp)
    {
        experience = exp;
    }

    public void SetLetter(Letter l)
    {
        letterScript = l;
    }

    /// <summary>
    /// Length counts spaces, so a 13-character phrase such as two 6-letter words and a space needs
    /// two rows. Sets twoLines as a side effect, which MoveText3D and AddLetterInWord read.
    /// </summary>
    public bool NeedTwoLines(string w)
    {
        if (w.Length > 12)
        {
            twoLines = true;

        }
        else {
            twoLines = false;
        }
        Debug.Log("<text> NeedTwoLines() " + w.Length + " " + twoLines.ToString()+" ["+w+"]");
        return twoLines;
    }

    /// <summary>
    /// Splits the phrase on single spaces into rows. With exactly two parts, each row gets one.
    /// Otherwise parts go to row one while its running length, counting joining spaces, is below
    /// LIMIT_LINE_ONE, and the rest go to row two, so one part can push row one past the limit.
    /// Example "el gato de la casa": running lengths 2, 7, 10, so row one is "el gato de" and row
    /// two "la casa". A phrase with no space leaves row two empty.
    /// </summary>
    void PrepareTwoWords(string w)
    {
        wordAllLines = w;
        lettersTwoLinesAdded = 0;
        string[] internalWords = w.Split(' ');
        Debug.Log("<experience><text> = PrepareTwoWords() - word ["+w+"] "+ internalWords.Length);
        wordLineOne = "";
        wordLineTwo = "";

        if (internalWords.Length == 2)
        {
            wordLineOne = internalWords[0];
            wordLineTwo = internalWords[1];

        }
        else {
            int currentLimit = 0;
            for (int i = 0; i < internalWords.Length; i++)
            {
                Debug.Log("<experience><text> = [" + internalWords[i] + "] currentLimit: " + currentLimit);
                if (currentLimit < LIMIT_LINE_ONE)
                {
                    if (wordLineOne.Length > 0)
                    {
                        wordLineOne += " " + internalWords[i];
                        currentLimit += (internalWords[i].Length + 1);
                    }
                    else
                    {
                        wordLineOne = internalWords[i];
                        currentLimit += internalWords[i].Length;
                    }
                }
                else
                {
                    if (wordLineTwo.Length > 0)
                    {
                        wordLineTwo += " " + internalWords[i];
                    }
                    else
                    {
                        wordLineTwo = internalWords[i];
                    }
                }
            }
        }
       
        Debug.Log("<experience><text> = PrepareTwoWords() - [" + wordLineOne + "]  [" + wordLineTwo + "]");
    }

    /// <summary>
    /// Builds the word object for a two-row phrase from wordAllLines, so PrepareTwoWords and the
    /// width fields must be set first. Its collider is 2.5 high and raised 0.5 to cover both rows,
    /// which sit at y 1.3 and -0.2. With no clip it uses AddAndPlaySoundWord, otherwise the given
    /// clip.
    /// </summary>
    void CreateTwoWords(string wordString1, string wordString2, bool onlySound, string wordId, AudioClip audioClipToPlay = null)
    {
        Debug.Log("<experience><word><text> = CreateTwoWords() " + wordId + " " + onlySound);
        finalOnlySound = onlySound;
        word = new GameObject("wordString" + wordId);
        word.transform.SetParent(text.transform, false);
        // Shifts the word left by a third of the scaled width, e.g. wordLenghtLarge 8.45 at scale
        // 0.25 gives -0.704.
        float fin = -wordLenghtLarge * TEXT_SCALE / 3;
        Debug.Log("<experience><word><text> = POSX " + fin);
        word.transform.localPosition = new Vector3(fin, 0, 0);
        word.transform.localScale = new Vector3(1, 1, 1);
        AddBoxCollider(word, wordLenghtLarge + 0.5f, 2.5f, 0.4f, new Vector3(wordLenghtLarge / 1.9f, 0.5f, 0));
        word.AddComponent<Substantive>();
        PrepareWord(wordAllLines);

        if (audioClipToPlay == null)
        {
            AddAndPlaySoundWord(onlySound);
        }
        else {
            AddAndPlaySoundFromClip(audioClipToPlay);
        }
        
        wordLimitLength = wordAllLines.Length;

        pos = 0; //POSICION X de los cubos
        lastRotation = 1;
        restLetters = wordAllLines.Length;
        continueWord = true;
        secondBeging = 0;
        // Unlike CreateWord, letters start even when onlySound is true, and the first one waits 0
        // seconds.
        CycleWord(word, nameLettersWord, secondBeging, 0, aux);
    }

    /// <summary>
    /// Creates a new Text container under exp on each call and fills it. Two rows are used only
    /// when forceTwoLines is set and the word exceeds twelve characters; then no character or
    /// syllable row is made and the word sound plays at once. Otherwise, with firstLetter, a large
    /// character is added when infoTypeLetters is null, a syllable row when its type is SYLLABLES
    /// and nothing for other types, then CreateWord builds the word. With addWord false only the
    /// empty, unpositioned container is created.
    /// </summary>
    public void AddText3D(GameObject exp, string character, string word, bool withCube = true, bool firstLetter = true, bool onlySound = false, Letter letterScript = null, InfoTypeLetters infoTypeLetters = null, bool forceTwoLines = false, bool addWord = true)
    {
        // Clears two-row state left by an earlier word so MoveText3D and the letter coroutines
        // start from single-row, row-one values.
        twoLines = false;
        lineOneReady = false;
        lineTwoReady = false;
        SetDistancesText();
        this.letterScript = letterScript;
        // Falls back to a Letter on this GameObject; the log below and the word builders read
        // wordId from it, so one must exist.
        if (this.letterScript == null)
        {
            this.letterScript = GetComponent<Letter>();
        }
        if (!string.IsNullOrEmpty(specialWord))
        {
            word = specialWord;
            Debug.Log("<ar><text> = ENTER specialWord: "+ word);
        }
        Debug.Log("<experience><text> = AddText3D() " + character + " - " + word + " - " + this.letterScript.wordId);
    
        this.firstLetter = firstLetter;
        // A null argument keeps the previously stored infoTypeLetters.
        if (infoTypeLetters != null) this.infoTypeLetters = infoTypeLetters;
        experience = exp;
        charText3D = character;
        text = new GameObject();
        text.name = "Text";
        text.transform.SetParent(experience.transform, false);
        wordLimitLength = word.Length;
    

        if (addWord)
        {
            if (forceTwoLines && NeedTwoLines(word))
            {
                PrepareTwoWords(word);
                // Example: "el gato de" (10 characters) gives 9 * 0.87 + 0.62 = 8.45 and "la casa"
                // (7) gives 5.84, so 8.45 becomes both wordLength and wordLenghtLarge.
                wordLenghtLineOne = (wordLineOne.Length - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;
                wordLenghtLineTwo = (wordLineTwo.Length - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;
                text.transform.localScale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
                if (wordLenghtLineOne > wordLenghtLineTwo)
                {
                    wordLength = wordLenghtLineOne;
                    wordLenghtLarge = wordLenghtLineOne;
                }
                else {
                    wordLength = wordLenghtLineTwo;
                    wordLenghtLarge = wordLenghtLineTwo;
                }

                // Widths are set first because MoveText3D offsets the container by them; with
                // twoLines set it uses wordLenghtLarge, e.g. -8.45 / 2 * 0.25 = -1.056.
                MoveText3D(withCube);
                // With rotate90 set, the tilt gains 90 degrees for two rows and 60 for one row.
                if (PleIQTrackableEventHandler.rotate90) text.transform.localRotation = Quaternion.Euler(ROTATION_X + 90, 0, 0);
                else text.transform.localEulerAngles = new Vector3(ROTATION_X, 0, 0);
                
                Debug.Log("<experience><text> = AddText3D() - !InStandardARMode(): " + !DataController.instance.InStandardARMode()+ " withCube: "+withCube);
                //Instantiate character and word
                
                CreateTwoWords(wordLineOne, wordLineTwo, true, this.letterScript.wordId);

            }
            else {
                // Single-row width, e.g. "gato" gives 3.23, which MoveText3D turns into an x
                // offset of -0.404.
                wordLength = (word.Length - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;

                text.transform.localScale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
                MoveText3D(withCube);
            
            if (PleIQTrackableEventHandler.rotate90) text.transform.localRotation = Quaternion.Euler(ROTATION_X + 60, 0, 0);
          
                else text.transform.localEulerAngles = new Vector3(ROTATION_X, 0, 0);
                Debug.LogWarning("<experience><letter> - firstLetter " + firstLetter + " (infoTypeLetters == null) " + (infoTypeLetters == null));
                //Instantiate character and word
                if (firstLetter)
                {
                    if (infoTypeLetters == null)
                    {
                        
                        CreateCharacter(character);
                    }
                    else
                    {
                        if (infoTypeLetters.typeLetter == TYPE_LETTER_EXP.SYLLABLES)
                        {
                            CreateSyllables(infoTypeLetters);
                        }
                    }
                }
                CreateWord(word, onlySound, this.letterScript.wordId);
            }
        }
    }


    /// <summary>
    /// Builds a single-row word like the else branch of AddText3D, but applies no specialWord,
    /// replaces infoTypeLetters even with null and leaves twoLines and the row flags as an earlier
    /// call set them, which MoveText3D and AddLetterInWord still read.
    /// </summary>
    public void AddText3DOld(GameObject exp, string character, string word, bool withCube = true, bool firstLetter = true, bool onlySound = false, Letter letterScript = null, InfoTypeLetters infoTypeLetters = null, bool forceTwoLines = true)
    {
        SetDistancesText();
        this.letterScript = letterScript;
        if (this.letterScript == null)
        {
            this.letterScript = GetComponent<Letter>();
        }
        Debug.Log("<experience><text> = AddText3D() " + character + " - " + word + " - " + this.letterScript.wordId);
        this.firstLetter = firstLetter;
        this.infoTypeLetters = infoTypeLetters;
        experience = exp;
        charText3D = character;
        text = new GameObject();
        text.name = "Text";
        text.transform.SetParent(experience.transform, false);
        wordLength = (word.Length - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;
        wordLimitLength = word.Length;
        text.transform.localScale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
        MoveText3D(withCube);
        if (PleIQTrackableEventHandler.rotate90) text.transform.localRotation = Quaternion.Euler(ROTATION_X + 60, 0, 0);
        else text.transform.localEulerAngles = new Vector3(ROTATION_X, 0, 0);
        Debug.Log("<experience><text> = AddText3D() - !InStandardARMode(): " + !DataController.instance.InStandardARMode()+ " withCube: "+withCube);
        //Instantiate character and word
        if (firstLetter)
        {
            if (infoTypeLetters == null)
            {
                CreateCharacter(character);
            }
            else
            {
                if (infoTypeLetters.typeLetter == TYPE_LETTER_EXP.SYLLABLES)
                {
                    CreateSyllables(infoTypeLetters);
                }
            }
        }
        CreateWord(word, onlySound, this.letterScript.wordId);

    }

    /// <summary>
    /// Replaces the current word under the existing Text object. text must already exist from a
    /// previous AddText3D call. In the two-line branch, the layout lines before CreateTwoWords
    /// reach the previous word, which is destroyed at the end of the frame, and are skipped when
    /// there is none; CreateTwoWords builds and lays out the new word.
    /// </summary>
    public void CreateWord3D(string wordText, AudioClip clip, bool onlySound = false)
    {
        // Destroy takes effect at the end of the frame, so word keeps referring to the old object
        // for the rest of this call.
        if (word != null) Destroy(word);
        wordLimitLength = wordText.Length;
        twoLines = false;

        if (NeedTwoLines(wordText))
        {
            Debug.Log("<experience><word><afla> - CreateWord3D() "+wordText+" twoLines: "+twoLines);
            lineOneReady = false;
            lineTwoReady = false;
            PrepareTwoWords(wordText);
            wordLenghtLineOne = (wordLineOne.Length - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;
            wordLenghtLineTwo = (wordLineTwo.Length - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;
            text.transform.localScale = new Vector3(TEXT_SCALE, TEXT_SCALE, TEXT_SCALE);
            if (wordLenghtLineOne > wordLenghtLineTwo)
            {
                wordLength = wordLenghtLineOne;
                wordLenghtLarge = wordLenghtLineOne;
            }
            else {
                wordLength = wordLenghtLineTwo;
                wordLenghtLarge = wordLenghtLineTwo;
            }
            MoveText3D(true);
            if (word != null)
            {
                word.transform.SetParent(text.transform, false);
                word.transform.localPosition = new Vector3(0, 0, 0);
                word.transform.localScale = new Vector3(1, 1, 1);
                AddBoxCollider(word, wordLength + 0.5f, 1f, 0.4f, new Vector3(wordLength / 1.9f, 0, 0));
                word.AddComponent<Substantive>();
            }
            if (PleIQTrackableEventHandler.rotate90) text.transform.localRotation = Quaternion.Euler(ROTATION_X + 90, 0, 0);
            else text.transform.localEulerAngles = new Vector3(ROTATION_X, 0, 0);
            // iteration and aux are both 1 so the letters that CreateTwoWords starts pass the iter
            // == iteration check, and wordFinish is cleared so a finished earlier word does not
            // block them.
            pos = 0; //POSICION X de los cubos
            lastRotation = 1;
            restLetters = wordText.Length;
            continueWord = true;
            wordFinish = false;
            iteration = 1;
            aux = 1;
            secondBeging = 0;
            CreateTwoWords(wordLineOne, wordLineTwo, true, letterScript.wordId, clip);
        }
        else { 
        Debug.Log("<experience><word><afla> - CreateWord3D() " + wordText + " twoLines: " + twoLines);
        // The new word sits at x 0 inside the container, without the left shift CreateWord
        // applies.
        word = new GameObject("word");
        // Uses wordLimitLength just set from wordText, e.g. 5 characters give 4 * 0.87 + 0.62 =
        // 4.1.
        wordLength = (wordLimitLength - 1) * (SIZE_LETTER + SPACE_LETTER) + SIZE_LETTER;

        MoveText3D(true);
        word.transform.SetParent(text.transform, false);
        word.transform.localPosition = new Vector3(0, 0, 0);
        word.transform.localScale = new Vector3(1, 1, 1);
        AddBoxCollider(word, wordLength + 0.5f, 1f, 0.4f, new Vector3(wordLength / 1.9f, 0, 0));
        word.AddComponent<Substantive>();
        PrepareWord(wordText);
        // Plays immediately and sets notPlay, so the first letter will not restart the sound.
        AddAndPlaySoundFromClip(clip);
        pos = 0; //POSICION X de los cubos
        lastRotation = 1;
        restLetters = wordText.Length;
        continueWord = true;
        wordFinish = false;
        iteration = 1;
        aux = 1;
        secondBeging = 0;
        //Instantiate character and word
        CycleWord(word, nameLettersWord, secondBeging, 0, aux);
        }
    }

    /// <summary>
    /// The clip must be non-null, since its name is read first. An AudioSource is added only when
    /// word has none; otherwise audioSub keeps its earlier reference. Setting notPlay stops
    /// AddLetterInWord from starting the sound again at the first letter.
    /// </summary>
    public void AddAndPlaySoundFromClip(AudioClip audioClip)
    {
        Debug.Log("<experience><text> - AddAndPlaySoundFromClip() "+audioClip.name);
        if (word.GetComponent<AudioSource>() == null)
        {
            audioSub = word.AddComponent<AudioSource>();
        }
        notPlay = true;
        SetAudioMixer(audioSub, "Experience", "Voice");
        audioSub.clip = audioClip;
        audioSub.Play();
    }
    
    /// <summary>
    /// Positions the container: x is minus half the estimated width times TEXT_SCALE, using
    /// wordLenghtLarge in two-row mode, e.g. 3.23 gives -0.404. Height and depth depend on
    /// rotate90, standard AR mode and the Letter's move flags; witCube matters only outside
    /// standard AR without rotate90.
    /// </summary>
    public void MoveText3D(bool witCube = true)
    {

        float pos = 0;
        if (twoLines)
        {
            pos = wordLenghtLarge / 2 * TEXT_SCALE * -1;
        }
        else
        {
            pos = wordLength / 2 * TEXT_SCALE * -1;
        }
        if(letterScript == null)
        {
            letterScript = GetComponent<Letter>();
        }
        // With move flags set, moveYPosition adds tPY to the height and moveZPosition multiplies
        // the depth by tPZ; with rotate90 the base height is 0.
        if (letterScript.moveYPosition || letterScript.moveZPosition)
        {
            if (PleIQTrackableEventHandler.rotate90)
            {
                Debug.Log("<experience><text> - MoveText3D() ROTATE 90 - movY: " + letterScript.moveYPosition + " movZ: " + letterScript.moveZPosition);
                if (letterScript.moveYPosition && letterScript.moveZPosition)
                {
                    text.transform.localPosition = new Vector3(pos, 0 + letterScript.tPY, TEXT_3D_Z * letterScript.tPZ);
                }
                else if (letterScript.moveYPosition)
                {
                    text.transform.localPosition = new Vector3(pos, 0 + letterScript.tPY, TEXT_3D_Z);
                }
                else
                {
                    text.transform.localPosition = new Vector3(pos, 0, TEXT_3D_Z * letterScript.tPZ);
                }
                
            }
            else
            {
               
                if (DataController.instance.InStandardARMode())
                {
        
                    Debug.Log("<experience><text> - MoveText3D() WelveLor Cube - movY: "+letterScript.moveYPosition + " movZ: "+letterScript.moveZPosition);
                    if (letterScript.moveYPosition && letterScript.moveZPosition)
                    {
                        text.transform.localPosition = new Vector3(pos, TEXT_3D_Y + letterScript.tPY, TEXT_3D_Z * letterScript.tPZ);
                    }
                    else if (letterScript.moveYPosition)
                    {
                        text.transform.localPosition = new Vector3(pos, TEXT_3D_Y + letterScript.tPY, TEXT_3D_Z);
                    }
                    else
                    {
                        text.transform.localPosition = new Vector3(pos, TEXT_3D_Y, TEXT_3D_Z * letterScript.tPZ);
                    }
                   
                }
                else
                {
                    
                    Debug.Log("<experience><text> - MoveText3D() Smartbook - movY: " + letterScript.moveYPosition + " movZ: " + letterScript.moveZPosition);
                    
                    // Outside standard AR the text sits one unit higher with a cube, e.g.
                    // TEXT_3D_Y 0.9 gives 1.9, unless the books display with a FIL1 cube forces 0.
                    // In the depth-only branch below the extra unit is not added.
                    if (witCube)
                    {
                        space_mode_bravefen = 1;
                    }
                    else
                    {
                        space_mode_bravefen = 0;
                    }

                    if (ARDisplay == ARDISPLAY.BOOKS && PleIQARController.instance.IsAExpCubeFIL1())
                    {
                        space_mode_bravefen = 0;
                    }
                   
                    if (letterScript.moveYPosition && letterScript.moveZPosition)
                    {
                        text.transform.localPosition = new Vector3(pos, TEXT_3D_Y + letterScript.tPY + space_mode_bravefen, TEXT_3D_Z * letterScript.tPZ);
                    }
                    else if (letterScript.moveYPosition)
                    {
                        text.transform.localPosition = new Vector3(pos, TEXT_3D_Y + letterScript.tPY + space_mode_bravefen, TEXT_3D_Z);
                    }
                    else
                    {
                        text.transform.localPosition = new Vector3(pos, TEXT_3D_Y, TEXT_3D_Z * letterScript.tPZ);
                    }
                }
                
            }
        }
        else
        {
            if (PleIQTrackableEventHandler.rotate90)
            {
                Debug.Log("<experience><text> - MoveText3D() ROTATE 90");
                // Without move flags, rotate90 uses a fixed depth of 1.5 instead of TEXT_3D_Z.
                text.transform.localPosition = new Vector3(pos, 0, 1.5f);
            }
            else
            {
                if (DataController.instance.InStandardARMode())
                {
                  
                    Debug.Log("<experience><text> - MoveText3D() WelveLor Cube " +TEXT_3D_Y);
                    text.transform.localPosition = new Vector3(pos, TEXT_3D_Y, TEXT_3D_Z);
                    
                }
                else
                {

                    if (witCube)
                    {
                        space_mode_bravefen = 1;
                    }
                    else
                    {
                        space_mode_bravefen = 0;
                    }

                    if (ARDisplay == ARDISPLAY.BOOKS && PleIQARController.instance.IsAExpCubeFIL1())
                    {
                        space_mode_bravefen = 0;
                    }
      
                    Debug.Log("<experience><text> - MoveText3D() Smartbook " + TEXT_3D_Y+" "+ space_mode_bravefen);

                    text.transform.localPosition = new Vector3(pos, TEXT_3D_Y + space_mode_bravefen, TEXT_3D_Z);
                }

            }
               
        }
    }

    /// <summary>
    /// Loads from the ES syllable folder whatever the app language; if no clip is found or audioCha
    /// is missing, nothing plays.
    /// </summary>
    public void PlaySyllableSound(string sy)
    {
        AudioClip sound = UnityEngine.Resources.Load("Sounds/CX/Syllables/ES/" + sy) as AudioClip;
        if(sound != null && audioCha != null)
        {
            audioCha.clip = sound;
            audioCha.Play();
        }
    }

    //Syllables
    public void CreateSyllables(InfoTypeLetters info)
    {
        // Builds a row of syllable letters above the word: the object is scaled 1.5 and placed at
        // x wordLength / 3, y 2.3 in the container, so wordLength must already be set. Its
        // AudioSource is stored in audioCha before PlaySyllableSound, which plays only if a clip
        // is found. Letters start after a 1 second delay and are gated by syllablesFinish and
        // iterationSyllables.
        Debug.LogWarning("<experience><letter> - CreateSyllables() " + info.letters);
        GameObject wordObject = new GameObject("syllables_" + info.letters);
        int lettersNumber = info.letters.Length;
        wordObject.transform.SetParent(text.transform, false);
        wordObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        wordObject.transform.localPosition = new Vector3(wordLength / 3, 2.3f, 0); //POSICION X de los cubos
        wordObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        AddBoxCollider(wordObject, lettersNumber + 0.5f, 1f, 0.4f, new Vector3(lettersNumber / 1.9f, 0, 0));
        audioCha = wordObject.AddComponent<AudioSource>();
        PlaySyllableSound(info.letters);
        wordObject.AddComponent<Substantive>();
        float second = 1;
        posSyllable = 0;
        lastRotation = 1;
        restLettersSyllables = lettersNumber;
        PrepareSylables(info.letters);
        //Instantiate character and word
        CycleSylables(wordObject, nameLettersSyllables, second, 0, aux);

    }

    /// <summary>
    /// For ES or PT, lowercases the text and turns each character into one prefab code: acute
    /// vowels become doubled letters, ñ becomes "nn", and ü, ã, õ, ç, ô and ê get named codes; any
    /// other character is kept. Other languages keep each character with its case. Either way the
    /// list has one entry per character, e.g. "Niño" gives n, i, nn, o.
    /// </summary>
    void PrepareSylables(string wordString)
    {
        nameLettersSyllables = new List<string>();
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase) || string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", StringComparison.OrdinalIgnoreCase))
        {
            string wS = wordString.ToLower();
            for (int i = 0; i < wS.Length; i++)
            {
                char c = wS[i];
                if (acents.Contains(wS[i]))
                {
                    if (c.Equals('á'))
                    {
                        nameLettersSyllables.Add("aa");
                    }
                    else if (c.Equals('é'))
                    {
                        nameLettersSyllables.Add("ee");
                    }
                    else if (c.Equals('í'))
                    {
                        nameLettersSyllables.Add("ii");
                    }
                    else if (c.Equals('ó'))
                    {
                        nameLettersSyllables.Add("oo");
                    }
                    else if (c.Equals('ú'))
                    {
                        nameLettersSyllables.Add("uu");
                    }
                }
                else
                {
                    if (c.Equals('ñ'))
                    {
                        nameLettersSyllables.Add("nn");
                    }
                    else if (c.Equals('ü'))
                    {
                        nameLettersSyllables.Add("u_diaeresis");
                    }
                    else if (c.Equals('ã'))
                    {
                        nameLettersSyllables.Add("pt_ac");
                    }
                    else if (c.Equals('õ'))
                    {
                        nameLettersSyllables.Add("pt_oc");
                    }
                    else if (c.Equals('ç'))
                    {
                        nameLettersSyllables.Add("pt_cc");
                    }
                    else if (c.Equals('ô'))
                    {
                        nameLettersSyllables.Add("pt_op");
                    }
                    else if (c.Equals('ê'))
                    {
                        nameLettersSyllables.Add("pt_ep");
                    }
                    else
                    {
                        nameLettersSyllables.Add(c.ToString());
                    }


                }

            }
        }
        else
        {
            for (int i = 0; i < wordString.Length; i++)
            {
                nameLettersSyllables.Add(wordString[i].ToString()); ;
            }
        }

    }

    /// <summary>
    /// Starts one coroutine per entry from index num, each delayed INTERVAL_LETTER longer than the
    /// previous, e.g. second 1 gives 1.0, 1.12 and 1.24 s; the growing delays make letters appear
    /// in order, which the running posSyllable relies on.
    /// </summary>
    void CycleSylables(GameObject letters, List<string> syllableList, float second, int num, int iter)
    {
        Debug.Log("<letter> CycleSylables() " + syllableList.Count);
        int CUBES = syllableList.Count;
        for (int i = num; i < CUBES; i++)
        {
            StartCoroutine(AddLetterInSyllables(letters, syllableList[i], second, i, iter));
            second = second + INTERVAL_LETTER;
        }
    }

    /// <summary>
    /// When it wakes, places one syllable letter unless the row object is gone, the row already
    /// finished or iter no longer matches iterationSyllables.
    /// </summary>
    IEnumerator AddLetterInSyllables(GameObject lettersObject, string codeLetter, float second, int i, int iter)
    {
        yield return new WaitForSeconds(second);
        Debug.Log("<experience> - AddLetterInSyllables() - lettersObject != null: " + (lettersObject != null) + " !syllablesFinish: " + (!syllablesFinish) + " iter == iteration: " + (iter == iterationSyllables) + " iter: "+ iter+" iteration: "+ iterationSyllables);
        if (lettersObject != null && !syllablesFinish && iter == iterationSyllables)
        {
            GameObject letter;
            if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase) && codeLetter == "Ñ")
                letter = Instantiate(GetPrefab("letter_nn", "LN")) as GameObject;
            else letter = Instantiate(GetPrefab("letter_" + codeLetter, "LN")) as GameObject;
            // Width is measured from the renderer before it is hidden; this local spx leaves the
            // word's spx field untouched. The letter's centre sits half a width past posSyllable,
            // which then advances by width plus SPACE_LETTER.
            float spx = letter.GetComponent<Renderer>().bounds.size.x;
            letter.GetComponent<Renderer>().enabled = false;
            letter.name = codeLetter;
            letter.transform.SetParent(lettersObject.transform, false);
            letter.transform.localPosition = new Vector3(posSyllable + spx / 2, 0, 0);
            // Turned 180 degrees about y and tilted in z by the GetRotationLetter cycle, whose
            // state the word letters share.
            letter.transform.localEulerAngles = new Vector3(0, -180f, GetRotationLetter());
            posSyllable = (posSyllable + spx + SPACE_LETTER);
            SetAnimator(letter, "Animations/popup_letter");
            letter.AddComponent<LetterInSubstantive>();
            restLettersSyllables--;
            // The last index ends the row, so any syllable coroutine still waiting skips.
            if (nameLettersSyllables.Count - 1 == i)
            {
                iterationSyllables = 0;
                syllablesFinish = true;
            }
        }
    }

    public void CreateCharacter(string character)
    {
        StartCoroutine(AddCharacter(character, 0f));
    }

    public void CreateCharacterInCanvas(char character, GameObject obj) {
        StartCoroutine(AddCharacterInCanvas(character, 0f, obj));
    }

    /// <summary>
    /// Builds the single-row word under text, shifted left by a third of its scaled width, e.g.
    /// 3.23 at scale 0.25 gives -0.269. The collider is 0.5 wider than the word. PrepareWord and
    /// the audio setup run before letters start; with onlySound the sound plays at once and no
    /// letters are spawned, otherwise letters start after 1 second and the first may start the word
    /// sound.
    /// </summary>
    void CreateWord(string wordString, bool onlySound, string wordId)
    {

        Debug.Log("<experience><word><text> = CreateWord() " + wordId + " " + onlySound+" "+ specialWord);

        finalOnlySound = onlySound;
        word = new GameObject("wordString" + wordId);
        word.transform.SetParent(text.transform, false);
        float fin = -wordLength * TEXT_SCALE / 3;
        word.transform.localPosition = new Vector3(fin, 0, 0);
        word.transform.localScale = new Vector3(1, 1, 1);
        AddBoxCollider(word, wordLength + 0.5f, 1f, 0.4f, new Vector3(wordLength / 1.9f, 0, 0));
        word.AddComponent<Substantive>();
        PrepareWord(wordString);
        AddAndPlaySoundWord(onlySound);
        wordLimitLength = wordString.Length;

        pos = 0; //Position X Letter
        lastRotation = 1;
        restLetters = wordString.Length;
        continueWord = true;
        secondBeging = 1;
        if (!onlySound)
        {
            CycleWord(word, nameLettersWord, secondBeging, 0, aux);
        }
    }

    /// <summary>
    /// Same mapping as PrepareSylables, stored in nameLettersWord; one entry per character lets
    /// wordLimitLength and restLetters, which count string characters, act as indices into this
    /// list.
    /// </summary>
    void PrepareWord(string wordString)
    {
        nameLettersWord = new List<string>();
        if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase) || string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "PT", StringComparison.OrdinalIgnoreCase))
        {
            string wS = wordString.ToLower();
            for (int i = 0; i < wS.Length; i++)
            {
                char c = wS[i];
                if (acents.Contains(wS[i]))
                {
                    if (c.Equals('á'))
                    {
                        nameLettersWord.Add("aa");
                    }
                    else if (c.Equals('é'))
                    {
                        nameLettersWord.Add("ee");
                    }
                    else if (c.Equals('í'))
                    {
                        nameLettersWord.Add("ii");
                    }
                    else if (c.Equals('ó'))
                    {
                        nameLettersWord.Add("oo");
                    }
                    else if (c.Equals('ú'))
                    {
                        nameLettersWord.Add("uu");
                    }
                }
                else
                {
                    if (c.Equals('ñ'))
                    {
                        nameLettersWord.Add("nn");
                    }
                    else if (c.Equals('ü'))
                    {
                        nameLettersWord.Add("u_diaeresis");
                    }
                    else if (c.Equals('ã'))
                    {
                        nameLettersWord.Add("pt_ac");
                    }
                    else if (c.Equals('õ'))
                    {
                        nameLettersWord.Add("pt_oc");
                    }
                    else if (c.Equals('ç'))
                    {
                        nameLettersWord.Add("pt_cc");
                    }
                    else if (c.Equals('ô'))
                    {
                        nameLettersWord.Add("pt_op");
                    }
                    else if (c.Equals('ê'))
                    {
                        nameLettersWord.Add("pt_ep");
                    }
                    else
                    {
                        nameLettersWord.Add(c.ToString());
                    }


                }

            }
        }
        else
        {
            for (int i = 0; i < wordString.Length; i++)
            {
                nameLettersWord.Add(wordString[i].ToString()); ;
            }
        }

        string w = "";
        foreach(string n in nameLettersWord)
        {
            w += n;
        }
    }

    /// <summary>
    /// Loads the word clip into audioSub, adding an AudioSource to word only when it has none.
    /// Number characters use the teacher number clip; other characters use asynExpLoader.clip when
    /// set, else the bank asset at "Objects Names/&lt;lang&gt;/&lt;wordId&gt;". The checks below
    /// only log, so asynExpLoader must be set before this call.
    /// </summary>
    public void AddAndPlaySoundWord(bool onlySound)
    {
        Debug.Log("<experience><text> - AddAndPlaySoundWord() "+onlySound + " " + letterScript.wordId);
        if (word.GetComponent<AudioSource>() == null)
        {
            audioSub = word.AddComponent<AudioSource>();
        }
        // For number characters the clip plays at once with rotate90 set, and otherwise when this
        // is not a first-letter build or when onlySound is set.
        if(IsNumber(charText3D))
        {
            audioSub.clip = GetAudioClipTeacherNumber(charText3D);
            SetAudioMixer(audioSub, "Experience", "Voice");
            if (PleIQTrackableEventHandler.rotate90)
            {
                audioSub.Play();
            }
            else
            {
                if (!firstLetter)
                {
                    audioSub.Play();
                }
                if (onlySound)
                {
                    audioSub.Play();
                }
            }
        }
        else
        {
            
            if (audioSub == null)
            {
                Debug.LogWarning("<experience><text> NULL audioSub");
            }
            if (asynExpLoader==null)
            {
                Debug.LogWarning("<experience><text> NULL asynExpLoader");
            }
            if (asynExpLoader.bank == null)
            {
                Debug.LogWarning("<experience><text> NULL asynExpLoader.bank");
            }
            if (asynExpLoader.clip==null)
            {
                Debug.LogWarning("<experience><text> NULL asynExpLoader.clip");
            }
            string path = "Objects Names/" + DataController.lang + "/" + letterScript.wordId;
            Debug.Log("<text> path: " + path);
            audioSub.clip = (asynExpLoader.clip != null) ?
                asynExpLoader.clip : asynExpLoader.bank.GetAsset<AudioClip>(path);
            if (audioSub.clip==null)
            {
                Debug.LogWarning("<experience><text> NULL audioSub.clip");
            }
            SetAudioMixer(audioSub, "Experience", "Voice");
            // Without onlySound, playback is left to the first word letter in AddLetterInWord.
            if (onlySound)
            {
                audioSub.Play();
            }

            // Clears the static special-name audio id on Letter after each non-number word.
            Letter.wordIdSpecialNameAudio = "";
        }
    }
   
    /// <summary>
    /// Starts one coroutine per entry from index num, each INTERVAL_LETTER later than the one
    /// before; all carry the token iter, so changing iteration or setting wordFinish makes those
    /// still waiting skip.
    /// </summary>
    void CycleWord(GameObject word, List<string> wordList, float second, int num, int iter)
    {
        int size = wordList.Count;
        Debug.LogWarning("<experience><word> = CycleWord() " + size);
        for (int i = num; i < size; i++)
        {
            StartCoroutine(AddLetterInWord(word, wordList[i], second, i, iter));
            second = second + INTERVAL_LETTER;
        }
    }

    /// <summary>
    /// Resumes a word from its first unhandled entry, index wordLimitLength - restLetters: with 6
    /// characters and 2 handled, restLetters is 4 and it starts at index 2 after INTERVAL_LETTER.
    /// The current iteration is the token, so the new coroutines pass the check while it is
    /// unchanged; words built with onlySound are not resumed.
    /// </summary>
    public void ContinueWord()
    {
        if (!finalOnlySound)
        {
            continueWord = true;
            if (word != null)
            {
                CycleWord(word, nameLettersWord, INTERVAL_LETTER, wordLimitLength - restLetters, iteration);
            }
        }
    }

    /// <summary>
    /// Indices into the word's entries, spaces included, to draw with the red material as each
    /// letter is placed. The flag is never cleared here, so the list keeps applying to later words.
    /// </summary>
    public void SetRedLetters(List<int> pos) {
        Debug.Log("<ar><text> SetRedLetters()");
        redPart = pos;
        needRedPart = true;
    }

    /// <summary>
    /// Applied after red, so an index in both lists ends up blue.
    /// </summary>
    public void SetBlueLetters(List<int> pos)
    {
        Debug.Log("<ar><text> SetBlueLetters()");
        bluePart = pos;
        needBluePart = true;
    }

    List<int> redPart;
    bool needRedPart = false;

    List<int> bluePart;
    bool needBluePart = false;
    /// <summary>
    /// Runs once per word entry after its delay and does nothing unless the word object exists, the
    /// word is unfinished, continueWord is true and iter still matches iteration. Spaces and
    /// hyphens spawn nothing: they move pos forward or back by the previous letter's width plus
    /// SPACE_LETTER and count as handled. Other codes instantiate a letter prefab, place and
    /// animate it, and advance pos.
    /// </summary>
    IEnumerator AddLetterInWord(GameObject wordObject, string codeLetter, float second, int i, int iter)
    {
        yield return new WaitForSeconds(second);
        if (wordObject == null) Debug.Log("<experience><text> NULL wordObject");
        GameObject letter;
        if (wordObject != null && !wordFinish && continueWord && iter == iteration)
        {
            if (twoLines)
            {
                // Row one takes entries while the counter, read before it is incremented, is at
                // most the row-one length, so the space between the rows is handled as row one.
                // Example: row one "el gato de" has entries 0 to 9, entry 10 is the space and
                // entry 11 starts row two.
                if(lettersTwoLinesAdded <= wordLineOne.Length)
                {
                    spy = 1.3f;
                    if (!lineOneReady)
                    {
                        // Each row starts at its offset from the centre of the wider row: with
                        // widths 8.45 and 5.84, row one starts at 0 and row two at 4.225 - 2.92 =
                        // 1.305.
                        float center = wordLenghtLarge / 2;
                        pos = center - (wordLenghtLineOne) / 2;
                        lineOneReady = true;
                    }

                }
                else
                {
                    if (!lineTwoReady)
                    {
                        spy = -0.2f;
                        float center = wordLenghtLarge / 2;
                        pos = center - ((wordLenghtLineTwo)) / 2;
                        lineTwoReady = true;
                    }
                }
                lettersTwoLinesAdded++;
            }
            else spy = 0f;

            if (codeLetter == " ")
            {
                pos += spx + SPACE_LETTER;
                restLetters--;
            }
            else if (codeLetter == "-")
            {
                pos -= spx + SPACE_LETTER;
                restLetters--;
            }
            else
            {
                if (string.Equals(WelveLorInfo.instance.LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase) && codeLetter == "Ñ")
                    letter = Instantiate(GetPrefab("letter_nn", "LN")) as GameObject;
                else letter = Instantiate(GetPrefab("letter_" + codeLetter, "LN")) as GameObject;

                // Width is read from the renderer before it is hidden; it sets this letter's
                // centre offset and the step used by a following space or hyphen.
                spx = letter.GetComponent<Renderer>().bounds.size.x;

                letter.GetComponent<Renderer>().enabled = false;

                letter.name = codeLetter;
                letter.transform.SetParent(wordObject.transform, false);
                letter.transform.localPosition = new Vector3(pos + spx / 2, spy, 0);
                letter.transform.localEulerAngles = new Vector3(0, -180f, GetRotationLetter());
                // Colour lists are matched against the entry index i, not a count of visible
                // letters.
                if (needRedPart && redPart.Contains(i)) {
                    letter.GetComponent<Renderer>().material = PleIQARController.instance.redMaterial;
                }

                if (needBluePart && bluePart.Contains(i))
                {
                    letter.GetComponent<Renderer>().material = PleIQARController.instance.blueMaterial;
                }
                pos = (pos + spx + SPACE_LETTER);
                SetAnimator(letter, "Animations/popup_letter"); //Animation
                letter.AddComponent<LetterInSubstantive>();
                // The first entry starts the word sound only when it was scheduled with a delay of
                // exactly 1 second or INTERVAL_LETTER, the character is not a number and notPlay
                // is still false.
                if (i == 0)
                {
                    if (second == 1f || second == INTERVAL_LETTER)
                    {
                        if (!IsNumber(charText3D) && !notPlay)
                        {
                            audioSub.Play();
                        }
                    }
                }
                restLetters--;
                // The last index ends the word: iteration 0 and wordFinish make any other waiting
                // coroutine for it skip.
                if (wordLimitLength - 1 == i)
                {
                    iteration = 0;
                    wordFinish = true;
                }


            }

        }


    }

    /// <summary>
    /// Spawns the large character after the delay; a null or empty string spawns nothing. It picks
    /// a prefab name, places the letter at x half the word width and y 2.3 at scale 1.5, adds a
    /// collider, Character, AudioSource and the popup animator, then picks and plays a clip.
    /// </summary>
    IEnumerator AddCharacter(string c, float second)
    {

        if (!string.IsNullOrEmpty(c))
        {
            yield return new WaitForSeconds(second);
            GameObject letter;
            string prefab = "";
            // Outside normal mode, digits 4, 7 and 9 use their "_cx" prefab variants; for ES, Ñ
            // uses letter_nn and Ó uses letter_o.
            if(IsNumber(c)) {
                if (!DataController.instance.IsNormalMode()){
                    if (c == "4" || c == "7" || c == "9")
                    {
                        prefab = "number_" + c + "_cx";
                    }
                    else
                    {
                        prefab = "number_" + c;
                    }
                }
                else {
                    prefab = "number_" + c;
                }
            }
            else if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && c == "Ñ")
            {
                prefab = "letter_nn";
            }
            else if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && c == "Ó")
            {
                prefab = "letter_o";
            }
            else
            {
                prefab = "letter_" + c;
            }

            letter = Instantiate(GetPrefab(prefab, "LN")) as GameObject;
            if (letter.GetComponent<Renderer>() != null)
            {
                letter.GetComponent<Renderer>().enabled = false;
            }
                
            letter.name = c;
            letter.transform.SetParent(text.transform, false);
            letter.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            letter.transform.localPosition = new Vector3(wordLength / 2, 2.3f, 0); //POSICION X de los cubos
            letter.transform.localEulerAngles = new Vector3(0, -180f, 0);
            letter.AddComponent<BoxCollider>();
            letter.AddComponent<Character>();
            letter.AddComponent<AudioSource>();
            SetAnimator(letter, "Animations/popup_character");
            audioCha = letter.GetComponent<AudioSource>();
            
            // Clip choice: ES Ñ uses the phonetic "NN" clip; standard AR uses number clips for
            // digits and phonetic clips otherwise; in other modes consonants use the phonetic clip
            // of ReviewConsonantString, digits the number clip and anything else the teacher
            // letter clip.
            if (WelveLorInfo.instance.LANGUAGE_APP.Equals("ES") && c == "Ñ") {
                audioCha.clip = GetAudioClipAlphabetPhonetic("NN");
            }
            else if (DataController.instance.InStandardARMode())
            {

                if (IsNumber(c))
                {
                    audioCha.clip = GetAudioClipTeacherNumber(c);
                }
                else
                {
                    audioCha.clip = GetAudioClipAlphabetPhonetic(c);
                }

            }
            else
            {

                if (IsAConsonant(c))
                {
                    audioCha.clip = GetAudioClipAlphabetPhonetic(ReviewConsonantString(c));
                }
                else
                {
                    if (IsNumber(c))
                    {
                        audioCha.clip = GetAudioClipTeacherNumber(c);
                    }
                    else
                    {
                        audioCha.clip = GetAudioClipTeacherLetter(c);
                    }

                }
            }
            SetAudioMixer(audioCha, "Experience", "Voice");
            audioCha.Play();
        }
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Same placement as AddCharacter but parented to obj, always from a letter_ prefab with the
    /// teacher letter clip, and without a SetAudioMixer call.
    /// </summary>
    IEnumerator AddCharacterInCanvas(char letter, float second, GameObject obj) { 
            yield return new WaitForSeconds(second);
 
            GameObject let;
       
            let = Instantiate(GetPrefab("letter_" + letter, "LN")) as GameObject;
            
            let.GetComponent<Renderer>().enabled = false;
            let.name = letter.ToString();
            let.transform.SetParent(obj.transform, false);
            let.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            let.transform.localPosition = new Vector3(wordLength / 2, 2.3f, 0); //POSICION X de los cubos
            let.transform.localEulerAngles = new Vector3(0, -180f, 0);
            let.AddComponent<BoxCollider>();
            let.AddComponent<Character>();
            let.AddComponent<AudioSource>();
            SetAnimator(let, "Animations/popup_character");
            audioCha = let.GetComponent<AudioSource>();
            audioCha.clip = GetAudioClipTeacherLetter(letter.ToString());
            
            audioCha.Play();
    }

    /// <summary>
    /// Extra height MoveText3D adds outside standard AR: 1 with a cube, 0 without one or for the
    /// books display with a FIL1 cube; it keeps the last value set.
    /// </summary>
    float space_mode_bravefen = 1;

    /// <summary>
    /// Cycles the letter's z tilt. From the reset value 1 it returns -6, 0, 6, -6, 0, 6 and so on,
    /// and the initial field value 0 starts at 6. Any value other than -6, 0, 6 and 1 returns 0 and
    /// is left unchanged.
    /// </summary>
    int GetRotationLetter()
    {
        switch (lastRotation)
        {
            case -6:
                lastRotation = 0;
                return 0;
            case 0:
                lastRotation = 6;
                return 6;
            case 6:
                lastRotation = -6;
                return -6;
            case 1:
                lastRotation = -6;
                return -6;
        }
        return 0;
    }

  

    /// <summary>
    /// Wraps obj in a new Environment object under the static experience, keeping obj's local
    /// transform. It is lifted one unit only outside standard AR, when not on the books display
    /// with a FIL1 cube, and when withCube is true; rotate90 adds a 90-degree x rotation.
    /// </summary>
    public void AddEnvironment(GameObject obj, bool withCube = true)
    {
        environment = new GameObject();
        environment.name = "Environment";
        environment.transform.SetParent(experience.transform, false);
        obj.transform.SetParent(environment.transform, false);
        Debug.Log("<experience><env> = AddEnvironment() " + obj.name+" "+ withCube);
        if(DataController.instance.InStandardARMode())
        {
            Debug.Log("<experience><env> - WelveLor Cube Mode");
            environment.transform.localPosition = Vector3.zero;
        } else if (ARDisplay == ARDISPLAY.BOOKS && PleIQARController.instance.IsAExpCubeFIL1())
        {
            environment.transform.localPosition = Vector3.zero;
        }
        else if (withCube == true)
        {
            Debug.Log("<experience><env> - Smartbook Mode WITH cubes 2");
            environment.transform.localPosition = new Vector3(0, 1f, 0);
        }
        else {
            Debug.Log("<experience><env> - Smartbook Mode WITHOUT cubes");
            environment.transform.localPosition = Vector3.zero;
        }

        if(PleIQTrackableEventHandler.rotate90) environment.transform.localRotation = Quaternion.Euler(90, 0, 0);

    }

    /// <summary>
    /// Same parenting and placement rules as AddEnvironment, for a Character wrapper. The null
    /// checks only log, so experience and obj must be set before this call.
    /// </summary>
    public void AddCharacterExp(GameObject obj, bool withCube = true)
    {
        character = new GameObject();
        character.name = "Character";

        if (experience == null)
        {
            Debug.LogError("<experience><cha> - NULL experience");
        }
        if (experience.transform == null)
        {
            Debug.LogError("<experience><cha> - NULL experience.transform");
        }
        if (obj == null)
        {
            Debug.LogError("<experience><cha> - NULL obj null");
        }

        character.transform.SetParent(experience.transform, false);
        obj.transform.SetParent(character.transform, false);
        Debug.Log("<experience><cha> = AddCharacterExp() " + DataController.instance.InStandardARMode() + " " + withCube);
        if (DataController.instance.InStandardARMode())
        {
            Debug.Log("<experience><cha> - WelveLor Cube Mode");
            character.transform.localPosition = Vector3.zero;
        } else if (ARDisplay == ARDISPLAY.BOOKS && PleIQARController.instance.IsAExpCubeFIL1()) {
            character.transform.localPosition = Vector3.zero;
        }
        else if (withCube == true)
        {
            Debug.Log("<experience><cha> - Smartbook Mode WITH cubes");
            character.transform.localPosition = new Vector3(0, 1f, 0);
            // An obj whose name contains "ladybug" is instead lowered one unit, scaled by 2 and
            // given a rotation whose quaternion components are set directly rather than as Euler
            // angles.
            if (obj.name.Contains("ladybug"))
            {
                Debug.Log("<experience><cha> - Here");
                character.transform.localPosition = new Vector3(0, -1f, 0);
                character.transform.localScale = new Vector3(2f, 2f, 2f);
                character.transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
        }
        else
        {
            Debug.Log("<experience><cha> - Smartbook Mode WITHOUT cubes");
            character.transform.localPosition = Vector3.zero;
        }
        // Replaces any rotation set above, the ladybug one included.
        if (PleIQTrackableEventHandler.rotate90) character.transform.localRotation = Quaternion.Euler(90, 0, 0);
    }

    public void SetObjectExperience(GameObject exp)
    {
        experience = exp;
    }

    /// <summary>
    /// Mirrors the object in x, for the mirrored image of the front camera.
    /// </summary>
    public void flippedObject(GameObject obj)
    {
        Vector3 s = obj.transform.localScale;
        obj.transform.localScale = new Vector3(-s.x, s.y, s.z);
    }

    /// <summary>
    /// Uses int.TryParse with its default style, so multi-digit strings, a leading sign or
    /// surrounding whitespace also count, while null or empty strings do not.
    /// </summary>
    bool IsNumber(string c)
    {
        int test;
        return int.TryParse(c, out test);
    }

    /// <summary>
    /// Adds a hub button for the named activity under obj at pos, scaled 0.4. The prefab's children
    /// are taken by index: 0 is the coloured cube, 1 is destroyed and 3 receives the logo texture,
    /// so the prefab needs at least four children. The cube gets the intelligence colour and a
    /// HubButtonInfo carrying the activity, and a hand hint is added when the controller has one.
    /// An unknown slug only logs.
    /// </summary>
    public void AddButtonChallenge(GameObject obj, Vector3 pos, string nameChallenge)
    {
        ActivityInfo infoActivity = GetActivityInfoButton(nameChallenge);
        Debug.Log("<exp> - AddButtonChallenge() " + nameChallenge +" "+ obj);
        if (infoActivity != null)
        {
            Debug.Log("<exp> - AddButtonChallenge() " + infoActivity.slugActivity + " " + infoActivity.slugIntelligence);
           
                GameObject button = Instantiate(GetPrefab("Cube In All/Hub_Button", "EX")) as GameObject;
                button.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                button.transform.SetParent(obj.transform, false);
                button.transform.localPosition = pos;

                GameObject cube = button.transform.GetChild(0).gameObject;
            GameObject buttonUI = button.transform.GetChild(1).gameObject;
            GameObject buttonImgUI = button.transform.GetChild(3).gameObject;
            Destroy(buttonUI);
            WelveLorInfo.SetColorsIntelligences();
                Color c = WelveLorInfo.GetColorIntelligences (infoActivity.slugIntelligence.ToString() );
                cube.GetComponent<Renderer>().material.color = c;

                Texture img ;
                // Activities with a challenge use their own image, number experiences use the logo
                // for PleIQDataTrackable.numberInHub, and others keep the prefab's texture.
                if (infoActivity.haveChallenge)
                {
                    img = UnityEngine.Resources.Load(WelveLorInfo.GetLogoActivitiespath() + infoActivity.imgActivity, typeof(Texture)) as Texture;
                } else if (infoActivity.isAnNumberExp){
                    img = UnityEngine.Resources.Load(WelveLorInfo.GetLogoActivitiespath() + "ui_logo_number_" + PleIQDataTrackable.numberInHub, typeof(Texture)) as Texture;
                }
                else
                {
                    img = null;
                }
                if (img != null)
                {
                    buttonImgUI.GetComponent<Renderer>().material.SetTexture("_MainTex", img);
                }
                cube.AddComponent<HubButtonInfo>().infoActivity = infoActivity;
            if(PleIQARController.instance!=null && PleIQARController.instance.handHint != null)
            {
                GameObject handT = Instantiate(PleIQARController.instance.handHint);
                SetParent(handT, button);
                handT.transform.localPosition = new Vector3(0.9f, 0.15f, -2.9f);
            }
           

        }
        else
        {
            Debug.Log("<exp> - AddButtonChallenge() not found " + nameChallenge);
        }


    }

    /// <summary>
    /// Returns the first activity whose slug matches, searching hubsPleIQ in standard AR and
    /// hubsCX otherwise, or null if none matches. In the CX branch, AddCaligrafia is called on the
    /// list before the search on every lookup.
    /// </summary>
    public ActivityInfo GetActivityInfoButton(string slugChallenge)
    {
        if (DataController.instance.InStandardARMode())
        {
            List<IntelligenceInfo> allIntelligences = WelveLorInfo.instance.accessInfo.hubsPleIQ;
            Debug.Log("<exp> - AddButtonChallenge() Cube");
            foreach (IntelligenceInfo intelligenceInfo in allIntelligences)
            {
                foreach (ActivityInfo infoActivity in intelligenceInfo.activities)
                {
                    // Slugs are compared with ==, which is ordinal and case-sensitive.
                    if (infoActivity.slugActivity == slugChallenge)
                    {
                        return infoActivity;
                    }

                }
            }
           
        }
        else
        {
            Debug.Log("<exp> - AddButtonChallenge() CX");
            List<ActivitiesCXInfo> allActivitiesCX = WelveLorInfo.instance.accessInfo.hubsCX;
            DataController.instance.AddCaligrafia(allActivitiesCX);
            foreach (ActivitiesCXInfo info in allActivitiesCX)
            {
                foreach (ActivityInfo infoActivity in info.activities)
                {
                    if (infoActivity.slugActivity == slugChallenge)
                    {
                        return infoActivity;
                    }

                }
            }
        }

        return null;
    }
}
