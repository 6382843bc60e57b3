using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using UnityEngine.Networking;
using Vuforia;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class WelveLorInfo : MonoBehaviour
{
    public UIAllDataResources dataResources;
    public AccessInfo accessInfo;
    public HubAccessActivities HubAccessActivities;
    public CalbenixPetsInfo petsInfo;

    public static string URL_CARDS_RESOURCES_IMGS = "https://assets-dev.example/Assets/Resources/";
    public static string URL_CARDS_JA_IMGS = "https://assets-dev.example/Assets/Resources/Jhadainha/";
    public static string URL_CARDS_EXP_IMGS = "https://assets-dev.example/Assets/Resources/Collection/";
    public static string URL_COVERS_CX_IMGS = "https://assets.example/Assets/Covers/CX/";
    public static string URL_COVERS_AFLA_IMGS = "https://assets.example/Assets/Covers/AFLA/";
    public static string URL_TUTORIALS_IMGS = "https://assets.example/Assets/Tutorial/";
    public static string URL_TRIAL_SHELF_IMGS = "https://assets.example/Assets/Trial/Shelf/";
    public static string URL_TRIAL_SHELF_PREVIEW_IMGS = "https://assets.example/Assets/Trial/ShelfPreview/";
    public static string URL_TRACKABLES_CALBENIX_IMGS = "https://assets.example/Assets/Trackables/CALBENIX/";
    public static string URL_PETS_CALBENIX_IMGS = "https://assets.example/Assets/Pets/Calbenix/";

    public static Dictionary<string, List<string>> expByLetter;
    private static Dictionary<string, List<string>> expByLetterPrimary = new Dictionary<string, List<string>>();
    private static Dictionary<string, List<string>> expByLetterSecondary = new Dictionary<string, List<string>>();
    private static Dictionary<string, List<string>> expByLetterForES = new Dictionary<string, List<string>>();
    private static Dictionary<string, List<string>> expByLetterForEN = new Dictionary<string, List<string>>();
    private static Dictionary<string, List<string>> expByLetterForPT = new Dictionary<string, List<string>>();

    public static Dictionary<string, string> environmentMap = new Dictionary<string, string>()
    {
        {"lion", "elephant"},
        {"camel", "elephant"},
        {"dinosaur", "elephant"},
        {"gorilla", "elephant"},
        {"crocodile", "jaguar"},
        {"ludo", "xylophone"},
        {"monkey", "jaguar"},
        {"cow", "hippopotamus"}
    };

    public static string namePackageAndroid = "com.welvelor.welvelor";

    public static float screenWidth;
    public static float screenHeight;

    public static bool camFrontActived;
    public static bool camFrontChallengeActived;
    public static bool langChanged;
    public static GameObject spaceBackground;
    public static GameObject generalLights;

    private static Dictionary<char, Color> color_letter_D = new Dictionary<char, Color>();
    private static Dictionary<int, Color> color_number_D = new Dictionary<int, Color>();

    static Color[] colors = new Color[] {
        new Color32(22, 204, 144, 255),
        new Color32(241, 195, 0, 255),
        new Color32(247, 69, 44, 255)
    };

    public static string[] keysIntelligences = {
        "LIN", "MAT", "NAT", "VIS", "MUS", "KIN", "INTER", "INTRA"
    };

    //NEW COLORS EXPERIENCES
    public static PleIQColor yellow;    //LIN
    public static PleIQColor green;     //KIN
    public static PleIQColor orange;    //VIS
    public static PleIQColor red;       //MAT
    public static PleIQColor blue;      //MUS
    public static PleIQColor purple;    //NAT
    public static PleIQColor pink;
    public static PleIQColor grey;
    public static PleIQColor dark_grey;
    public static PleIQColor green_light;
    public static PleIQColor red_light;
    public static List<PleIQColor> colorListAvatars;

    //NEW COLORS INTELLIGECES
    public static Color linguisticColor, logicColor, naturalisticColor, visualColor, musicalColor, kinestheticColor, intrapersonalColor, interpersonalColor;

    private static Dictionary<int, int> shapeSides = new Dictionary<int, int>();
    public static char[] letters_EN = {
        'A','B','C','D','E','F','G','H','I','J','K','L','M',
        'N','O','P','Q','R','S','T','U','V','W','X','Y','Z'};

    public static char[] letters_ES = {
        'A','B','C','D','E','F','G','H','I','J','K','L','M',
        'N','Ñ','O','P','Q','R','S','T','U','V','W','X','Y','Z'};

    public static char[] letters_PT = {
        'A','B','C','D','E','F','G','H','I','J','K','L','M',
        'N','O','P','Q','R','S','T','U','V','W','X','Y','Z'
    };

    public static int[] numbers = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
    public static int[] shapes = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
    [HideInInspector] public static bool hubMode = false;

    public const string USER_TYPE = "USER_TYPE"; //PARENT - SCHOOL - "" DEMO
    public const string LEVEL_SET = "LEVEL_SET"; //LEVEL OF SCHOOL
    public const string COURSE_SET = "COURSE_SET"; //COURSE OF SCHOOL
    public const string CHILD_SET = "CHILD_SET"; //slug of child
    public const string CAMERA_MODE = "CAMERA_MODE";

    public const string LOGGED_USER = "LOGED_USER";
    public const string PRE_LOGIN_USER = "PRE_LOGIN_USER";
    public const string LANGUAGE = "LANGUAGE";
    public const string SOUND_BACKGROUND = "SOUND_BACKGROUND";
    public const string BREAK_TIME_ACTIVED = "BREAK_TIME_ACTIVED";
    public const string CONTINUE_ACTIVITY_ACTIVED = "CONTINUE_ACTIVITY_ACTIVED";
    public const string SIGHT_WORD = "SIGHT_WORD";
    public const string FIRST_OPEN = "FIRST_OPEN";
    public const string MODE_AR = "MODE_AR";
    public const string MODE_CX = "MODE_CX";
    public const string MODE_CX_SECONDARY = "MODE_CX_SECONDARY";
    public const string MODE_CALBENIX = "MODE_CALBENIX";
    public const string MODE_CALBENIX_SECONDARY = "MODE_CALBENIX_SECONDARY";
    public const string MODE_PQ = "MODE_PQ";
    public const string MODE_APP = "MODE_APP";
    public const string TYPE_APP = "TYPE_APP";
    public const string TRIAL_PASS = "TRIAL_PASS";
    public const string TRIAL_PASS_PREVIEW = "TRIAL_PASS_PREVIEW";
    public const string COUNTRY = "COUNTRY";
    public const string CHECK_VERSION_TIMES = "CHECK_VERSION_TIMES";
    public const string CHECK_VERSION = "CHECK_VERSION";
    public const string ROLE_PROFILE_SIGNUP = "ROLE_PROFILE_SIGNUP";

    public const string SELECTED_MODE_APP = "SELECTED_MODE_APP";

    //FIRSTTIMES
    public const string FIRSTTIME_CONTENT_VIEW = "FIRSTTIME_CONTENT_VIEW_1";
    public const string FOCUS_B1PS = "FOCUS_B1PS";
    public const string FOCUS_B2WA = "FOCUS_B2WA";

    //NOTIFICATIONS
    public const string NOTIFICATION_FIRST_TIME = "NOTIFICATION_FIRST_TIME";

    //SCREEN TIME
    public const string SCREEN_TIME = "SCREEN_TIME";//STAR_TIME
    public const string SCREEN_TIME_LIMIT = "SCREEN_TIME_LIMIT"; //STOP_TIME
    public const string RATE_SKIP = "RATE_SKIP";
    public const string RATE_READY = "RATE_READY";
    public const string RATE_DISABLED = "RATE_DISABLED";
    public const string RATE_LAST_VALUE = "RATE_LAST_VALUE";

    public static ACCESS_WINDOWS_MODE accessWindowsMode;


    //CHALLENGE - App
    public const string IN_BREAK_TIME = "IN_BREAK_TIME";
    public static bool IN_BREAK_TIME_APP = false;
    public const string SECONDS_TIMER = "SECONDS_TIMER"; //TIME COUNT IF LESS THAT 20 MIN CONTINUE IN BREAK TIME DONT BE REDIRECTED TO APP
    public static int SECONDS_TIMER_APP;

    public static string USER_TYPE_APP;
    public static string LEVEL_SET_APP;
    public static string COURSE_SET_APP;
    public static string CHILD_SET_APP;
    public static string COUNTRY_APP;

    [HideInInspector] public string LANGUAGE_APP;
    [HideInInspector] public bool SOUND_BACKGROUND_APP;
    [HideInInspector] public bool SIGHT_WORD_APP;
    [HideInInspector] public string CAMERA_MODE_APP;
    public static bool haveInternet;
    public static bool haveSyncro;
    [HideInInspector] public bool changeStatusCamera;

    private bool requestTrackerManager;
    private bool forStatus;

    public static WelveLorInfo instance;
    public static bool welvelorInfoReady;
    public static bool firstTimeOpenApp; //GENERAL
    public static bool fromChallenge; //FIRSTTIME DE CONTENIDO DE CHALLENGE

    public static bool openedCameraFistTime = true;
    public static bool needDetectLanguageByEmpty; //check if first execution for auto detect language

    public static string currentPrimaryLang;
    public static string currentSecondaryLang;

    private string c11 = "https://store.example/products/codigo-de-renovacion-licencia-caligrafia-1ro-basico-1er-semestre";
    private string c12 = "https://store.example/products/codigo-de-renovacion-licencia-caligrafia-1ro-basico-2do-semestre";
    private string c20 = "https://store.example/products/codigo-de-renovacion-licencia-caligrafia-2do-basico";
    private string jcs = "https://store.example/products/codigo-de-renovacion-licencia-jugando-con-los-sonidos";
    private string c11s = "https://store.example/products/codigo-de-renovacion-licencia-caligrafia-script-1ro-basico-1er-semestre";
    private string c12s = "https://store.example/products/codigo-de-renovacion-licencia-caligrafia-script-1ro-basico-2do-semestre";
    private string c20s = "https://www.store.example/products/codigo-de-renovacion-licencia-script-caligrafia-2do-basico";
    private string baseUrlStore = "https://store.example";

    private void SetDictionariesExperiencesES()
    {
        expByLetterForES["A"] = new List<string> { "airplane" };
        expByLetterForES["B"] = new List<string> { "ball" };
        expByLetterForES["C"] = new List<string> { "house", "colour" , "camel", "crocodile"};
        expByLetterForES["D"] = new List<string> {"dolphin"};
        expByLetterForES["E"] = new List<string> { "elephant", "star" };
        expByLetterForES["F"] = new List<string> { "flower" };
        expByLetterForES["G"] = new List<string> { "guitar_ar" };
        expByLetterForES["H"] = new List<string> { "hippopotamus" };
        expByLetterForES["I"] = new List<string> { "island" };
        expByLetterForES["J"] = new List<string> { "jaguar" };
        expByLetterForES["K"] = new List<string> { "karate" };
        expByLetterForES["L"] = new List<string> { "lizard_ar", "lion" };
        expByLetterForES["M"] = new List<string> { "magic" };
        expByLetterForES["N"] = new List<string> { "nest" };
        expByLetterForES["Ñ"] = new List<string> { "nnandu" };
        expByLetterForES["O"] = new List<string> { "organ" };
        expByLetterForES["P"] = new List<string> { "planet" };
        expByLetterForES["Q"] = new List<string> { "quixote" };
        expByLetterForES["R"] = new List<string> { "robot" };
        expByLetterForES["S"] = new List<string> { "sun" };
        expByLetterForES["T"] = new List<string> { "turtle" };
        expByLetterForES["U"] = new List<string> { "unicorn" };
        expByLetterForES["V"] = new List<string> { "volcano" };
        expByLetterForES["W"] = new List<string> { "windsurf" };
        expByLetterForES["X"] = new List<string> { "xylophone" };
        expByLetterForES["Y"] = new List<string> { "yeti" };
        expByLetterForES["Z"] = new List<string> { "zeppelin" };
    }

    private void SetDictionariesExperiencesEN()
    {
        expByLetterForEN["A"] = new List<string>() { "airplane" };
        expByLetterForEN["B"] = new List<string>() { "ball" };
        expByLetterForEN["C"] = new List<string>() {"colour","camel", "crocodile" };
        expByLetterForEN["D"] = new List<string>() {"dolphin"};
        expByLetterForEN["E"] = new List<string>() { "elephant" };
        expByLetterForEN["F"] = new List<string>() { "flower" };
        expByLetterForEN["G"] = new List<string>() { "guitar_ar" };
        expByLetterForEN["H"] = new List<string>() { "house", "hippopotamus" };
        expByLetterForEN["I"] = new List<string>() { "igloo", "island" };
        expByLetterForEN["J"] = new List<string>() { "jaguar" };
        expByLetterForEN["K"] = new List<string>() { "karate" };
        expByLetterForEN["L"] = new List<string>() { "lizard_ar", "lion" };
        expByLetterForEN["M"] = new List<string>() { "magic" };
        expByLetterForEN["N"] = new List<string>() { "nest" };
        expByLetterForEN["Ñ"] = new List<string>() { "nnandu" };
        expByLetterForEN["O"] = new List<string>() { "organ" };
        expByLetterForEN["P"] = new List<string>() { "planet" };
        expByLetterForEN["Q"] = new List<string>() { "quixote" };
        expByLetterForEN["R"] = new List<string>() { "robot" };
        expByLetterForEN["S"] = new List<string>() { "sun" };
        expByLetterForEN["T"] = new List<string>() { "turtle" };
        expByLetterForEN["U"] = new List<string>() { "unicorn" };
        expByLetterForEN["V"] = new List<string>() { "volcano" };
        expByLetterForEN["W"] = new List<string>() { "windsurf" };
        expByLetterForEN["X"] = new List<string>() { "xylophone" };
        expByLetterForEN["Y"] = new List<string>() { "yeti" };
        expByLetterForEN["Z"] = new List<string>() { "zeppelin" };
    }

    private void SetDictionariesExperiencesPT()
    {
        expByLetterForPT["A"] = new List<string>() { "airplane" };
        expByLetterForPT["B"] = new List<string>() { "ball" };
        expByLetterForPT["C"] = new List<string>() { "colour", "home" };
        expByLetterForPT["D"] = new List<string>() {"camel"};
        expByLetterForPT["E"] = new List<string>() { "elephant", "nnandu" };
        expByLetterForPT["F"] = new List<string>() { "flower" };
        expByLetterForPT["G"] = new List<string>() { "dolphin" };
        expByLetterForPT["H"] = new List<string>() {"hippopotamus"};
        expByLetterForPT["I"] = new List<string>() { "island" };
        expByLetterForPT["J"] = new List<string>() {"crocodile"};
        expByLetterForPT["K"] = new List<string>() {"karate"};
        expByLetterForPT["L"] = new List<string>() { "lizard_ar", "lion" };
        expByLetterForPT["M"] = new List<string>() { "magic" };
        expByLetterForPT["N"] = new List<string>() { "nest" };
        expByLetterForPT["Ñ"] = new List<string>();
        expByLetterForPT["O"] = new List<string>() { "jaguar", "organ" };
        expByLetterForPT["P"] = new List<string>() { "planet" };
        expByLetterForPT["Q"] = new List<string>() { "quixote" };
        expByLetterForPT["R"] = new List<string>() { "robot" };
        expByLetterForPT["S"] = new List<string>() { "sun" };
        expByLetterForPT["T"] = new List<string>() { "turtle" };
        expByLetterForPT["U"] = new List<string>() { "unicorn" };
        expByLetterForPT["V"] = new List<string>() { "guitar", "volcano" };
        expByLetterForPT["W"] = new List<string>() { "windsurf" };
        expByLetterForPT["X"] = new List<string>() { "xylophone" };
        expByLetterForPT["Y"] = new List<string>() { "yeti" };
        expByLetterForPT["Z"] = new List<string>() { "zeppelin" };
    }

    public static string GetLettersPatternsUppercasePath()
    {
        return "Challenges/Patterns/Letters/Letters Uppercase/";
    }

    public static string GetLettersPatternsLowercasePath()
    {
        return "Challenges/Patterns/Letters/Letters Lowercase/";
    }

    public static string GetNumbersPatternsPath()
    {
        return "Challenges/Patterns/Numbers/";
    }

    public static string GetShapesPatternsPath()
    {
        return "Challenges/Patterns/Shapes/";
    }

    public static string GetNumbersCardsImagesPath()
    {
        return "Images/Challenges/Cards/Numbers/";
    }

    public static string GetWordsCardsImagesPath()
    {
        return "AssetBundle/Cards/Letters/";
    }

    public static string GetSymbolsCardsImagesPath() { return "Images/Challenges/Cards/Symbols/"; }

    public static string GetLogoActivitiespath()
    {
        return "Images/Logos Activities/";
    }

    /// <summary>
    /// Enforces a single surviving instance across scene loads. The duplicate is only scheduled for
    /// destruction, so the rest of Awake still runs on it. Every preference below is written
    /// through the static instance, so a duplicate re-reads PlayerPrefs into the surviving object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }else if(instance != this)
        {
            Destroy(gameObject);
        }

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(COUNTRY)))
            COUNTRY_APP = PlayerPrefs.GetString(COUNTRY);

        // A missing MODE_APP means COMPLETED. An unknown non-empty value leaves
        // DataController.appMode unchanged.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(MODE_APP)))
        {
            DataController.appMode = APPMODE.COMPLETED;
        }
        else
        {
            if (PlayerPrefs.GetString(MODE_APP).Equals("COMPLETED"))
                DataController.appMode = APPMODE.COMPLETED;
            else if (PlayerPrefs.GetString(MODE_APP).Equals("TRIAL"))
                DataController.appMode = APPMODE.TRIAL;
        }
        
        //TYPE APP
        if (PlayerPrefs.GetString(USER_TYPE) == "PARENT")
            USER_TYPE_APP = "PARENT";
        else if (PlayerPrefs.GetString(USER_TYPE) == "SCHOOL")
            USER_TYPE_APP = "SCHOOL";
        else
            USER_TYPE_APP = "";
        
        if (PlayerPrefs.GetString(TYPE_APP) == "WELVELOR")
        {
            DataController.appType = APPTYPE.WELVELOR;
        }
        else if (PlayerPrefs.GetString(TYPE_APP) == "CX")
        {
            DataController.appType = APPTYPE.CX;
        }
        else if (PlayerPrefs.GetString(TYPE_APP) == "AP")
        {
            DataController.appType = APPTYPE.AP;
        }
        else if (PlayerPrefs.GetString(TYPE_APP) == "CALBENIX")
        {
            DataController.appType = APPTYPE.CALBENIX;
        }
        else
        {
            DataController.appType = APPTYPE.NULL;
        }

        Debug.Log("<data><mode><license> - ARTYPE " + DataController.appType);

        //LANG
        string langPref = PlayerPrefs.GetString(LANGUAGE);
        Debug.Log("<data><language> - langPref: " + langPref);
        // Matching is case-insensitive, but only ES, EN and PT are stored. An unrecognised
        // non-empty value leaves LANGUAGE_APP as it was and does not set
        // needDetectLanguageByEmpty.
        if (!string.IsNullOrEmpty(langPref))
        {
            if (string.Equals(langPref, "ES", StringComparison.OrdinalIgnoreCase))
            {
                instance.LANGUAGE_APP = "ES";
            } else if (string.Equals(langPref, "EN", StringComparison.OrdinalIgnoreCase))
            {
                instance.LANGUAGE_APP = "EN";
            } else if (string.Equals(langPref, "PT", StringComparison.OrdinalIgnoreCase))
            {
                instance.LANGUAGE_APP = "PT";
            }
            Debug.Log("<data><language> - LANGUAGE_APP: " + instance.LANGUAGE_APP);
        }
        else
        {
            Debug.Log("<data><language> - NEED DETECT LANG");
            needDetectLanguageByEmpty = true;
        }

        //AR
        switch (PlayerPrefs.GetString(MODE_AR))
        {
            // Legacy values are migrated in place. "STANDARD" is rewritten as "CUBES" and "CX" as
            // "BOOKS", so later launches take the direct cases.
            case "STANDARD":
                PlayerPrefs.SetString(MODE_AR, "CUBES");
                DataController.ARDisplay = ARDISPLAY.CUBES;
                break;
            case "CX":
                PlayerPrefs.SetString(MODE_AR, "BOOKS");
                DataController.ARDisplay = ARDISPLAY.BOOKS;
                break;
            case "CUBES":
                DataController.ARDisplay = ARDISPLAY.CUBES;
                break;
            case "BOOKS":
                DataController.ARDisplay = ARDISPLAY.BOOKS;
                break;
            case "CALBENIX":
                DataController.ARDisplay = ARDISPLAY.CALBENIX;
                break;
            default:
                Debug.Log("<data><mode> - ARDISPLAY - BY DEFAULT SET CUBES");
                DataController.ARDisplay = ARDISPLAY.CUBES;
                break;
        }

        //CX
        string modeCX = PlayerPrefs.GetString(MODE_CX);
        if (string.IsNullOrEmpty(modeCX))
        {
            DataController.cxMode = CXMODE.NULL;
        }
        else
        {
            // Unknown non-empty codes fall to default and leave cxMode unchanged; only an empty
            // string resets it to NULL.
            switch (modeCX)
            {
                case "TLN1":
                    DataController.cxMode = CXMODE.TLN1;
                    break;
                case "TLN2":
                    DataController.cxMode = CXMODE.TLN2;
                    break;
                case "LNN1":
                    DataController.cxMode = CXMODE.LNN1;
                    break;
                case "LNN2":
                    DataController.cxMode = CXMODE.LNN2;
                    break;
                case "BN3":
                    DataController.cxMode = CXMODE.BN3;
                    break;
                case "JCS1":
                    DataController.cxMode = CXMODE.JCS1;
                    break;
                case "JCS2":
                    DataController.cxMode = CXMODE.JCS2;
                    break;
                case "JCS3":
                    DataController.cxMode = CXMODE.JCS3;
                    break;
                case "CAL11":
                    DataController.cxMode = CXMODE.CAL11;
                    break;
                case "CAL12":
                    DataController.cxMode = CXMODE.CAL12;
                    break;
                case "CAL20":
                    DataController.cxMode = CXMODE.CAL20;
                    break;
                case "CAL11S":
                    DataController.cxMode = CXMODE.CAL11S;
                    break;
                case "CAL12S":
                    DataController.cxMode = CXMODE.CAL12S;
                    break;
                case "CAL20S":
                    DataController.cxMode = CXMODE.CAL20S;
                    break;
                case "VAL1":
                    DataController.cxMode = CXMODE.VAL1;
                    break;
                case "FSC45":
                    DataController.cxMode = CXMODE.FSC45;
                    break;
                case "FSC56":
                    DataController.cxMode = CXMODE.FSC56;
                    break;
                case "CAL30":
                    DataController.cxMode = CXMODE.CAL30;
                    break;
                case "CAL30S":
                    DataController.cxMode = CXMODE.CAL30S;
                    break;
                case "CAL40":
                    DataController.cxMode = CXMODE.CAL40;
                    break;
                case "CAL40S":
                    DataController.cxMode = CXMODE.CAL40S;
                    break;
                case "FSC45_T2":
                    DataController.cxMode = CXMODE.FSC45_T2;
                    break;
                case "FSC56_T2":
                    DataController.cxMode = CXMODE.FSC56_T2;
                    break;
                default:
                    break;
            }
        }
        
        //CALBENIX
        string modeCALBENIX = PlayerPrefs.GetString(MODE_CALBENIX);
        if (string.IsNullOrEmpty(modeCALBENIX))
        {
            DataController.calbenixMode = ARTELMODE.NULL;
        }
        else
        {
            // As with CX, an unknown non-empty code keeps the previous calbenixMode.
            switch (modeCALBENIX)
            {
                case "APLA1":
                    DataController.calbenixMode = ARTELMODE.APLA1;
                    break;
                case "APLA2":
                    DataController.calbenixMode = ARTELMODE.APLA2;
                    break;
                case "APLA3":
                    DataController.calbenixMode = ARTELMODE.APLA3;
                    break;
                case "ATEM1":
                    DataController.calbenixMode = ARTELMODE.ATEM1;
                    break;
                case "ATEM2":
                    DataController.calbenixMode = ARTELMODE.ATEM2;
                    break;
                case "ATEM3":
                    DataController.calbenixMode = ARTELMODE.ATEM3;
                    break;
                case "ACOL1":
                    DataController.calbenixMode = ARTELMODE.ACOL1;
                    break;
                case "AMAR1":
                    DataController.calbenixMode = ARTELMODE.AMAR1;
                    break;
                case "ABLO1":
                    DataController.calbenixMode = ARTELMODE.ABLO1;
                    break;
                case "ADIV1":
                    DataController.calbenixMode = ARTELMODE.ADIV1;
                    break;
                case "ABAS1":
                    DataController.calbenixMode = ARTELMODE.ABAS1;
                    break;
                case "AFUN1":
                    DataController.calbenixMode = ARTELMODE.AFUN1;
                    break;
                case "ASTI1":
                    DataController.calbenixMode = ARTELMODE.ASTI1;
                    break;
                case "AROM1":
                    DataController.calbenixMode = ARTELMODE.AROM1;
                    break;
                case "ASET1":
                    DataController.calbenixMode = ARTELMODE.ASET1;
                    break;
                default:
                    break;
            }
        }

        Debug.Log("<data><mode>: [" + PlayerPrefs.GetString(MODE_AR) + "] [" + DataController.appType 
                    + "] // [" + PlayerPrefs.GetString(MODE_AR) + "] [" + DataController.ARDisplay 
                    + "] [" + DataController.calbenixMode.ToString() +"]");

        //PQ
        string modePQ = PlayerPrefs.GetString(MODE_PQ);
        if (string.IsNullOrEmpty(modePQ))
        {
            DataController.pleiqMode = PLEIQMODE.NULL;
        }
        else
        {
            switch (modePQ)
            {
                case "CUBES":
                    DataController.pleiqMode = PLEIQMODE.CUBES;
                    break;
                case "REDCAP":
                    DataController.pleiqMode = PLEIQMODE.REDCAP;
                    break;
                default:
                    break;
            }
        }

        //SOUND BACKGROUND
        if (PlayerPrefs.GetInt(SOUND_BACKGROUND) == 1)
        {
            instance.SOUND_BACKGROUND_APP = true;
        }
        else if (PlayerPrefs.GetInt(SOUND_BACKGROUND) == 2)
        {
            instance.SOUND_BACKGROUND_APP = false;
        }
        else
        {
            instance.SOUND_BACKGROUND_APP = true;
        }

        //SIGHT WORT
        if (PlayerPrefs.GetInt(SIGHT_WORD) == 1)
        {
            instance.SIGHT_WORD_APP = true;
        }
        else if (PlayerPrefs.GetInt(SIGHT_WORD) == 2)
        {
            instance.SIGHT_WORD_APP = false;
        }
        else
        {
            instance.SIGHT_WORD_APP = false;
        }

        //CAMERA
        PlayerPrefs.SetInt(IN_BREAK_TIME, 0);
        // The stored int uses 1 for BACK and 2 for FRONT. Anything else, including a missing key,
        // gives BACK.
        if (PlayerPrefs.GetInt(CAMERA_MODE) == 1)
        {
            instance.CAMERA_MODE_APP = "BACK";
        }
        else if (PlayerPrefs.GetInt(CAMERA_MODE) == 2)
        {
            instance.CAMERA_MODE_APP = "FRONT";
        }
        else
        {
            instance.CAMERA_MODE_APP = "BACK";
        }
        
        //BREAK TIME
        if (PlayerPrefs.GetInt(IN_BREAK_TIME) == 1)
        {
            IN_BREAK_TIME_APP = true;
        }
        else if (PlayerPrefs.GetInt(IN_BREAK_TIME) == 0)
        {
            IN_BREAK_TIME_APP = false;
        }
        else
        {
            IN_BREAK_TIME_APP = false;
        }
        Debug.Log("<time><break> - IN BREAK TIME: " + IN_BREAK_TIME_APP);


        // Any USER_TYPE other than PARENT or SCHOOL leaves the child, level and course statics
        // untouched.
        if (USER_TYPE_APP == "PARENT")
        {
            CHILD_SET_APP = PlayerPrefs.GetString(CHILD_SET);
            Debug.Log("<child> - CHILD SET: " + CHILD_SET_APP);
        }
        else if (USER_TYPE_APP == "SCHOOL")
        {
            LEVEL_SET_APP = PlayerPrefs.GetString(LEVEL_SET);
            COURSE_SET_APP = PlayerPrefs.GetString(COURSE_SET);
            CHILD_SET_APP = PlayerPrefs.GetString(CHILD_SET);
            Debug.Log("<child> - CHILD SET: " + CHILD_SET_APP + " LEVEL SET: " + LEVEL_SET_APP +" COURSE SET: "+ COURSE_SET_APP);
        }
    }

    /// <summary>
    /// Start runs after every Awake, so DataController.instance is expected to exist by now.
    /// Detection only happens when no language has been saved.
    /// </summary>
    void Start()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(LANGUAGE)))
        {
            DataController.instance.DetectLanguage(false);
        }

        welvelorInfoReady = true;
    }

    /// <summary>
    /// Polls each frame after ActiveTracker sets requestTrackerManager. The request stays pending
    /// until Vuforia has initialised and the ObjectTracker exists, then applies the last requested
    /// state once. Repeated calls before then keep only the latest forStatus.
    /// </summary>
    public void Update()
    {
        if (requestTrackerManager == true)
        {
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            if (DataController.vuforiaHasInitialized)
            {
                if (tracker != null)
                {
                    Debug.Log("<tracking><time> Object Tracker ready");

                    requestTrackerManager = false;

                    if (forStatus)
                    {
                        TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
                    }
                    else
                    {
                        TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
                    }
                }
                else
                {
                    Debug.Log("<tracking><time> - Object Tracker Waiting");
                }
            }
        }
    }

    public void ReviewSizeScreen()
    {
        screenWidth = GameObject.Find("CanvasUI").GetComponent<RectTransform>().rect.width;
        screenHeight = GameObject.Find("CanvasUI").GetComponent<RectTransform>().rect.height;
    }

    public void BeginProcessInMain()
    {
        Debug.Log("<pleiqinfo><main> - BeginProcessInMain()");
        if (SceneManager.GetActiveScene().name == "Main")
        {
            ReviewSizeScreen();
            // Assumes ARCamera's first child is the space background and its second is the lights.
            // Reordering those children breaks this.
            spaceBackground = GameObject.Find("ARCamera").transform.GetChild(0).gameObject;
            generalLights = GameObject.Find("ARCamera").transform.GetChild(1).gameObject;
            changeStatusCamera = false;
            spaceBackground.SetActive(false);
            SetColors();
            SetDictionaryShapesSides();
            SetColorsAvatars();
        }
    }

    public static void ActiveCamera(bool state)
    {
        // Returns quietly when there is no ARCamera. The Lights child and the VuforiaBehaviour are
        // still assumed to exist.
        GameObject arCamera = GameObject.Find("ARCamera");
        if (arCamera)
        {
            arCamera.transform.Find("Lights").gameObject.SetActive(state);
            VuforiaBehaviour v = GameObject.Find("ARCamera").GetComponent<VuforiaBehaviour>();
            if (state)
            {
                v.enabled = true;
                CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
            }
            else
            {
                v.enabled = false;
            }
        }
    }

    /// <summary>
    /// Overload for callers that already hold the references, which avoids the scene lookups.
    /// </summary>
    public static void ActiveCamera(bool state, VuforiaBehaviour vB, GameObject lights)
    {
        if (state)
        {
            vB.enabled = true;
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
        else
        {
            vB.enabled = false;
        }
        lights.SetActive(state);
    }

    /// <summary>
    /// Focus mode is set immediately, but starting or stopping the tracker is deferred to Update
    /// until Vuforia is ready.
    /// </summary>
    public void ActiveTracker(bool state)
    {
        if (state)
        {
            requestTrackerManager = true;
            forStatus = true;

            // SetFocusMode returns false when the device doesn't support the mode, so NORMAL is
            // tried as a fallback. If that also fails, the focus is left as it was.
            if (!CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO))
            {
                // If continuous autofocus mode fails, attempt to set to a different mode.
                Debug.LogWarning("<tracking><focus> - Failed to set focus mode (unsupported mode).");
                if (CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL))
                {
                    Debug.Log("<tracking><focus> - Set normal focus mode.");
                }
            }
            else
            {
                Debug.Log("<tracking><focus> - Enabled auto focus mode.");
            }
        }
        else
        {
            requestTrackerManager = true;
            forStatus = false;
        }
    }

    /// <summary>
    /// Throws if ARCamera or its Lights child is absent; unlike ActiveCamera, there is no guard
    /// here.
    /// </summary>
    public static void ActiveLightsInCamera(bool state)
    {
        GameObject.Find("ARCamera").transform.Find("Lights").gameObject.SetActive(state);
    }

    //EXPERIENCES

    public void SetDictionariesExperiences()
    {
        if (USER_TYPE_APP == "PARENT")
        {
            currentPrimaryLang = DataController.instance.parent.locale;
            currentSecondaryLang = DataController.instance.parent.locale2;
        }
        else if (USER_TYPE_APP == "SCHOOL")
        {
            currentPrimaryLang = DataController.instance.schoolUniqueAccount.locale;
            currentSecondaryLang = DataController.instance.schoolUniqueAccount.locale2;
        }

        Debug.Log("<language><experience> = SetDictionariesExperiences() " + currentPrimaryLang + " " + currentSecondaryLang);

        if (string.Equals(currentPrimaryLang, "ES", StringComparison.OrdinalIgnoreCase))
        {
            SetDictionariesExperiencesES();
            expByLetterPrimary = expByLetterForES;
        }

        if (string.Equals(currentPrimaryLang, "EN", StringComparison.OrdinalIgnoreCase))
        {
            SetDictionariesExperiencesEN();
            expByLetterPrimary = expByLetterForEN;
        }

        if (string.Equals(currentPrimaryLang, "PT", StringComparison.OrdinalIgnoreCase))
        {
            SetDictionariesExperiencesPT();
            expByLetterPrimary = expByLetterForPT;
        }

        //EXPERIENCE SECONDARY
        if (string.Equals(currentSecondaryLang, "ES", StringComparison.OrdinalIgnoreCase))
        {
            SetDictionariesExperiencesES();
            expByLetterSecondary = expByLetterForES;
        }

        if (string.Equals(currentSecondaryLang, "EN", StringComparison.OrdinalIgnoreCase))
        {
            SetDictionariesExperiencesEN();
            expByLetterSecondary = expByLetterForEN;
        }

        if (string.Equals(currentSecondaryLang, "PT", StringComparison.OrdinalIgnoreCase))
        {
            SetDictionariesExperiencesPT();
            expByLetterSecondary = expByLetterForPT;
        }

        // Choice order is: the primary if it matches the UI language, then the secondary, then
        // Spanish as a fallback. If none apply, expByLetter keeps its earlier value and may still
        // be null.
        if (string.Equals(currentPrimaryLang, LANGUAGE_APP, StringComparison.OrdinalIgnoreCase))
        {
            Debug.Log("<experience><language> - Set Primary");
            expByLetter = expByLetterPrimary;
        }else if (string.Equals(currentSecondaryLang, LANGUAGE_APP, StringComparison.OrdinalIgnoreCase))
        {
            Debug.Log("<experience><language> - Set Secondary");
            expByLetter = expByLetterSecondary;
        }
        else if (string.Equals("ES", LANGUAGE_APP, StringComparison.OrdinalIgnoreCase))
        {
            Debug.Log("<experience><language><cx> - Set Aux");
            SetDictionariesExperiencesES();
            expByLetter = expByLetterForES;
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a letter missing from the active map, and
    /// NullReferenceException if SetDictionariesExperiences never assigned one.
    /// </summary>
    public List<string> GetExperiencesEnabledForLetter(string l)
    {
        Debug.Log("<experience> - GetExperiencesEnabledForLetter() " + l);
        return expByLetter[l];
    }

    /// <summary>
    /// One entry returns that entry; several return a uniformly random one (Random.Range with an
    /// int max is exclusive); none logs an error and returns "". Example: in PT, "Ñ" has an empty
    /// list, so the result is "".
    /// </summary>
    public static string GetOneExperiencesEnabledForLetter(string l)
    {
        Debug.Log("<experience> - GetOneExperiencesEnabledForLetter() " + l);
        List < string > listWords = expByLetter[l];
        
        if (listWords.Count == 1)
        {
            return listWords[0];
        }
        else if (listWords.Count > 1)
        {
            int index = Random.Range(0, listWords.Count);
            return listWords[index];
        }
        else
        {
            Debug.LogError("<experience> Not found experience name for letter " + l);
            return "";
        }
    }

    /// <summary>
    /// Deterministic counterpart of the random pick: always the first listed experience, or "" when
    /// the list is empty.
    /// </summary>
    public static string GetFirstExperiencesEnabledForLetter(string l)
    {
        Debug.LogWarning("<experience> - GetFirstExperiencesEnabledForLetter() " + l);
        List<string> listWords = expByLetter[l];
        
        foreach (string e in listWords)
        {
            Debug.Log("<experience> - GetFirstExperiencesEnabledForLetter() words: " + e);
        }
        
        if (listWords.Count > 0)
        {
            return listWords[0];
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Keys are shape ids and values are side counts. The keys run past the 1..14 in shapes, and
    /// each assignment overwrites, so repeated calls are harmless.
    /// </summary>
    public void SetDictionaryShapesSides()
    {
        shapeSides[1] = shapeSides[7] = 1;
        shapeSides[11] = 2;
        shapeSides[2] = shapeSides[18] = shapeSides[19] = 3;
        shapeSides[3] = shapeSides[4] = shapeSides[5] = shapeSides[8] = shapeSides[9] = 4;
        shapeSides[6] = 5;
        shapeSides[12] = 6;
        shapeSides[10] = shapeSides[15] = 7;
        shapeSides[13] = shapeSides[20] = 8;
        shapeSides[16] = 9;
        shapeSides[14] = shapeSides[17] = 10;
    }

    public static void SetColors()
    {
        // Letters cycle through the three colours in alphabet order: A green, B yellow, C red, D
        // green, and so on. Letters not listed, such as Ñ, fall back to colors[0] in
        // GetLetterColorInCube.
        color_letter_D['A'] = color_letter_D['D'] = color_letter_D['F'] 
            = color_letter_D['I'] = color_letter_D['K'] = color_letter_D['N'] 
            = color_letter_D['P'] = color_letter_D['S'] = color_letter_D['U'] 
            = color_letter_D['X'] = colors[0];

        color_letter_D['B'] = color_letter_D['E'] = color_letter_D['G'] 
            = color_letter_D['J'] = color_letter_D['L'] = color_letter_D['O'] 
            = color_letter_D['Q'] = color_letter_D['T'] = color_letter_D['V'] 
            = color_letter_D['Y'] = colors[1];

        color_letter_D['C'] = color_letter_D['H'] = color_letter_D['M'] 
            = color_letter_D['R'] = color_letter_D['W'] 
            = color_letter_D['Z'] = colors[2];

        // Numbers use the same three-way cycle as i mod 3 from 10 upward: 10 green, 11 yellow, 12
        // red, up to 99. Digits 0 to 9 are listed by hand and do not follow mod 3; for example, 3
        // is green and 4 is yellow.
        color_number_D[0] = color_number_D[3] = color_number_D[5] = color_number_D[8] = colors[0];
        for (int i = 10; i <= 99; i = i + 3)
        {
            color_number_D[i] = colors[0];
        }

        color_number_D[1] = color_number_D[4] = color_number_D[6] = color_number_D[9] = colors[1];
        for (int i = 11; i <= 99; i = i + 3)
        {
            color_number_D[i] = colors[1];
        }

        color_number_D[2] = color_number_D[7] = colors[2];
        for (int i = 12; i <= 99; i = i + 3)
        {
            color_number_D[i] = colors[2];
        }
    }

    public static string GetNumberSegmentShape(int num)
    {
        if (shapeSides.ContainsKey(num))
        {
            return shapeSides[num].ToString();
        }

        return null;
    }

    public char[] GetAllLetters()
    {
        if (string.Equals(LANGUAGE_APP, "ES", StringComparison.OrdinalIgnoreCase))
        {
            return letters_ES;
        }
        else if (string.Equals(LANGUAGE_APP, "PT", StringComparison.OrdinalIgnoreCase))
        {
            return letters_PT;
        }
        else
        {
            return letters_EN;
        }
    }

    public static int[] GetAllNumbers()
    {
        return numbers;
    }

    public static int[] GetAllShapes()
    {
        return shapes;
    }

    public static Color GetLetterColorInCube(char c)
    {
        if (color_letter_D.ContainsKey(c))
        {
            return color_letter_D[c];
        }
        else
        {
            return colors[0];
        }
    }

    /// <summary>
    /// int.Parse throws on non-numeric or empty input. Values outside 0..99, or a call before
    /// SetColors, give colors[0].
    /// </summary>
    public static Color GetNumberColorInCube(string n)
    {
        int num = int.Parse(n);
        if (color_number_D.ContainsKey(num))
        {
            return color_number_D[num];
        }
        else
        {
            return colors[0];
        }
    }

    /// <summary>
    /// Compares by colour value, so it relies on colors[] keeping three distinct entries. Returns
    /// null when the number is unmapped.
    /// </summary>
    public static Texture GetNumberTextureColor(string n)
    {
        int num = int.Parse(n);
        if (color_number_D.ContainsKey(num))
        {
            Color c = color_number_D[num];
            if (c == colors[0])
            {
                return GetColorNumberTexture(0);
            }
            else if (c == colors[1])
            {
                return GetColorNumberTexture(1);
            }
            else
            {
                return GetColorNumberTexture(2);
            }
        }
        else
        {
            Debug.LogError("<challenge> - GetNumberTextureColor - NOT CONTAIN");
            return null;
        }
    }

    public static Texture GetLetterTexture(string letter, string readySlugExp = "")
    {
        string str = "";

        if (string.IsNullOrEmpty(readySlugExp))
        {
            // If the letter's list is empty, GetOneExperiencesEnabledForLetter returns "". The
            // lookup then asks for "_1", which comes back null and is logged as not found.
            str = GetOneExperiencesEnabledForLetter(letter) + "_1";
        }
        else
        {
            str = readySlugExp + "_1";
        }

        string path = GetWordsCardsImagesPath() + str;
        Debug.Log("<challenge><card> - GetLetterTexture() " + path);
        // When ABManager exists, the texture comes only from the asset bundle under
        // "Cards/Letters/"; Resources is never tried as a fallback. Without ABManager, the
        // Resources path from GetWordsCardsImagesPath is used.
        Texture t = ABManager.GetInstance() != null ? ABManager.GetInstance().GetAsset<Texture>("Cards/Letters/"+str) : Resources.Load(path) as Texture;
        
        if (t == null)
        {
            Debug.Log("<challenge><card> - GetLetterTexture() - Not found for: " + str +"_1");
            return null;
        }

        return t;
    }

    public static Texture GetNumberTexture(string number)
    {
        return Resources.Load(GetNumbersCardsImagesPath() + number) as Texture;
    }

    public static Texture GetColorNumberTexture(int i)
    {
        if (i == 0)
        {
            return Resources.Load(GetNumbersCardsImagesPath() + "green_number") as Texture;
        }
        else if (i == 1)
        {
            return Resources.Load(GetNumbersCardsImagesPath() + "yellow_number") as Texture;
        }
        else
        {
            return Resources.Load(GetNumbersCardsImagesPath() + "red_number") as Texture;
        }
    }

    /// <summary>
    /// The return value is 0 for green, 1 for yellow and 2 for red, matching the order of
    /// GetColorNumberTexture and GetListColorTextureNumbers. Unmapped numbers return 0.
    /// </summary>
    public static int GetColorNumber(string n)
    {
        int num = int.Parse(n);
        if (color_number_D.ContainsKey(num))
        {
            Color c = color_number_D[num];
            if (c == colors[0])
            {
                return 0;
            }
            else if (c == colors[1])
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The list order must match the 0/1/2 indices returned by GetColorNumber.
    /// </summary>
    public static List<Texture> GetListColorTextureNumbers()
    {
        List<Texture> listTexture = new List<Texture>();
        listTexture.Add( Resources.Load(GetNumbersCardsImagesPath() + "green_number") as Texture);
        listTexture.Add( Resources.Load(GetNumbersCardsImagesPath() + "yellow_number") as Texture);
        listTexture.Add( Resources.Load(GetNumbersCardsImagesPath() + "red_number") as Texture);
        return listTexture;
    }

    public static Sprite GetNumberSprite(string str)
    {
        return Resources.Load(GetNumbersCardsImagesPath() + str, typeof(Sprite)) as Sprite;
    }

    public static Sprite GetSymbolSprite(string str) { return Resources.Load(GetSymbolsCardsImagesPath() + str, typeof(Sprite)) as Sprite; }
        
    public static Texture GetShapeTexture(string number)
    {
        return Resources.Load(GetNumbersCardsImagesPath() + number) as Texture;
    }

    private static bool isTablet;
    /// <summary>
    /// The threshold is 230 canvas units of screenWidth, which ReviewSizeScreen or SetWidthDevice
    /// must set first. Note that the overload below uses 250.
    /// </summary>
    public static bool IsTablet()
    {
        if (screenWidth > 230)
        {
            isTablet = true;
        } 
        else
        {
            isTablet = false;
        } 

        return isTablet;
    }
    
    public static void SetWidthDevice(float w)
    {
        screenWidth = w;
    }

    public static bool IsTablet(float w)
    {
        if(w > 250)
        {
            return true;
        }
        return false;
    }

    public static string GetLetterCapital(string s)
    {
        // The string is lowercased first so that ToTitleCase also fixes all-caps input, for
        // example "LION" becomes "Lion". The result follows the current thread culture.
        return System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(s.ToLower());
    }

    //NEW AVATARS 
    public static void SetColorsAvatars()
    {
        // Initialises only once; yellow being null is the sentinel. The red, grey and light
        // variants are built but are not offered in colorListAvatars or GetWelveLorColorAvatar.
        if (yellow == null)
        {
            yellow = new PleIQColor("yellow", default);
            green = new PleIQColor("green", default);
            orange = new PleIQColor("orange", default);
            red = new PleIQColor("red", default);
            blue = new PleIQColor("blue", default);
            purple = new PleIQColor("purple", default);
            pink = new PleIQColor("pink", default);
            grey = new PleIQColor("grey", default);
            dark_grey = new PleIQColor("dark_grey", default);
            green_light = new PleIQColor("green_light", default);
            red_light = new PleIQColor("red_light", default);

            ColorUtility.TryParseHtmlString("#F7CE0DFF", out yellow.color);
            ColorUtility.TryParseHtmlString("#16CC90FF", out green.color);
            ColorUtility.TryParseHtmlString("#FF5B1AFF", out red.color);
            ColorUtility.TryParseHtmlString("#F7602CFF", out orange.color);
            ColorUtility.TryParseHtmlString("#5297FDFF", out blue.color);
            ColorUtility.TryParseHtmlString("#EE5EFDFF", out purple.color);
            ColorUtility.TryParseHtmlString("#FF78C8FF", out pink.color);
            ColorUtility.TryParseHtmlString("#E4E4E4FF", out grey.color);
            ColorUtility.TryParseHtmlString("#8B8B8BFF", out dark_grey.color);
            // Alpha 0x3A is about 23% opacity, so these light colours are translucent tints.
            ColorUtility.TryParseHtmlString("#16CC923A", out green_light.color);
            ColorUtility.TryParseHtmlString("#F92F4A3A", out red_light.color);

            colorListAvatars = new List<PleIQColor>
            {
                yellow, green, orange, blue, purple, pink
            };
        }
    }

    public static PleIQColor GetWelveLorColorAvatar(string name )
    {
        switch (name)
        {
            case "yellow": return yellow;
            case "green": return green;
            case "orange": return orange;
            case "blue": return blue;
            case "purple": return purple;
            case "pink": return pink;
            default: return null;
        }
    }
    
    //INTELLIGENCES COLORS
    public static void SetColorsIntelligences()
    {
        // Uses Color.clear (all zero) as the unset sentinel, which works because the parsed
        // colours all have full alpha.
        if (linguisticColor.Equals(Color.clear))
        {
            linguisticColor = new Color();
            logicColor = new Color();
            naturalisticColor = new Color();
            visualColor = new Color();
            musicalColor = new Color();
            kinestheticColor = new Color();
            intrapersonalColor = new Color();
            interpersonalColor = new Color();
            
            ColorUtility.TryParseHtmlString("#FF4953FF", out linguisticColor);
            ColorUtility.TryParseHtmlString("#F6C600FF", out logicColor);
            ColorUtility.TryParseHtmlString("#00D593FF", out naturalisticColor);
            ColorUtility.TryParseHtmlString("#FF4B00FF", out visualColor);
            ColorUtility.TryParseHtmlString("#E83EFDFF", out musicalColor);
            ColorUtility.TryParseHtmlString("#6C7EFFFF", out kinestheticColor);
            ColorUtility.TryParseHtmlString("#FF64C2FF", out intrapersonalColor);
            ColorUtility.TryParseHtmlString("#32CBF4FF", out interpersonalColor);
        }
    }

    /// <summary>
    /// The order here puts interpersonal before intrapersonal, unlike the field declaration.
    /// Callers index by position, so keep the order in step with keysIntelligences.
    /// </summary>
    public static List<Color> GetListColorsIntelligences()
    {
        List<Color> colors = new List<Color>();
        colors.Add(linguisticColor);
        colors.Add(logicColor);
        colors.Add(naturalisticColor);
        colors.Add(visualColor);
        colors.Add(musicalColor);
        colors.Add(kinestheticColor);
        colors.Add(interpersonalColor);
        colors.Add(intrapersonalColor);
        return colors;
    }

    /// <summary>
    /// Unknown keys fall back to the naturalistic colour rather than throwing.
    /// </summary>
    public static Color GetColorIntelligences(string key)
    {
        switch (key)
        {
            case "LIN":         return linguisticColor;
            case "MUS":         return musicalColor;
            case "KIN":         return kinestheticColor;
            case "NAT":         return naturalisticColor;
            case "VIS":         return visualColor;
            case "INTER":       return interpersonalColor;
            case "INTRA":       return intrapersonalColor;
            case "MAT":         return logicColor;
            default:            return naturalisticColor;
        }
    }

    ////CONNECTING INTERNET

    public static bool CheckInternetFast(bool loader = false, bool setMsg = true)
    {
        // The message is set before the reachability check, even when the result is false.
        if(setMsg)UIViewsController.instance.SetMessage("SYN_NORMAL", 3);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            haveInternet = false;
            return false;
        }
        else
        {
            if (loader) UIViewsController.instance.DisplayWindowsLoading();
            return true;
        }
    }

    private static UnityWebRequest www;
    private static bool timeOut;
    public const int TIME_LIMIT_CONNECTION = 6;
    private static float time;

    /// <summary>
    /// The callback is invoked exactly once per call. A 6-second limit is measured in scaled frame
    /// time, so a Time.timeScale of 0 never times out. www and time are static, so overlapping runs
    /// share and dispose the same request.
    /// </summary>
    public static IEnumerator CheckInternetConnection(bool loader, Action<bool> action)
    {
        Debug.Log("<app> CheckInternetConnection()");
        UIViewsController.instance.SetMessage("SYN_NORMAL", 3);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            haveInternet = false;
            action(false);
        }
        else
        {
            // Reachability only reports that a network exists; a real GET confirms actual access.
            www = new UnityWebRequest("https://google.com", "GET");
            www.SendWebRequest();

            if(loader)UIViewsController.instance.DisplayWindowsLoading();

            timeOut = false;
            time = 0;
            while (!www.isDone)
            {
                time += Time.deltaTime;
                // On timeout the request is left running and then disposed below, which aborts it.
                if (time >= TIME_LIMIT_CONNECTION)
                {
                    Debug.LogWarning("<internet> - TIME OUT");
                    if (loader) UIViewsController.instance.HideWindowsLoading();
                    timeOut = true;
                    break;
                }
                yield return null;
            }

            if (timeOut)
            {
                haveInternet = false;
                action(false);
            }
            else
            {
                if (www.error != null)
                {
                    // Keeps the loader visible for at least a second on failure so it does not
                    // flash.
                    if(loader)yield return new WaitForSeconds(1);
                    if (loader) UIViewsController.instance.HideWindowsLoading();
                    haveInternet = false;
                    action(false);
                }
                else
                {
                    haveInternet = true;
                    action(true);
                }
            }
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }
        yield return null;
    }

    //DPI SCREEN

    public static float GetSizeByDpi(float cant)
    {
        float dpi = Screen.dpi;

        //XHDPI = 320, XXHPDI = 480
        if (dpi <= 120)
        {
            return cant * 0.75f;
        }
        else if (dpi > 120 && dpi <= 160)
        {
            return cant * 1f;
        }
        else if (dpi > 160 && dpi <= 240)
        {
            return cant * 1.5f;
        }
        else if (dpi > 240 && dpi <= 320)
        {//Mediano 
            return cant * 2f;
        }
        else if (dpi > 320 && dpi <= 480)
        {//Grandes 
            return cant * 3f;
        }
        else if (dpi > 480)
        {//Large
            return cant * 4f;
        }

        return cant * 4f;
    }


    public static string GetLanguage()
    {
        return PlayerPrefs.GetString(LANGUAGE);
    }

    public static void ShowCanvas(string name)
    {
        // Throws if the object or its CanvasGroup is missing. blocksRaycasts is left unchanged, so
        // a hidden group can still catch input.
        var group = GameObject.Find(name).GetComponent<CanvasGroup>();
        group.alpha = 1;
        group.interactable = true;
    }

    public static void HideCanvas(string name)
    {
        var group = GameObject.Find(name).GetComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = false;
    }

    /// <summary>
    /// Replaces 4, 7 and 9 with substitute glyphs for one-digit strings, and "1"+glyph for
    /// two-digit strings. Example: ("14", 14) gives "1«". For two digits, only a 4, 7 or 9 in the
    /// string is checked, and it assumes the tens digit is 1; n is ignored.
    /// </summary>
    public static string GetStringNumber(string ns, int n)
    {
        if (ns.Length == 1)
        {
            if (n == 4)
            {
                return "«";
            }
            else if (n == 7)
            {
                return "»";
            }
            else if (n == 9)
            {
                return "`";
            }
        }else if (ns.Length == 2)
        {
            if (ns.Contains("4"))
            {
                return "1«";
            }
            else if (ns.Contains("7"))
            {
                return "1»";
            }
            else if (ns.Contains("9"))
            {
                return "1`";
            }
        }

        return ns;
    }

    public static char ReviewLetterAcent(char letter)
    {
        // The letter is lowercased first, so the result is always lowercase, even when no accent
        // is stripped.
        letter = letter.ToString().ToLower()[0];
        switch (letter)
        {
            case 'á':
                return 'a';
            case 'é':
                return 'e';
            case 'í':
                return 'i';
            case 'ó':
                return 'o';
            case 'ú':
                return 'u';
            case 'ã' :
                return 'a';
            default:
                return letter;
        }
    }

    /// <summary>
    /// Checks lowercase characters only; uppercase forms return false.
    /// </summary>
    public static bool HaveSymbolPT(char letter)
    {
        if (letter.Equals('ã'))
        {
            return true;
        }else if (letter.Equals('õ'))
        {
            return true;
        }else if (letter.Equals('ç'))
        {
            return true;
        }else if (letter.Equals('ô'))
        {
            return true;
        }else if (letter.Equals('ê'))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Iterates the current UI language's alphabet over expByLetter. It throws if the active map
    /// lacks one of those letters, which is why every map defines all letters, including Ñ.
    /// </summary>
    public List<string> GetAllSlugsExperiences()
    {
        char[] letters = GetAllLetters();
        List<string> l = new List<string>();
        foreach (char c in letters)
        {
            foreach (string e in WelveLorInfo.expByLetter[c.ToString()])
            {
                l.Add(e);
            }
        }

        return l;
    }

    public List<string> GetSlugsExperiencesForPT()
    {
        List<string> l = new List<string>();
        l.Add("ball");
        l.Add("colour");
        l.Add("home");
        l.Add("elephant");
        l.Add("nnandu");
        l.Add("flower");
        l.Add("dolphin");
        l.Add("island");
        l.Add("yeti");
        l.Add("lizard");
        l.Add("lion");
        l.Add("magic");
        l.Add("nest");
        l.Add("zeppelin");
        return l;
    }

    public List<string> trialExp;

    /// <summary>
    /// The upper limit is exclusive for ints.
    /// </summary>
    public int GetRandomNumber(int from, int limit)
    {
        return UnityEngine.Random.Range(from, limit);
    }

    public string GetNameSlugIntelligence(INTELLIGENCE inte)
    {
        switch (inte)
        {
            case INTELLIGENCE.LIN: return "Linguistic";
            case INTELLIGENCE.MAT: return "Logical";
            case INTELLIGENCE.KIN: return "Kinesthetic";
            case INTELLIGENCE.NAT: return "Naturalistic";
            case INTELLIGENCE.MUS: return "Musical";
            case INTELLIGENCE.VIS: return "Visual";
            case INTELLIGENCE.INTER: return "Interpersonal";
            case INTELLIGENCE.INTRA: return "Intrapersonal";
            default: return "";
        }
    }

    /// <summary>
    /// The numbering here is a cube face order, not the keysIntelligences order. Case 5 is letters
    /// and case 7 combines two labels.
    /// </summary>
    public string GetNameCubeIntelligenceByNumber(int n)
    {
        switch (n)
        {
            case 1: return DataController.instance.GetTextUI("ui_linguistic");
            case 2: return DataController.instance.GetTextUI("ui_musical");
            case 3: return DataController.instance.GetTextUI("ui_kinesthetic");
            case 4: return DataController.instance.GetTextUI("ui_naturalist");
            case 5: return DataController.instance.GetTextUI("ui_letters");
            case 6: return DataController.instance.GetTextUI("ui_visual");
            case 7: return DataController.instance.GetTextUI("ui_intrapersonal")+" "+ DataController.instance.GetTextUI("ui_interpersonal");
            case 8: return DataController.instance.GetTextUI("ui_logical");
            default: return "";
        }
    }

    public string GetNameTrackableBySlugJA(string n)
    {
        switch (n.ToUpper())
        {
            case "JGBS": return "ja_marker_girl_boy_room";
            case "JBBB":return "ja_marker_boys_slick";
            case "JGBP": return "ja_marker_girl_boy_plant";
            case "JGGS": return "ja_marker_girls_book";
            case "JGDC": return "ja_marker_girls_bicycle";
            case "JBBS": return "ja_marker_boys_school";
            case "JGBC": return "ja_marker_boy_girl_swing";
            case "JBPP": return "ja_marker_boy_pencil";
            default: return "";
        }
    }

    /// <summary>
    /// Unknown keys leave the suffix empty and load the base "ui_icon_intelligence" sprite.
    /// </summary>
    public Sprite GetIconIntelligenceBySlug(string key)
    {
        string s = "";
        switch (key)
        {
            case "LIN": s = "_linguistic"; break;
            case "MUS": s = "_musical"; break;
            case "KIN": s = "_kinesthetic"; break;
            case "NAT": s = "_naturalistic"; break;
            case "VIS": s = "_visual"; break;
            case "INTER": s = "_interpersonal"; break;
            case "INTRA": s = "_intrapersonal"; break;
            case "MAT": s = "_logical"; break;
        }

        return Resources.Load<Sprite>("UI/Menu/ui_icon_intelligence" + s);
    }
    
    /// <summary>
    /// Uses a substring match on the code prefix, checked in this order; the first hit wins.
    /// Returns "" when nothing matches.
    /// </summary>
    public string GetSlugBook(string c)
    {
        if (c.Contains("CXA-"))
        {
            return "tln1";
        }
        else if (c.Contains("CXB-"))
        {
            return "tln2";
        }
        else if (c.Contains("CXC-"))
        {
            return "lnn1";
        }
        else if (c.Contains("CXD-"))
        {
            return "lnn2";
        }
        else if (c.Contains("CXE-"))
        {
            return "bn3";
        }
        else if (c.Contains("CXF-"))
        {
            return "jcs1";
        }
        else if (c.Contains("CXH-"))
        {
            return "jcs2";
        }
        else if (c.Contains("CXI-"))
        {
            return "jcs3";
        }
        else if (c.Contains("CXJ-"))
        {
            return "cal11";
        }
        else if (c.Contains("CXK-"))
        {
            return "cal12";
        }
        else if (c.Contains("CXL-"))
        {
            return "cal20";
        }
        else if (c.Contains("CXM-"))
        {
            return "cal11s";
        }
        else if (c.Contains("CXN-"))
        {
            return "cal12s";
        }
        else if (c.Contains("CXO-"))
        {
            return "cal20s";
        }
        else if (c.Contains("CXT-"))
        {
            return "val1";
        }
        else if (c.Contains("CXR-"))
        {
            return "cal30";
        }
        else if (c.Contains("CXS-"))
        {
            return "cal40";
        }
        else if (c.Contains("CXU-"))
        {
            return "cal30s";
        }
        else if (c.Contains("CXV-"))
        {
            return "cal40s";
        }
        else if (c.Contains("CXP-"))
        {
            return "fsc45";
        }
        else if (c.Contains("CXQ-"))
        {
            return "fsc56";
        }

        return "";
    }

    /// <summary>
    /// Unknown codes return the store root. Several workbook variants (V, C, H) share one renewal
    /// link per course.
    /// </summary>
    public string GetURLProductRenovation(string s)
    {
        Debug.Log("<url> - GetURLProductRenovation() finalUrl: " + s);

        switch (s)
        {
            case "BN3":
                return "https://store.example/products/codigo-de-renovacion-licencia-balancin";

            case "TLN1":
                return "https://store.example/products/codigo-de-renovacion-licencia-trazos-y-letras-1";

            case "TLN2":
                return "https://store.example/products/codigo-de-renovacion-licencia-trazos-y-letras-2";

            case "LNN1":
                return "https://store.example/products/codigo-de-renovacion-licencia-logica-y-numeros-1";

            case "LNN2":
                return "https://store.example/products/codigo-de-renovacion-licencia-logica-y-numeros-2";

            case "JCS1":
                // jcs has no level suffix of its own, so "-1" to "-3" complete it.
                return jcs + "-1";
            case "JCS2":
                return jcs + "-2";
            case "JCS3":
                return jcs + "-3";
            case "CAL11":
                return c11;
            case "C11V":
                return c11;
            case "C11C":
                return c11;
            case "C11H":
                return c11;
            case "CAL11S":
                return c11s;
            case "CAL12":
                return c12;
            case "C12V":
                return c12;
            case "C12C":
                return c12;
            case "C12H":
                return c12;
            case "CAL12S":
                return c12s;
            case "CAL20":
                return c20;
            case "C20V":
                return c20;
            case "C20C":
                return c20;
            case "C20H":
                return c20;
            case "CAL20S":
                return c20s;
            default:
                return "https://store.example/";

        }
    }
    

    /// <summary>
    /// DataController.lang decides the path: es and pt use /products, everything else uses
    /// /en/products. A default item yields an absolute URL that is returned as is.
    /// </summary>
    public string GetURLProduct(string item)
    {
        string lang = DataController.lang.ToString().ToLower();
        string finalUrl = "";
        string url = "";

        Debug.Log("<url> - GetURLProduct() " + item);

        switch (item)
        {
            case "BN3":
                url = "/balancin";
                break;
            case "TLN1":
                url = "/trazo-y-letras-no-1";
                break;
            case "TLN2":
                url = "/trazo-y-letras-no-2";
                break;
            case "LNN1":
                url = "/logica-y-numeros-no-1";
                break;
            case "LNN2":
                url = "/logica-y-numeros-no-2";
                break;
            case "JCS1":
                url = "/jugando-con-los-sonidos-1";
                break;
            case "JCS2":
                url = "/jugando-con-los-sonidos-2";
                break;
            case "JCS3":
                url = "/jugando-con-los-sonidos-3";
                break;
            case "C11V":
                url = "/caligrafia-vertical-para-1-basico-1er-semestre";
                break;
            case "C11C":
                url = "/caligrafia-cuadricula-para-1-basico-1er-semestre";
                break;
            case "C11H":
                url = "/caligrafia-horizontal-para-1-basico-1er-semestre";
                break;
            case "C12V":
                url = "/caligrafia-vertical-para-1-basico-2do-semestre";
                break;
            case "C12C":
                url = "/caligrafia-cuadricula-para-1-basico-2do-semestre";
                break;
            case "C12H":
                url = "/caligrafia-horizontal-para-1-basico-2do-semestre";
                break;
            case "C20V":
                url = "/caligrafia-vertical-para-2-basico-a-partir-de-7-anos";
                break;
            case "C20C":
                url = "/caligrafia-cuadricula-para-2-basico";
                break;
            case "C20H":
                url = "/caligrafia-horizontal-para-2-basico";
                break;
            default:
                url = "https://store.example/collections/all";
                break;
        }

        

        if (url.Contains("/all"))
        {
            finalUrl = url;
        }
        else
        {
            //CASE MX
            if (DataController.instance.FromMX() && (item == "BN3" || item == "TLN1" || item == "TLN2" || item == "LNN1" || item == "LNN2"))
            {
                switch (item)
                {
                    case "BN3":
                        finalUrl = "https://www.bookstore.example/libro/balancin-play-group_10638207";
                        break;
                    case "TLN1":
                        finalUrl = "https://www.bookstore.example/libro/trazos-y-letras-n-1_10638199";
                        break;
                    case "TLN2":
                        finalUrl = "https://www.bookstore.example/libro/trazos-y-letras-n-2_10638201";
                        break;
                    case "LNN1":
                        finalUrl = "https://www.bookstore.example/libro/logica-y-numeros-n-1_10638203";
                        break;
                    case "LNN2":
                        finalUrl = "https://www.bookstore.example/libro/logica-y-numeros-n-2_10638205";
                        break;
                    default:
                        finalUrl = "https://www.bookstore.example/";
                        break;
                }
            }
            else
            {
                if (lang == "es" || lang == "pt")
                {
                    finalUrl = baseUrlStore + "/products" + url;
                }
                else
                {
                    finalUrl = baseUrlStore + "/en/products" + url;
                }
            }

        }

        Debug.Log("<url> - GetURLProduct() finalUrl: [" + finalUrl +"]");
        return finalUrl;
    }

    /// <summary>
    /// Truncates toward zero and is negative when d1 is before d2. Example: 1.9 days gives 1.
    /// </summary>
    public int GetDays(DateTime d1, DateTime d2)
    {
        TimeSpan time = d1 - d2;
        return (int)time.TotalDays;
    }
}
