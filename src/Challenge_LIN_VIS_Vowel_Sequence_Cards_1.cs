/*
 * Runs a drag-the-letter word challenge. For the activity named by the static activitySlug,
 * PrepareOptions fills three levels of words, each with the letter positions to blank out, a 3D
 * object and optional sounds. Start sets up asset lookup, builds the levels and calls SetLevel,
 * which shuffles that level's words, then SetNewWord, which lays out the draggable vowel or
 * consonant cards, the word cards with empty slots and the word's 3D object. After a correct drop
 * the Continue coroutine records the answer. For the counting activity it builds a grid of that
 * many 3D objects, then shows the next word or advances the level. numLv, indexWord, currentOption
 * and the two piece lists carry state between these calls, and GenerateWordCards reuses the sizes
 * the letter-row generator computed, so the letter row must be built first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Challenge_LIN_VIS_Vowel_Sequence_Cards_1 : Challenge
{
    //Variables
    NorriRex.Level[] challengeLevels = new NorriRex.Level[3] { null, null, null };
    /// <summary>
    /// The NorriRex.Level being played, assigned in SetLevel; Continue asks it through CheckIfWin
    /// whether the level is over. The three Level objects live in challengeLevels, built in Start
    /// with QUESTION_BY_LEVEL questions each.
    /// </summary>
    NorriRex.Level level;
    /// <summary>
    /// Zero-based level index that selects optionByLevel[numLv] and marks the last level when it
    /// equals challengeLevels.Length - 1, that is 2. Being static, one value is shared by every
    /// instance; SetLevel reloads it from ChallengeController.instance.currentLevel.
    /// </summary>
    static int numLv;

    /// <summary>
    /// One array of candidate words per level, indexes 0 to 2, filled by PrepareOptions. Words are
    /// taken in order from the shuffled array, starting again at index 0 for each level.
    /// </summary>
    private List<OptionLetterPiece[]> optionByLevel;

    /// <summary>
    /// Letter cards for the vowel activities. On the last level GenerateVowelCards shuffles this
    /// array in place, so the new order also persists for the following words.
    /// </summary>
    string[] vowels = new string[5] { "A", "E", "I", "O", "U" };
    /// <summary>
    /// Four consonant cards used by LIN_VIS_Consonant_Sequence_Cards_1.
    /// </summary>
    string[] consonants1 = new string[4] { "M", "P", "L", "S" };
    /// <summary>
    /// Six consonant cards used by LIN_VIS_Consonant_Sequence_Cards_2.
    /// </summary>
    string[] consonants2 = new string[6] { "M", "P", "B", "S", "T", "L" };
    /// <summary>
    /// Points at consonants1 or consonants2 itself, not a copy, so shuffling it reorders the chosen
    /// set.
    /// </summary>
    string[] consonants;
    /// <summary>
    /// Parent for the word's 3D model; Create3DObject and the counting branch of Continue clear its
    /// children before adding new content.
    /// </summary>
    public GameObject cont3DObject;

    /// <summary>
    /// prefabCardFilled is used both for the draggable letter cards and for the fixed letters of
    /// the word. prefabCardEmpty makes the blank slots, which carry a UILetterPieceEmpty.
    /// </summary>
    [Header("Prefabs")]
    public GameObject prefabCardFilled;
    public GameObject prefabCardEmpty;

    [Header("Sounds")]
    public AudioSource correctEffect;
    public AudioSource wrongEffect;
    /// <summary>
    /// Plays the current 3D object's idle and effect clips; it is stopped whenever the object is
    /// replaced or a correct answer is recorded.
    /// </summary>
    public AudioSource audioObject;
    /// <summary>
    /// Set in Start to the first entry of the inherited sounds array. Instructions, the try-again
    /// line and the spoken word name all go through it, so starting one replaces whichever was
    /// playing.
    /// </summary>
    AudioSource audioInstructions; // Define AudioSource variable to play instructions sound
    /// <summary>
    /// Lookup for 3D objects; its search locations are set in Start.
    /// </summary>
    VFS vfs;
    /// <summary>
    /// Lookup for instruction and name sounds; its search locations are set in Start.
    /// </summary>
    VFS soundsVfs;
    /// <summary>
    /// Activity code sent with every answer to ChallengeController.SetOptionInCard; PrepareOptions
    /// sets it per activity.
    /// </summary>
    [HideInInspector] public string acSlug = "";
    /// <summary>
    /// Reset to 0 by SetNewWord for each new word.
    /// </summary>
    public int piecesFilled = 0;
    /// <summary>
    /// Questions per level handed to each NorriRex.Level. It stays 0 until PrepareOptions runs, so
    /// PrepareOptions must precede the Level constructors in Start.
    /// </summary>
    int QUESTION_BY_LEVEL = 0;
    /// <summary>
    /// Set back to true by SetNewWord once the new word's cards exist.
    /// </summary>
    [HideInInspector] public bool canMoveLetterPiece = true;

    /// <summary>
    /// Played by Continue in the counting activity just before the grid of objects appears.
    /// </summary>
    public ParticleSystem particleCorrect;

    /* Hints */
    Transform handHintFrom, handHintTo; // Declare from and to UI transform helper for hand
    /// <summary>
    /// Selects the word data, instruction lines, which letter row is built, and whether Continue
    /// builds the counting grid. It is static and read from Start onward, so another activity must
    /// be chosen before then.
    /// </summary>
    public static string activitySlug = "LIN_VIS_Vowel_Sequence_Cards_1";

    /// <summary>
    /// Shuffled word array of the current level; it is the same array object as
    /// optionByLevel[numLv].
    /// </summary>
    OptionLetterPiece[] currentOptionLevels;
    /// <summary>
    /// Index of the next word in currentOptionLevels; SetLevel resets it to 0 and SetNewWord
    /// increments it after building a word.
    /// </summary>
    int indexWord = 0;
    /// <summary>
    /// Suffix of the instruction line for vowel activities 1 and 2; it cycles 1, 2, 1, 2 across
    /// words.
    /// </summary>
    int indexInst = 1;
    /// <summary>
    /// One record per blank slot of the current word (expected letter plus slot RectTransform),
    /// rebuilt by GenerateWordCards and read by SetContainerToFill.
    /// </summary>
    List<UILetterPiece> correctsVowels;
    /// <summary>
    /// True after the first wrong drop on the current word; SetNewWord clears it, so at most one
    /// wrong answer is reported per word.
    /// </summary>
    bool doneWrong;

    /// <summary>
    /// Clip last chosen by PlayNameObject.
    /// </summary>
    AudioClip clip;
    /// <summary>
    /// The word on screen; set by SetNewWord and read by the card builders, answer reporting and
    /// the sound and animation methods.
    /// </summary>
    [HideInInspector] public OptionLetterPiece currentOption;

    /// <summary>
    /// Blank positions of the current word; it is the same list object as currentOption.posVowels.
    /// </summary>
    public List<int> piecesEmpty;

    /// <summary>
    /// Width of the area the letter row and long words are fitted into: 80% of the canvas width,
    /// recomputed by whichever letter-row generator ran last.
    /// </summary>
    float wContWord = 0f;
    /// <summary>
    /// Gap between letter cards; words of 5 characters or fewer reuse it between their own cards.
    /// </summary>
    float spaceCardVowel = 0f;
    /// <summary>
    /// Letter-card width; the height is always 1.5 times this.
    /// </summary>
    [HideInInspector] public float widthCardVowel = 0f;
    [HideInInspector] public float heightCardVowel = 0f;
    /// <summary>
    /// Word-card size computed in GenerateWordCards, either the letter-card size or a smaller one
    /// for long words.
    /// </summary>
    [HideInInspector] public float widthCardWorld = 0f;
    [HideInInspector] public float heightCardWorld = 0f;

    /// <summary>
    /// Fills optionByLevel with three arrays, levels 1 to 3, for the activity named by
    /// activitySlug, and sets acSlug and QUESTION_BY_LEVEL. Each OptionLetterPiece gets a list of
    /// zero-based letter indexes to blank, two name strings and where its 3D object comes from. It
    /// also gets an ObjInfo whose pos, sca, rot, pathPrefabInApp and idAnim Create3DObject and
    /// PlayAnimationCurrentOption read, plus optional idle and effect sound names. For a slug not
    /// listed nothing is added, and SetLevel's optionByLevel[numLv] lookup then throws.
    /// </summary>
    private void PrepareOptions()
    {
        //Experiencia
        optionByLevel = new List<OptionLetterPiece[]>();
        switch (activitySlug)
        {
            case "LIN_VIS_Vowel_Sequence_Cards_1":

                acSlug = "UAC_RVFP";
                QUESTION_BY_LEVEL = 2;

                // Level 1 words. A list such as {4} makes GenerateWordCards draw an empty slot at
                // zero-based index 4, the fifth character, and marks as correct the letter card
                // matching currentOption.word[4].
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 1
                    new OptionLetterPiece(new List<int>(){4}, "Oveja", "sheep", 
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.85f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                            new SoundsObjInfo("","sheep_meet_alone_1",
                                new List<string>{
                                    "sheep_bleat_many_1",
                                    "sheep_bleat_many_2"
                            })),
                    new OptionLetterPiece(new List<int>(){2}, "León", "lion",
                           LOCATION_EXP.IN_APP, //se carga de resources
                           new ObjInfo(1f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",2),
                            new SoundsObjInfo("Sounds/Cube 3/Lion/",
                                              "lion_roar",null)),
                    new OptionLetterPiece(new List<int>(){1}, "Sol", "sun",
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(1.3f,
                                       new Vector3(0,0.63f,0),
                                       new Vector3(0,0,0),
                                       "",1), null),
                });


                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 2
                       new OptionLetterPiece(new List<int>(){5}, "Pelota", "ball_pelota",
                       LOCATION_EXP.IN_BUNDLE,
                       new ObjInfo(1.8f,
                                   new Vector3(0,0.5f,0),
                                   new Vector3(0,52,0),
                                   "", 1),
                        new SoundsObjInfo("",
                                          "ball_boing",null)),
                    new OptionLetterPiece(new List<int>(){4}, "Silla", "chair",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","chair_move",null)),
                    new OptionLetterPiece(new List<int>(){4}, "Tambor", "drum",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1.45f,
                                       new Vector3(-0.07f,0.117f,-0.078f),
                                       new Vector3(15.2f,150,0),
                                       "",0),
                        new SoundsObjInfo("","drum_play_1",null)),
                });

                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 3
                    new OptionLetterPiece(new List<int>(){6}, "Plátano", "banana",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(7f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,140,0),
                                       "", 1),
                        null),
                       new OptionLetterPiece(new List<int>(){6}, "Camello", "camel",
                       LOCATION_EXP.IN_APP,
                       new ObjInfo(1f,
                                   new Vector3(0,0,0),
                                   new Vector3(0,150,0),
                                   "",1),
                        new SoundsObjInfo("Sounds/Cube 1/Camel/",
                                          "camel_run_effect",
                            new List<string>{
                                    "camel_talk_effect_1",
                                    "camel_talk_effect_2"
                            })),
                    new OptionLetterPiece(new List<int>(){4}, "Abeja", "bee",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("",
                                          "bee_circle_fly",
                            new List<string>{
                                    "bee_idle_fly"
                            })),
                });
                break;

            // Every word of this activity passes null as its blank index list.
            case "LIN_VIS_Vowel_Sequence_Cards_2":

                acSlug = "UAC_RSVP1";
                QUESTION_BY_LEVEL = 2;

                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 1
                    new OptionLetterPiece(null, "Sol", "sun",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1.3f,
                                       new Vector3(0,0.63f,0),
                                       new Vector3(0,0,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(null, "Pan", "bread",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.8f,
                                       new Vector3(0.1f,0.6f,-0.1f),
                                       new Vector3(-17.88f,-25.4f,5.8f),
                                       "", 0),
                        new SoundsObjInfo("","bread_crisp",null)),
                    new OptionLetterPiece(null, "Dos", "2",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                });


                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 2
                    new OptionLetterPiece(null, "Vaca", "cow", 
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0.13f,0),
                                       new Vector3(0,160,0),
                                       "",1),
                        new SoundsObjInfo("","cow_walking",
                            new List<string>{
                                "cow_sound_2",
                                "cow_sound_1"
                        })),
                    new OptionLetterPiece(null, "Limón", "lemon",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.7f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,0,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(null, "Bote", "boat",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.85f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",2),
                        new SoundsObjInfo("","boat_sailing",null)),
                });

                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 3
                    new OptionLetterPiece(null, "Conejo", "rabbit",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.85f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",2),
                        new SoundsObjInfo("","rabbit_jump_2",null)),
                    new OptionLetterPiece(null, "Jirafa", "giraffe",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.65f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(null, "Pelota", "ball_pelota",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1.8f,
                                       new Vector3(0,0.5f,0),
                                       new Vector3(0,52,0),
                                       "", 1),
                        new SoundsObjInfo("","ball_boing",null)),
                });
                break;

            // Counting activity: every slug is a numeral string from 1 to 20. Continue parses it
            // with int.Parse to size the object grid, and the 3D model is an in-app number prefab.
            case "LIN_VIS_Vowel_Sequence_Cards_3":

                acSlug = "UAC_RSVP2";
                QUESTION_BY_LEVEL = 2;

                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 1
                    new OptionLetterPiece(null, "Uno", "1",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Dos", "2",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Tres", "3",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Cuatro", "4",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Cinco", "5",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Seis", "6",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Siete", "7",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                });


                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 2
                    new OptionLetterPiece(null, "Ocho", "8",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Nueve", "9",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Diez", "10",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Once", "11",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Doce", "12",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Trece", "13",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Catorce", "14",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                });

                // {2, 5} blanks the third and sixth characters of the displayed word; the other
                // words here pass null.
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 3
                    new OptionLetterPiece(new List<int>(){2, 5}, "Quince", "15",
                       LOCATION_EXP.IN_APP_NUMBER,
                       new ObjInfo(1f,
                                   new Vector3(-0.05f,0.7f,0),
                                   new Vector3(0,170,0),
                                   "", 2),
                        null),
                    new OptionLetterPiece(null, "Dieciséis", "16",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Diecisiete", "17",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Dieciocho", "18",
                            LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Diecinueve", "19",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                    new OptionLetterPiece(null, "Veinte", "20",
                           LOCATION_EXP.IN_APP_NUMBER,
                           new ObjInfo(1f,
                                       new Vector3(-0.05f,0.7f,0),
                                       new Vector3(0,170,0),
                                       "", 2),
                        null),
                });

                break;

            // Every word in this activity blanks index 0, so the task is choosing the first
            // letter.
            case "LIN_VIS_Consonant_Sequence_Cards_1":

                acSlug = "UAC_RSICM";
                QUESTION_BY_LEVEL = 2;
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 1
                    new OptionLetterPiece(new List<int>(){0}, "Mono", "monkey",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","monkey_talking",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Pato", "duck",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.85f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",2),
                        new SoundsObjInfo("","quak",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Luna", "moon",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0.7f,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){0}, "Sombrero", "hat",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.55f,
                                       new Vector3(0,0.2f,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),
                });

                // The two level-2 sets differ only in their first word; Palmera, Lobo and Silbato
                // are identical in both.
                if (DataController.instance.FromChile())
                {
                    optionByLevel.Add(new OptionLetterPiece[]{
                    // level 2
                    new OptionLetterPiece(new List<int>(){0}, "Maní", "peanut",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(-3.7f,-12.4f,125f),
                                       new Vector3(10.2f,230,12.7f),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){0}, "Palmera", "palm",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.8f,
                                       new Vector3(0,.2f,0),
                                       new Vector3(0,0,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){0}, "Lobo", "wolf",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",0),
                        new SoundsObjInfo("","wolf_howl",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Silbato", "whistle",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0.16f,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","whistle_sound",null)),
                });
                }
                else
                {
                    optionByLevel.Add(new OptionLetterPiece[]{
                    // level 2
                    new OptionLetterPiece(new List<int>(){0}, "Mosca", "fly",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(-0.15f, 0.37f, 0),
                                       new Vector3(27.9f,-150,27.3f),
                                       "",1),
                        new SoundsObjInfo("","fly_effect_bumblebee",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Palmera", "palm",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.8f,
                                       new Vector3(0,0.2f,0),
                                       new Vector3(0,0,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){0}, "Lobo", "wolf",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",0),
                        new SoundsObjInfo("","wolf_howl",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Silbato", "whistle",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1f,
                                       new Vector3(0.16f,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","whistle_sound",null)),
                    });
                }

                
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 3
                    new OptionLetterPiece(new List<int>(){0}, "Mesa", "table",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(1.2f,
                                       new Vector3(0,0.35f,0),
                                       new Vector3(14f,149,-8),
                                       "", 1),
                        new SoundsObjInfo("",
                                          "table_move",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Pingüino", "penguin",
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(1f,
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("",
                                          "penguin_talk",null)),
                    new OptionLetterPiece(new List<int>(){0}, "Lechuga", "lettuce",
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(1f, 
                                       new Vector3(0,0.84f,-1.43f),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){0}, "Serpiente", "snake", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(1f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1), 
                        new SoundsObjInfo("","snake_sound_2",null)),
                });

                break;


            case "LIN_VIS_Consonant_Sequence_Cards_2":

                acSlug = "UAC_RCMP";
                // This activity asks 3 questions per level, while its level-1 array holds exactly
                // three words.
                QUESTION_BY_LEVEL = 3;
                // Here the blank is a consonant inside the word, for example {2} for the third
                // character.
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 1
                    new OptionLetterPiece(new List<int>(){2},"Gato", "cat", 
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.8f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","cat_run",null)),
                    new OptionLetterPiece(new List<int>(){3},"Bambú", "bamboo", 
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.55f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){2}, "Auto", "car",
                           LOCATION_EXP.IN_BUNDLE,
                           new ObjInfo(0.66f,
                                       new Vector3(0,0.15f,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","car_horn_1",
                         new List<string>{
                                    "car_engine"
                        })),
                });
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 2
                    new OptionLetterPiece(new List<int>(){3}, "Globo", "balloon", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(0.28f, 
                                       new Vector3(0, 0.7f, 0),
                                       new Vector3(0,150,0),
                                       "", 1),
                        new SoundsObjInfo("","balloon_touch_1",null)),
                    
                    new OptionLetterPiece(new List<int>(){2}, "Maleta", "bag", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(0.8f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","bag_effect_1",null)),

                    new OptionLetterPiece(new List<int>(){2}, "Gusano", "worm", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(1.2f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),
                    new OptionLetterPiece(new List<int>(){2}, "Tomate", "tomato", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(3f, 
                                       new Vector3(0,0.6f,0),
                                       new Vector3(6,105,-21),
                                       "",1),
                        null),
                });
                optionByLevel.Add(new OptionLetterPiece[]{
                    // level 3
                    new OptionLetterPiece(new List<int>(){4}, "Mariposa", "butterfly",
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(1f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("","butterfly_fly",null)),

                    new OptionLetterPiece(new List<int>(){3}, "Violín", "fiddle", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(0.3f, 
                                       new Vector3(0,0.74f,0),
                                       new Vector3(-24.39f,204,42.7f),
                                       "",1),
                        new SoundsObjInfo("","fiddle_playing",null)),

                    new OptionLetterPiece(new List<int>(){3}, "Tortuga", "turtle", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(2f, 
                                       new Vector3(0,-1.32f,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        null),

                    new OptionLetterPiece(new List<int>(){6}, "Elefante", "elephant", 
                           LOCATION_EXP.IN_BUNDLE, 
                           new ObjInfo(5f, 
                                       new Vector3(0,0,0),
                                       new Vector3(0,150,0),
                                       "",1),
                        new SoundsObjInfo("",
                                          "elephant_trumpet_1",
                         new List<string>{
                                "elephant_idle_1",   
                                "elephant_idle_2"
                        })),
                });
                break;
        }

    }

    /// <summary>
    /// Sets up asset lookup, levels and the first word. The order matters: PrepareOptions must set
    /// QUESTION_BY_LEVEL before the Level objects are built, the piece lists must exist before
    /// SetNewWord adds cards to them, and the hand hint can show only after SetNewWord has set its
    /// two transforms.
    /// </summary>
    void Start()
    {
        vfs = new VFS();
        soundsVfs = new VFS();

        // With an asset-bundle manager present, both lookups read bundles: objects from the
        // upper-cased language folder, then the root; sounds from Sounds/, then the language
        // Sounds folder. Otherwise the locations are paths under AssetBundle/ built from
        // activitySlug and the language.
        if (ABManager.GetInstance() != null)
        {
            vfs.useAB = true;
            soundsVfs.useAB = true;

            vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
            vfs.AddLocation("/");

            soundsVfs.AddLocation("Sounds/");
            soundsVfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
        }
        else
        {
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/");
            soundsVfs.AddLocation("AssetBundle/Challenges/" + activitySlug + "/" + DataController.lang.ToString().ToUpper() + "/Sounds/Instructions/");

            vfs.AddLocation("AssetBundle/Objects/");
            soundsVfs.AddLocation("AssetBundle/Objects Names/" + DataController.lang.ToString().ToUpper() + "/");
        }

        // sounds is inherited; its first AudioSource becomes the instruction player. CreateMatrix
        // later reassigns sounds, but audioInstructions keeps this reference.
        audioInstructions = sounds[0];
        Challenge.complexity = Challenge.TypeComplexity.Moderate;
        // The raycaster found here is enabled again by every SetLevel call.
        canvasRaycaster = this.gameObject.GetComponent<GraphicRaycaster>();

        /* Init event timer */
        ChallengeController.instance.PlayTimer();

        /* Handle background */
        GetSizesCanvas(this.gameObject);
        UIViewsController.instance.companionMsg.SetBannerBlueColours();

        PrepareOptions();

        /* Create levels */
        challengeLevels[0] = new NorriRex.Level(1, QUESTION_BY_LEVEL);
        challengeLevels[1] = new NorriRex.Level(2, QUESTION_BY_LEVEL);
        challengeLevels[2] = new NorriRex.Level(3, QUESTION_BY_LEVEL);

        /* Show challenge UI */
        ChallengeController.instance.ShowUICanvas();

        // Hands the three levels to the level bar starting at index 0; SetLevel then receives the
        // bar's first info level.
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0);

        piecesWordObjects = new List<GameObject>();
        piecesVowelObjects = new List<GameObject>();

        // When the SIGHT_WORD preference is 1, SightWordSwitcher.SWBoolChecker is cleared before
        // the first word is built. Any other value, including an absent key, for which GetInt
        // returns 0, leaves it unchanged.
        if (PlayerPrefs.GetInt("SIGHT_WORD") == 1)
        {
            SightWordSwitcher.SWBoolChecker = false;
        }

        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
        SetNewWord(indexWord);

        // Both hint transforms come from the first word's cards, so the hint is skipped when that
        // word produced no blank slot or no correct letter card.
        if (handHintFrom != null && handHintTo != null)
            UIViewsController.instance.ShowHandHint(handHintFrom, handHintTo, 2f);
    }

    /// <summary>
    /// Picks the spoken and written instruction. Any consonant activity uses one fixed line and the
    /// counting activity another. Vowel activities 1 and 2 alternate between lines _1 and _2 on
    /// successive words.
    /// </summary>
    void DisplayInstruction()
    {
        if (activitySlug.Contains("Consonant"))
        {
            var nameLine = "companion_completed_word_draggin_consonant";
            ProcessMessage(nameLine, "Instructions/" + nameLine); // Process message sounds
            return;
        }

        if (activitySlug == "LIN_VIS_Vowel_Sequence_Cards_3")
        {
            var nameLine = "companion_completed_word_draggin_vowels";
            ProcessMessage(nameLine, "Instructions/" + nameLine); // Process message sounds
            return;
        }

        if (indexInst > 2)
        {
            indexInst = 1; // Resets to re-play they sounds
        }

        var nameLine_ = "companion_completed_word_draggin_" + indexInst; // The name of instruction sound
        ProcessMessage(nameLine_, "Instructions/" + nameLine_); // Process message sounds
        indexInst++; // Index for instruction hearing
    }

    /// <summary>
    /// Called on a wrong drop: the miss for currentOption is reported only the first time per word,
    /// but the try-again line replays every time.
    /// </summary>
    public void PlayTryAgain()
    {
        /* Register incorrect answer */
        if (!doneWrong)
        {
            doneWrong = true;
            ChallengeController.instance.SetOptionInCard(currentOption.slug, false, acSlug);
        }
        ProcessMessage("companion_oh_try_again", "Instructions/companion_oh_try_again");
    }

    /// <summary>
    /// Speaks the current word's name. Number words use the teacher number clip with the slug as
    /// given, in-app objects the teacher experience clip, bundled objects the experience name
    /// audio; the last two lower-case the slug. A null result falls back to the experience name
    /// audio, and if that is also null nothing plays.
    /// </summary>
    public void PlayNameObject()
    {
        Debug.Log("<audio><challenge> - PlayNameObject() " + currentOption.slug.ToLower());

        if (currentOption.location == LOCATION_EXP.IN_APP_NUMBER)
        {
            clip = GetAudioClipTeacherNumber(currentOption.slug);
        }
        else if (currentOption.location == LOCATION_EXP.IN_APP)
        {
            clip = GetAudioClipTeacherExperience(currentOption.slug.ToLower());
        }
        else if (currentOption.location == LOCATION_EXP.IN_BUNDLE)
        {
            clip = Experience.GetExperienceNameAudio(currentOption.slug.ToLower());
        }
        
        if(clip == null) 
            clip = Experience.GetExperienceNameAudio(currentOption.slug.ToLower());

        if (clip != null)
        {
            audioInstructions.clip = clip;
            audioInstructions.Play();
        }
    }

    /// <summary>
    /// Shows the localized text stored under nameLine in the companion banner and plays the clip
    /// soundsVfs finds at path. Every caller passes the same name with an Instructions/ prefix as
    /// the path.
    /// </summary>
    void ProcessMessage(string nameLine, string path)
    {

        Debug.Log("<audio><challenge> - ProcessMessage(): " + path);

        UIViewsController.instance.companionMsg.SetLinesByLeght(DataController.instance.GetTextActivities(nameLine));
        UIViewsController.instance.companionMsg.ShowMessage();

        audioInstructions.clip = soundsVfs.Get<AudioClip>(path);
        audioInstructions.Play();
    }

    /// <summary>
    /// Starts a level: stores it, and takes the level index from
    /// ChallengeController.instance.currentLevel rather than from the argument. It restarts word
    /// numbering at 0, re-enables UI raycasts and shuffles that level's word array in place, so
    /// word order differs between plays.
    /// </summary>
    void SetLevel(NorriRex.Level lv)
    {
        level = lv;
        numLv = ChallengeController.instance.currentLevel;
        indexWord = 0;

        Debug.LogWarning("<challenge> - SetLevel() " + numLv);

        canvasRaycaster.enabled = true;

        currentOptionLevels = optionByLevel[numLv];

        this.Randomize(currentOptionLevels);
    }

    /* Contiune */
    public IEnumerator Continue()
    {
        /* Register correct answer */
        ChallengeController.instance.SetOptionInCard(currentOption.slug, true, acSlug);

        // Continue runs as a coroutine after a correct drop: it reports the hit, then stops the
        // object sound so it cannot run on into the next word or the level-complete sequence.
        if (audioObject.isPlaying)
            audioObject.Stop();

        // Counting activity only: replaces the number model with a grid of int.Parse(slug) copies
        // of one random object (slug 7 gives 7 objects), plays the particles and waits 3 seconds.
        // The next word's Create3DObject destroys that grid.
        if (activitySlug == "LIN_VIS_Vowel_Sequence_Cards_3")
        {
            DestroyChilds(cont3DObject);
            particleCorrect.Play();

            CreateMatrix(int.Parse(currentOption.slug));
            
            yield return new WaitForSeconds(3);
        }

        /* Look for remaining options */
        if (level.CheckIfWin())
        {
            // Level finished: the banner is hidden and numLv is advanced in both branches. On the
            // last level, index 2, finishChallenge is also set, so no new word or level is built
            // afterwards.
            UIViewsController.instance.companionMsg.HideMessageNow();

            if (numLv >= challengeLevels.Length - 1)
            {
                numLv++;
                Debug.Log("<challenge> - Finish last level: " + (numLv - 1) + " => " + numLv);
                ChallengeController.instance.finishChallenge = true;
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                numLv++;
                Debug.Log("<challenge> - Pass to new level: " + (numLv - 1) + " => " + numLv);
            }

            /* Hode challenge UI */
            ChallengeController.instance.HideUICanvas();
            // The completed-level scene receives the already advanced index; finishing index 0
            // passes 1.
            SetCameraElements3DInLevelCompleted(numLv, this.GetComponent<Canvas>());
            yield return new WaitForSeconds(timeShowLevelCompleted);
            FinishLevelCompleted(this.GetComponent<Canvas>(), numLv);

            // SetLevel then reloads numLv from ChallengeController.instance.currentLevel, so the
            // value advanced here only indexes infoLevels and the completed-level scene.
            if (!ChallengeController.instance.finishChallenge)
                SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
        }

        // Reached both after a mid-level answer and after a level change: the old cards go and the
        // word at indexWord is built, which is 0 right after a level change.
        if (!ChallengeController.instance.finishChallenge)
        {
            DestroyVowelPieces();
            DestroyWordPieces();
            Debug.Log("<challenge> - Continue same level: " + numLv + " " + ChallengeController.instance.leverBar.infoLevels.Length);

            ChallengeController.instance.ShowUICanvas();
            SetNewWord(indexWord);
        }
    }

    /// <summary>
    /// Builds the screen for currentOptionLevels[i]. It resets the wrong-answer flag, plays the
    /// instruction and reads the localized text, numbers through a number_ key. The letter row is
    /// built before the word row because GenerateWordCards reuses the letter-card sizes, and
    /// SetContainerToFill links the new slots to the letter cards just created. i must be below the
    /// array length, or the lookup throws.
    /// </summary>
    void SetNewWord(int i)
    {
        Debug.Log("<challenge> - SetNewWord(): " + i + " " + currentOptionLevels.Length);
        doneWrong = false;

        DisplayInstruction(); // Sounds instructions

        /* Use each option only 1 time */
        currentOption = currentOptionLevels[i];

        // w is the text actually shown; the blank indexes select characters of w, and an index at
        // or past w.Length simply produces no slot.
        var w = "";

        if (currentOption.location == LOCATION_EXP.IN_APP_NUMBER)
            w = DataController.instance.GetTextWords("number_" + currentOption.slug);
        else
            w = DataController.instance.GetTextNameCharacter(currentOption.slug);

        /* Set positions pieces empty */
        piecesEmpty = currentOption.posVowels;

        /* Set pieces filled */
        piecesFilled = 0;

        

        if (!activitySlug.Contains("Consonant"))
        {
            GenerateVowelCards(); //Genera the 5 vowels with columns
            GenerateWordCards(w, piecesEmpty); //Genera the exercise with columns
        }
        else
        {
            GenerateConsonantsCards(); //Genera the consonants with columns
            GenerateWordCards(w, piecesEmpty); //Genera the exercise with columns
        }

        // Advanced only after layout, so the next call from Continue shows the following shuffled
        // word.
        indexWord++;

        /* Create 3D object */
        Create3DObject(currentOption.slug, currentOption.location, currentOption.obj3D);
        // Dragging is allowed again for the fresh cards.
        canMoveLetterPiece = true;
    }

    /// <summary>
    /// Lays the consonant cards out in one row inside wContWord, 80% of the canvas width. 85% of
    /// that span is split evenly among the cards and 10% among the gaps. With widthCanvas 1000 and
    /// four consonants: wContWord 800, gaps 80 / 3 ≈ 26.7, cards 170 by 255, and the row spans 4 ×
    /// 170 + 3 × 26.7 = 760.
    /// </summary>
    void GenerateConsonantsCards()
    {
        if (activitySlug == "LIN_VIS_Consonant_Sequence_Cards_1")
            consonants = consonants1;
        else if (activitySlug == "LIN_VIS_Consonant_Sequence_Cards_2")
            consonants = consonants2;

        // On the last level the chosen set is reshuffled in place for each word; earlier levels
        // keep the declared order.
        if (numLv == challengeLevels.Length - 1)
            this.Randomize(consonants);

        wContWord = (widthCanvas * 80f) / 100f;
        var spaceCardVowelTemp = (wContWord * 10f / 100f) / (consonants.Length - 1);

        widthCardVowel = (wContWord * 85f / 100f) / (consonants.Length);
        heightCardVowel = widthCardVowel * 1.5f;
        spaceCardVowel = spaceCardVowelTemp;

        var initPosX = 0f;

        // Cards_1 puts the first card centre half a card inside the left edge: -400 + 85 = -315 in
        // the example. Cards_2 divides by 2.5 instead, so six cards of 113.3 start at -400 + 45.3
        // = -354.7.
        if (activitySlug == "LIN_VIS_Consonant_Sequence_Cards_1")
            initPosX = (-wContWord / 2f) + (widthCardVowel / 2f);
        else if (activitySlug == "LIN_VIS_Consonant_Sequence_Cards_2")
            initPosX = (-wContWord / 2f) + (widthCardVowel / 2.5f);

        // The letter row sits 32% of the canvas height below centre; GenerateWordCards puts the
        // word row 22% above it.
        var initPosY = (heightCanvas * -0.32f);

        for (int i = 0; i < consonants.Length; i++)
        {
            CreateConsonant(initPosX, initPosY, consonants[i]);
            // Each following card centre moves one card width plus one gap to the right.
            initPosX += widthCardVowel + spaceCardVowel;
        }
    }

    /// <summary>
    /// Creates one draggable consonant card at (posX, posY) and stores that spot in originalPos. It
    /// is registered in piecesVowelObjects so it can be linked to slots and destroyed with the row.
    /// rects, when given, replaces the card's containersToFill list.
    /// </summary>
    public void CreateConsonant(float posX, float posY, string l, List<RectTransform> rects = null)
    {
        var fI = Instantiate(prefabCardFilled);
        fI.name = "piece_" + l;

        piecesVowelObjects.Add(fI); //Add each letter to destroy in next turns

        SetParent(fI, this.gameObject, false);

        var rFI = fI.GetComponent<RectTransform>();
        rFI.sizeDelta = new Vector2(widthCardVowel, heightCardVowel);
        rFI.localPosition = new Vector2(posX, posY);

        UILetterPiece s = fI.GetComponent<UILetterPiece>();
        s.SetLetter(l);
        s.SetColorPiece(ReviewColorByLetter(l));
        s.canDrag = true;
        s.originalPos = rFI.localPosition;
        s.mainScript = this;
        s.correctOption = false;

        // The card is correct when any blank index of the current word holds this letter after
        // WelveLorInfo.ReviewLetterAcent and upper-casing. The hand hint then starts from it; with
        // several matching cards the last one created wins, and vowelColor takes its colour.
        foreach (var pe in currentOption.posVowels)
        {
            // Set up correct option pieces
            if (WelveLorInfo.ReviewLetterAcent(currentOption.word[pe]).ToString().ToUpper() == l)
            {
                handHintFrom = fI.transform;

                s.correctOption = true;

                vowelColor = ReviewColorByLetter(l);
                Debug.Log("<challenge><ui> - Correct " + l);
            }
        }

        if (rects != null)
            s.containersToFill = rects;
    }

    /// <summary>
    /// Lays out the five vowel cards: each is 19% of wContWord wide and 1.5 times as tall, with
    /// gaps 13% of a card. With widthCanvas 1000: wContWord 800, cards 152 by 228, gap 19.76, the
    /// first centre at -400 + 152 / 2.5 = -339.2, and each next card 171.76 further right.
    /// </summary>
    void GenerateVowelCards()
    {
        // On the last level the vowels are reshuffled in place for each word.
        if (numLv == challengeLevels.Length - 1)
            this.Randomize(vowels);

        wContWord = (widthCanvas * 80f) / 100f;
        widthCardVowel = (wContWord * 19f) / 100f;
        heightCardVowel = widthCardVowel * 1.5f;
        spaceCardVowel = ((widthCardVowel * 13f / 100f));

        var initPosX = (-wContWord / 2f) + (widthCardVowel / 2.5f);
        var initPosY = (heightCanvas * -0.32f);

        for (int i = 0; i < vowels.Length; i++)
        {
            CreateVowel(initPosX, initPosY, vowels[i]);
            initPosX += widthCardVowel + spaceCardVowel;
        }
    }

    /// <summary>
    /// Same card setup as CreateConsonant, for one vowel. The correct test compares each blank
    /// character of currentOption.word with l, so a word blanking two different vowels marks two
    /// cards correct.
    /// </summary>
    public void CreateVowel(float posX, float posY, string l, List<RectTransform> rects = null)
    {
        var fI = Instantiate(prefabCardFilled);
        fI.name = "piece_" + l;

        piecesVowelObjects.Add(fI); //Add each letter to destroy in next turns

        SetParent(fI, this.gameObject, false);

        var rFI = fI.GetComponent<RectTransform>();
        rFI.sizeDelta = new Vector2(widthCardVowel, heightCardVowel);
        rFI.localPosition = new Vector2(posX, posY);

        UILetterPiece s = fI.GetComponent<UILetterPiece>();
        s.SetLetter(l);
        s.SetColorPiece(ReviewColorByLetter(l));
        s.canDrag = true;
        s.originalPos = rFI.localPosition;
        s.mainScript = this;
        s.correctOption = false;

        foreach (var pe in currentOption.posVowels)
        {
            // Set up correct option pieces
            if (WelveLorInfo.ReviewLetterAcent(currentOption.word[pe]).ToString().ToUpper() == l)
            {
                handHintFrom = fI.transform;
                s.correctOption = true;
                vowelColor = ReviewColorByLetter(l);
            }
        }

        if (rects != null)
            s.containersToFill = rects;
    }

    /// <summary>
    /// Lays out the word w, one card per character, above the letter row: an empty slot at each
    /// index listed in pe, a fixed blueDark letter elsewhere. Each blank adds a record to
    /// correctsVowels with the expected character and the slot's RectTransform, and the slots are
    /// then linked to the letter cards.
    /// </summary>
    void GenerateWordCards(string w, List<int> pe)
    {
        Debug.Log("<challenge><fill> = GenerateWordCards() " + w);


        float spaceCardWorld;
        widthCardWorld = 0;
        heightCardWorld = 0;
        float initPosX = 0;

        correctsVowels = new List<UILetterPiece>();

        // Words longer than 5 characters get a card size that fits wContWord: width = wContWord /
        // (length + 0.5). Eight characters with wContWord 800 give width ≈ 94.1, height ≈ 141.2,
        // gap ≈ 12.2 and a first centre at about -400 + 37.6 = -362.4.
        if (w.Length > 5)
        {
            widthCardWorld = wContWord / (w.Length + 0.5f);
            heightCardWorld = widthCardWorld * 1.5f;
            spaceCardWorld = (widthCardWorld * 13f / 100f);
            initPosX = (-wContWord / 2f) + (widthCardWorld / 2.5f);
        }
        else
        {
            // Up to 5 characters the word reuses the letter-card size and gap and is centred on 0.
            // With cards 152 wide and gap 19.76, a 3-letter word spans 495.52, so the first centre
            // is -247.76 + 76 = -171.76.
            spaceCardWorld = spaceCardVowel;
            widthCardWorld = widthCardVowel;
            heightCardWorld = heightCardVowel;
            initPosX = (-(w.Length * widthCardWorld + (w.Length - 1) * spaceCardWorld) / 2f) + (widthCardWorld / 2f);
        }

        // The word row sits 22% of the canvas height above centre.
        var initPosY = (heightCanvas * 0.22f);

        var addCardEmpty = false;

        for (int i = 0; i < w.Length; i++)
        {
            /* Check if need add a card or letters */
            GameObject fI = null;

            if (pe.Contains(i))
            {
                addCardEmpty = true;
            }
            else
                addCardEmpty = false;

            if (addCardEmpty)
                fI = Instantiate(prefabCardEmpty);
            else
                fI = Instantiate(prefabCardFilled);

            piecesWordObjects.Add(fI); //Add each letter to destroy in next turns

            SetParent(fI, this.gameObject, false);

            var rFI = fI.GetComponent<RectTransform>();
            rFI.sizeDelta = new Vector2(widthCardWorld, heightCardWorld);
            rFI.localPosition = new Vector2(initPosX, initPosY);

            if (addCardEmpty) //Set up empty pieces
            {
                UILetterPieceEmpty e = fI.GetComponent<UILetterPieceEmpty>();
                // On levels 1 and 2 the slot also stores its character index in position; on the
                // last level it only gets its colour.
                if (numLv != challengeLevels.Length - 1) { 
                    e.SetColor(blueDark);

                    e.position = i;

                } else
                {
                    e.SetColor(blueDark);
                }

                // A UILetterPiece made with new, not found on a GameObject, serves here only as a
                // record of the expected letter and its slot.
                UILetterPiece s = new UILetterPiece();
                s.letter = w[i].ToString();
                s.containerToFill = rFI;
                s.correctOption = true;

                // handHintTo is overwritten for each blank, so the hint points at the word's last
                // slot.
                correctsVowels.Add(s); //List of empty and filled objects

                /* Get container to fill active */
                handHintTo = rFI.transform;
            }
            else //Set up correct pieces
            {
                // Characters that are not blanked are shown as fixed blueDark letters.
                UILetterPiece s = fI.GetComponent<UILetterPiece>();
                s.SetLetter(w[i].ToString());
                s.SetColorPiece(blueDark);
            }

            initPosX += widthCardWorld + spaceCardWorld;
        }

        // Must run after both rows exist, since it pairs these slot records with the cards in
        // piecesVowelObjects.
        SetContainerToFill();
    }

    /// <summary>
    /// Adds each blank slot's RectTransform to the containersToFill list of the letter cards
    /// allowed on it. In vowel activities only a card whose letter equals the slot's character
    /// after WelveLorInfo.ReviewLetterAcent and upper-casing gets it; a word with two blanks of one
    /// vowel gives that card both slots. In consonant activities every card gets every slot, so in
    /// this class only correctOption tells the right card apart.
    /// </summary>
    void SetContainerToFill()
    {
        foreach (var l in correctsVowels)
        {
            for (int i = 0; i < piecesVowelObjects.Count; i++)
            {
                var pair = piecesVowelObjects[i].GetComponent<UILetterPiece>();

                if (!activitySlug.Contains("Consonant"))
                {
                    if (WelveLorInfo.ReviewLetterAcent(l.letter[0]).ToString().ToUpper() == pair.letter)
                    {
                        pair.containersToFill.Add(l.containerToFill);
                    }
                }
                else
                {
                    pair.containersToFill.Add(l.containerToFill);
                }
            }
        }
    }

    /// <summary>
    /// Grid of the counting activity: numRow rows by numColumn columns holding numObjects objects,
    /// set by SetInfoBoxs.
    /// </summary>
    public int numRow;
    public int numColumn;
    public int numObjects;
    public int number;
    /// <summary>
    /// Number of objects CreateMatrix has placed; reset to 0 at its start.
    /// </summary>
    public int remainingObjects;
    /// <summary>
    /// boxsNeedy is the box count of the row being built; boxsEmpty is the number of cells left
    /// empty in a short first row.
    /// </summary>
    public int boxsNeedy;
    public int boxsEmpty;
    /// <summary>
    /// Running x of the next box within a row.
    /// </summary>
    float posBoxX;
    /// <summary>
    /// Running z of the next row.
    /// </summary>
    float posRowZ;
    /// <summary>
    /// Extra spacing between boxes, applied only for 10 to 20 objects.
    /// </summary>
    float spaceBX = 0.3f;
    /// <summary>
    /// Extra spacing between rows for 10 to 20 objects.
    /// </summary>
    float spaceBZ;
    /// <summary>
    /// True until the first row's box count is taken, so only the first row of a partly filled grid
    /// is shortened; SetInfoObjectsInBoxs re-arms it for each grid.
    /// </summary>
    bool firtsRow = true;
    /// <summary>
    /// Object slugs, one of which fills a whole grid; a slug missing from GetScaleByObject and
    /// GetPosYByObject gets their default values.
    /// </summary>
    List<string> objMatrix = new List<string>() { "sheep", "bee", "rabbit", "chair", "carrot", "clock", "frog" };
    /// <summary>
    /// Root of the current grid; Create3DObject destroys it when the next word appears.
    /// </summary>
    private GameObject matrix;
    private GameObject row;
    /// <summary>
    /// SoundsHandler of the grid's first object; takedSound stops later objects from replacing it
    /// and is cleared in Create3DObject.
    /// </summary>
    SoundsHandler soundObj;
    bool takedSound;

    /// <summary>
    /// Builds the counting grid for num objects, 1 to 20. SetInfoObjectsInBoxs picks rows and
    /// columns, then rows are filled along z and boxes left to right, all with one random object
    /// type. Example num 7: a 3 × 3 grid with 2 empty cells. Row 1 gets 1 box at x 0 and rows 2 and
    /// 3 get 3 boxes at x -1, 0, 1, seven in total; the rows sit at z -1, 0.1 and 1.2.
    /// </summary>
    void CreateMatrix(int num)
    {
        remainingObjects = 0;

        SetInfoObjectsInBoxs(num);

        posBoxX = SetInitialPositionX(num);
        posRowZ = SetInitialRowPositionZ(num);

        // Chosen once, so every box in the grid shows the same object.
        string no = GetRandomObject();

        //Create rows
        for (int i = 1; i <= numRow; i++)
        {
            //Name
            row = new GameObject("Row " + i);

            SetPosition(row, 0, posRowZ, 0);
            SetParent(row, matrix, false);

            //Create boxs
            for (int j = 1; j <= boxsNeedy; j++)
            {
                GameObject box = new GameObject();
                box.name = "Box " + j;

                //Object
                var newObj = CreateExperience(no, vfs, null, true);
                // Scale and height offset come from per-object tables. The yaw is a random whole
                // number from -30 to 29, since Random.Range with ints excludes the upper bound.
                float scObject = GetScaleByObject(no);
                float rtObjectY = GetPosYByObject(no);

                // Only the first object's SoundsHandler is kept; its sound is played once the grid
                // is complete.
                if (!takedSound)
                {
                    takedSound = true;
                    soundObj = newObj.GetComponent<SoundsHandler>();
                }

                SetParent(newObj, box, true);
                SetScale(newObj, scObject, scObject, scObject);
                SetPosition(newObj, 0, rtObjectY, 0);
                SetRotation(newObj, 0, Random.Range(-30, 30), 0);

                //Box
                SetScale(box, 1, 1, 1);
                SetPosition(box, posBoxX, 0, 0);
                SetParent(box, row, false);
                // Each box is turned 180 degrees about y, on top of the object's own random yaw.
                SetRotation(box, 0, 180, 0);
                AddAudioSources(box, 1);

                //Sound components
                sounds = GetComponents<AudioSource>();
                // sounds is re-read from this challenge's own AudioSources after each box and
                // routed to the Experience and Character mixers.
                SetAudioMixers(sounds, "Experience", "Character");

                remainingObjects++;

                // For 10 to 20 objects boxes are 1.3 apart instead of 1.
                if (numObjects >= 10 && numObjects <= 20)
                {
                    posBoxX += 1 + spaceBX;
                }
                else
                {
                    posBoxX += 1;
                }
            }

            //Restart position x in first box
            posBoxX = SetInitialPositionX(num);

            // firtsRow is already false here, so the x reset above gives full numColumn rows from
            // now on. Each row advances z by 1, plus spaceBZ for 10 to 20 objects, and then by
            // another 0.10.
            if (numObjects >= 10 && numObjects <= 20)
            {
                //Change position Z
                posRowZ += (1 + spaceBZ);
            }
            else
            {
                //Change position Z
                posRowZ += 1 ;
            }

            posRowZ += 0.10f;
        }

        // After the grid is built, the first object's first sound plays once through a new
        // AudioSource added to that object.
        if (soundObj != null)
        {
            AudioClip firstSound = soundObj.GetSound(0);
            if (firstSound != null)
            {
                AudioSource source = soundObj.gameObject.AddComponent<AudioSource>();
                source.clip = firstSound;
                source.Play();
            }
        }
    }

    /// <summary>
    /// Sets boxsNeedy for the row about to be built and returns the x of its first box. For a
    /// partly filled grid the first call after SetInfoObjectsInBoxs shortens the row to numColumn
    /// minus the empty cells; every other call uses numColumn. For 1 to 6 boxes the start is
    /// -(boxes - 1) / 2, centring unit-spaced boxes on 0, and 0 for more.
    /// </summary>
    public float SetInitialPositionX(int n)
    {
        float posInitialX = 0;

        //Define num boxs by box
        if (isMatrixNotSquare(numObjects) && firtsRow)
        {
            boxsEmpty = (numColumn * numRow) - numObjects;
            boxsNeedy = numColumn - boxsEmpty;
            firtsRow = false;

        }
        else
        {
            boxsNeedy = numColumn;
        }

        switch (boxsNeedy)
        {
            case 1:
                posInitialX = 0f;
                break;
            case 2:
                posInitialX = -0.5f;
                break;
            case 3:
                posInitialX = -1f;
                break;
            case 4:
                posInitialX = -1.5f;
                break;
            case 5:
                posInitialX = -2f;
                break;
            case 6:
                posInitialX = -2.5f;
                break;
            default:
                break;
        }

        // For 10 to 20 objects the start moves 0.3 further left. Example num 15 in a 4 × 4 grid:
        // the first row's 3 boxes sit at -1.3, 0 and 1.3; the other rows' 4 boxes start at -1.8.
        if (numObjects >= 10 && numObjects <= 20)
            posInitialX += (-spaceBX);

        return posInitialX;
    }

    /// <summary>
    /// Returns the z of the first row: -(numRow - 1) / 2 for 1 to 6 rows, 0 otherwise.
    /// </summary>
    public float SetInitialRowPositionZ(int n)
    {
        float posInitialZ = 0;

        switch (numRow)
        {
            case 1:
                posInitialZ = 0f;
                break;
            case 2:
                posInitialZ = -0.5f;
                break;
            case 3:
                posInitialZ = -1f;
                break;
            case 4:
                posInitialZ = -1.5f;
                break;
            case 5:
                posInitialZ = -2f;
                break;
            case 6:
                posInitialZ = -2.5f;
                break;
            default:
                break;
        }

        return posInitialZ;
    }

    /// <summary>
    /// True for the counts whose grid in SetInfoObjectsInBoxs, given as rows × columns, has more
    /// cells than objects: 3 in 2 × 2, 5 in 3 × 2, 7 and 8 in 3 × 3, 10 and 11 in 4 × 3, 13 to 15
    /// in 4 × 4, 17 to 19 in 5 × 4. Counts that fill their grid, such as 6 in 2 × 3, give false.
    /// With SetInitialPositionX this yields exactly num boxes for every num from 1 to 20.
    /// </summary>
    public bool isMatrixNotSquare(int n)
    {
        switch (n)
        {
            case 3:
                return true;
            case 5:
                return true;
            case 7:
                return true;
            case 8:
                return true;
            case 10:
                return true;
            case 11:
                return true;
            case 13:
                return true;
            case 14:
                return true;
            case 15:
                return true;
            case 17:
                return true;
            case 18:
                return true;
            case 19:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Creates a new Matrix root and re-arms firtsRow. For num 1 to 20 it sets rows, columns and
    /// object count and gives the root a position for that count; other values keep the previous
    /// grid numbers.
    /// </summary>
    void SetInfoObjectsInBoxs(int num)
    {
        firtsRow = true;
        matrix = new GameObject("Matrix");

        // This starting position remains only when num falls outside 1 to 20, since every listed
        // case moves the root.
        matrix.transform.localPosition = new Vector3(0, 0.1f, 3.89f);

        switch (num)
        {
            case 1:
                SetInfoBoxs(1, 1, 1, 0.95f);
                SetPosition(matrix, 0, 0.87f, -6.75f);
                break;
            case 2:
                SetInfoBoxs(1, 2, 2, 0.62f);
                SetPosition(matrix, 0, 0.8f, -5.5f);
                break;
            case 3:
                SetInfoBoxs(2, 2, 3, 0.62f);
                SetPosition(matrix, 0, 0.6f, -3.89f);
                break;
            case 4:
                SetInfoBoxs(2, 2, 4, 0.62f);
                SetPosition(matrix, 0, 0.6f, -3.89f);
                break;
            case 5:
                SetInfoBoxs(3, 2, 5, 0.38f);
                SetPosition(matrix, 0, 0.6f, -2.38f);
                break;
            case 6:
                SetInfoBoxs(2, 3, 6, 0.38f);
                SetPosition(matrix, 0, 0.6f, -3.89f);
                break;
            case 7:
                SetInfoBoxs(3, 3, 7, 0.4f);
                SetPosition(matrix, 0, 0.6f, -2.32f);
                break;
            case 8:
                SetInfoBoxs(3, 3, 8, 0.4f);
                SetPosition(matrix, 0, 0.6f, -2.35f);
                break;
            case 9:
                SetInfoBoxs(3, 3, 9, 0.38f);
                SetPosition(matrix, 0, 0.6f, -2.35f);
                break;
            case 10:
                SetInfoBoxs(4, 3, 10, 0.3f);
                SetPosition(matrix, 0, 0.4f, 0.19f);
                break;
            case 11:
                SetInfoBoxs(4, 3, 11, 0.3f);
                SetPosition(matrix, 0, 0.4f, 0.19f);
                break;
            case 12:
                SetInfoBoxs(4, 3, 12, 0.3f);
                SetPosition(matrix, 0, 0.4f, 0.19f);
                break;
            case 13:
                SetInfoBoxs(4, 4, 13, 0.3f);
                SetPosition(matrix, 0, 0.29f, 0.79f);
                break;
            case 14:
                SetInfoBoxs(4, 4, 14, 0.3f);
                SetPosition(matrix, 0, 0.29f, 0.79f);
                break;
            case 15:
                SetInfoBoxs(4, 4, 15, 0.3f);
                SetPosition(matrix, 0, 0.29f, 0.79f);
                break;
            case 16:
                SetInfoBoxs(4, 4, 16, 0.3f);
                SetPosition(matrix, 0, 0.33f, 1.24f);
                break;
            case 17:
                SetInfoBoxs(5, 4, 17, 0.3f);
                SetPosition(matrix, 0, 0.1f, 3.89f);
                break;
            case 18:
                SetInfoBoxs(5, 4, 18, 0.3f);
                SetPosition(matrix, 0, 0.1f, 3.89f);
                break;
            case 19:
                SetInfoBoxs(5, 4, 19, 0.3f);
                SetPosition(matrix, 0, 0.1f, 3.89f);
                break;
            case 20:
                SetInfoBoxs(5, 4, 20, 0.3f);
                SetPosition(matrix, 0, 0.1f, 3.89f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Per-object scale applied to each grid object; unlisted slugs get 1.
    /// </summary>
    float GetScaleByObject(string no)
    {
        switch (no)
        {
            case "sheep":
                return 0.6f;
            case "bee":
                return 0.9f;
            case "rabbit":
                return 0.75f;
            case "chair":
                return 0.8f;
            case "carrot":
                return 0.6f;
            case "clock":
                return 1.2f;
            case "frog":
                return 1.7f;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Per-object height offset inside a box: listed objects get 0 or -0.5, unlisted slugs get 1.
    /// </summary>
    float GetPosYByObject(string no)
    {
        switch (no)
        {
            case "sheep":
                return -0.5f;
            case "bee":
                return -0.5f;
            case "rabbit":
                return -0.5f;
            case "chair":
                return -0.5f;
            case "carrot":
                return 0;
            case "clock":
                return 0;
            case "frog":
                return -0.5f;
            default:
                return 1;
        }
    }

    string GetRandomObject()
    {
        // Any of the seven entries, with equal chance; the int overload of Random.Range never
        // returns objMatrix.Count.
        return objMatrix[Random.Range(0, objMatrix.Count)];
    }

    /// <summary>
    /// Stores the rows, columns and object count that SetInitialPositionX and
    /// SetInitialRowPositionZ read.
    /// </summary>
    void SetInfoBoxs(int nr, int nc, int no, float sc)
    {
        numRow = nr;
        numColumn = nc;
        numObjects = no;
    }

    /* 3D OBJECTS */
    public void Create3DObject(string slug, LOCATION_EXP location, ObjInfo info)
    {
        // Replaces the word's 3D model: the container is emptied and the previous object's sound
        // stopped before anything new is created.
        Debug.Log("<challenge><obj> - Create3DObjec() " + slug + " " + location);

        DestroyChilds(cont3DObject);

        if (audioObject != null && audioObject.isPlaying)
            audioObject.Stop();
        
        // In the counting activity the previous grid is destroyed and takedSound cleared, so the
        // next grid captures a fresh sound.
        if (activitySlug == "LIN_VIS_Vowel_Sequence_Cards_3") //Destroy matrix after correct
        {
            Destroy(matrix);
            takedSound = false;
        }

        objWord = null;
        // Number words load the prefab at info.pathPrefabInApp + "number_" + slug through
        // GetPrefab; bundled and in-app objects come from CreateExperience with vfs. Any other
        // location leaves objWord null, so no transform is applied.
        if (location == LOCATION_EXP.IN_APP_NUMBER)
        {
            string pathPrefab = info.pathPrefabInApp + "number_" + slug;
            objWord = Instantiate(GetPrefab(pathPrefab, "LN")) as GameObject;
        }
        else if (location == LOCATION_EXP.IN_BUNDLE || location == LOCATION_EXP.IN_APP)
        {
            objWord = CreateExperience(slug, vfs, null, false);
        }
        
        if (objWord != null)
        {
            SetParent(objWord, cont3DObject, false);

            // The comparison is case-sensitive; for the exact slug Sun, the hideEarthLayer and
            // showEarthLayer components found in its children are removed.
            if (slug == "Sun")
            {
                /* Destroy earth layer if object is sun */
                hideEarthLayer h = objWord.GetComponentInChildren<hideEarthLayer>();
                if (h != null) Destroy(h);

                showEarthLayer s = objWord.GetComponentInChildren<showEarthLayer>();
                if (s != null) Destroy(s);
            }

            SetPosition(objWord, info.pos.x, info.pos.y, info.pos.z);
            SetScale(objWord, info.sca.x, info.sca.y, info.sca.z);
            SetRotation(objWord, info.rot.x, info.rot.y, info.rot.z);
        }

        // Starts the idle sound, which PlaySoundEffectCurrentOption delays by one second.
        PlaySoundEffectCurrentOption("IDLE");
    }

    /// <summary>
    /// Fires the 3D object's action animation. An Animator is looked for on the object, then in its
    /// children; trigger go is set and both id and type get obj3D.idAnim. The effect sound plays
    /// whether or not an Animator is found; with no object nothing happens.
    /// </summary>
    public void PlayAnimationCurrentOption()
    {
        if(objWord != null)
        {
            animObjWord = objWord.GetComponent<Animator>();

            if (animObjWord == null)
                animObjWord = objWord.GetComponentInChildren<Animator>();

            if (animObjWord != null)
            {
                int idObj = currentOption.obj3D.idAnim;
                animObjWord.SetTrigger("go");
                animObjWord.SetInteger("id", idObj);
                animObjWord.SetInteger("type", idObj);

                PlaySoundEffectCurrentOption("EFFECT"); //Sound effects when action animation active
            }
            else
            {
                Debug.Log("<challenge> - Not have anim");
                PlaySoundEffectCurrentOption("EFFECT"); //Sound effects when action animation active
            }
        }
    }

    /// <summary>
    /// Destroys the word cards from last to first, then starts a new empty list for the next word's
    /// cards.
    /// </summary>
    void DestroyWordPieces()
    {
        for(int i = piecesWordObjects.Count - 1; i >= 0; i--)
        {
            Destroy(piecesWordObjects[i]);
        }
        piecesWordObjects = new List<GameObject>();
    }

    /// <summary>
    /// Unity removes destroyed objects only after the current frame's update, so starting a new
    /// list keeps SetContainerToFill, run in the same frame by SetNewWord, from linking slots to
    /// cards about to vanish.
    /// </summary>
    void DestroyVowelPieces()
    {
        for (int i = piecesVowelObjects.Count - 1; i >= 0; i--)
        {
            Destroy(piecesVowelObjects[i]);
        }
        piecesVowelObjects = new List<GameObject>();
    }

    /// <summary>
    /// Plays a sound of the current object through audioObject, looking clips up through the
    /// SoundsHandler on objWord's root. IDLE plays one name from sounds3D.soundsIdle after 1
    /// second; EFFECT plays sounds3D.soundAnim at once. Words without sounds3D, and IDLE for words
    /// without soundsIdle, play nothing; other type strings are ignored.
    /// </summary>
    public void PlaySoundEffectCurrentOption(string type)
    {
        Debug.LogWarning("<challenge> - PlaySoundEffectCurrentOption() " + type);

        if (currentOption.sounds3D != null) //If the experience have inspector
        {
            if(type == "IDLE")
            {
                if (currentOption.sounds3D.soundsIdle != null) // If have idle sounds
                {
                    int randomAudio = currentOption.sounds3D.soundsIdle.Count;
                    string pathSelected = "";

                    Debug.LogWarning("<challenge> - PlaySoundEffectCurrentOption() TRYING soundsHandler for IDLE");
                    
                    soundsHandler = objWord.GetComponent<SoundsHandler>();

                    if (soundsHandler != null)
                    {
                        if(randomAudio > 1)
                        {
                            // Any index from 0 to Count - 1; with two idle names, 0 or 1.
                            var random = Random.Range(0, randomAudio);
                            pathSelected = currentOption.sounds3D.soundsIdle[random];
                        }
                        else
                        {
                            pathSelected = currentOption.sounds3D.soundsIdle[0];
                        }
                        
                        Debug.Log("<challenge> - path: " + pathSelected);
                        audioObject.clip = soundsHandler.GetSound(pathSelected);
                    }

                    if (audioObject.clip != null)
                    {
                        audioObject.PlayDelayed(1f);
                    }
                    else
                    {
                        Debug.Log("<challenge> - Clip null");
                    }
                }

            }
            else if (type == "EFFECT")
            {
                var pathSelected_ = "";

                Debug.LogWarning("<challenge> - PlaySoundEffectCurrentOption() TRYING soundsHandler for EFFECT");

                soundsHandler = objWord.GetComponent<SoundsHandler>();

                if (soundsHandler != null)
                {
                    pathSelected_ = currentOption.sounds3D.soundAnim;
                    Debug.Log("<challenge> - path: " + pathSelected_);
                    audioObject.clip = soundsHandler.GetSound(pathSelected_);
                }

                if (audioObject.clip != null)
                {
                    audioObject.Play();
                }
                else
                {
                    Debug.Log("<challenge> - Clip null");
                }
            }
        }
    }

    /// <summary>
    /// Maps a card letter to one of the five inspector colours. Vowels each get their own colour;
    /// consonants reuse them: M and T blue, P yellow, S green, L red, B purple. Any other string,
    /// including lower-case letters, returns a default Color().
    /// </summary>
    public Color ReviewColorByLetter(string c)
    {
        switch (c)
        {
            case "A":
                return blue;
            case "E":
                return yellow;
            case "I":
                return green;
            case "O":
                return red;
            case "U":
                return purple;

            case "M":
                return blue;
            case "P":
                return yellow;
            case "S":
                return green;
            case "L":
                return red;


            case "B":
                return purple;

            case "T":
                return blue; ;
        }
        return new Color();
    }

    //for word pieces
    [HeaderAttribute("Colours Vowels")]
    public Color blue;
    /// <summary>
    /// Letter colours are assigned in the inspector and shared by vowels and consonants through
    /// ReviewColorByLetter.
    /// </summary>
    public Color green;
    public Color yellow;
    public Color red;
    public Color purple;

    /// <summary>
    /// blueDark colours the word's fixed letters and its empty slots.
    /// </summary>
    [HeaderAttribute("Colours Normal")]
    public Color blueDark;

    /// <summary>
    /// Colour of the last correct letter card, set in CreateVowel or CreateConsonant.
    /// </summary>
    [HideInInspector] public Color vowelColor;
    /// <summary>
    /// Current word's 3D object, set by Create3DObject and read by the animation and sound methods.
    /// </summary>
    GameObject objWord;
    Animator animObjWord;

    //Words and columns
    List<GameObject> piecesWordObjects;
    /// <summary>
    /// Cards of the letter row, vowels or consonants alike. SetContainerToFill links them to slots
    /// and DestroyVowelPieces removes them between words.
    /// </summary>
    List<GameObject> piecesVowelObjects;
}
