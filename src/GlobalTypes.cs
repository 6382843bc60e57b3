/*
 * Declares shared enums, two serializable data structs and two small interfaces that the rest of
 * the program uses as a common vocabulary; nothing here holds state or runs logic. Enum members
 * without explicit values are numbered from zero in declaration order. Reordering, inserting or
 * removing a member therefore changes the integer behind every later member, and with it the
 * meaning of any stored or serialized value. Several enums reuse the same member names at
 * different positions, so converting between them by integer does not keep the name.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ACCESS_WINDOWS_MODE
{
    Menu,
    PlayMore,
}

public enum APPMODE
{
    TRIAL,
    COMPLETED,
    HOME,
    APP_INFO,
}

/// <summary>
/// NULL is the first member (0), so a field of this type that was never assigned reads as NULL.
/// </summary>
public enum APPTYPE
{
    NULL,
    WELVELOR,
    CX,
    JA,
    AP,
    AFLA,
    CALBENIX,
}

/// <summary>
/// Unlike APPTYPE, NULL here is the fourth member with value 3, so default(ARDISPLAY) and a fresh
/// field are CUBES, not NULL.
/// </summary>
public enum ARDISPLAY
{
    CUBES,
    BOOKS,
    CALBENIX,
    NULL,
    ASL,
}

/// <summary>
/// CICO is 16 here but 31 in CXMODE, so casting the number from one enum to the other does not land
/// on the same name.
/// </summary>
public enum ARTELMODE
{
    NULL,
    APLA1,
    APLA2,
    APLA3,
    ATEM1,
    ATEM2,
    ATEM3,
    ACOL1,
    AMAR1,
    ABLO1,
    ADIV1,
    ABAS1,
    AFUN1,
    ASTI1,
    AROM1,
    ASET1,
    CICO,
}

/// <summary>
/// Serializable lets Unity's serializer read and write its public fields; being a struct, it is
/// copied on assignment, so changing an element read from a List&lt;AbItem&gt; changes only that
/// copy until it is stored back.
/// </summary>
[System.Serializable]
public struct AbItem
{
    public string assetBundle;
    public string versionHashStr;
    public uint crc;
    /// <summary>
    /// A long, so sizes above int.MaxValue (about 2 GB) still fit.
    /// </summary>
    public long size;
    public string fileName;
}

public enum ActionResult
{
    Success,
    Error,
    AuthenticationError,
    UnknownError,
    NeedsConfirmation,
    SessionCapacityFull,
    AccountNeedsActivation,
    Maintenance,
}

/// <summary>
/// Pairs a language code with a clip and is Serializable so arrays of it can be filled in the
/// Inspector; finding the entry for a given lang_code is left to whoever holds the array.
/// </summary>
[System.Serializable]
public struct AudioClipI18N
{
    public string lang_code;
    public AudioClip clip;
}

/// <summary>
/// CAL11 is 20 here, 11 in CXMODE and 18 in ITEMS, so mapping between these enums has to go by name
/// (for example Enum.Parse on ToString()) rather than by casting the number.
/// </summary>
public enum BOOK_CX
{
    GCX,
    TLN1,
    TLN2,
    LNN1,
    LNN2,
    BN3,
    ALL_CX,
    JGBS,
    JBBB,
    JGBP,
    JGGS,
    JGDC,
    JBBS,
    JGBC,
    JBPP,
    JCS1,
    JCS2,
    JCS3,
    CICP,
    CIJCS,
    CAL11,
    CAL12,
    CAL20,
    VAL1,
    CICAL,
    CAL11S,
    CAL12S,
    CAL20S,
    FSC45,
    FSC56,
    CAL30,
    CAL40,
    TLN3,
    LNN3,
    FSC45_T2,
    FSC56_T2,
    CAL30S,
    CAL40S,
}

public enum CASE_ACTIVATION
{
    SIGN_UP,
    ACTIVATION,
}

public enum CATEGORY_ACTIVITY
{
    NULL,
    UPPER,
    LOWER,
    NUMBER,
    SHAPE,
}

public enum CURSIVE_FORM
{
    VOWELS,
    CONSONANTS,
}

public enum CURSIVE_LETTER
{
    UPPER,
    LOWER,
}

/// <summary>
/// The leading NULL shifts shared names against BOOK_CX: TLN1 is 1 there but 2 here.
/// </summary>
public enum CXMODE
{
    NULL,
    CICP,
    TLN1,
    TLN2,
    LNN1,
    LNN2,
    BN3,
    JCS1,
    JCS2,
    JCS3,
    CIJCS,
    CAL11,
    CAL12,
    CAL20,
    VAL1,
    CICAL,
    QUADAVIK,
    CIMX,
    CAL11S,
    CAL12S,
    CAL20S,
    FSC45,
    FSC56,
    CAL30,
    CAL40,
    TLN3,
    LNN3,
    FSC45_T2,
    FSC56_T2,
    CAL30S,
    CAL40S,
    CICO,
}

public enum CompanionType
{
    Normal,
    Naturalistic,
    Linguistic,
    Kinesthetic,
    Musical,
    Visual,
    Logical,
    Oldman,
    Beach,
    Sleepy,
    Skate,
    Girl,
    None,
}

public enum ConnectivityError
{
    NO_INTERNET,
    AB_NOT_FOUND,
}

public enum DIMENTION_CX
{
    SSI,
    SII,
    SIF,
    SIM,
    MSI,
    SIV,
    SFV,
    SVO,
    SIC,
    SFC,
    SMC,
    SSO,
    MFO,
    IFO,
    SFO,
    AFO,
    MFV,
}

/// <summary>
/// _NULL is 0, the value of an unset field.
/// </summary>
public enum ENTRY_DEEPLINK
{
    _NULL,
    OPEN_BOOK,
}

public enum Ecosystem
{
    SAVANNA,
    POLAR,
    JUNGLE,
    MARINE,
    DESERT,
}

public enum EmotionType
{
    POSITIVE,
    NEGATIVE,
}

public enum FaceExpression
{
    HAPPY,
    SAD,
    ANGRY,
    SURPRISED,
    FEAR,
    DISGUSTED,
}

public enum FolderDrawOption
{
    NA,
    REDCAP,
    MASTERPIECES,
    CALBENIX_ANIMALS,
    CALBENIX_DINOSAURS,
    CALBENIX_FARM,
    CALBENIX_ORIGINPEOPLE,
    FreeMode,
}

/// <summary>
/// Options come back as an IEnumerable, so callers that need a count or indexing must materialize
/// the sequence first.
/// </summary>
public interface IChallengeOptionData
{
    IEnumerable<ElementData> GetOptionsData();
}

public enum IDOptionOxygen
{
    collected_in_time,
}

/// <summary>
/// One string id per option; the interface itself sets no uniqueness or null rule for it.
/// </summary>
public interface IExclusionOption
{
    string GetExclusionId();
}

public enum INFO_PREVIEW
{
    WELVELOR,
    CX,
    AFLA,
    JH,
    NULL,
}

public enum INPUT_CODE_POS
{
    I1,
    I2,
    I3,
}

public enum INTELLIGENCE
{
    LIN,
    MAT,
    KIN,
    NAT,
    MUS,
    VIS,
    INTER,
    INTRA,
}

public enum ITEMS
{
    WelveLor,
    TLN1,
    TLN2,
    LNN1,
    LNN2,
    BN3,
    JCS1,
    JCS2,
    JCS3,
    APLA1,
    APLA2,
    APLA3,
    ATEM1,
    ATEM2,
    ATEM3,
    ACOL1,
    AMAR1,
    ABLO1,
    CAL11,
    CAL12,
    CAL20,
    VAL1,
    ADIV1,
    ABAS1,
    AFUN1,
    ASTI1,
    AROM1,
    ASET1,
    CAL11S,
    CAL12S,
    CAL20S,
    FSC45,
    FSC56,
    CAL30,
    CAL40,
    TLN3,
    LNN3,
    CAL30S,
    CAL40S,
}

public enum LERP_TYPE
{
    LINEAR,
    EASE_IN,
    EASE_OUT,
    EXPONENTIAL,
    SMOOTHSTEP,
    SMOOTHERSEP,
}

public enum LOCATION_EXP
{
    IN_BUNDLE,
    IN_APP,
    IN_APP_NUMBER,
}

public enum MusicalInstrumentType
{
    WIND,
    STRINGS,
    KEYS,
    PERCUSSION,
}

public enum PLEIQMODE
{
    NULL,
    CUBES,
    REDCAP,
}

/// <summary>
/// Null is last (value 5), so default(WELVELOR_TYPE) is Cubes.
/// </summary>
public enum WELVELOR_TYPE
{
    Cubes,
    Paper,
    Digital,
    Bravefen,
    Calbenix,
    Null,
}

public enum STATUS_LICENSE
{
    ACTIVED,
    EXPIRED,
    TO_EXPIRED,
    NEVER_USED,
}

public enum ScreenPositions
{
    TOP,
    BOTTOM,
    LEFT,
    RIGHT,
}

/// <summary>
/// Renaming a member changes its ToString text and any lookup by name, while its number stays; egg
/// and Huevo are separate members with their own numbers.
/// </summary>
public enum SightWordSelectorES
{
    blue,
    green,
    orange,
    purple,
    red,
    yellow,
    brown,
    coffee,
    pink,
    crayon,
    box,
    street,
    bus,
    tail,
    propeller,
    wings,
    homeplate,
    goal,
    hoop,
    goalpost,
    net,
    water,
    fish,
    snout,
    blowhole,
    dorsalfin,
    flippers,
    flukes,
    tree,
    rock,
    root,
    ears,
    tusks,
    trunk,
    pot,
    wateringcan,
    soil,
    petals,
    roots,
    leaves,
    stamen,
    casebox,
    musicsheet,
    strings,
    musicalnotes,
    pathway,
    vane,
    door,
    roof,
    window,
    sand,
    palm,
    chair,
    coconut,
    trunk_wood,
    footprint,
    paws,
    karategi,
    tatami,
    belt,
    flower,
    branch,
    caterpillar,
    prehensiletail,
    crest,
    eyes,
    toes,
    tablecloth,
    hat,
    wand,
    egg,
    Huevo,
    branches,
    neck,
    feathers,
    beak,
    claws,
    keyboard,
    pipe,
    pedal,
    moon,
    crust,
    mantle,
    outercore,
    innercore,
    windmill,
    crop,
    horse,
    spear,
    plating,
    arms,
    legs,
    head,
    buttons,
    armor,
    solarsystem,
    mercury,
    venus,
    earth,
    mars,
    jupiter,
    saturn,
    neptune,
    uranus,
    comet,
    photosphere,
    convectivezone,
    radiativezone,
    core,
    flare,
    solarspot,
    coral,
    anemone,
    polyp,
    algae,
    shell,
    sponges,
    clouds,
    rainbow,
    hooves,
    horn,
    crater,
    chamber,
    magma,
    lava,
    ash,
    vent,
    buoys,
    mast,
    sail,
    board,
    notes,
    bars,
    mallet,
    snow,
    bonfire,
    cave,
    feet,
    river,
    tractor,
    waterwell,
    barn,
    electronicbillboard,
    gondola,
    rudder,
    engine,
    stem,
    leg,
    flipper,
    buoy,
    wing,
    chick,
    block,
    rain,
    cloud,
    leaf,
    sheetmusic,
    mud,
    paw,
    spots,
    mane,
    twig,
    ocean,
    continent,
    purple_cx,
}

/// <summary>
/// None is 0, so an unset Swipe reads as no swipe; the eight directions follow it.
/// </summary>
public enum Swipe
{
    None,
    Up,
    Down,
    Left,
    Right,
    UpLeft,
    UpRight,
    DownLeft,
    DownRight,
}

public enum TYPE_ACTIVITY
{
    CHALLENGE,
    STORY,
    RESOURCE,
    NOT_CONTENT,
}

public enum TYPE_EXP
{
    LETTER,
    NUMBER,
    SYMBOL,
}

public enum TYPE_FUCTION_ACCOUT
{
    EMPTY,
    SWICTH_MODE_AR,
    SYNCHRO,
    LANGUAGE,
    BREAK_TIME,
    LOGOUT,
    CONTENT,
    FAQ,
    TUTORIAL,
    VERSION,
    COUNTRY,
    RATE_APP,
    LICENSE,
    NOTIFICATIONS,
    ELIMINATE,
    CONTINUE_ACTIVITY,
    ROLE,
}

public enum TYPE_GRID
{
    TracingUp,
    TracingLow,
    TracingCursiveUp,
    TracingCursiveLow,
    TracingNumbers,
    TracingShapes,
    SpaceLetters,
    Other,
    TracingCursiveUpLow,
    TracingScriptUpLow,
}

public enum TYPE_ITEM_ACCOUT
{
    HEADER,
    ITEM_NORMAL,
    ITEM_EXTEND,
    ITEM_TITLE,
    ITEM_EXTEND_DOUBLE,
}

public enum TYPE_LETTER_EXP
{
    LETTER,
    SYLLABLES,
}

public enum TYPE_PROGRESS
{
    WELVELOR,
    CX,
}

public enum TYPE_PROGRESS_PARAM
{
    TOTAL_TIME,
    BOOK_MORE_USED,
    BOOK_LESS_USED,
    TOTAL_HOURS_PRATICED,
    ACTIVITIES_COMPLETED,
}

public enum Tags
{
    COMPANION,
    LETTER,
    DRAGGING_OBJ,
    DynamicObject,
    Extra,
    Untagged,
    Citizen,
    CompanionWheelchair,
}

public enum TimeOfDay
{
    Day,
    Night,
}

public enum TypeTemplateOption
{
    NEW,
    SINGLE_DRAW,
    FOLDER_DRAW,
}

public enum WORD_FROM
{
    TEXT_CHARACTERS,
    TEXT_WORD,
}

public enum WasteId
{
    BICYCLE_RING,
    DIAPER,
    PLASTIC_BAG,
    PLASTIC_FISH_NET,
    SANDAL,
}

public enum WasteType
{
    GLASS,
    PLASTIC,
    METAL,
    ORGANIC,
    PAPER,
}

/// <summary>
/// Identifiers cannot begin with a digit, so both members carry a leading underscore, and ToString
/// returns it too.
/// </summary>
public enum WorldPerspective
{
    _2D,
    _3D,
}

public enum caseQuestionStory
{
    MULTIPLE_TEXT,
    MULTIPLE_IMG,
    ORDER,
}
