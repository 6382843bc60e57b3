using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.Text.RegularExpressions;
using MiniJSON;

public class DataController : MonoBehaviour
{
    /// <summary>
    /// The single live controller. Awake keeps the first instance across scene loads and destroys
    /// any later copy, and most methods read account data through this field rather than through
    /// this.
    /// </summary>
    public static DataController instance = null;
    /// <summary>
    /// Static switch read by other code; nothing in this class changes it.
    /// </summary>
    public static bool                          isEnabledFirebase = false;

    [Header("REST")]
    public REST_User                            restUser;
    public REST_Login                           restLogin;
    public REST_School                          restSchool;
    public REST_SignUp                          restSignUp;
    public REST_Children                        restChildren;
    public REST_Intelligences                   restIntelligences;
    public REST_Bravefen                      restBravefen;
    public REST_Calbenix                           restCalbenix;

    /// <summary>
    /// Static flag that this class declares but never sets or reads.
    /// </summary>
    public static bool vuforiaHasInitialized;

    public bool haveCameraPermission;
    
    /// <summary>
    /// Current interface language. SetLanguage writes it, and UpdateLanguage treats the _null value
    /// as not yet chosen and runs detection.
    /// </summary>
    public static DataController.LANGUAGE   lang;
    public enum LANGUAGE { EN, ES, PT, _null, ZE }

    /// <summary>
    /// Passed to every JsonUtility.ToJson call in this class, so every saved file is written
    /// indented and readable.
    /// </summary>
    public static bool PRETTY_FORMAT_JSON = true;

    /// <summary>
    /// Only the TRIAL value matters here: it makes InTrialdMode true, which disables every local
    /// save and load in this class.
    /// </summary>
    public static APPMODE appMode;

    /// <summary>
    /// Which kind of AR target is active. The SetCUBES/SetBOOKS/SetCalbenix methods change it
    /// together with the saved MODE_AR preference, and the Is...Mode checks read it.
    /// </summary>
    public static ARDISPLAY ARDisplay;

    public static PLEIQMODE pleiqMode;

    public static CXMODE cxMode;

    /// <summary>
    /// Selected product of the ARTELMODE set; the lookups GetCalbenixMode and
    /// GetProductsWhereUseChallenge work with the same enum values.
    /// </summary>
    public static ARTELMODE calbenixMode;

    /// <summary>
    /// Product chosen by SetAppTypeByLicense, from the licence or from a previously saved choice,
    /// and written back to the TYPE_APP preference.
    /// </summary>
    public static APPTYPE appType;

    // ---

    [Header("PleIQ Analytics")]
    public WelveLorAnalytics ANA;
    /// <summary>
    /// LoadData asks it to reload the stored child times at startup, so it has to be assigned
    /// before Start runs.
    /// </summary>
    public WelveLorScreenTimer TIMER;

    // ---

    [Header("PleIQ Caligrafía")]
    public StatusAppCaligrafia statusAppCAL;

    public float width;
    public float height;

    // ---

    public bool returnLastARDisplay;

    // --- PLEIQ LANGUAGE

    public Dictionary<string, object>           dicTextUI;
    /// <summary>
    /// This and the neighbouring text dictionaries are filled from sections of one
    /// pleiq_&lt;language&gt; resource by LoadI18NText; the GetText methods fall back to a visible
    /// "&lt;NF [key]&gt;" string when a key is missing.
    /// </summary>
    public Dictionary<string, object>           dicTextCompanion;
    public Dictionary<string, object>           dicTextActivities;
    public Dictionary<string, object>           dicTextWords;
    public Dictionary<string, object>           dicTextNameCharacter;
    public Dictionary<string, object>           dicTextSightWords;
    public Dictionary<string, object>           dicTextCountriesName;

    /// <summary>
    /// Filled only by LoadI18NSyllables from a separate syllable_&lt;language&gt; resource; it
    /// keeps its previous contents when that resource does not exist.
    /// </summary>
    public Dictionary<string, object>           dicTextSyllables;

    /// <summary>
    /// Cleared while LoadI18NText reloads and set again once any table has been parsed, so other
    /// code can wait for text before building UI.
    /// </summary>
    public static bool isTextAppReady = false;

    /// <summary>
    /// Name of the last resource LoadI18NText handled. A call with the same name returns at once,
    /// and the name is stored even when parsing failed, so a bad file is not retried.
    /// </summary>
    private string                              lastLangFile = "";

    /// <summary>
    /// Same cache key as lastLangFile, but for the countries table only.
    /// </summary>
    private string                              lastLangCountryNameFile = "";

    /// <summary>
    /// Holds the full prefixed name, for example "syllable_es", because LoadI18NSyllables adds the
    /// prefix before comparing.
    /// </summary>
    private string                              lastSyllableFile = "";

    /// <summary>
    /// English names of characters, kept apart from dicTextNameCharacter so the English form is
    /// available whatever the interface language is; only LoadI18NTextEN fills it.
    /// </summary>
    public Dictionary<string, object>           dicTextNameCharacterEN;

    // --- JSON CLASES

    [Header("USERS CLASS")]
    public User                                 user;
    /// <summary>
    /// The parent account. It is serialized to user_info.json, replaced with a new empty Parent on
    /// logout, and its active_codes, calbenix_products and itemsEnabled drive the licence checks.
    /// </summary>
    public Parent                               parent;
    /// <summary>
    /// Only its levels list is saved and loaded, through school_info.json.
    /// </summary>
    public School                               school;
    /// <summary>
    /// The school account, saved to the separate school user file. Its role and licenseType decide
    /// the observer, coordinator and unique-account checks.
    /// </summary>
    public SchoolUniqueAccount                  schoolUniqueAccount;
    /// <summary>
    /// Offline queue of child edits, challenge attempts, experiences and coins, waiting to be sent;
    /// ProcessLogs and its follow-up steps empty it one entry at a time.
    /// </summary>
    public ElvoNix.WelveLorLogs               logs;
    public ErrorApi                             api;
    /// <summary>
    /// True only after the saved account file has loaded and holds at least one child (parent) or
    /// one level (school); logout clears it.
    /// </summary>
    public static bool                          existUserData = false;
    /// <summary>
    /// True when a saved logs file was found at startup, false when a new empty one had to be
    /// written.
    /// </summary>
    public static bool                          existLogData = false;

    /// <summary>
    /// Base catalogue of intelligences. LoadIntelligencesBaseData fills it from disk only while its
    /// list is empty, so data already in memory is not overwritten.
    /// </summary>
    public Intelligences                        intelligencesInformation;

    /// <summary>
    /// Book catalogue, loaded from disk only while its books list is empty, like
    /// intelligencesInformation.
    /// </summary>
    public BooksCX                              booksCXInformation;

    // ---

    public  static bool                         haveResponse;
    /// <summary>
    /// Names the step whose response is pending; Update's switch uses it to pick the Action method
    /// that reads action.
    /// </summary>
    public  static string                       typeAction;
    /// <summary>
    /// Update dispatches only when this is "Login" or "Synchronization"; ProcessRequest,
    /// ProcessLogs and GetInfoBaseIntelligences set it to "Synchronization".
    /// </summary>
    public  static string                       requestFrom;
    /// <summary>
    /// Result code of the last request as the callbacks map it: 1 success, 10 expired token, 0
    /// error, plus 2, 20 and 503 for some requests.
    /// </summary>
    public  static int                          action;
    /// <summary>
    /// Origin of the running synchronization: FROM_LOGIN, FROM_OPEN_APP, FROM_MAIN or FROM_MENU. It
    /// decides whether the progress bar and loaders are used and which step follows the end of each
    /// log list.
    /// </summary>
    public  string                              actionFrom;

    // ---

    private UIProgressBarSynchronization        linearBarSynchronization;
    /// <summary>
    /// Share of the bar given to one task. For example a parent open-app sync with four tasks gives
    /// 100 / 4 = 25 per task, and list steps split that share across their entries.
    /// </summary>
    private float                               amountProgressBar;
    /// <summary>
    /// Raised when ProcessLogs starts a pass.
    /// </summary>
    public  static bool                         processingLogs;

    // ---

    private const string NAME_USER_DATA_FILE                        = "user_info.json";
    private const string NAME_USER_LOGS_FILE                        = "user_logs.json";
    private const string NAME_USER_TIMES_CHILDREN_FILE              = "user_times_children.json";
    private const string NAME_BASE_INTE_FILE                        = "base_intelligences.json";
    private const string NAME_BASE_BOOKS_CX_FILE                    = "base_books_cx.json";
    private const string NAME_SCHOOL_DATA_FILE                      = "school_info.json";
    private const string NAME_USER_DATA_FILE_AUX                    = "school_user_info_unique_acount.json";
    private const string NAME_USER_JSON_RESOURCES                   = "resources_pleiq.json";
    /// <summary>
    /// Root of the school layout, where each child folder sits at
    /// PleIQ_School/&lt;level&gt;/&lt;course&gt;/&lt;child&gt;/.
    /// </summary>
    public const string PATH_SCHOOL                                 = "PleIQ_School/";

    // ---

    private string                              idLogChild;
    /// <summary>
    /// Card headers that a challenge defines but the child's cards file lacks;
    /// LoadArchievementsCardsData and LoadUniqueCardData fill it and CreateArchievementsCards
    /// builds them.
    /// </summary>
    public  List<CardHeader>                    cardsNeedCreate;

    // ---

    public static bool                          needRefreshScore = false;
    /// <summary>
    /// Set by LogoutAfterExpiredSession and cleared when ProcessLogs starts. Every Action method
    /// tests it before moving to the next log, so an expired token ends the chain at the current
    /// entry.
    /// </summary>
    public static bool                          sessionExpired = false;

    // --- Ayuda con UI para iPhone X

    public bool iPhoneX = false;

    // ---

    private int                                 currentLogPosition;

    /// <summary>
    /// LoadData asks it to reload stored times at startup, so it must be assigned before Start.
    /// </summary>
    public TimeTracker                          timeTracker;

    // ---

    private float                               currentProgressBar;

    // ---

    private int                                 countChildrenLogs;
    /// <summary>
    /// Each of these counts is taken when its pass begins and serves as the divisor in
    /// amountProgressBar / count, so every processed entry moves the bar by an equal slice.
    /// </summary>
    private int                                 countChallengePlayed;
    private int                                 countCoins;
    private int                                 countExp;

    // --- Solo cuando se cierra la app

    public List<string>                         childrenToRefreshIntelligences;
    /// <summary>
    /// Child whose intelligences request is in flight; ActionRefreshIntelligences uses it to find
    /// the child and to label errors.
    /// </summary>
    private string                              childIdToRefresh;
    /// <summary>
    /// Children whose intelligences request has been started; ReviewIntelligencesObtained compares
    /// it with the list size to know when the pass is complete.
    /// </summary>
    private int childrenReviewed;
    /// <summary>
    /// Raised when the intelligences step ends (always for schools, after a pre-login for parents)
    /// and cleared on logout or when a school has no levels.
    /// </summary>
    public bool DONE_INTELLIGENCES_OBTAINED;

    // --- SCHOOL

    public List<Children>                       schoolChildren;
    /// <summary>
    /// Flat index from child id to level and course, rebuilt by FillSchoolChildrenLocation;
    /// GetPathFolderChild searches it linearly to build school paths.
    /// </summary>
    public List<SchoolChildLocation>            schoolLocation;
    /// <summary>
    /// Remembers whether, once the base intelligences are available, the per-child intelligences
    /// must be fetched next.
    /// </summary>
    private static bool                         getInteChildrenFromGetInfoBase;
    /// <summary>
    /// Scratch path that many methods overwrite; it carries no state between calls.
    /// </summary>
    private string                              pathFolder;
    private string                              nameFileIntelligence;
    /// <summary>
    /// Together with pathFile, a one-entry cache for ExistsIntelligenceFile, so repeated checks for
    /// the same child skip the folder lookup.
    /// </summary>
    private string                              lastIdReviewed;
    private string                              pathFile;

    /// <summary>
    /// Number of levels whose courses must be fetched, counted when GetCoursesSchool starts.
    /// </summary>
    private int levelsToReview;
    /// <summary>
    /// Levels whose course request has been started; it is raised before each request, so it equals
    /// levelsToReview after the last response.
    /// </summary>
    private int levelsCheck;
    /// <summary>
    /// Index into instance.school.levels of the level being requested.
    /// </summary>
    private int                                 indexSchoolLevel;
    /// <summary>
    /// Level being processed; ActionGetCoursesInLevel passes it to restSchool and error messages
    /// show its id.
    /// </summary>
    private static SchoolLevel                  myLv;
    /// <summary>
    /// Loader flag passed along the school chain. FROM_MENU and FROM_LOGIN set it true,
    /// FROM_OPEN_APP and FROM_MAIN false.
    /// </summary>
    private bool                                continueProcessSchool;

    /// <summary>
    /// Courses to visit, taken from restSchool.courseToFill when GetChildrenCoursesSchool starts.
    /// </summary>
    private int coursesToReview;
    /// <summary>
    /// Courses whose children request has been started; compared with coursesToReview to end the
    /// pass.
    /// </summary>
    private int coursesCheck;
    /// <summary>
    /// Index into restSchool.courseToFill of the next course.
    /// </summary>
    private int                                 courseProcessed;
    /// <summary>
    /// Course being processed; ActionGetChildrenInCourses hands it to restSchool.
    /// </summary>
    private static SchoolCourse                 myCurrentCourse;

    /// <summary>
    /// Name of the challenge being added; LoadArchievementsCardsData sets it when called with add
    /// true and clears it otherwise.
    /// </summary>
    [HideInInspector]
    public string                               nameChallengeAdd;

    /// <summary>
    /// Scratch state shared by the delete, rename and path methods; cl and found keep the last
    /// GetPathFolderChild search result.
    /// </summary>
    private FileInfo[]                          infoFiles;
    private DirectoryInfo[]                     infoDirectories;
    private DirectoryInfo                       dir;
    private int                                 count;
    private SchoolChildLocation                 cl;
    private bool                                found;

    // ---

    public static Coroutine                     coroutine;

    // --- PLEIQ MODE, LICENSE AND ROLES

    public bool InTrialdMode()
    {
        // Only TRIAL returns true; COMPLETED and every other value fall through to false.
        if(appMode.Equals(APPMODE.TRIAL))  
        {
            return true;
        }else if(appMode.Equals(APPMODE.COMPLETED))
        {
            
        }
        return false;
    }

    public bool InStandardARMode()
    {
        // Only BOOKS and CALBENIX give false; CUBES and any value not listed give true.
        if (ARDisplay.Equals(ARDISPLAY.CUBES))
        {
            return true;
        }
        else if (ARDisplay.Equals(ARDISPLAY.BOOKS))
        {
            return false;
        }
        else if (ARDisplay.Equals(ARDISPLAY.CALBENIX))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// With no saved mode choice the product comes from the licence type, in the order PleIQ, CX,
    /// Calbenix. With a saved choice it applies only if the account holds matching codes or
    /// products; otherwise appType keeps its previous value.
    /// </summary>
    public void SetAppTypeByLicense() 
    {
        // An empty saved choice means none was made, which is also the state
        // CleanPlayerPrefsLogout leaves after logout.
        string t = PlayerPrefs.GetString("SELECTED_MODE_APP", "");
        Debug.LogWarning("<user><license> - SetAppTypeByLicense() " + t + " // "+appType);
        if(string.IsNullOrEmpty(t))
        {
            // Checked in this order, so an account whose licence type satisfies more than one test
            // ends up with the first product that matches.
            if(HavePleIQLicense())
            {
                appType = APPTYPE.WELVELOR;
                PlayerPrefs.SetString("MODE_AR", "STANDARD");
            }else if(HaveCXLicense())
            {
                appType = APPTYPE.CX;
                PlayerPrefs.SetString("MODE_AR", "BOOKS");
            }else if(HaveCalbenixLicense())
            {
                appType = APPTYPE.CALBENIX;
                PlayerPrefs.SetString("MODE_AR", "CALBENIX");
            }
            Debug.LogWarning("<user><license> - SetAppTypeByLicense() By license " + appType);
        }else
        {
            // A saved choice is honoured only when the account still owns matching items;
            // otherwise appType and MODE_AR stay as they were.
            if(t.Equals(APPTYPE.WELVELOR.ToString()))
            {
                if (HavePleIQCubesByCodes())
                {
                    Debug.Log("<user><license> - 1");
                    appType = APPTYPE.WELVELOR;

                    PlayerPrefs.SetString("MODE_AR", "STANDARD");
                }
            }
            if (t.Equals(APPTYPE.CX.ToString()))
            {
                if (HaveCXCodes())
                {
                    Debug.Log("<user><license> - 2");
                    appType = APPTYPE.CX;

                    PlayerPrefs.SetString("MODE_AR", "BOOKS");
                }
            }else if (t.Equals(APPTYPE.CALBENIX.ToString()))
            {
                if (HaveProductsCalbenix())
                {
                    Debug.Log("<user><license> - 3");
                    appType = APPTYPE.CALBENIX;

                    PlayerPrefs.SetString("MODE_AR", "CALBENIX");
                }
            }
            Debug.LogWarning("<user><license> - SetAppTypeByLicense() By previus mode " + appType);
        }
        // Written on every path, including when nothing above changed appType.
        PlayerPrefs.SetString("TYPE_APP", appType.ToString());
    }

    public bool HavePleIQCubesAndSmartbooks()
    {
        // Both flags must end true; the first may come from the licence or from any code not
        // starting with "CX", the second only from a code starting with "CX".
        bool _HavePleIQ = false;
        bool _HaveSmart = false;

        // A null list falls to the final return false; an empty list returns false from the inner
        // else.
        if (instance.parent.active_codes != null)
        {
            if (instance.parent.active_codes.Count > 0)
            {
                if (HavePleIQLicense())
                {
                    _HavePleIQ = true;
                }
                else
                {
                    foreach (PleIQCodeInfo pq in instance.parent.active_codes)
                    {
                        // The prefix test reads the first two characters of each code. Example:
                        // codes ["CX12", "AB34"] with a cx licence: the first loop skips CX12 and
                        // takes AB34, the second finds CX12, so the result is true.
                        if (pq.code[0] == 'C' && pq.code[1] == 'X')
                        {
                            // - no es pleiq pero es cx
                        }
                        else
                        {
                            _HavePleIQ = true;
                            break;
                        }
                    }
                }

                // ---

                foreach (PleIQCodeInfo pq in instance.parent.active_codes)
                {
                    if (pq.code[0] == 'C' && pq.code[1] == 'X')
                    {
                        // - es cx
                        _HaveSmart = true;
                        break;
                    }
                    else
                    {
                        // - no es cx
                    }
                }

                // ---

                Debug.Log("<user><code><license> - HavePleIQCubesAndSmartbooks() => " + _HavePleIQ + " " + _HaveSmart);

                if (_HavePleIQ && _HaveSmart)
                {
                    return true;
                }
                else
                {
                    // - No tiene las 2 licencia
                }
            }
            else
            {
                Debug.LogWarning("<user><code><license> = HavePleIQCubesAndSmartbooks() - active_codes = NULL");
                return false;
            }
        }
        return false;
    }

    public bool HavePleIQCubesByCodes()
    {
        // Schools always count as owning cubes. For parents a PleIQ licence is enough; otherwise
        // the first code that neither starts with "CX" nor starts with A, R or T counts. Example:
        // ["ART-PLA-001"] gives false and ["PQ01"] gives true.
        bool _HavePleIQ = false;

        // Schools are treated as owning both cubes and smartbooks, but never Calbenix products.
        if (IsASchool())
        {
            return true;
        }
        else
        {
            if (instance.parent.active_codes != null)
            {
                if (instance.parent.active_codes.Count > 0)
                {
                    if (HavePleIQLicense())
                    {
                        _HavePleIQ = true;
                    }
                    else
                    {
                        foreach (PleIQCodeInfo pq in instance.parent.active_codes)
                        {
                            if (pq.code[0] == 'C' && pq.code[1] == 'X')
                            {
                                // - no es un smrtbook
                            }
                            else
                            {
                                // Codes starting with A, R or T are passed over; the codes
                                // IsCalbenixCode accepts all begin with A, D, S, F, B or P, so the
                                // ART ones are among those skipped here.
                                if (pq.code[0] == 'A' || pq.code[0] == 'R' || pq.code[0] == 'T')
                                {
                                    // - no es un PleIQ
                                }
                                else
                                {
                                    _HavePleIQ = true;
                                    break;
                                }
                            }
                        }
                    }

                    Debug.Log("<user><code><license> = HavePleIQCubesByCodes() - " + _HavePleIQ);

                    return _HavePleIQ;
                }
                else
                {
                    Debug.Log("<user><code><license> = HavePleIQCubesByCodes() - No");
                    return false;
                }
            }
        }
        return false;
    }

    public bool HaveCXCodes()
    {
        // Schools always count as owning these codes. For a parent, true as soon as one active
        // code starts with "CX"; a null or empty code list gives false.
        bool _HaveCXCodes = false;

        if (IsASchool())
        {
            return true;
        }
        else
        {
            if (instance.parent.active_codes != null)
            {
                if (instance.parent.active_codes.Count > 0)
                {

                    foreach (PleIQCodeInfo pq in instance.parent.active_codes)
                    {
                        if (pq.code[0] == 'C' && pq.code[1] == 'X')
                        {
                            // - es un smrtbook
                            _HaveCXCodes = true;
                            break;
                        }
                    }

                    Debug.Log("<user><code><license> - HaveCXCodes() - " + _HaveCXCodes);

                    if (_HaveCXCodes)
                    {
                        return true;
                    }
                    else
                    {
                        // - No tiene Smart books
                    }
                }
                else
                {
                    Debug.Log("<user><code><license> = HaveCXCodes() - active_codes = NULL");
                    return false;
                }
            }
        }

        return false;
    }

    public bool IsCalbenixCode(string c)
    {
        // Exact, case-sensitive match against a fixed list of fifteen codes; the same fifteen
        // strings are what GetCalbenixCode returns.
        switch (c)
        {
            case "ART-PLA-001":
                return true;
            case "ART-PLA-002":
                return true;
            case "ART-PLA-003":
                return true;
            case "ART-TEM-001":
                return true;
            case "ART-TEM-002":
                return true;
            case "ART-TEM-003":
                return true;
            case "ART-COL-001":
                return true;
            case "ART-MAR-001":
                return true;
            case "ART-BLO-001":
                return true;
            case "DIV-MAS-001":
                return true;
            case "SET-MAS-001":
                return true;
            case "FUN-MAS-001":
                return true;
            case "STI-MAS-001":
                return true;
            case "BAS-MAS-001":
                return true;
            case "PUZ-MAS-001":
                return true;
        }

        return false;
    }

    public bool HaveProductCalbenix(ARTELMODE mode)
    {
        // Compares each product's slug with the enum name, for example ARTELMODE.APLA1 matches
        // product_slug "APLA1"; a null list gives false.
        if (instance.parent.calbenix_products != null)
        {
            foreach (CalbenixProductInfo pq in instance.parent.calbenix_products)
            {
                if (pq.product_slug == mode.ToString())
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveProductsCalbenix()
    {
        // Schools never own these products; a parent needs a non-null list with at least one
        // entry, whatever the products are.
        if (IsASchool())
        {
            return false;
        }
        else
        {
            if (instance.parent.calbenix_products != null)
            {
                if (instance.parent.calbenix_products.Count > 0)
                {
                    Debug.Log("<user><code><license> = HaveProductsCalbenix() - true");
                    return true;
                }
                else
                {
                    // - No has comprado nada todavía
                }

                
            }
            Debug.Log("<user><code><license> = HaveProductsCalbenix() - false");
        }
        return false;
    }

    public List<ARTELMODE> GetProductsWhereUseChallenge(string slug)
    {
        // Each call builds a new list, so callers may change it freely; an unknown slug returns an
        // empty list rather than null.
        switch (slug)
        {
            case "KIN_VIS_Modeling_Clay_1":
                List<ARTELMODE> lv = new List<ARTELMODE>();
                lv.Add(ARTELMODE.APLA1);
                lv.Add(ARTELMODE.APLA2);
                lv.Add(ARTELMODE.APLA3);
                return lv;
            case "VIS_KIN_Identify_Volumes_1":
                List<ARTELMODE> lv2 = new List<ARTELMODE>();
                lv2.Add(ARTELMODE.APLA1);
                lv2.Add(ARTELMODE.APLA2);
                lv2.Add(ARTELMODE.APLA3);
                return lv2;
            case "VIS_KIN_Identify_Patterns_1":
                List<ARTELMODE> lv3 = new List<ARTELMODE>();
                lv3.Add(ARTELMODE.ATEM1);
                lv3.Add(ARTELMODE.ATEM2);
                lv3.Add(ARTELMODE.ATEM3);
                lv3.Add(ARTELMODE.ABLO1); // - Stickers Histories 1
                lv3.Add(ARTELMODE.ASET1); // - Home Adopt
                return lv3;
            case "VIS_NAT_3D_Coloring_1":
                List<ARTELMODE> lv4 = new List<ARTELMODE>();
                lv4.Add(ARTELMODE.ACOL1);
                lv4.Add(ARTELMODE.AMAR1);
                return lv4;
            case "VIS_KIN_Chromatic_Circle_1":
                List<ARTELMODE> lv5 = new List<ARTELMODE>();
                lv5.Add(ARTELMODE.ACOL1);
                lv5.Add(ARTELMODE.AMAR1);
                lv5.Add(ARTELMODE.ASET1); // - Home Adopt
                return lv5;
            case "VIS_KIN_Master_Pieces_Calbenix_1":
                List<ARTELMODE> lv6 = new List<ARTELMODE>();
                lv6.Add(ARTELMODE.ACOL1);
                lv6.Add(ARTELMODE.AMAR1);
                return lv6;
            case "VIS_NAT_Stickers_Histories_1":
                List<ARTELMODE> lv7 = new List<ARTELMODE>();
                lv7.Add(ARTELMODE.ABLO1);
                return lv7;
            case "VIS_MAT_Step_Drawing_1":
                List<ARTELMODE> lv8 = new List<ARTELMODE>();
                lv8.Add(ARTELMODE.ABLO1);
                return lv8;
            case "VIS_MAT_Color_Mixer_1":
                List<ARTELMODE> lv9 = new List<ARTELMODE>();
                lv9.Add(ARTELMODE.ATEM1);
                lv9.Add(ARTELMODE.ATEM2);
                lv9.Add(ARTELMODE.ATEM3);
                lv9.Add(ARTELMODE.ABAS1);
                return lv9;
            case "VIS_MAT_Color_Mixer_2":
                List<ARTELMODE> lv10 = new List<ARTELMODE>();
                lv10.Add(ARTELMODE.ATEM1);
                lv10.Add(ARTELMODE.ATEM2);
                lv10.Add(ARTELMODE.ATEM3);
                lv10.Add(ARTELMODE.ABAS1);
                return lv10;
            case "VIS_NAT_Stickers_Histories_2":
                List<ARTELMODE> lv11 = new List<ARTELMODE>();
                lv11.Add(ARTELMODE.ADIV1);
                lv11.Add(ARTELMODE.ABAS1);
                lv11.Add(ARTELMODE.ASTI1);
                return lv11;
            case "VIS_NAT_Stickers_Histories_3":
                List<ARTELMODE> lv12 = new List<ARTELMODE>();
                lv12.Add(ARTELMODE.ADIV1);
                lv12.Add(ARTELMODE.ABAS1);
                lv12.Add(ARTELMODE.ASTI1);
                return lv12;
            case "KIN_VIS_Runner_Pets_1":
                List<ARTELMODE> lv13 = new List<ARTELMODE>();
                lv13.Add(ARTELMODE.ADIV1);
                lv13.Add(ARTELMODE.AFUN1);
                return lv13;
            case "KIN_VIS_Runner_Pets_2":
                List<ARTELMODE> lv14 = new List<ARTELMODE>();
                lv14.Add(ARTELMODE.ADIV1);
                lv14.Add(ARTELMODE.AFUN1);
                return lv14;
            case "VIS_KIN_Order_Size_Dogs_1":
                List<ARTELMODE> lv15 = new List<ARTELMODE>();
                lv15.Add(ARTELMODE.ADIV1);
                return lv15;
            case "INTER_VIS_Home_Care_1":
                List<ARTELMODE> lv16 = new List<ARTELMODE>();
                lv16.Add(ARTELMODE.ADIV1);
                return lv16;
            case "INTER_VIS_Home_Care_2":
                List<ARTELMODE> lv17 = new List<ARTELMODE>();
                lv17.Add(ARTELMODE.ADIV1);
                return lv17;
            case "INTER_NAT_Home_Shower_1":
                List<ARTELMODE> lv18 = new List<ARTELMODE>();
                lv18.Add(ARTELMODE.ADIV1);
                return lv18;
            case "VIS_NAT_Feed_Pet_1":
                List<ARTELMODE> lv19 = new List<ARTELMODE>();
                lv19.Add(ARTELMODE.ADIV1);
                lv19.Add(ARTELMODE.AROM1);
                return lv19;
            case "VIS_NAT_Feed_Pet_2":
                List<ARTELMODE> lv20 = new List<ARTELMODE>();
                lv20.Add(ARTELMODE.ADIV1);
                lv20.Add(ARTELMODE.AROM1);
                return lv20;
            case "VIS_NAT_Pet_Take_Care_1":
                List<ARTELMODE> lv21 = new List<ARTELMODE>();
                lv21.Add(ARTELMODE.ADIV1);
                return lv21;
            case "VIS_NAT_Pet_Take_Care_2":
                List<ARTELMODE> lv22 = new List<ARTELMODE>();
                lv22.Add(ARTELMODE.ADIV1);
                return lv22;
            case "VIS_NAT_Home_Adopt_1":
                List<ARTELMODE> lv23 = new List<ARTELMODE>();
                lv23.Add(ARTELMODE.ADIV1);
                lv23.Add(ARTELMODE.ASET1);
                return lv23;
            case "Pets_Calbenix_Dogs":
                List<ARTELMODE> lv24 = new List<ARTELMODE>();
                lv24.Add(ARTELMODE.ADIV1);
                return lv24;
            case "Pets_Calbenix_Cats":
                List<ARTELMODE> lv25 = new List<ARTELMODE>();
                lv25.Add(ARTELMODE.ADIV1);
                return lv25;
            default:
                Debug.Log("<user><code><license><calbenix> - NULL");
                return new List<ARTELMODE>();
        }
    }

    public bool HaveCXLicenseType()
    {
        // Exact comparison with one licence name, stricter than HaveCXLicense, which accepts any
        // type containing "cx".
        return (parent.licenseType == "pleiq_home_cx");
    }

    /// <summary>
    /// An empty licence type, or one without cx or calbenix, counts as PleIQ. The account's own type
    /// is used when the role-based lookup is empty.
    /// </summary>
    public bool HavePleIQLicense()
    {
        // Falls back to the account's own licence type only when the role-based lookup gives null
        // or an empty string.
        string t = GetLicenseType();
        if (string.IsNullOrEmpty(t) && instance.user != null && !string.IsNullOrEmpty(instance.user.licenseType))
        {
            t = instance.user.licenseType;
        }
        // Reaching the else branch needs a null type, which happens when both the role lookup and
        // the fallback give nothing; the method still answers true.
        if (t != null)
        {
            if (t.Contains("cx"))
            {
                return false;
            }
            if(t.Contains("calbenix"))
            {
                return false;
            }
        }else
        {
            Debug.LogWarning("<license> - HavePleIQLicense() - NULL");
        }
        return true;
    }

    public bool HaveCXLicense()
    {
        // Substring test, so "pleiq_home_cx" and any type containing "cx_plus" also count here.
        string t = GetLicenseType();

        if (string.IsNullOrEmpty(t) && instance.user != null && !string.IsNullOrEmpty(instance.user.licenseType))
        {
            t = instance.user.licenseType;
        }
        if(t != null && t.Contains("cx"))
        {
            return true;
        }
        return false;
    }

    public bool HaveCalbenixLicense()
    {
        // Uses the same fallback as HaveCXLicense, then a substring test for "calbenix".
        string t = GetLicenseType();

        if (string.IsNullOrEmpty(t) && instance.user != null && !string.IsNullOrEmpty(instance.user.licenseType))
        {
            t = instance.user.licenseType;
        }
        if (t != null && t.Contains("calbenix"))
        {
            return true;
        }
        return false;
    }

    public bool HaveSchoolPlusLicense()
    {
        // Uses only the role-based licence type, with no fallback to the account's own type.
        string t = GetLicenseType();
        if (t != null && t.Contains("cx_plus"))
        {
            return true;
        }
        return false;
    }

    private string GetLicenseType()
    {
        // Parents read the parent record and schools the unique account; any other user type, or a
        // missing record, gives an empty string.
        if(IsAParent())
        {
            if (instance.parent != null)
            {
                return instance.parent.licenseType;
            }
        }else
        {
            if (IsASchool())
            {
                if (instance.schoolUniqueAccount != null)
                    return instance.schoolUniqueAccount.licenseType;

            }
        }
        return "";
    }

    /// <summary>
    /// This and the next two setters change the static display and the saved MODE_AR preference
    /// together, so the choice survives a restart.
    /// </summary>
    public void SetCUBESByTouchActivities()
    {
        ARDisplay = ARDISPLAY.CUBES;
        PlayerPrefs.SetString("MODE_AR", "CUBES");
    }

    public void SetBOOKSByTouchActivities()
    {
        ARDisplay = ARDISPLAY.BOOKS;
        PlayerPrefs.SetString("MODE_AR", "BOOKS");
    }

    public void SetCalbenixByTouchActivities()
    {
        ARDisplay = ARDISPLAY.CALBENIX;
        PlayerPrefs.SetString("MODE_AR", "CALBENIX");
    }

    public bool IsNormalMode()
    {
        // IsPleIQMode is already true whenever the display is CUBES, so the result equals
        // IsCubeMode; the licence check only adds a call.
        return (IsCubeMode() && IsPleIQMode());
    }

    public bool IsPleIQMode()
    {
        // True with a PleIQ licence even while another display is active.
        return HavePleIQLicense() || (ARDisplay.Equals(ARDISPLAY.CUBES));
    }
    public bool IsCxMode()
    {
        // True with a cx licence even while another display is active.
        return HaveCXLicense() || (ARDisplay.Equals(ARDISPLAY.BOOKS));
    }

    public bool IsJCS_FromCurrentBook()
    {
        // Matches every CX mode whose name contains JCS, such as JCS1, JCS2, JCS3 and CIJCS.
        if (cxMode.ToString().Contains("JCS"))
        {
            return true;
        }
        return false;
    }

    public bool IsJCS_FromCurrentActivity()
    {
        // Reads the books of ChallengeController's current access info, which must already be set.
        foreach (BOOK_CX bx in ChallengeController.instance.currentAccessInfo.books)
        {
            if (bx.ToString().Contains("JCS"))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsFSC56()
    {
        // All the FSC, CIMX and CICO checks first require that the display is not CUBES
        // (IsNormalMode false) and then compare cxMode exactly.
        if ((!IsNormalMode()) && cxMode == CXMODE.FSC56)
        {
            return true;
        }
        return false;
    }

    public bool IsFSC56_T2()
    {
        if ((!IsNormalMode()) && cxMode == CXMODE.FSC56_T2)
        {
            return true;
        }
        return false;
    }

    public bool IsFSC45()
    {
        if ((!IsNormalMode()) && cxMode == CXMODE.FSC45)
        {
            return true;
        }
        return false;
    }

    public bool IsFSC45_T2()
    {
        if ((!IsNormalMode()) && cxMode == CXMODE.FSC45_T2)
        {
            return true;
        }
        return false;
    }

    public bool IsFSC()
    {
        // True when any one of the four FSC variants holds.
        if(IsFSC56() || IsFSC56_T2() || IsFSC45() || IsFSC45_T2())
        {
            return true;
        }
        return false;
    }

    public bool IsCIMX()
    {
        if ((!IsNormalMode())  && cxMode == CXMODE.CIMX)
        {
            return true;
        }
        return false;
    }

    public bool IsCICO()
    {
        if ((!IsNormalMode()) && cxMode == CXMODE.CICO)
        {
            return true;
        }
        return false;
    }

    public bool InMainARScene()
    {
        // Substring test on the active scene name, so any scene whose name contains "Main" counts.
        if (SceneManager.GetActiveScene().name.Contains("Main"))
        {
            return true;
        }
        return false;
    }

    public bool IsSmartBookMode()
    {
        return ARDisplay.Equals(ARDISPLAY.BOOKS);
    }

    public bool IsCalbenixMode()
    {
        return ARDisplay.Equals(ARDISPLAY.CALBENIX);
    }

    public bool IsCubeMode()
    {
        return ARDisplay.Equals(ARDISPLAY.CUBES);
    }

    //-------------------- ROLES - COUNTRIES

    public bool FromSpain()
    {
        // Accepts both the two-letter and the three-letter code; unlike the other country checks
        // it does not call HaveCountry first.
        if(WelveLorInfo.COUNTRY_APP == "ES" || WelveLorInfo.COUNTRY_APP == "ESP")
        {
            return true;
        }
        return false;
    }

    public bool IsAParent()
    {
        // Exact, case-sensitive comparison, and USER_TYPE_APP must hold a value before it is
        // called.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            return true;
        }
        return false;
    }

    public bool IsASchool()
    {
        if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            return true;
        }
        return false;
    }

    public bool IsAUniqueAccount()
    {
        // A school account whose role is anything other than "user" (observer, coordinator, or no
        // role) counts as a unique account; parents and a missing account give false.
        if(IsASchool())
        {
            if (instance.schoolUniqueAccount != null)
            {
                if (instance.schoolUniqueAccount.role == "user")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    public bool HaveCountry()
    {
        // Used by the country checks below so an unset country answers false without comparing.
        if(!string.IsNullOrEmpty(WelveLorInfo.COUNTRY_APP))
        {
            return true;
        }
        return false;
    }

    public bool FromBrazil()
    {
        if(HaveCountry())
        {
            if (WelveLorInfo.COUNTRY_APP == "BR")
            {
                return true;
            }
        }
        return false;
    }

    public bool FromChile()
    {
        if (HaveCountry())
        {
            if (WelveLorInfo.COUNTRY_APP == "CL")
            {
                return true;
            }
        }
        return false;
    }

    public bool FromBR()
    {
        // Same test as FromBrazil.
        if (HaveCountry())
        {
            if (WelveLorInfo.COUNTRY_APP == "BR")
            {
                return true;
            }
        }
        return false;
    }

    public bool FromCO()
    {
        if (HaveCountry())
        {
            if (WelveLorInfo.COUNTRY_APP == "CO")
            {
                return true;
            }
        }
        return false;
    }

    public bool FromMX()
    {
        if (HaveCountry())
        {
            if (WelveLorInfo.COUNTRY_APP == "MX")
            {
                return true;
            }
        }
        return false;
    }

    public bool IsCOCX()
    {
        // Country CO combined with IsCxMode, which also accepts a cx licence while a different
        // display is active.
        if(FromCO() && IsCxMode())
        {
            return true;
        }
        return false;
    }

    public bool IsMXCX()
    {
        if (FromMX() && IsCxMode())
        {
            Debug.Log("<mx> IsMXCX() - TRUE");
            return true;
        }
        Debug.Log("<mx> IsMXCX() - FALSE");
        return false;
    }

    // --------------------------------- TEXT LANGUAGE APP

    public void LoadI18NText(string nameFile)
    {
        Debug.Log("<language><i18n> = LoadI18NText: " + nameFile);
        // Returns at once when the same file was the last one handled, whether or not that load
        // succeeded.
        if (lastLangFile != nameFile)
        {
            // Cleared first so code waiting on text does not use half-replaced tables.
            isTextAppReady = false;
            TextAsset jsonPleIQ = (TextAsset)Resources.Load("I18N/" + nameFile);

            if (!String.IsNullOrEmpty(jsonPleIQ.text))
            {
                string txt = jsonPleIQ.text;
                // Finds the first case-insensitive occurrence of the section name, splits the rest
                // on '[' and ']' and keeps piece 1, the text between the next '[' and the
                // following ']'. Example: textUI":[{"a":"b"}] gives {"a":"b"}, so a section body
                // cannot contain brackets.
                string textUI = txt.Substring(txt.IndexOf("textUI", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];
                string textCompanion = txt.Substring(txt.IndexOf("textCompanion", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];
                string textActivities = txt.Substring(txt.IndexOf("textActivities", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];
                string textWords = txt.Substring(txt.IndexOf("textWords", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];
                string textNameCharacters = txt.Substring(txt.IndexOf("textNameCharacters", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];
                string textSightWords = txt.Substring(txt.IndexOf("textSightWords", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];

                dicTextUI = Json.Deserialize(textUI) as Dictionary<string, object>;
                dicTextCompanion = Json.Deserialize(textCompanion) as Dictionary<string, object>;
                dicTextActivities = Json.Deserialize(textActivities) as Dictionary<string, object>;
                dicTextWords = Json.Deserialize(textWords) as Dictionary<string, object>;
                dicTextNameCharacter = Json.Deserialize(textNameCharacters) as Dictionary<string, object>;
                dicTextSightWords = Json.Deserialize(textSightWords) as Dictionary<string, object>;

                // Set only after all six sections parsed; each Deserialize result that is not a
                // JSON object becomes null through the as cast.
                isTextAppReady = true;
            }
            else
            {
                Debug.LogError("<i18n> - File not found " + nameFile);
                isTextAppReady = false;
            }
            // Stored after a failure too, so the same name is not tried again until another file
            // is loaded.
            lastLangFile = nameFile;
        }
    }

    public void LoadI18NTextCountriesName(string nameFile)
    {
        Debug.Log("<language><i18n> = LoadI18NTextCountriesName() " + nameFile);
        if (lastLangCountryNameFile != nameFile)
        {
            // Reads only the countries section, and unlike LoadI18NText it never clears
            // isTextAppReady.
            TextAsset jsonPleIQ = (TextAsset)Resources.Load("I18N/" + nameFile);

            if (!String.IsNullOrEmpty(jsonPleIQ.text))
            {
                string txt = jsonPleIQ.text;
                string textUCountriesName = txt.Substring(txt.IndexOf("textUCountriesName", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];

                dicTextCountriesName = Json.Deserialize(textUCountriesName) as Dictionary<string, object>;

                isTextAppReady = true;
            }
            lastLangCountryNameFile = nameFile;
        }
    }

    public void LoadI18NSyllables(string nameFile)
    {
        // The prefix is added before the cache check, so lastSyllableFile holds names like
        // "syllable_en".
        nameFile = "syllable_" + nameFile;
        Debug.Log("<language><i18n> = LoadI18NSyllables: " + nameFile);
        if (lastSyllableFile != nameFile)
        {
            TextAsset jsonPleIQ = (TextAsset)Resources.Load("I18N/" + nameFile);

            // A missing syllable resource returns before the cache key is written, so later calls
            // try again and dicTextSyllables keeps whatever it held.
            if(jsonPleIQ == null)
            {
                return;
            }

            if (!String.IsNullOrEmpty(jsonPleIQ.text))
            {
                string txt = jsonPleIQ.text;
                string textSyllables = txt.Substring(txt.IndexOf("textSyllables", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];

                dicTextSyllables = Json.Deserialize(textSyllables) as Dictionary<string, object>;

                isTextAppReady = true;
            }
            lastSyllableFile = nameFile;
        }
    }

    public string GetTextCountryName(string key)
    {
        // Missing keys come back as "<NF [key]>", which makes untranslated keys visible on screen
        // instead of blank.
        string t = "<NF [" + key + "]>";

        if (dicTextCountriesName == null)
        {
            // Lazy first load: with no saved language, detection picks one and loads the main
            // tables; with a saved one, LANGUAGE_APP is aligned to it. Either way the countries
            // table is then loaded from LANGUAGE_APP.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("LANGUAGE")))
            {
                instance.DetectLanguage();
            }
            else
            {
                ReviewLanguageInDic();
            }
            string txt = WelveLorInfo.instance.LANGUAGE_APP.ToLower();
            LoadI18NTextCountriesName("pleiq_" + txt);
        }

        if (dicTextCountriesName.ContainsKey(key))
        {
            t = (string)dicTextCountriesName[key];
        }
        return t;
    }

    /// <summary>
    /// Remembers the last file name built by the lazy loads so the error log can show which file
    /// failed.
    /// </summary>
    private string tx = "";
    public string GetTextUI(string key)
    {
        string t = "<NF [" + key + "]>";

        // Lazy first load of the main tables and syllables, chosen the same way as in
        // GetTextCountryName.
        if (dicTextUI == null)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("LANGUAGE")))
            {
                instance.DetectLanguage();
            }
            else
            {
                ReviewLanguageInDic();
            }
            string txt = WelveLorInfo.instance.LANGUAGE_APP.ToLower();
            tx = "pleiq_" + txt;
            LoadI18NText(tx);
            LoadI18NSyllables(txt);
        }

        // Checked again because the lazy load may have failed to build the table.
        if (dicTextUI == null)
        {
            Debug.LogError("dicTextUI NULL [" + tx + "]");
        }
        else
        {
            if (dicTextUI.ContainsKey(key))
            {
                t = (string)dicTextUI[key];
            }
        }
        return t;
    }

    public string GetTextSightWord(string key)
    {
        string t = "<NF [" + key + "]>";

        // No lazy load here: LoadI18NText must have run first so the dictionary exists.
        if (dicTextSightWords.ContainsKey(key))
        {
            t = (string)dicTextSightWords[key];
        }
        return t;
    }

    public string GetTextCompanion(string key)
    {
        string t = "<NF [" + key + "]>";
        if (dicTextCompanion.ContainsKey(key))
        {
            t = (string)dicTextCompanion[key];
        }
        return t;
    }

    public string GetTextActivities(string key)
    {
        string t = "<NF [" + key + "]>";

        // Same lazy load as GetTextUI, so activity texts can be requested before any language was
        // set.
        if (dicTextActivities == null)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("LANGUAGE")))
            {
                instance.DetectLanguage();
            }
            else
            {
                ReviewLanguageInDic();
            }
            string txt = WelveLorInfo.instance.LANGUAGE_APP.ToLower();
            tx = "pleiq_" + txt;
            LoadI18NText(tx);
            LoadI18NSyllables(txt);
        }

        if (dicTextActivities.ContainsKey(key))
        {
            t = (string)dicTextActivities[key];
        }
        return t;
    }

    public string GetTextWords(string key)
    {
        string t = "<NF [" + key + "]>";

        // No lazy load; it relies on an earlier LoadI18NText.
        if (dicTextWords.ContainsKey(key))
        {
            t = (string)dicTextWords[key];
        }
        return t;
    }

    public string GetTextNameCharacter(string key)
    {
        string t = "<NF [" + key + "]>";

        // Same lazy load as GetTextUI.
        if (dicTextNameCharacter == null)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("LANGUAGE")))
            {
                instance.DetectLanguage();
            }else
            {
                ReviewLanguageInDic();
            }
            string txt = WelveLorInfo.instance.LANGUAGE_APP.ToLower();
            tx = "pleiq_" + txt;
            LoadI18NText(tx);
            LoadI18NSyllables(txt);
        }

        if (dicTextNameCharacter.ContainsKey(key))
        {
            t = (string)dicTextNameCharacter[key];
        }
        return t;
    }

    public string GetTextSyllables(string key)
    {
        string t = "<NF [" + key + "]>";

        // Relies on LoadI18NSyllables having found a syllable resource for the current language.
        if (dicTextSyllables.ContainsKey(key))
        {
            t = (string)dicTextSyllables[key];
        }
        return t;
    }

    public string GetTextNameCharacterInEN(string key)
    {
        string t = "<NF [" + key + "]>";

        // Returns the not-found marker while LoadI18NTextEN has not filled the English table.
        if (dicTextNameCharacterEN != null)
        {
            if (dicTextNameCharacterEN.ContainsKey(key))
            {
                t = (string)dicTextNameCharacterEN[key];
            }
        }

        return t;
    }

    private void ReviewLanguageInDic()
    {
        // Case-insensitive mapping of the saved preference to ES, EN or PT; any other value leaves
        // LANGUAGE_APP unchanged.
        if(string.Equals(PlayerPrefs.GetString("LANGUAGE"), "ES", StringComparison.OrdinalIgnoreCase))
        {
            WelveLorInfo.instance.LANGUAGE_APP = "ES";
            return;
        }
        if (string.Equals(PlayerPrefs.GetString("LANGUAGE"), "EN", StringComparison.OrdinalIgnoreCase))
        {
            WelveLorInfo.instance.LANGUAGE_APP = "EN";
            return;
        }
        if (string.Equals(PlayerPrefs.GetString("LANGUAGE"), "PT", StringComparison.OrdinalIgnoreCase))
        {
            WelveLorInfo.instance.LANGUAGE_APP = "PT";
            return;
        }
    }

    public void LoadI18NTextEN()
    {
        Debug.Log("<language><i18n> = LoadI18NTextEN()");
        string filename = "pleiq_en";
        // The test reads lastLangFile but never writes it, and it skips the load while the main
        // language file is already pleiq_en.
        if (lastLangFile != filename)
        {
            TextAsset jsonPleIQ = (TextAsset)Resources.Load("I18N/" + filename);

            if (!String.IsNullOrEmpty(jsonPleIQ.text))
            {
                string txt = jsonPleIQ.text;
                // Parses only the name-character section, using the same bracket split as
                // LoadI18NText.
                string string_dicTextNameCharacter = txt.Substring(txt.IndexOf("textNameCharacters", StringComparison.CurrentCultureIgnoreCase)).Split('[', ']')[1];
                dicTextNameCharacterEN = Json.Deserialize(string_dicTextNameCharacter) as Dictionary<string, object>;
            }
        }
    }

    // -

    void Awake()
    {
        // Turns off Unity's default logger for the whole app, so every Debug.Log call in this
        // class prints nothing while this stays false.
        Debug.unityLogger.logEnabled = false;
        if (instance == null)
        {
            // Kept across scene loads so the account, logs and text tables stay in memory between
            // scenes.
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            // A copy arriving with a later scene removes itself, which keeps instance pointing at
            // the first controller.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Created before any request runs.
        api = new ErrorApi();
        // StartCoroutine runs LoadData synchronously up to its first yield, so every file is
        // loaded before the language is set on the next line.
        StartCoroutine(LoadData());
        SetLanguageByIsocode(WelveLorInfo.instance.LANGUAGE_APP);
    }

    void Update()
    {
        // The flag is cleared only inside the requestFrom test, so a response that arrives while
        // requestFrom is something else stays pending.
        if (haveResponse)
        {
            if (requestFrom.Equals("Login") || requestFrom.Equals("Synchronization"))
            {
                haveResponse = false;
                // Steps started from login, app open, main scene and menu are all handled here;
                // other origins leave the response unhandled.
                if (actionFrom.Equals("FROM_LOGIN") || actionFrom.Equals("FROM_OPEN_APP") ||
                    actionFrom.Equals("FROM_MAIN") || actionFrom.Equals("FROM_MENU"))
                {
                    // Every case reads the action code the callback stored and then starts the
                    // next step itself, so the chain advances one response per frame at most.
                    switch (typeAction)
                    {
                        case "GetDetailsUser":
                            ActionGetDetailsUser();
                            break;
                        case "ProcessCoinsLog":
                            ActionCoinsChild();
                            break;
                        case "GetChildrenAccount":
                            ActionGetChildrenAccount();
                            break;
                        case "ProcessExperiencesCollectionLog":
                            ActionExperiencesCollection();
                            break;
                        case "ProcessNameLogChild":
                            ActionProcessNameLogChild();
                            break;
                        case "ProcessAddLogChild":
                            ActionProcessAddLogChild();
                            break;
                        case "ProcessChallengeAttemptLog":
                            ActionChallengeAttemptLog();
                            break;
                        case "ProcessDeletedLogChild":
                            ActionProcessDeletedLogChild();
                            break;

                        case "ProcessRefreshIntelligences":
                            ActionRefreshIntelligences();
                            break;
                        case "GetInfoBaseIntelligences":
                            ActionGetInfoBaseIntelligences();
                            break;

                        // - SCHOOL

                        case "SetSecondaryLanguage":
                            ActionSetSecondaryLanguageParent();
                            break;
                        case "GetLevelsSchool":
                            ActionGetLevelsSchool();
                            break;
                        case "GetCoursesSchool":
                            ActionGetCoursesInLevel();
                            break;
                        case "GetChildrenCoursesSchool":
                            ActionGetChildrenInCourses();
                            break;
                    }
                }
            }
        }
    }

    // ------------------ USER DATA

    public void SaveUserData()
    {
        // Trial mode writes nothing. Parents save the parent record, schools the unique account;
        // any other user type saves nothing.
        if (!InTrialdMode())
        {
            Debug.Log("<data><user> = SaveUserData " + WelveLorInfo.USER_TYPE_APP);
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT", StringComparison.Ordinal))
            {

                Parent p = instance.parent;

                string filePath = Path.Combine(Application.persistentDataPath, NAME_USER_DATA_FILE);
                SaveToDisk(filePath, JsonUtility.ToJson(p, PRETTY_FORMAT_JSON));

            }
            else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL", StringComparison.Ordinal))
            {
                SchoolUniqueAccount p = instance.schoolUniqueAccount;
                string filePath = Path.Combine(Application.persistentDataPath, NAME_USER_DATA_FILE_AUX);
                SaveToDisk(filePath, JsonUtility.ToJson(p, PRETTY_FORMAT_JSON));
            }
        }
    }


    // --------------- OPEN APP

    private IEnumerator LoadData()
    {
        // Order of the loads: account, logs, child times, tracked times, base intelligences,
        // books; in trial mode nothing is read.
        if (!InTrialdMode())
        {
            Debug.Log("<data> = LoadData");
            LoadUserData();
            LoadUserLogs();
            // Both timer components must be assigned in the inspector because they are called
            // without a null check.
            TIMER.LoadChildTimes();
            timeTracker.LoadTimes();
            LoadIntelligencesBaseData();
            LoadBooksCXBaseData();
        }
        
        yield return null;
    }

    public void LoadUserData()
    {
        if (!InTrialdMode())
        {
            Debug.Log("<data><user> = LoadUserData()");
            // Stays empty for user types other than parent and school, and File.Exists on an empty
            // path is false, so those users end with existUserData false.
            string filePath = "";
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                filePath = Path.Combine(Application.persistentDataPath, NAME_USER_DATA_FILE);
            }
            else
            {
                if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL", StringComparison.Ordinal))
                {
                    filePath = Path.Combine(Application.persistentDataPath, NAME_USER_DATA_FILE_AUX);
                }
            }
            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);

                if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
                {
                    Parent loadedData = JsonUtility.FromJson<Parent>(dataAsJson);
                    // The loaded record installs its data through its own method; the child count
                    // is then read back from instance.parent.
                    loadedData.SetDataParentInController();

                    if (instance.parent.childrens.Count > 0)
                    {
                        existUserData = true;
                    }
                    else
                    {
                        existUserData = false;
                    }
                }
                else
                {
                    SchoolUniqueAccount loadedData = JsonUtility.FromJson<SchoolUniqueAccount>(dataAsJson);
                    loadedData.SetDataSchoolUniqueAccountInController();
                    // School levels come from their own file, loaded right after the account so
                    // the level count below reflects it.
                    LoadSchoolData();
                    if (instance.school.levels.Count > 0)
                    {
                        existUserData = true;
                    }
                    else
                    {
                        existUserData = false;
                    }
                }
            }
            else
            {
                Debug.Log("<data><user> - NOT EXIST USER DATA");
                existUserData = false;
            }
        }
    }

    // ---

    public void SaveBooksCXBaseData()
    {
        if (!InTrialdMode())
        {
            Debug.Log("<data><cx><books> = SaveBooksCXBaseData()");
            string filePath = Path.Combine(Application.persistentDataPath, NAME_BASE_BOOKS_CX_FILE);
            SaveToDisk(filePath, JsonUtility.ToJson(instance.booksCXInformation, PRETTY_FORMAT_JSON));
        }
    }

    public void LoadBooksCXBaseData()
    {
        if (!InTrialdMode())
        {
            Debug.Log("<data><cx><books> = LoadBooksCXBaseData()");
            // Only read from disk while the in-memory list is empty, so data already received is
            // not replaced by an older file.
            if (instance.booksCXInformation.books.Count <= 0)
            {
                string filePath = Path.Combine(Application.persistentDataPath, NAME_BASE_BOOKS_CX_FILE);
                if (File.Exists(filePath))
                {
                    string dataAsJson = File.ReadAllText(filePath);
                    instance.booksCXInformation = JsonUtility.FromJson<BooksCX>(dataAsJson);
                }
            }
        }        
    }

    // -

    public void SaveCXProgressResultData(string child_id)
    {
        if (!InTrialdMode())
        {
            Debug.Log("<data><cx><books> = SaveCXProgressResultData()");
            // Creates the child folder when missing, because a school child's folder may not exist
            // before its first save.
            pathFolder = GetPathFolderChild(child_id);
            if (!Directory.Exists(pathFolder))
            {
                Directory.CreateDirectory(pathFolder);
            }

            nameFileIntelligence = GetNameFileCXProgressResult(child_id);
            string filePath = Path.Combine(pathFolder, nameFileIntelligence);

            // Saves the scores held by ChildrensController for the child currently there, under
            // the given child's file name.
            SaveToDisk(filePath, JsonUtility.ToJson(ChildrensController.instance.childScores, PRETTY_FORMAT_JSON));
        }
    }

    public void LoadCXProgressResultData(string child_id)
    {
        if (!InTrialdMode())
        {
            Debug.Log("<data><cx><books> = LoadCXProgressResultData()");
            pathFolder = GetPathFolderChild(child_id);

            // The file name has no separator before the id, for example "cx_progress_result" +
            // "42" + ".json".
            string nameFileLoad = GetNameFileCXProgressResult(child_id);
            string filePath = Path.Combine(pathFolder, nameFileLoad);

            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);
                // A missing file leaves the scores in ChildrensController unchanged.
                ChildrensController.instance.childScores = JsonUtility.FromJson<BravefenProgressResult>(dataAsJson);
            }
        }
    }

    // ---

    public void SaveIntelligencesBaseData()
    {
        if (!InTrialdMode())
        {
            Debug.Log("<data><intelligence> = SaveIntelligencesData");
            string filePath = Path.Combine(Application.persistentDataPath, NAME_BASE_INTE_FILE);
            SaveToDisk(filePath, JsonUtility.ToJson(instance.intelligencesInformation, PRETTY_FORMAT_JSON));
        }
    }

    public void LoadIntelligencesBaseData()
    {
        if (!InTrialdMode())
        {
            // Only read while the catalogue is empty, so a fresher list already in memory is kept.
            if (instance.intelligencesInformation.intelligences.Count <= 0)
            {
                string filePath = Path.Combine(Application.persistentDataPath, NAME_BASE_INTE_FILE);
                if (File.Exists(filePath))
                {
                    string dataAsJson = File.ReadAllText(filePath);
                    instance.intelligencesInformation = JsonUtility.FromJson<Intelligences>(dataAsJson);
                }
                else
                {
                    // No file yet: the flag asks for the catalogue to be requested from the
                    // server.
                    PleIQRequest.needBaseInfoIntelligences = true;
                }
            }
        }
    }

    public void SaveSchoolData()
    {
        if (!InTrialdMode())
        {
            string filePath = Path.Combine(Application.persistentDataPath, NAME_SCHOOL_DATA_FILE);

            // Only the levels list is copied into a new School, so that is all the file stores.
            School s = new School();
            s.levels = instance.school.levels;

            SaveToDisk(filePath, JsonUtility.ToJson(s, PRETTY_FORMAT_JSON));
        }
    }

    public void LoadSchoolData()
    {
        if (!InTrialdMode())
        {
            Debug.Log("<school> - School Data");
            string filePath = Path.Combine(Application.persistentDataPath, NAME_SCHOOL_DATA_FILE);

            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);

                School loadedData = JsonUtility.FromJson<School>(dataAsJson);

                // Replaces the levels only; other fields of instance.school stay as they were.
                instance.school.levels = loadedData.levels;
            }
            else
            {
                Debug.Log("<school> LoadSchoolData - NOT EXIST SCHOOL DATA");
            }
        }
    }

    // -- LOGS

    public void SaveUserLogs()
    {
        if (!InTrialdMode())
        {
            string filePath = Path.Combine(Application.persistentDataPath, NAME_USER_LOGS_FILE);

            // Copies the four lists into a new object so only these lists are written.
            ElvoNix.WelveLorLogs l = new ElvoNix.WelveLorLogs();
            l.childrenlogs = logs.childrenlogs;
            l.challengesPlayedLogs = logs.challengesPlayedLogs;
            l.experiencesCollectedLogs = logs.experiencesCollectedLogs;
            l.coinsLogs = logs.coinsLogs;

            SaveToDisk(filePath, JsonUtility.ToJson(l, PRETTY_FORMAT_JSON));
        }
    }

    public void LoadUserLogs()
    {
        if (!InTrialdMode())
        {
            string filePath = Path.Combine(Application.persistentDataPath, NAME_USER_LOGS_FILE);

            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);

                ElvoNix.WelveLorLogs loadedData = JsonUtility.FromJson<ElvoNix.WelveLorLogs>(dataAsJson);
                logs.childrenlogs = loadedData.childrenlogs;
                logs.challengesPlayedLogs = loadedData.challengesPlayedLogs;
                logs.experiencesCollectedLogs = loadedData.experiencesCollectedLogs;
                logs.coinsLogs = loadedData.coinsLogs;

                // Restores any list that was absent from an older file, so later code can count
                // and index every list.
                SetNewLogs(); // para que soporte las actualizaciones

                existLogData = true;
            }
            else
            {
                Debug.Log("<data> = LoadUserLogs - NOT EXIST USER LOG DATA");
                // Writes an empty logs file at once, so the next start finds one.
                SaveUserLogs();
                existLogData = false;
            }
        }
    }

    private void SetNewLogs()
    {
        if (logs.childrenlogs == null)
        {
            logs.childrenlogs = new List<ElvoNix.WelveLorLog_CHILD>();
        }

        if (logs.challengesPlayedLogs == null)
        {
            logs.challengesPlayedLogs = new List<ElvoNix.WelveLorLog_CHALLENGE_PLAYED>();
        }

        if (logs.experiencesCollectedLogs == null)
        {
            logs.experiencesCollectedLogs = new List<ElvoNix.WelveLorLog_EXP>();
        }

        if (logs.coinsLogs == null)
        {
            logs.coinsLogs = new List<ElvoNix.WelveLorLog_COINS>();
        }
    }

    /// <summary>
    /// Each pass walks its list from the last index down, so the last element is the entry just
    /// handled; this and the three similar methods below remove it, and do nothing on an empty
    /// list.
    /// </summary>
    public void EliminateLastChildrenLog()
    {
        if (logs.childrenlogs.Count > 0)
        {
            logs.childrenlogs.RemoveAt(logs.childrenlogs.Count - 1);
        }
    }

    public void EliminateLastChallengeLog()
    {
        if (logs.challengesPlayedLogs.Count > 0)
        {
            logs.challengesPlayedLogs.RemoveAt(logs.challengesPlayedLogs.Count - 1);
        }
    }

    public void EliminateLastExperienceCollectionLog()
    {
        if (logs.experiencesCollectedLogs.Count > 0)
        {
            logs.experiencesCollectedLogs.RemoveAt(logs.experiencesCollectedLogs.Count - 1);
        }
    }

    public void EliminateLastCoinsLog()
    {
        if (logs.coinsLogs.Count > 0)
        {
            logs.coinsLogs.RemoveAt(logs.coinsLogs.Count - 1);
        }
    }

    // --------------- SYNCHRONIZATION 

    public void ProcessRequest(string from)
    {
        Debug.Log("<data><synch> ProcessRequest " + from);
        // Starts synchronization straight at the user details request, without sending any queued
        // logs first.
        actionFrom = from;

        // - Inicializa la barra
        if (actionFrom.Equals("FROM_OPEN_APP", StringComparison.Ordinal))
        {
            requestFrom = "Synchronization"; // - Para que se pase a Update
            SetLinearBarSynchronization();

            int amountTasks = 0;

            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                amountTasks = 4;
                // Parents split the bar into 4 equal tasks (25 each) and schools into 6 (about
                // 16.67 each).
                amountProgressBar = 100f / amountTasks;
            }
            else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                amountTasks = 6;
                amountProgressBar = 100f / amountTasks;
            }
            
        }
        else if (actionFrom.Equals("FROM_MAIN"))
        {
            requestFrom = "Synchronization"; // - Para que se pase a Update
        }
        else if (actionFrom.Equals("FROM_MENU"))
        {
            requestFrom = "Synchronization"; // - Para que se pase a Update
        }

        // Both user types start with the same request; any other type starts nothing.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            GetUserDetails(false);
        }
        else
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                GetUserDetails(false);
            }
        }
    }

    // - SOLO SE USA CUANDO ACTION FROM ES FROM_OPEN_APP

    private void SetLinearBarSynchronization()
    {
        // Looks the bar up by object names in the current scene, so it only works where CanvasUI
        // holds a UIProgressBarLoading child.
        linearBarSynchronization = GameObject.Find("CanvasUI").transform.Find("UIProgressBarLoading").gameObject.GetComponent<UIProgressBarSynchronization>();
    }

    public void IncrementBar()
    {
        // The running total grows on every origin; the on-screen bar only moves for FROM_OPEN_APP.
        currentProgressBar += amountProgressBar;

        if (actionFrom.Equals("FROM_OPEN_APP", StringComparison.Ordinal))
        {
            linearBarSynchronization.AddProgress(amountProgressBar);
        }
    }

    public void IncrementBarByQuantity(float q)
    {
        // Same as IncrementBar but with a caller-given slice, used by list steps that divide one
        // task among entries.
        currentProgressBar += q;

        if (actionFrom.Equals("FROM_OPEN_APP", StringComparison.Ordinal))
        {
            linearBarSynchronization.AddProgress(q);
        }
    }

    // --------------- LOGs

    public void ProcessLogs(string from)
    {
        Debug.Log("<data><log> = ProcessLogs " + from);
        processingLogs = true;
        // Cleared here so a session that expired in an earlier pass no longer blocks this one.
        sessionExpired = false;
        actionFrom = from;
        // Reverses the child logs so that, walking from the last index down, they are sent in the
        // list's original order.
        ReverseList();

        // - Inicializa la barra
        if (actionFrom.Equals("FROM_OPEN_APP", StringComparison.Ordinal))
        {
            requestFrom = "Synchronization"; // - Para que se pase a Update
            SetLinearBarSynchronization();
            UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_previous_records") +")";

            // One task for each non-empty log list plus a fixed count for the later steps.
            // Example: a parent with child and coins logs has 2 + 3 = 5 tasks, 20 per task.
            int amountTasks = 0;

            // - Se toma los registro a trabajar que tienen información para difuminar el progreso
            if (instance.logs.childrenlogs.Count > 0)
            {
                amountTasks++;
            }
            if (instance.logs.challengesPlayedLogs.Count > 0)
            {
                amountTasks++;
            }
            if (instance.logs.experiencesCollectedLogs.Count > 0)
            {
                amountTasks++;
            }
            if (instance.logs.coinsLogs.Count > 0)
            {
                amountTasks++;
            }

            if(WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                amountTasks += 3; // - Otras actualizaciones
                amountProgressBar = 100f / amountTasks;
            }else
            {
                if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
                {
                    // Open-app school syncs run without a loader; FROM_MENU below turns it on.
                    continueProcessSchool = false;
                    amountTasks += 6;
                    amountProgressBar = 100f / amountTasks;
                }
            }
            Debug.Log("<syncho><bar> BEGIN amountProgressBar: " + amountTasks + " " + amountProgressBar);
        }
        else if (actionFrom.Equals("FROM_MAIN"))
        {
            continueProcessSchool = false;
            requestFrom = "Synchronization"; // - Para que se pase a Update
        }
        else if(actionFrom.Equals("FROM_MENU"))
        {
            continueProcessSchool = true;
            requestFrom = "Synchronization"; // - Para que se pase a Update
        }

        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            countChildrenLogs = logs.childrenlogs.Count;
            // Starts at the last entry; an empty list gives -1 and moves straight on to the
            // attempts.
            currentLogPosition = countChildrenLogs - 1;
            // Parents send their queued child edits first. Schools fetch account details instead,
            // and CorrectCaseGetDetailsUser starts their attempts afterwards.
            ProcessLogsChildren(currentLogPosition);
        }
        else
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                GetUserDetails(continueProcessSchool);
            }
        }
    }

    // ---

    public void ProcessLogsChildren(int posLog)
    {
        Debug.Log("<challenge><log><children> = ProcessLogsChildren() " + posLog);

        if (posLog >= 0)
        {
            ElvoNix.WelveLorLog_CHILD log = logs.childrenlogs[posLog];

            // Fetched from the same GameObject on first use when the inspector reference is empty.
            if (restChildren == null)
            {
                restChildren = this.GetComponent<REST_Children>();
            }

            // Each type starts a request whose response Update routes to the matching Action
            // method, which removes the entry and calls back here with the next lower position.
            switch (log.type)
            {
                case "add":
                    ProcessAddLogChild(posLog, log);
                    break;
                case "name":
                    ProcessNameLogChild(posLog, log);
                    break;
                case "deleted":
                    ProcessDeletedLogChild(posLog, log);
                    break;
            }
        }
        else
        {
            Debug.Log("<challenge><log><children> - DONE ProcessLogsChildren()");
            GoProcessAttempts();
        }
    }

    private void GoProcessAttempts()
    {
        // Shows the first synchronization message before the attempts are sent.
        UIViewsController.instance.SetMessage("SYN_NORMAL", 0);

        // -- PROCESA LAS ATEMPS CHALLENGES

        if (instance.logs.challengesPlayedLogs == null)
        {
            instance.logs.challengesPlayedLogs = new List<ElvoNix.WelveLorLog_CHALLENGE_PLAYED>();
        }

        countChallengePlayed = instance.logs.challengesPlayedLogs.Count;
        currentLogPosition = countChallengePlayed - 1;
        // Collects each child that had an attempt sent, so their intelligences can be refreshed
        // later from the main scene.
        childrenToRefreshIntelligences = new List<string>();
        ProcessChallengeAttemptLog(currentLogPosition);
    }

    private void ProcessChallengeAttemptLog(int posLog)
    {
        Debug.Log("<challenge><log><attempt> = ProcessChallengeAttemptLog() " + posLog);
        if (posLog >= 0)
        {
            typeAction = "ProcessChallengeAttemptLog";
            ElvoNix.WelveLorLog_CHALLENGE_PLAYED log = instance.logs.challengesPlayedLogs[posLog];

            if (restIntelligences == null)
            {
                restIntelligences = this.GetComponent<REST_Intelligences>();
            }

            // A child id is listed once however many attempts it has.
            if (!childrenToRefreshIntelligences.Contains(log.child_id))
            {
                childrenToRefreshIntelligences.Add(log.child_id);
            }

            // The request is built first and the coroutine waits for it, then maps the status to
            // action; Update carries on from there.
            UnityWebRequest www = restIntelligences.POST_ChallengeAttempt_UWR(log);
            StartCoroutine(restIntelligences.WaitForRequest_ChallengeAttempt_UWR(www, (code) =>
            {
                switch (code)
                {
                    case 1:
                        action = 1; // - SUCCESSFUL
                        break;
                    case 10:
                        action = 10; // - TOKEN EXPIRED
                        break;
                    case 503:
                        Debug.Log("<challenge><api> - Keep in Log");
                        action = 503; // - Maintannce
                        break;
                    default:
                        action = 0;
                        UIViewsController.instance.DisplayErrorMsg("LOGATTEMPT " + log.child_id + "-" + code + "-" + REST.code, false, true);
                        break;
                }
                haveResponse = true;
            }));
        }
        else
        {
            Debug.Log("<challenge><log><attempt> - DONE ProcessChallengeAttemptLog");

            // Menu and app-open passes go on to experiences (parents) or coins (schools); login
            // passes stop here.
            if (actionFrom.Equals("FROM_MENU") || actionFrom.Equals("FROM_OPEN_APP"))
            {
                if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
                {
                    countExp = logs.experiencesCollectedLogs.Count;
                    currentLogPosition = countExp - 1;
                    ProcessExperiencesCollectionLog(currentLogPosition);
                }
                else
                {
                    if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
                    {
                        // - Session
                        countCoins = logs.coinsLogs.Count;
                        currentLogPosition = countCoins - 1;
                        ProcessCoinsLog(currentLogPosition);
                    }
                }
            }

            // Main-scene passes refresh the intelligences of children that had attempts; with
            // none, they send experiences, and with no experiences they send coins.
            if (actionFrom.Equals("FROM_MAIN"))
            {
                if (childrenToRefreshIntelligences.Count > 0)
                {
                    currentLogPosition = childrenToRefreshIntelligences.Count - 1;
                    ProcessRefreshIntelligences(currentLogPosition);
                }
                else
                {
                    if (logs.experiencesCollectedLogs.Count > 0)
                    {
                        countExp = logs.experiencesCollectedLogs.Count;
                        currentLogPosition = countExp - 1;
                        ProcessExperiencesCollectionLog(currentLogPosition);
                    }
                    else
                    {
                        if (logs.coinsLogs.Count > 0)
                        {
                            countCoins = logs.coinsLogs.Count;
                            currentLogPosition = countCoins - 1;
                            ProcessCoinsLog(currentLogPosition);
                        }
                    }        
                }
            }
        }
        
    }

    private void ActionChallengeAttemptLog()
    {
        // Codes 0, 1 and any other value remove the entry; 10 logs out and 503 keeps the entry and
        // shows the maintenance window.
        switch (action)
        {
            case 10: // - CASO TOKEN EXPIRADO
                Debug.LogError("<challenge><log><attempt> - ERROR token expired");
                HandleExpiredSession();
                break;

            case 0: // - CASO ERROR GENERAL
                Debug.LogError("<challenge><log><attempt> - ERROR General");
                instance.EliminateLastChallengeLog(); // - PARA desbloquear la cola de logs
                break;

            case 1: // - AGREGADO
                Debug.Log("<challenge><log><attempt> - GOOD");
                instance.EliminateLastChallengeLog(); // - PARA desbloquear la cola de logs
                break;

            case 503:
                Debug.Log("<challenge><log><attempt> - Maintenance");
                UIViewsController.instance.ShowWindowsMaintenance();
                break;

            default:
                Debug.Log("<challenge><log><attempt> - NM CASE");
                instance.EliminateLastChallengeLog(); // - PARA desbloquear la cola de logs
                break;
        }
        // Saved after every response, so an interruption never resends entries already removed.
        instance.SaveUserLogs();

        // Example: a task share of 20 with 4 attempts moves the bar by 5 per attempt.
        IncrementBarByQuantity(amountProgressBar / countChallengePlayed);

        // After an expired session the chain stops here; the remaining entries stay on disk for
        // the next pass.
        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessChallengeAttemptLog(currentLogPosition);
        }
    }
    
    // ---

    private void ProcessCoinsLog(int posLog)
    {
        Debug.Log("<log><coins> = ProcessCoinsLog()");
        if (posLog >= 0)
        {
            typeAction = "ProcessCoinsLog";
            ElvoNix.WelveLorLog_COINS log = logs.coinsLogs[posLog];

            if (restChildren == null)
            {
                restChildren = this.GetComponent<REST_Children>();
            }
            // ---
            if(actionFrom.Equals("FROM_MAIN"))
            {
                // Main-scene passes run in the background, so the REST loader is hidden.
                restChildren.UseLoader(false); // - UseLoaderContainer
            }
            // -
            UnityWebRequest www = restChildren.PUT_CoinsChild_UWR(new CoinsChild(log.id, log.coins));
            StartCoroutine(restChildren.WaitForRequest_PUT_CoinsChild_UWR(www, (code) =>
            {
                switch (code)
                {
                    case 0: // - ERROR
                        action = 0;
                        break;
                    case 1: // - SUCESSFUL
                        action = 1;
                        break;
                    case 10: // - TOKEN EXPIRADO
                        action = 10;
                        break;
                    default:
                        action = 1;
                        break;
                }
                haveResponse = true;
            }));

        }
        else
        {
            Debug.Log("<log><coins> - DONE ProcessCoinsLog()");
            // After coins, menu and app-open passes fetch parent details or start the school
            // levels; main-scene passes just reset the connectivity counter.
            if (actionFrom.Equals("FROM_MENU") || actionFrom.Equals("FROM_OPEN_APP"))
            {
                if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
                {
                    GetUserDetails(false);
                }
                else
                {
                    if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
                    {
                        Debug.Log("<challenge><log><attempt> = School");
                        GetLevelsSchool(continueProcessSchool);
                    }
                }
            }

            if (actionFrom.Equals("FROM_MAIN"))
            {
                PleIQReviewLogs.ResetCounterReviewInternet();
            }
        }
    }

    private void ActionCoinsChild()
    {
        // Every code except 10 removes the entry, so a coins update that failed is dropped rather
        // than retried.
        switch (action)
        {
            case 0: // - AGREGADO
                Debug.Log("<log><coins> - GOOD");
                instance.EliminateLastCoinsLog(); // - PARA desbloquear la cola de logs
                break;
            case 1: // - CASO ERROR GENERAL
                Debug.LogError("<log><coins> - ERROR General");
                instance.EliminateLastCoinsLog(); // - PARA desbloquear la cola de logs
                break;
            case 10: // - CASO TOKEN EXPIRADO
                Debug.LogError("<log><coins> - ERROR token expired");
                HandleExpiredSession();
                break;
            default:
                Debug.Log("<log><coins> - NM CASE");
                instance.EliminateLastCoinsLog(); // - PARA desbloquear la cola de logs
                break;
        }

        instance.SaveUserLogs();

        // Same equal-slice progress as the attempts, divided by the coins count.
        IncrementBarByQuantity(amountProgressBar / countCoins);

        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessCoinsLog(currentLogPosition);
        }
    }

    // ---

    private void ProcessExperiencesCollectionLog(int posLog)
    {
        Debug.Log("<log><exp> = ProcessExperiencesCollectionLog() " + posLog);

        if (posLog >= 0)
        {
            typeAction = "ProcessExperiencesCollectionLog";
            ElvoNix.WelveLorLog_EXP log = logs.experiencesCollectedLogs[posLog];

            if (restUser == null)
            {
                restUser = this.GetComponent<REST_User>();
            }

            // A parent loaded without this list gets an empty one before merging.
            if(parent.visited_experiences == null)
            {
                parent.visited_experiences = new List<string>();
            }

            // Adds the experiences from this log that the parent has not visited yet, then sends
            // the whole merged list rather than only the new ones.
            foreach (string exp in log.experiences)
            {
                if (!parent.visited_experiences.Contains(exp))
                {
                    parent.visited_experiences.Add(exp);
                }
            }
            UnityWebRequest www = restUser.PUT_ParentExperiences_UWR(parent.visited_experiences.ToArray());
            StartCoroutine(restUser.WaitForRequest_PUT_ParentExperiences_UWR(www, (code) =>
            {
                switch (code)
                {
                    case 0: // - ERROR
                        action = 0;
                        break;
                    case 1: // - SUCESSFUL
                        action = 1;
                        break;
                    case 10: // - TOKEN EXPIRADO
                        action = 10;
                        break;
                    default:
                        action = 1;
                        break;
                }
                haveResponse = true;
            }));
        }
        else
        {
            Debug.Log("<log><api><exp> - DONE ProcessExperiencesCollectionLog");

            // Only parents continue to the coins from here; schools never queue this step in the
            // shown chain.
            if (actionFrom.Equals("FROM_MENU") || actionFrom.Equals("FROM_OPEN_APP"))
            {
                if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
                {
                    countCoins = logs.coinsLogs.Count;
                    currentLogPosition = countCoins - 1;
                    ProcessCoinsLog(currentLogPosition);
                }
            }

            if (actionFrom.Equals("FROM_MAIN"))
            {
                PleIQReviewLogs.ResetCounterReviewInternet();
            }
        }
    }

    private void ActionExperiencesCollection()
    {
        // As with coins, every code except 10 removes the entry.
        switch (action)
        {
            case 0: // - AGREGADO
                Debug.Log("<challenge><log><exp> - GOOD");
                instance.EliminateLastExperienceCollectionLog(); // - PARA desbloquear la cola de logs
                break;
            case 1: // - CASO ERROR GENERAL
                Debug.LogError("<challenge><log><exp> - ERROR General");
                instance.EliminateLastExperienceCollectionLog(); // - PARA desbloquear la cola de logs
                break;
            case 10: // - CASO TOKEN EXPIRADO
                Debug.LogError("<challenge><log><exp> - ERROR token expired");
                HandleExpiredSession();
                break;
            default:
                Debug.Log("<challenge><log><exp> - NM CASE");
                instance.EliminateLastExperienceCollectionLog(); // - PARA desbloquear la cola de logs
                break;
        }

        instance.SaveUserLogs();
        IncrementBarByQuantity(amountProgressBar / countExp);

        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessExperiencesCollectionLog(currentLogPosition);
        }
    }
    
    // ---

    public void ProcessRefreshIntelligences(int currentLogPosition)
    {
        // The parameter has the same name as the field; ActionRefreshIntelligences decrements the
        // field and passes it back in, so the two stay equal.
        if (currentLogPosition >= 0)
        {
            typeAction = "ProcessRefreshIntelligences";
            if (restIntelligences == null)
            {
                restIntelligences = this.GetComponent<REST_Intelligences>();
            }

            // Ids are taken from the end of the list toward index 0.
            childIdToRefresh = childrenToRefreshIntelligences[currentLogPosition];

            UnityWebRequest www = restIntelligences.GET_CurrentIntelligence_UWR(childIdToRefresh);
            StartCoroutine(restIntelligences.WaitForRequest_GetCurrentIntelligence_UWR(www, (code) =>
            {
                switch (code)
                {
                    case 1: // - SUCCESSFUL
                        action = 1;
                        break;
                    case 10: // - TOKEN EXPIRED
                        action = 10;
                        break;
                    default:
                        action = 0;
                        UIViewsController.instance.DisplayErrorMsg("GETINTE " + childIdToRefresh + "-" + code + "-" + REST.code, false, true);
                        break;
                }
                haveResponse = true;
            }));
        }
        else
        {
            Debug.Log("<data><intelligence> - DONE ProcessRefreshIntelligences");

            // Resets the connectivity counter once every listed child was refreshed.
            PleIQReviewLogs.ResetCounterReviewInternet();

            // Recomputes intelligence progress from the files just updated.
            StartCoroutine(ChildrensController.instance.ProcessIntelligenceProgress());

            
        }
    }

    private void ActionRefreshIntelligences()
    {
        // Every child refreshed counts as one full task share, even on failure.
        IncrementBar();
        switch (action)
        {
            case 0: // - ERROR GENERAL
                Debug.LogError("<log><challenge><attempt> - ERROR General");
                break;
            case 1: // - CASO SUCCESSFUL
                Debug.Log("<log><challenge><attempt> - GOOD " + childIdToRefresh);
                // Writes the intelligences returned for this child into that child's files.
                ChallengeController.instance.RefreshFiles(restIntelligences.childIntelligencesObtained, ChildrensController.instance.GetChildById(childIdToRefresh));
                break;
            case 10: // - CASO TOKEN EXPIRADO
                Debug.LogError("REQUEST - GET CHILDREN - ERROR token expired");
                HandleExpiredSession();
                break;
            default:
                Debug.Log("<log><challenge><attempt> - DEFAULT");
                break;
        }
        instance.SaveUserLogs();
        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessRefreshIntelligences(currentLogPosition);
        }
    }

    // ---

    public void GetChildrenAccount(bool showLoader)
    {
        Debug.Log("<data> = GetChildrenAccount()");

        // Update routes the response to ActionGetChildrenAccount.
        typeAction = "GetChildrenAccount";
        if (restChildren == null)
        {
            restChildren = this.GetComponent<REST_Children>();
        }
        
        UnityWebRequest www = restChildren.GET_GetChildren_UWR();
        StartCoroutine(restChildren.WaitForRequest_GetChildren_UWR(www, (code) =>
        {
            switch (code)
            {
                case 1: // - SUCCESSFUL
                    action = 1;
                    break;
                case 10: // - TOKEN EXPIRED
                    action = 10;
                    break;
                default:
                    action = 0;
                    UIViewsController.instance.DisplayErrorMsg("GETCHILDREN " + code + "-" + REST.code, false, true);
                    break;
            }
            haveResponse = true;
        }));
    }

    private void ActionGetChildrenAccount()
    {
        Debug.Log("<data> = ActionGetChildrenAccount()");
        // Counts the step before reading the result, so the bar advances even on failure.
        IncrementBar();

        switch (action)
        {
            case 0: // - ERROR
                Debug.LogError("<api> - GET CHILDREN - ERROR Child");
                break;
            case 1: // - SUCCESSFUL
                if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
                {
                    // Old child files are cleaned with the old and new counts before the parent's
                    // list is replaced with the server's list.
                    ChildrensController.instance.CleanOldChildrenFiles(instance.parent.childrens.Count, REST_Children.childrenParse.Count);
                    instance.parent.childrens = REST_Children.childrenParse;
                }
                
                // childSetIsOld is cleared after choosing a first child, so that a later
                // sync between devices does not overwrite the chosen child.
                if (ChildrensController.childSetIsOld)
                {
                    ChildrensController.instance.SetFirstChildUser();
                    ChildrensController.childSetIsOld = false; // - Ya le asigné uno para no sobreescribirlo con caso SYNH ENTRE DISPOSITIVOS
                }

                if (actionFrom.Equals("FROM_MENU"))
                {
                    Debug.Log("<api> - GET CHILDREN - FROM MENU");
                    // From the menu the profile fields are reset and rebuilt from the new
                    // children.
                    UIController UI_M = GameObject.Find("CanvasUI").GetComponent<UIController>();
                    UI_M.menuWindows.ResetAvatarsProfilesFields(); // - Resetea los campos
                    UI_M.ChangeUIDataChildren(); // - Se deja ya que actualiza los minutos que faltan y el número de challenges
                }

                // Continues to the base intelligences and then the per-child intelligences.
                GetInfoBaseIntelligences(false, true);
                break;
            case 10: // - TOKEN EXPIRED
                Debug.LogError("<api> - GET CHILDREN - ERROR token expired");
                HandleExpiredSession();
                break;
        }
    }



    // ---

    public void GetIntelligencesPlatformChildren()
    {
        Debug.Log("<data><children><intelligence> = GetIntelligencesPlatformChildren()");

        List<Children> childrenToReview = new List<Children>();
        childrenReviewed = 0;

        // Schools fetch no per-child intelligences: the step only saves the account and marks the
        // stage finished.
        if (IsASchool())
        {
            if (actionFrom.Equals("FROM_OPEN_APP"))
            {
                if (!UIProgressBarSynchronization.ready)
                {
                    UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_intelligences") + ")";
                }
                // Adds one whole task share at once for the school case.
                IncrementBarByQuantity(amountProgressBar); // - 100% Hasta este punto se ha terminado de sincronizar los datos importantes
            }
            
            SaveUserData(); // - En caso de Scholl se guardó la información antes
            DONE_INTELLIGENCES_OBTAINED = true; // - Api de school no tiene Intelligences para obtener
            
        }
        else
        {
            // Parents request each child's intelligences in turn, starting at index 0; with no
            // children the login scene opens.
            childrenToReview = instance.parent.childrens;
            if (childrenToReview.Count > 0)
            {
                GetIntelligencesPlataformChild(0, childrenToReview);
            }
            else
            {
                ShowMessageNeedChildren();
            }
        }
    }

    private void ShowMessageNeedChildren()
    {
        // Schools see a message about missing profiles; parents are sent back to login and
        // sign-up.
        if (IsASchool())
        {
            Debug.LogError("<data><children><intelligence> - Not children in school");
            UIViewsController.instance.DisplayWindowsMessage("msg_problem_school_data_profiles");
        }
        else
        {
            ChallengeController.instance.LoadLoginSingUpScene();
        }
    }

    public void GetIntelligencesPlataformChild(int currentLogPosition, List<Children> childrenToReview)
    {
        // The parameter is a child index counting up from 0, not the log position; this chain
        // advances through its callback rather than through Update.
        Children childInProcess = childrenToReview[currentLogPosition];

        Debug.Log("<data><children><intelligence> - GetIntelligencesPlatformChild():  [" + childInProcess.name + "] - " + childInProcess.id);
        
        if (restIntelligences == null)
        {
            restIntelligences = this.GetComponent<REST_Intelligences>();
        }
        // ---
        if (actionFrom.Equals("FROM_MENU") || actionFrom.Equals("FROM_LOGIN"))
        {
            restIntelligences.UseLoader(true); // - UseLoaderContainer
        }else
        {
            restIntelligences.UseLoader(false); // - UseLoaderContainer
        }


        // -
        UnityWebRequest www = restIntelligences.GET_CurrentIntelligence_UWR(childInProcess.id);
        // Counted before the response arrives, so ReviewIntelligencesObtained sees this child
        // already included.
        childrenReviewed++;
        StartCoroutine(restIntelligences.WaitForRequest_GetCurrentIntelligence_UWR(www, (code) =>
        {
            switch (code)
            {

                case 0: // - ERROR
                    Debug.LogError("<data><children><intelligence> - ERROR Child: " + currentLogPosition + " " + childInProcess.id);
                    UIViewsController.instance.DisplayErrorMsg("GETINTE " + childInProcess.name + "-" + code + "-" + REST.code, false, true);
                    ReviewIntelligencesObtained(currentLogPosition, childrenToReview);
                    break;
                case 1: // - SUCCESSFUL
                    Debug.Log("<data><children><intelligence> - GetIntelligencesPlataform - GOOD Child POS: " + currentLogPosition + " " + childrenToReview[currentLogPosition].id);

                    pathFolder = GetPathFolderChild(childInProcess.id);
                    if (!Directory.Exists(pathFolder))
                    {
                        Directory.CreateDirectory(pathFolder);
                    }

                    for (int i = 0; i < restIntelligences.childIntelligencesObtained.Count; i++)
                    {
                        nameFileIntelligence = GetNameFileIntelligence(restIntelligences.childIntelligencesObtained[i].name, childInProcess.id);
                        string filePath = Path.Combine(pathFolder, nameFileIntelligence);

                        // An existing file keeps its device data and only takes the platform
                        // percentage; a new file stores the whole object from the server.
                        if (File.Exists(filePath))
                        {
                            // The read also copies the file into
                            // ChallengeController.instance.intelligenceData as a side effect.
                            IntelligenceData loadedInte = GetIntelligenceDataFromFile(filePath);
                            loadedInte.proIntePlataform = restIntelligences.childIntelligencesObtained[i].proIntePlataform;
                            SaveToDisk(filePath, JsonUtility.ToJson(loadedInte, PRETTY_FORMAT_JSON));
                        }
                        else
                        {
                            SaveToDisk(filePath, JsonUtility.ToJson(restIntelligences.childIntelligencesObtained[i], PRETTY_FORMAT_JSON));
                        }

                        // - REVIEW PROGRESS
                        int progress_count = childInProcess.progress.Count;

                        // A child without progress entries gets its initial set first, so the
                        // match below can succeed.
                        if (progress_count == 0)
                        {
                            childInProcess.AddInitialGeneralProgress();
                            progress_count = childInProcess.progress.Count;
                        }

                        for (int p = 0; p < progress_count; p++)
                        {
                            GeneralProgress progress = childInProcess.progress[p];
                            // The first progress entry whose key equals the intelligence name
                            // takes the platform percentage.
                            if (progress.key.Equals(restIntelligences.childIntelligencesObtained[i].name))
                            {
                                progress.proP = restIntelligences.childIntelligencesObtained[i].proIntePlataform;
                                break;
                            }
                        }
                    }
                    ReviewIntelligencesObtained(currentLogPosition, childrenToReview);
                    break;
                case 10: // - TOKEN EXPIRED
                    Debug.LogError("<data><children><intelligence> - GET CHILDREN - ERROR token expired");
                    HandleExpiredSession();
                    break;
                default:
                    UIViewsController.instance.DisplayErrorMsg("GETINTE " + childInProcess.name + "-" + code + "-" + REST.code, false, true);
                    ReviewIntelligencesObtained(currentLogPosition, childrenToReview);
                    break;
            }

        }));
    }

    public void ReviewIntelligencesObtained(int currentLogPosition, List<Children> childrenToReview)
    {

        // Example: three children and a task share of 20 move the bar by about 6.67 per child.
        if (actionFrom.Equals("FROM_OPEN_APP"))
        {
            if (UISceneSynchronization.myMsg != null && UISceneSynchronization.myMsg.text != null)
            {
                if (!UIProgressBarSynchronization.ready)
                {
                    UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_intelligences") + " " + childrenReviewed + "/" + childrenToReview.Count + ")";
                }
            }
            IncrementBarByQuantity(amountProgressBar / childrenToReview.Count);// - 100% Hasta este punto se ha terminado de sincronizar los datos importantes
        }
        // ---

        if (childrenReviewed == childrenToReview.Count)
        {
            Debug.Log("<intelligence> - DONE All intelligences plataform of children reviewed");

            SaveUserData();
            if (actionFrom != null && actionFrom.Equals("FROM_MENU"))
            {
                StartCoroutine(ChildrensController.instance.ProcessIntelligenceProgress());
                GameObject.Find("CanvasUIMenu").GetComponent<UIMenuWindows>().uIMenuAccountSection.RefreshButtonSynchronization();
            }

            // The stage counts as done only when the account was pre-logged in.
            if (PlayerPrefs.GetInt("PRE_LOGIN_USER").Equals(1))
            {
                DONE_INTELLIGENCES_OBTAINED = true;
            }
        }
        else
        {
            GetIntelligencesPlataformChild(currentLogPosition + 1, childrenToReview);
        }
    }

    // ---

    public void ProcessAddLogChild(int currentLogPosition, ElvoNix.WelveLorLog_CHILD log)
    {
        UIViewsController.instance.SetMessage("SYN_NORMAL", 1);

        typeAction = "ProcessAddLogChild";
        // The local id is kept because the server may answer with a different id for the new
        // child.
        idLogChild = log.child.id;
        UnityWebRequest www = restChildren.POST_AddChild_UWR(log.child);
        StartCoroutine(restChildren.WaitForRequest_AddChild_UWR(www, (code) =>
        {
            if (code == 1)
            {
                action = 1;
            }
            else
            {
                Debug.LogError("ERROR");
            }

            switch (code)
            {
                case 1: // - SUCCESSFUL
                    action = 1;
                    break;
                case 10: // - TOKEN EXPIRED
                    action = 10;
                    break;
                default:
                    action = 0;
                    UIViewsController.instance.DisplayErrorMsg("GETINTE " + childIdToRefresh + "-" + code + "-" + REST.code, false, true);
                    break;
            }
            haveResponse = true;
        }));
    }

    private void ActionProcessAddLogChild()
    {
        // Every code except 10 removes the entry at the current position; on success the child's
        // id is reconciled first.
        switch (action)
        {
            case 0: // - CASO ERROR CHILDREN
                Debug.LogError("LOG - ADD CHILD - ERROR Child");
                logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 2: // - CASO ERROR
                Debug.LogError("LOG - ADD CHILD - ERROR Profile capacity exceeded");
                logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 1: // - CASO SUCCESSFUL
                Debug.Log("LOG - ADD CHILD - Child Added");
                // The local id is captured before ReviewIDChild, because after it
                // REST_Children.childParse.id holds the server's id.
                string idOldChild = idLogChild;
                Children oldChild = ChildrensController.instance.GetChildById(idLogChild);
                restChildren.ReviewIDChild(oldChild);
                logs.childrenlogs.RemoveAt(currentLogPosition);
                // Saved at once so the stored account holds the server id.
                instance.SaveUserData(); // - Si el ID cambio se actualiza
                // Rewrites the old id in the other queued logs so later attempts and coins refer
                // to the server id.
                ElvoNix.WelveLorLogs.ChangeChildIdInLogs(idOldChild, REST_Children.childParse.id);
                // ---
                StartCoroutine(ChangeNameFilesChild(idOldChild, REST_Children.childParse.id));

                // A selected child keeps its selection under the new id in both the preference and
                // the static field.
                if (WelveLorInfo.CHILD_SET_APP.Equals(idOldChild))
                {
                    PlayerPrefs.SetString("CHILD_SET", REST_Children.childParse.id);
                    WelveLorInfo.CHILD_SET_APP = REST_Children.childParse.id;
                }

                break;
            case 10: // - TOKEN EXPIRADO
                Debug.Log("LOG - ADD CHILD - JWT EXPIRED");
                HandleExpiredSession();
                break;
            default:
                Debug.Log("LOG - ADD CHILD - NM CASE");
                logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
        }

        instance.SaveUserLogs();

        // Each child entry moves the bar by amountProgressBar / countChildrenLogs.
        IncrementBarByQuantity(amountProgressBar / countChildrenLogs);

        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessLogsChildren(currentLogPosition);
        }
    }

    // ---

    public void ProcessNameLogChild(int currentLogPosition, ElvoNix.WelveLorLog_CHILD log)
    {
        Debug.Log("= ProcessNameLogChild " + log.child.name);
        UIViewsController.instance.SetMessage("SYN_NORMAL", 1);

        typeAction = "ProcessNameLogChild";
        // Sends only the name field for the child in the log.
        UnityWebRequest www = restChildren.PUT_RefreshDataChild_UWR(log.child, "name");

        StartCoroutine(restChildren.WaitForRequest_AddChild_UWR(www, (code) =>
        {
            if (code == 1)
            {
                action = 1;
            }
            else
            {
                Debug.LogError("ERROR");
            }
            haveResponse = true;
        }));
    }

    public void ActionProcessNameLogChild()
    {
        // Every code except 10 removes the entry at the current position.
        switch (action)
        {
            case 0: // - CASO ERROR
                Debug.Log("LOG - NAME CHILD - PROBLEM");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 2: // - CASO ERROR
                Debug.Log("LOG - NAME  CHILD - Child not found");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 1: // - CASO AGREGADO
                Debug.Log("LOG - NAME CHILD - READY");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 10: // - TOKEN EXPIRADO
                Debug.Log("LOG - NAME CHILD - JWT EXPIRED");
                HandleExpiredSession();
                break;
            default:
                Debug.Log("LOG - NAME CHILD - NM CASE");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition); // - ELiminar por NM de CASE
                break;
        }

        instance.SaveUserLogs();

        IncrementBarByQuantity(amountProgressBar / countChildrenLogs);

        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessLogsChildren(currentLogPosition);
        }
    }
    
    // ---

    public void ProcessDeletedLogChild(int currentLogPosition, ElvoNix.WelveLorLog_CHILD log)
    {
        Debug.Log("= ProcessDeletedLogChild");
        UIViewsController.instance.SetMessage("SYN_NORMAL", 1);

        typeAction = "ProcessDeletedLogChild";

        // Deletes the child by the id stored in the log.
        UnityWebRequest www = restChildren.DELETE_DeleteChild_UWR(log.child.id);
        StartCoroutine(restChildren.WaitForRequest_DeleteChild_UWR(www, (code) =>
        {
            if (code == 1)
            {
                action = 1;
            }
            else
            {
                Debug.LogError("ERROR");
            }
            haveResponse = true;
        }));
    }

    public void ActionProcessDeletedLogChild()
    {
        // Every code except 10 removes the entry, including "child not found", since the child is
        // already gone on the server.
        switch (action)
        {
            case 1: // - CASO ELIMINADO
                Debug.Log("LOG - CHILD DELETE - REMOVED");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 2: // - CASO ERROR Child
                Debug.Log("LOG - CHILD DELETE - ERROR Child not found");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 0: // - CASO ERROR
                Debug.Log("LOG - CHILD DELETE - ERROR");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
            case 10: // - TOKEN EXPIRADO
                Debug.Log("LOG - CHILD DELETE - JWT EXPIRED");
                HandleExpiredSession();
                break;
            default:
                Debug.Log("LOG - CHILD DELETE - NM CASE");
                instance.logs.childrenlogs.RemoveAt(currentLogPosition);
                break;
        }

        instance.SaveUserLogs();

        IncrementBarByQuantity(amountProgressBar / countChildrenLogs);

        if (!sessionExpired)
        {
            currentLogPosition--;
            ProcessLogsChildren(currentLogPosition);
        }
    }

    // --

    public void GetInfoBaseIntelligences(bool showLoader, bool getIntelligencesChildren)
    {
        UIViewsController.instance.SetMessage("SYN_NORMAL", 2);

        // Stored in a field because the decision is needed again when the response arrives in
        // ActionGetInfoBaseIntelligences.
        getInteChildrenFromGetInfoBase = getIntelligencesChildren;
        // The catalogue is requested only when its file is missing; otherwise the step just counts
        // on the bar and continues.
        if (!ExistInfoIntelligencesFile())
        {
            Debug.Log("<data><intelligence> = GetInfoBaseIntelligences()");
            if (restIntelligences == null)
            {
                restIntelligences = this.GetComponent<REST_Intelligences>();
            }
            // A caller without an origin is treated as login, so Update still routes the response.
            if (actionFrom == null)
            {
                actionFrom = "FROM_LOGIN";
            }
            typeAction = "GetInfoBaseIntelligences";
            // Set here because this step can start a chain on its own, outside ProcessLogs or
            // ProcessRequest.
            requestFrom = "Synchronization";
            restIntelligences.UseLoader(showLoader);
            UnityWebRequest www = restIntelligences.GET_GetIntelligences_UWR();
            StartCoroutine(restIntelligences.WaitForRequest_GET_GetIntelligences_UWR(www, (code) =>
            {
                switch (code)
                {
                    case 1: // - SUCCESSFUL
                        action = 1;
                        break;
                    case 10: // - TOKEN EXPIRED
                        action = 10;
                        break;
                    default:
                        action = 0;
                        UIViewsController.instance.DisplayErrorMsg("IBINTE " + code + "-" + REST.code, false, true);
                        break;
                }
                haveResponse = true;
            }));
        }
        else
        {
            IncrementBar();
            if (getInteChildrenFromGetInfoBase)
            {
                GetIntelligencesPlatformChildren(); // - Si el caso es hijo yo continuo en este punto, si es de securización entonces es una petición general, no tengo que pasar por aquí
            }
        }
    }

    private void ActionGetInfoBaseIntelligences()
    {
        // Counted before reading the result, so the bar advances even on failure.
        IncrementBar();
        switch (action)
        {
            case 1: // - CASO AGREGADO
                // Saving the catalogue lets the next sync skip this request.
                SaveIntelligencesBaseData(); // - Se guardan los datos
                PleIQRequest.needBaseInfoIntelligences = false;
                break;
            case 10: // - CASO TOKEN EXPIRADO
                Debug.Log("<api> - GET Info Base Intelligences - JWT EXPIRED");
                HandleExpiredSession();
                break;
            default:
                Debug.LogError("<api> - GET Info Base Intelligences - Not");
                break;
        }
        // The per-child step runs whatever the result above was.
        if (getInteChildrenFromGetInfoBase)
        {
            GetIntelligencesPlatformChildren(); // - Si el caso es hijo yo continuo en este punto, si es de securización entonces es una petición general, no tengo que pasar por aquí
        }
    }

    // --- PARTE PARA MANEJAR LOS ARCHIVOS

    public bool ExistInfoIntelligencesFile()
    {
        // Only checks the file exists; contents are not validated.
        string filePath = Path.Combine(Application.persistentDataPath, NAME_BASE_INTE_FILE);
        if (!File.Exists(filePath))
        {
            return false;
        }
        return true;
    }

    public void SaveIntelligenceData(string name, string child_id, IntelligenceData inteData)
    {
        Debug.Log("<intelligence><data> = SaveIntelligenceData");

        // An empty path (a school child missing from the location index) skips the save entirely.
        pathFolder = GetPathFolderChild(child_id);
        // ---
        if (!string.IsNullOrEmpty(pathFolder))
        {
            if (!Directory.Exists(pathFolder))
            {
                Directory.CreateDirectory(pathFolder);
            }
            else
            {
                Debug.Log("<intelligence><data> = SaveIntelligenceData - Folder Exists");
            }

            if (Directory.Exists(pathFolder))
            {
                nameFileIntelligence = GetNameFileIntelligence(name, child_id);
                string filePath = Path.Combine(pathFolder, nameFileIntelligence);

                // Copies the five fields into a new object, filling a missing name from the
                // parameter, so the file always carries its intelligence name.
                IntelligenceData i = new IntelligenceData();

                Debug.Log("<intelligence><data> = SaveIntelligenceData = " + inteData.name);
                if (string.IsNullOrEmpty(inteData.name))
                {
                    inteData.name = name;
                }
                i.name = inteData.name;

                i.challenges = inteData.challenges;
                i.proInteDevice = inteData.proInteDevice;
                i.proIntePlataform = inteData.proIntePlataform;
                i.timePlayed = inteData.timePlayed;

                SaveToDisk(filePath, JsonUtility.ToJson(i, PRETTY_FORMAT_JSON));
            }
        }        
    }
    public void LoadIntelligenceData(string name, string child_id)
    {
        Debug.Log("<intelligence><data><ac> = LoadIntelligenceData " + name);
        pathFolder = GetPathFolderChild(child_id);
        // Same folder and file naming as SaveIntelligenceData, so the pair read and write the same
        // file.
        nameFileIntelligence = GetNameFileIntelligence(name, child_id);
        string filePath = Path.Combine(pathFolder, nameFileIntelligence);

        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);
            IntelligenceData loadedIntelligence = JsonUtility.FromJson<IntelligenceData>(dataAsJson);

            if (string.IsNullOrEmpty(loadedIntelligence.name))
            {
                loadedIntelligence.name = name;
            }

            // Loaded values are copied field by field into the shared ChallengeController record
            // rather than replacing the record.
            ChallengeController.instance.intelligenceData.name = loadedIntelligence.name;
            ChallengeController.instance.intelligenceData.challenges = loadedIntelligence.challenges;
            ChallengeController.instance.intelligenceData.proInteDevice = loadedIntelligence.proInteDevice;
            ChallengeController.instance.intelligenceData.proIntePlataform = loadedIntelligence.proIntePlataform;
            ChallengeController.instance.intelligenceData.timePlayed = loadedIntelligence.timePlayed;
        }
        else
        {
            Debug.Log("<intelligence><data><ac> - NOT EXISTS FILE: " + filePath + " for " + name);
            // With no file, an empty record is saved so later loads find one;
            // ChallengeController's record is left unchanged.
            IntelligenceData inteData = new IntelligenceData();
            SaveIntelligenceData(name, child_id, inteData);
        }
    }

    public IntelligenceData GetIntelligenceDataFromFile(string path)
    {
        // Reads and parses the file without checking it exists; callers check first.
        string dataAsJson = File.ReadAllText(path);
        IntelligenceData loadedIntelligence = JsonUtility.FromJson<IntelligenceData>(dataAsJson);

        ChallengeController.instance.intelligenceData.name = loadedIntelligence.name;
        ChallengeController.instance.intelligenceData.challenges = loadedIntelligence.challenges;
        ChallengeController.instance.intelligenceData.proInteDevice = loadedIntelligence.proInteDevice;
        ChallengeController.instance.intelligenceData.proIntePlataform = loadedIntelligence.proIntePlataform;
        ChallengeController.instance.intelligenceData.timePlayed = loadedIntelligence.timePlayed;

        return loadedIntelligence;
    }

    public bool ExistsIntelligenceFile(string name, string child_id)
    {
        // The folder is looked up only when the child changes, which saves repeated school index
        // searches.
        if (lastIdReviewed != child_id)
        {
            pathFile = GetPathFolderChild(child_id);
            lastIdReviewed = child_id;
        }

        // Plain concatenation works because GetPathFolderChild returns paths ending in a
        // separator.
        return File.Exists(pathFile + GetNameFileIntelligence(name, child_id));
    }

    // --------------------------------------------- SCHOOL MODE

    public void GetLevelsSchool(bool loader)
    {
        Debug.Log("<school><levels><synch> = GetLevelsSchool");
        if (actionFrom.Equals("FROM_OPEN_APP"))
        {
            // Status text only exists in the synchronization scene, so it is set only for app-open
            // syncs.
            UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_levels") + ")";
        }
        UIViewsController.instance.SetMessage("SYN_SCHOOL", 0);

        typeAction = "GetLevelsSchool";
        restSchool.UseLoader(loader);
        UnityWebRequest www = restSchool.GET_GetLevelsSchool_UWR();
        StartCoroutine(restSchool.WaitForRequest_GetLevelsSchool_UWR(www, (code) =>
        {
            switch (code)
            {
                case 1: // - SUCCESSFUL
                    action = 1;
                    break;

                case 10: // - TOKEN EXPIRED
                    action = 10;
                    HandleExpiredSession();
                    break;

                default:
                    action = 0;
                    // The label shows the last processed level id, or nothing before any level was
                    // read.
                    UIViewsController.instance.DisplayErrorMsg("LEVEL " + (myLv != null ? myLv.id : "") + "-" + code + "-" + REST.code, false, true);
                    break;
            }

            haveResponse = true;
        }));
    }

    private void ActionGetLevelsSchool()
    {
        // Counted before reading the result, so failures still advance the bar.
        IncrementBar();
        switch(action)
        {
            case 0:
                Debug.LogError("<school><levels><synch> SYNC - LEVELS  - ERROR");
                break;
            case 1:
                Debug.Log("<school><levels><synch> - LEVELS  - GOOD");

                if (restSchool.schoolLevelsObtained.Count > 0)
                {
                    Debug.Log("<school><levels><synch> - Have Levels ");
                    // Levels are reviewed first, then their courses are requested one level at a
                    // time.
                    restSchool.ReviewLevelsSchool();
                    GetCoursesSchool(continueProcessSchool);
                }
                else
                {
                    Debug.LogError("<school><levels><synch> - Not Have Levels ");
                    UIViewsController.instance.SetErrorMsg(instance.GetTextUI("ui_msg_school_without_levels"));
                    StartCoroutine(UIViewsController.instance.DisplayMsgBar(3));
                    // A school without levels is signed out locally and sent back to login.
                    PlayerPrefs.SetInt("LOGED_USER", 0);
                    PlayerPrefs.SetInt("PRE_LOGIN_USER", 0);
                    DONE_INTELLIGENCES_OBTAINED = false;
                    UIViewsController.instance.HideWindowsLoading();
                    ChallengeController.instance.LoadLoginSingUpScene();
                }
                break;
            case 10:
                Debug.LogError("<school><levels><synch> - LEVELS - ERROR token expired");
                HandleExpiredSession();
                break;
        }
    }

    public void GetCoursesSchool(bool loader)
    {
        UIViewsController.instance.SetMessage("SYN_SCHOOL", 1);

        // Counters restart at zero for every school sync.
        levelsToReview = instance.school.levels.Count;
        levelsCheck = 0;
        indexSchoolLevel = 0;

        Debug.Log("<school><courses> = GetCoursesSchool " + levelsToReview + " " + levelsCheck);

        GetCoursesInLevel(loader);
    }

    private void GetCoursesInLevel(bool loader)
    {
        typeAction = "GetCoursesSchool";

        // The index must stay inside the levels list; ReviewCoursesLevels only advances it while
        // more levels remain.
        myLv = instance.school.levels[indexSchoolLevel];
        // Raised before the request, so after the last response it equals levelsToReview.
        levelsCheck++;
        
        UnityWebRequest www = restSchool.GET_GetCoursesLevel_UWR(myLv.id);
        StartCoroutine(restSchool.WaitForRequest_GetCoursesLevel_UWR(www, (code) =>
        {
            if (code == 1)
            {
                action = 1; // -
            }
            else
            {
                Debug.LogError("ERROR");
            }
            switch (code)
            {
                case 1: // - SUCCESSFUL
                    action = 1;
                    break;
                case 10: // - TOKEN EXPIRED
                    action = 10;
                    HandleExpiredSession();
                    break;
                default:
                    action = 0;
                    UIViewsController.instance.DisplayErrorMsg("COURSE " + myLv.id + "-" + code + "-" + REST.code, false, true);
                    break;
            }

            haveResponse = true;
        }));
    }

    private void ActionGetCoursesInLevel()
    {
        // A failed level is skipped; the chain still moves to the next level.
        switch (action)
        {
            case 0:
                Debug.LogError("<school><courses><synch> - COURSES - ERROR");
                break;
            case 1:
                Debug.Log("<school><courses><synch> - COURSES - GOOD");
                restSchool.ReviewCoursesLevelSchool(myLv);
                break;
        }

        ReviewCoursesLevels();
    }

    private void ReviewCoursesLevels()
    {
        Debug.Log("<school><courses> = ReviewCoursesLevels LTR: " + levelsToReview + " LC: " + levelsCheck);

        // Login flows switch the loader on for the remaining school steps.
        if(actionFrom == "FROM_LOGIN")
        {
            continueProcessSchool = true;
        }

        if (actionFrom.Equals("FROM_OPEN_APP"))
        {
            UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_courses") + " " + levelsCheck + "/" + levelsToReview + ")";
            // Example: three levels and a task share of about 16.67 move the bar about 5.56 per
            // level.
            IncrementBarByQuantity(amountProgressBar / levelsToReview);
        }

        if (levelsCheck == levelsToReview)
        {
            Debug.Log("<school><courses> - All courses of level reviewed, now get children inside");

            // Courses of every level are saved before children are fetched.
            instance.SaveSchoolData();

            GetChildrenCoursesSchool(continueProcessSchool);
        }
        else
        {
            indexSchoolLevel++;
            GetCoursesInLevel(continueProcessSchool);
        }
    }

    public void GetChildrenCoursesSchool(bool loader)
    {
        Debug.Log("<school><courses><children> = GetChildrenCoursesSchool() " + loader.ToString());
        UIViewsController.instance.SetMessage("SYN_NORMAL", 1);

        // - Referenciar los niños con sus respectivos cursos y niveles

        if (schoolLocation == null)
        {
            // Created when absent, because GetPathFolderChild and the children steps read it.
            schoolLocation = new List<SchoolChildLocation>();
        }

        // -

        coursesToReview = restSchool.courseToFill.Count;
        coursesCheck = 0;
        courseProcessed = 0;
        // -

        GetChildrenInCourses(loader);
    }

    private void GetChildrenInCourses(bool loader)
    {
        Debug.Log("<school><courses><children> = GetChildrenInCourses() - Courses: " + restSchool.courseToFill.Count);

        typeAction = "GetChildrenCoursesSchool";
        // With no courses the chain stops with a message and no later step runs.
        if (restSchool.courseToFill.Count > 0)
        {
            // Takes the course at courseProcessed, which ReviewChildrenCourses advances one at a
            // time.
            myCurrentCourse = restSchool.courseToFill[courseProcessed];
            coursesCheck++;

            restSchool.UseLoader(loader);
            UnityWebRequest www = restSchool.GET_GetChildrenCourse_UWR(myCurrentCourse.id);
            StartCoroutine(restSchool.WaitForRequest_GetChildrenCourse_UWR(www, (code) =>
            {
                switch (code)
                {
                    case 1: // - SUCCESSFUL
                        action = 1;
                        break;
                    case 10: // - TOKEN EXPIRED
                        action = 10;
                        HandleExpiredSession();
                        break;
                    default:
                        action = 0;
                        UIViewsController.instance.DisplayErrorMsg("CHILDREN " + myCurrentCourse.id + "-" + code + "-" + REST.code, false, true);
                        break;
                }

                haveResponse = true;
            }));
        }
        else
        {
            Debug.LogError("<school><courses><children> - Not Courses to get children.");
            UIViewsController.instance.DisplayWindowsMessage("msg_problem_school_data_courses");
        }
    }

    private void ActionGetChildrenInCourses()
    {
        // A failed course is skipped; the walk still continues.
        switch (action)
        {
            case 0:
                Debug.LogError("<school><children><synch> - CHILDREN - ERROR");
                break;
            case 1:
                Debug.Log("<school><children><synch> - CHILDREN - GOOD");
                restSchool.ReviewChildrenCourses(myCurrentCourse);
                break;
        }

        ReviewChildrenCourses();
    }

    private void ReviewChildrenCourses()
    {
        Debug.Log("<school><children> = ReviewChildrenCourses()");

        if (actionFrom.Equals("FROM_OPEN_APP"))
        {
            UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_profiles") + " " + coursesCheck + "/" + coursesToReview + ")";
            // Each course moves the bar by amountProgressBar / coursesToReview.
            IncrementBarByQuantity(amountProgressBar / coursesToReview);
            
        }

        if (coursesCheck == coursesToReview)
        {
            Debug.Log("<school><children> - All children courses check");

            restSchool.DeletedElementsSchool(); // - Cuando me llegó el niño en la raspuesta a school/courses entonces se elimina de la estructura de los archivos
            // The location index is rebuilt after the school structure changes, so paths point at
            // current courses.
            FillSchoolChildrenLocation();

            // Ends the course walk by loading the base intelligences, which then finishes the
            // school sync.
            GetInfoBaseIntelligences(continueProcessSchool, true);
            
        }
        else
        {
            courseProcessed++;
            GetChildrenInCourses(continueProcessSchool);
        }
    }

    public List<Children> GetChildrenCourse(string id)
    {
        // Returns the children of the first course with that id, or null when no level holds it.
        List < Children > list = null;
        foreach (SchoolLevel i in instance.school.levels)
        {
            foreach (SchoolCourse c in i.courses)
            {
                if (c.id.Equals(id))
                {
                    return c.children;
                }
            }
        }
        return list;
    }

    public SchoolLevel GetLevelOfCourse(string id)
    {
        // Returns the first level holding a course with that id, or null.
        SchoolLevel _level = null;
        foreach (SchoolLevel i in instance.school.levels)
        {
            foreach (SchoolCourse c in i.courses)
            {
                if (c.id.Equals(id))
                {
                    return i;
                }
            }
        }
        return _level;
    }

    public void CreateArchievementsCardsDataFile(string id)
    {
        Debug.Log("<data><ac> = CreateArchievementsCardsData " + id);
        // The folder belongs to the child now playing; the id only forms the file name
        // cards_<id>.json.
        pathFolder = GetPathFolderChild(ChildrensController.instance.childPlaying.id);

        if (string.IsNullOrEmpty(pathFolder))
        {
            Debug.LogError("<data><ac> = CreateArchievementsCardsData Path is Empty for Child ID " + id);
            return;
        }

        if (!Directory.Exists(pathFolder))
        {
            Directory.CreateDirectory(pathFolder);
        }

        string nameFileLoad = "cards_" + id + ".json";
        string filePath = Path.Combine(pathFolder, nameFileLoad);

        AchievementCardContainer _achievementCardContainer = new AchievementCardContainer();
        // Writes an empty container, so later loads find a valid file.
        _achievementCardContainer.cards = new AchievementeCardTypes();

        SaveToDisk(filePath, JsonUtility.ToJson(_achievementCardContainer, PRETTY_FORMAT_JSON));
    }

    public void CreateArchievementsCards(List<CardHeader> newCards)
    {
        Debug.LogWarning("<ac> = CreateArchievementsCards " + newCards.Count);
        // Placeholder so the variable always holds a card before the loops assign real ones.
        ACUnique unique = new ACUnique("");
        foreach (CardHeader c in newCards)
        {
            Debug.Log("<ac> P1 = " + c.id + " " + c.type);
            // First pass builds composed cards: their listed ids, plus a unique card for each
            // participant of type U.
            if (c.type.Equals("C", StringComparison.Ordinal))
            {
                ACComposed composed = new ACComposed(c.id);
                Debug.Log("<ac> - Composed Card Create: " + c.id);

                if (c.onlyIdCards != null)
                {
                    foreach (string i in c.onlyIdCards)
                    {
                        composed.cardsId.Add(i);

                        Debug.Log("<ac> - Card References Added " + i);
                    }
                }

                if (c.participantCards != null)
                {
                    foreach (CardHeader i in c.participantCards)
                    {
                        if (i.type.Equals("U", StringComparison.Ordinal))
                        {
                            // consider 1 builds a normal unique card; any other value builds one
                            // passed 0, which the log reports as not considered.
                            if(i.consider == 1)
                            {
                                unique = new ACUnique(i.id);
                            }else
                            {
                                Debug.Log("<ac> - Card Not Consider " + c.id);
                                unique = new ACUnique(i.id, 0);
                            }
                            
                            ChallengeController.instance.cardsUnique.Add(unique);
                            Debug.Log("<ac> - UNIQUE CARD Created: " + unique.id + " Considerated: " + unique.questionConsidered);
                        }
                        // FOR CHALLENGES ANTERIORS
                        composed.cardsId.Add(i.id); // - Otra vez porque el caso AV de momento no es unico como en BN
                    }
                }

                ChallengeController.instance.cardsComposed.Add(composed);

                // When several headers are marked general, the last one processed wins; the unique
                // pass below runs later and can replace it.
                if (c.generalCard)
                {
                    ChallengeController.instance.generalCard = composed;
                    Debug.Log("<ac> - GENERAL CARD Assigned: " + composed.id);
                }

                ChallengeController.instance.haveComposed = true;
            }
        }


        // Second pass builds the top-level unique cards.
        foreach (CardHeader u in newCards)
        {
            if (u.type.Equals("U", StringComparison.Ordinal))
            {
                if (u.consider == 1)
                {
                    unique = new ACUnique(u.id);
                }
                else
                {
                    Debug.Log("<ac> - Card Consider 0 " + u.id);
                    unique = new ACUnique(u.id,0);
                }
                ChallengeController.instance.cardsUnique.Add(unique);
                Debug.Log("<ac> = UNIQUE CARD Created: " + u.id + " " + u.consider);
                if (u.generalCard)
                {
                    ChallengeController.instance.generalCard = unique;
                    Debug.Log("<ac> = GENERAL CARD Assigned: " + unique.id);
                }
            }
        }
    }

    public void LoadArchievementsCardsData(string id, string challenge, bool add = false)
    {
        Debug.Log("<data><ac> = LoadArchievementsCardsData " + challenge + " for " + id);

        if(add)
        {
            nameChallengeAdd = challenge;
        }else
        {
            nameChallengeAdd = "";
        }

        // Starts empty on every load, so only this challenge's missing cards are created.
        cardsNeedCreate = new List<CardHeader>();
        List<CardHeader> cardsNameChallenge = AchievementCardInfo.GetNameListCardsChallenge(challenge);

        // A challenge without card definitions loads nothing.
        if (cardsNameChallenge != null)
        {
            // The file sits in the folder of the child now playing and is named cards_<id>.json.
            pathFolder = GetPathFolderChild(ChildrensController.instance.childPlaying.id);

            string nameFileLoad = "cards_" + id + ".json";
            string filePath = Path.Combine(pathFolder, nameFileLoad);

            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);

                AchievementCardContainer cards = JsonUtility.FromJson<AchievementCardContainer>(dataAsJson);

                List<ACComposed> cardsComposedFromFile = cards.cards.composed;
                List<ACUnique> cardsUniqueFromFile = cards.cards.unique;

                Debug.Log("<ac> - cardsComposedFromFile: " + cardsComposedFromFile.Count + " cardsUniqueFromFile: " + cardsUniqueFromFile.Count);

                int countCardsNameChallenge = cardsNameChallenge.Count;
                int countComposed = cardsComposedFromFile.Count;
                int countUnique = cardsUniqueFromFile.Count;

                // - Se optimiza el ciclo contado de forma descendente asumiento que siempre se está eliminando elementos que ya leé
                for (int i = countCardsNameChallenge - 1; i >= 0; i--)
                {
                    if (cardsNameChallenge[i].type.Equals("C", StringComparison.Ordinal))
                    {
                        ChallengeController.instance.haveComposed = true;
                        for (int j = countComposed - 1; j >= 0; j--)
                        {
                            if (cardsNameChallenge[i].id.Equals(cardsComposedFromFile[j].id, StringComparison.Ordinal))
                            {
                                Debug.Log("<data><ac> - Card Composed Loaded: " + cardsNameChallenge[i].id);
                                // The card's id list is rebuilt from the definition, so references
                                // stored in the file are dropped.
                                cardsComposedFromFile[j].cardsId = new List<string>();

                                if (cardsNameChallenge[i].generalCard)
                                {
                                    ChallengeController.instance.generalCard = cardsComposedFromFile[j];
                                }

                                if (cardsNameChallenge[i].onlyIdCards != null)
                                {
                                    foreach (string idCard in cardsNameChallenge[i].onlyIdCards)
                                    {
                                        cardsComposedFromFile[j].cardsId.Add(idCard);
                                    }
                                }

                                if (cardsNameChallenge[i].participantCards != null)
                                {
                                    Debug.Log("<ac> - " + cardsNameChallenge[i].id + " Have participantCards " + cardsNameChallenge[i].participantCards.Count);
                                    foreach (CardHeader card in cardsNameChallenge[i].participantCards)
                                    {
                                        cardsComposedFromFile[j].cardsId.Add(card.id);
                                        // Each participant is looked up in the file's unique
                                        // cards; a missing one is queued for creation.
                                        LoadUniqueCardData(card.id, cardsUniqueFromFile, countUnique, cardsNameChallenge, i);
                                    }
                                }

                                ChallengeController.instance.cardsComposed.Add(cardsComposedFromFile[j]);
                                // A matched header leaves the list, so only headers without a
                                // match in the file remain.
                                cardsNameChallenge.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (cardsNameChallenge[i].type.Equals("U", StringComparison.Ordinal))
                        {
                            LoadUniqueCardData(cardsNameChallenge[i].id, cardsUniqueFromFile, countUnique, cardsNameChallenge, i);
                            cardsNameChallenge.RemoveAt(i);
                        }
                    }
                }

                // Leftover headers are queued with any missing participants and built in one call.
                if (cardsNameChallenge.Count > 0)
                {
                    Debug.Log("<ac> - LAC - NEED CREATE CARDS");

                    foreach (CardHeader i in cardsNameChallenge)
                    {
                        cardsNeedCreate.Add(i);
                    }
                    CreateArchievementsCards(cardsNeedCreate);

                }
                else
                {
                    // With no leftovers, only participants missing from the file still need cards.
                    if(cardsNeedCreate.Count > 0)
                    {
                        CreateArchievementsCards(cardsNeedCreate);
                    }
                }

                // ----
                countComposed = ChallengeController.instance.cardsComposed.Count;
                if (countComposed > 1)
                {
                    List<ACComposed> newListComposed = new List<ACComposed>();
                    for (int i = countComposed - 1; i >= 0; i--)
                    {
                        newListComposed.Add(ChallengeController.instance.cardsComposed[i]);
                    }
                    ChallengeController.instance.cardsComposed.Clear();
                    ChallengeController.instance.cardsComposed.AddRange(newListComposed);
                    newListComposed.Clear();
                }
            }
            else
            {
                Debug.Log("<ac> - NOT EXISTS FILE: cards_" + id + ".json");
                // No file yet: an empty one is written and every card of the challenge is built
                // fresh.
                CreateArchievementsCardsDataFile(id);
                CreateArchievementsCards(cardsNameChallenge);
            }
        }
        else
        {
            Debug.LogWarning("<ac> - CARDS NOT DEFINE TO THIS CHALLENGE");
            
        }
    }

    public void LoadUniqueCardData(string id, List<ACUnique> cardsUnique, int count, List<CardHeader> cardsHeader, int pos)
    {
        // - Se optimiza el ciclo contado de forma descendente asumiento que siempre se está eliminando elementos que ya leé
        bool found = false;
        // Walks from the end like the caller; count comes from the caller and the list is not
        // changed here, so indexes stay valid.
        for (int i = count - 1; i >= 0; i--)
        {
            if (id.Equals(cardsUnique[i].id, StringComparison.Ordinal))
            {
                Debug.Log("<ac> - Card Unique Loaded: " + cardsUnique[i].id + " " + cardsUnique[i].totalQuestionsCard);

                foreach (var q in cardsUnique[i].questionsCard)
                {
                    // Each question recalculates its values before the card percentage is worked
                    // out from them.
                    q.RefreshCalculations();
                }

                cardsUnique[i].ProcessUniqueAchievementPercentage();

                ChallengeController.instance.cardsUnique.Add(cardsUnique[i]);
                found = true;
                break;
            }
        }

        if(!found)
        {
            Debug.LogWarning("<ac> - CARD NOT FOUND - " + id + " " + pos + " " + cardsHeader[pos].participantCards);
            // A composed header queues only the participant with this id; a header without
            // participants queues itself.
            if (cardsHeader != null)
            {
                if (cardsHeader[pos].participantCards != null)
                {
                    foreach (CardHeader cg in cardsHeader[pos].participantCards)
                    {
                        if (cg.id == id)
                        {
                            Debug.Log("<ac> - FOUND CARD TO CREATE - " + id);
                            cardsNeedCreate.Add(cg);
                            break;
                        }
                    }
                }
                else
                {
                    Debug.Log("<ac> - CARD TO CREATE - " + cardsHeader[pos]);
                    cardsNeedCreate.Add(cardsHeader[pos]);
                }
            }
        }
    }

    public void SaveAchievementsCardsData(string id, string challenge)
    {
        Debug.Log("<ac> = SaveArchievementsCardsData");

        pathFolder = GetPathFolderChild(ChildrensController.instance.childPlaying.id);

        string nameFileLoad = "cards_" + id + ".json";
        string filePath = Path.Combine(pathFolder, nameFileLoad);

        // Saving needs the file made by CreateArchievementsCardsDataFile; without it nothing is
        // written.
        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);

            AchievementCardContainer cards = JsonUtility.FromJson<AchievementCardContainer>(dataAsJson);

            List<ACUnique> uniqueFromFile = cards.cards.unique;
            List<ACComposed> compoDataFromFile = cards.cards.composed;

            int countUniqueFromFile = uniqueFromFile.Count;
            int countComposedFromFile = compoDataFromFile.Count;

            int countUnique = ChallengeController.instance.cardsUnique.Count;
            int countComposed = ChallengeController.instance.cardsComposed.Count;

            // - UNIQUE CARDs

            if (countUnique > 0)
            {
                // - Se hace una copia de los de consiga para editarlos y guardarlos en la lista original de Archivos del curso
                List<ACUnique> copyToSaveUnique = new List<ACUnique>();
                // Copies the in-memory cards so matched ones can be removed from the copy while
                // ChallengeController keeps its list.
                copyToSaveUnique.AddRange(ChallengeController.instance.cardsUnique);

                // Walks from the end so RemoveAt(i) on the copy leaves unvisited entries in place.
                for (int i = countUnique - 1; i >= 0; i--)
                {
                    for (int j = countUniqueFromFile - 1; j >= 0; j--)
                    {
                        if (copyToSaveUnique[i].id.Equals(uniqueFromFile[j].id))
                        {
                            // - Si ya existía simplemente se sustituye a la lista de la info cargada 
                            uniqueFromFile[j] = copyToSaveUnique[i];
                            copyToSaveUnique.RemoveAt(i);
                            break;
                        }
                    }
                }

                // - Si quedó uno en copyToUnique significa que es uno nuevo para incluir luego añadimos esta lista a UniqueFromFile
                if (copyToSaveUnique.Count > 0)
                {
                    foreach (ACUnique unit in copyToSaveUnique)
                    {
                        uniqueFromFile.Add(unit);
                    }
                }
                copyToSaveUnique.Clear();
            }

            // - COMPOSED CARDS

            if (countComposed > 0)
            {
                List<ACComposed> copyToSaveComposed = new List<ACComposed>();
                copyToSaveComposed.AddRange(ChallengeController.instance.cardsComposed);

                // Same merge by id for composed cards, also walking backward.
                for (int i = countComposed - 1; i >= 0; i--)
                {
                    for (int j = countComposedFromFile - 1; j >= 0; j--)
                    {
                        if (copyToSaveComposed[i].id.Equals(compoDataFromFile[j].id))
                        {
                            // - Si ya existía simplemente se sustituye a la lista de la info cargada 
                            Debug.Log("<ac> - Found Composed: " + compoDataFromFile[j].id + " save in her");
                            compoDataFromFile[j] = copyToSaveComposed[i];                         
                            copyToSaveComposed.RemoveAt(i);
                            break;
                        }
                    }
                }

                // - Si quedó uno en copyToUnique significa que es uno nuevo para incluir luego añadimos esta lista a UniqueFromFile
                if (copyToSaveComposed.Count > 0)
                {
                    foreach (ACComposed comp in copyToSaveComposed)
                    {
                        Debug.Log("<ac> - Compose Card Added: " + comp.id);
                        compoDataFromFile.Add(comp);
                    }
                }
                copyToSaveComposed.Clear();
            }

            // - Save
            SaveToDisk(filePath, JsonUtility.ToJson(cards, PRETTY_FORMAT_JSON));
        }
        else
        {
            Debug.LogError("<ac> - NOT EXISTS FILE: " + filePath);
        }
    }

    public AchievementCardContainer GetArchievementsCardsContainerChild(string id)
    {
        Debug.Log("<data><ac> = LoadArchievementsCardsData for " + id);
        string nameFileLoad = "cards_" + id + ".json";

        // Reads from the folder of the child now playing, whatever id is given.
        pathFolder = GetPathFolderChild(ChildrensController.instance.childPlaying.id);

        string filePath = Path.Combine(pathFolder, nameFileLoad);

        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);

            return JsonUtility.FromJson<AchievementCardContainer>(dataAsJson);

        }
        else
        {
            Debug.Log("<ac> - NOT EXISTS FILE: cards_" + id + ".json");
            // A missing file is created empty and the call returns null, so callers must handle
            // null on the first call for an id.
            CreateArchievementsCardsDataFile(id);
            return null;
        }
    }

    // --

    public IEnumerator DeleteAllFiles()
    {
        Debug.Log("<data><files> = DeleteAllFiles()");

        dir = new DirectoryInfo(Application.persistentDataPath);
        // Only .json files directly in the data folder are deleted; child and school folders stay.
        infoFiles = dir.GetFiles("*.json");
        foreach (FileInfo infile in infoFiles)
        {
            File.Delete(Application.persistentDataPath + "/" + infile.Name);
        }

        infoFiles = null;
        infoDirectories = null;
        dir = null;
        yield return new WaitForSeconds(0f);
    }

    public IEnumerator DeleteFolderChild(string id, SchoolChildLocation scl = null)
    {
        string pathFolder;
        // Parents use the top-level child folder; schools need scl to give the level, course and
        // child.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            pathFolder = Application.persistentDataPath + "/" + id + "/";
            DeleteFolder(pathFolder);
        }
        else
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                Debug.Log("id: " + scl.child_id + " scl.cr " + scl.course_id + " scl.Lv " + scl.level_id);
                pathFolder = Application.persistentDataPath + "/PleIQ_School/" + scl.level_id + "/" + scl.course_id + "/" + scl.child_id + "/";
                DeleteFolder(pathFolder);
            }
        }

        infoFiles = null;
        infoDirectories = null;
        dir = null;
        yield return new WaitForSeconds(0f);
    }

    public IEnumerator DeleteFolderLevel(SchoolLevel lv)
    {
        string pathFolder = Application.persistentDataPath + "/PleIQ_School/" + lv.id + "/";

        try
        {
            // Each course deletion coroutine runs synchronously up to its only yield, so every
            // course folder is gone before the level folder is deleted.
            dir = new DirectoryInfo(pathFolder);
            infoDirectories = dir.GetDirectories();
            foreach (DirectoryInfo infDir in infoDirectories)
            {
                StartCoroutine(DeleteFolderCourse(new REST_School.CoursesLevel(infDir.Name, lv.id), null));
            }
            DeleteFolder(pathFolder);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        infoFiles = null;
        infoDirectories = null;
        dir = null;
        yield return new WaitForSeconds(0f);
    }
    
    public IEnumerator DeleteFolderCourse(REST_School.CoursesLevel cl, string cr)
    {
        string pathFolder;

        // With no explicit path the course folder is built from the level and course ids.
        if (string.IsNullOrEmpty(cr))
        {
            pathFolder = Application.persistentDataPath + "/PleIQ_School/" + cl.level_id + "/" + cl.id + "/";
        }else
        {
            pathFolder = cr + "/";
        }

        dir = new DirectoryInfo(pathFolder);
        infoDirectories = dir.GetDirectories();

        // Deletes the files of each child folder, then the course folder itself.
        foreach (DirectoryInfo infDir in infoDirectories)
        {
            DeleteFolder(pathFolder + infDir.Name + "/");
        }

        DeleteFolder(pathFolder);

        infoFiles = null;
        infoDirectories = null;
        dir = null;
        yield return new WaitForSeconds(0f);
    }

    private void DeleteFolder(string pathFolder)
    {
        try
        {

            // Removes files only; a folder is deleted once it has neither files nor subfolders,
            // and the path must end with a separator because file names are appended to it.
            if (Directory.Exists(pathFolder))
            {
                dir = new DirectoryInfo(pathFolder);
                infoFiles = dir.GetFiles("*");
                foreach (FileInfo infile in infoFiles)
                {
                    File.Delete(pathFolder + infile.Name);
                }

                if (FolderIsEmpty(pathFolder))
                {
                    Directory.Delete(pathFolder);
                }
            }
            else
            {
                Debug.LogError("<data><files> - Path not exists: " + pathFolder);
            }
        }
        catch (Exception err)
        {
            Debug.LogError("<data><files> - " + err.Message + " " + pathFolder);
        }
    }

    public void DeleteFolderSchool()
    {
        string pathFolder = Application.persistentDataPath + "/PleIQ_School/";

        string pathFolderSub = "";
        try
        {
            dir = new DirectoryInfo(pathFolder);
            infoDirectories = dir.GetDirectories();
            // foreach took the array when the loop began, so reassigning infoDirectories inside
            // does not change the outer loop.
            foreach (DirectoryInfo infoDir in infoDirectories)
            {
                pathFolderSub = pathFolder + infoDir.Name;
                dir = new DirectoryInfo(pathFolderSub);
                infoDirectories = dir.GetDirectories();
                foreach (DirectoryInfo infDir in infoDirectories)
                {
                    // Each course is removed synchronously before its level folder is deleted
                    // below.
                    StartCoroutine(DeleteFolderCourse(null, pathFolderSub + "/" + infDir.Name));
                }
                DeleteFolder(pathFolderSub);
            }
            // The school root is deleted last, after its levels are empty.
            DeleteFolder(pathFolder);            
        }
        catch(Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public bool FolderIsEmpty(string path)
    {
        // True only with no subfolders and no files.
        if (FolderHaveSubFolders(path) || FolderHaveFiles(path))
        {
            return false;
        }
        return true;
    }

    public bool FolderHaveFiles(string path)
    {
        if (Directory.GetFiles(path).Length == 0)
        {
            return false;
        }
        return true;
    }

    public bool FolderHaveSubFolders(string path)
    {
        if (Directory.GetDirectories(path).Length == 0)
        {
            return false;
        }
        return true;
    }

    public IEnumerator ChangeNameFilesChild(string oldId, string newId)
    {

        // Handles the parent layout, where a child's folder sits at the top level and is named by
        // its id.
        dir = new DirectoryInfo(Application.persistentDataPath);
        infoDirectories = dir.GetDirectories();

        string pathFolder;
        foreach (DirectoryInfo infoDir in infoDirectories)
        {
            if (infoDir.Name.Equals(oldId))
            {
                pathFolder = Application.persistentDataPath + "/" + infoDir.Name + "/";

                if (!Directory.Exists(pathFolder))
                {
                    break;
                }

                infoFiles = infoDir.GetFiles("*.json");

                string name;
                foreach (FileInfo infile in infoFiles)
                {
                    // Keeps the part before the first underscore and adds the new id; for example
                    // cards_abc.json becomes cards_<newId>.json.
                    name = infile.Name.Split('_')[0];
                    name += "_";
                    name += newId;
                    // Copied and then deleted, so the renamed file exists before the old one goes.
                    infile.CopyTo(pathFolder + name + ".json");
                    File.Delete(pathFolder + infile.Name);
                }

                // The folder is renamed last, after all its files carry the new id.
                infoDir.MoveTo(Application.persistentDataPath + "/" + newId);
                break;
            }
        }

        infoFiles = null;
        infoDirectories = null;
        dir = null;
        yield return new WaitForSeconds(0f);
    }

    public string GetPathFolderChild(string child_id)
    {
        string folder = "";
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            // Parent folders are the data folder plus the child id, ending with a separator.
            folder = Application.persistentDataPath + "/" + child_id + "/";

        }
        else
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                // An empty index is rebuilt first, so paths work right after the school data
                // loads.
                if (schoolLocation.Count <= 0)
                {
                    FillSchoolChildrenLocation();
                }

                count = schoolLocation.Count;
                found = false;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        cl = schoolLocation[i];

                        if (cl.child_id.Equals(child_id))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        Debug.LogError("<school> - Not found Location in school for " + child_id);
                    }
                    else
                    {
                        // Example: level L1, course C2 and child K give
                        // <data>/PleIQ_School/L1/C2/K/.
                        folder = Path.Combine(Application.persistentDataPath, PATH_SCHOOL + cl.level_id + "/" + cl.course_id + "/" + child_id + "/");
                    }
                }
                else
                {
                    Debug.LogError("<school> - Not have school location");
                }
                
            }
            else
            {
                Debug.LogError("<school><parent> - Problem in GetPathFolderChild");
            }
        }
        // Returns an empty string for an unknown school child or an unknown user type; callers
        // test for empty before using it.
        return folder;
    }

    public void FillSchoolChildrenLocation()
    {
        Debug.Log("<school><children> = FillSchoolChildrenLocation()");

        

        // Rebuilt from scratch so removed children leave no stale entries.
        schoolLocation = new List<SchoolChildLocation>();

        foreach (SchoolLevel l in instance.school.levels)
        {
            foreach (SchoolCourse c in l.courses)
            {
                foreach (Children i in c.children)
                {
                    schoolLocation.Add(new SchoolChildLocation(i.id, l.id, c.id));
                }
            }
        }
    }

    public string GetNameFileIntelligence(string name, string child_id)
    {
        // Maps the intelligence code to its file; MAT uses the log_data prefix, and unknown codes
        // return null.
        switch (name)
        {
            case "LIN":
                return "lin_data_" + child_id + ".json";
            case "MUS":
                return "mus_data_" + child_id + ".json";
            case "KIN":
                return "kin_data_" + child_id + ".json";
            case "NAT":
                return "nat_data_" + child_id + ".json";
            case "VIS":
                return "vis_data_" + child_id + ".json";
            case "INTER":
                return "inter_data_" + child_id + ".json";
            case "INTRA":
                return "intra_data_" + child_id + ".json";
            case "MAT":
                return "log_data_" + child_id + ".json";
        }
        return null;
    }

    public string GetNameFileCXProgressResult(string child_id)
    {
        // Same naming as used by the CX progress save and load.
        return "cx_progress_result" + child_id + ".json";
    }

    // - ORDER OF PROCESSING DATA

    private void ReverseList()
    {
        // Ensures the lists exist before reversing, since a broken file may leave them null.
        ReviewInitializedLogs();

        List<ElvoNix.WelveLorLog_CHILD> children = new List<ElvoNix.WelveLorLog_CHILD>();

        int count = logs.childrenlogs.Count;

        for (int i = count - 1; i >= 0; i--)
        {
            children.Add(logs.childrenlogs[i]);
        }
        logs.childrenlogs.Clear();
        logs.childrenlogs.AddRange(children);
    }

    /// <summary>
    /// Only the child and attempt lists are ensured here; SetNewLogs covers all four after a load.
    /// </summary>
    public void ReviewInitializedLogs() // - Para el caso de que falle el json y no inicie todos
    {
        if (logs == null)
        {
            logs = new ElvoNix.WelveLorLogs();
        }

        if (logs.childrenlogs == null)
        {
            logs.childrenlogs = new List<ElvoNix.WelveLorLog_CHILD>();
        }

        if (logs.challengesPlayedLogs == null)
        {
            logs.challengesPlayedLogs = new List<ElvoNix.WelveLorLog_CHALLENGE_PLAYED>();
        }
    }

    // ---

    public void CreateLevelFolder(SchoolLevel lv)
    {
        // Creates PleIQ_School/<level> when missing.
        pathFolder = Path.Combine(Application.persistentDataPath, PATH_SCHOOL + lv.id);

        if (!Directory.Exists(pathFolder))
        {
            Directory.CreateDirectory(pathFolder);
        }
    }

    public void CreateCourseFolder(SchoolCourse cr)
    {
        // Course folders are nested under their level.
        string local = cr.level_id + "/" + cr.id;
        pathFolder = Path.Combine(Application.persistentDataPath, PATH_SCHOOL + local);

        if (!Directory.Exists(pathFolder))
        {
            Directory.CreateDirectory(pathFolder);
        }
    }

    private void CreateAttemptLog()
    {
        // Builds one fixed attempt with three card answers and appends it to the attempts queue.
        ElvoNix.WelveLorLog_CHALLENGE_PLAYED challengePlayed = new ElvoNix.WelveLorLog_CHALLENGE_PLAYED("1f48dd0d-4054-495e-a660-2d36e6147788", "LIN_VIS_1_Cards");
        challengePlayed.challenge_attempt.duration = 38;

        ElvoNix.AchievementCardLog colH = new ElvoNix.AchievementCardLog("UAC_COLH");
        colH.options.Add(new ElvoNix.QuestionDataLog("H", 0, 1));

        ElvoNix.AchievementCardLog colM = new ElvoNix.AchievementCardLog("UAC_COLM");
        colM.options.Add(new ElvoNix.QuestionDataLog("H", 0, 1));

        ElvoNix.AchievementCardLog colI = new ElvoNix.AchievementCardLog("UAC_COLI");
        colI.options.Add(new ElvoNix.QuestionDataLog("H", 2, 0));

        challengePlayed.challenge_attempt.options_data.Add(colH);
        challengePlayed.challenge_attempt.options_data.Add(colM);
        challengePlayed.challenge_attempt.options_data.Add(colI);
        instance.logs.challengesPlayedLogs.Add(challengePlayed);
    }

    // --------------------------------- LANGUAGE

    public void UpdateLanguage()
    {
        // Detection only runs while no language has been set yet.
        if (lang == DataController.LANGUAGE._null)
        {
            DetectLanguage(); // - Leer el idioma
        }
    }

    public void SetLanguageByIsocode(string l)
    {
        Debug.Log("<language> -  SetLanguageByIsocode() " + l);
        // Unknown codes fall back to English through GetLanguageEnumByIsocode.
        SetLanguage(GetLanguageEnumByIsocode(l));
    }

    public void SetLanguage(DataController.LANGUAGE l)
    {
        Debug.Log("<language> - SetLanguage() " + l.ToString());
        // Sets only the enum and loads the files; the SetInfo methods also save the preference and
        // LANGUAGE_APP.
        lang = l;

        // - TEXT 
        LoadI18NText("pleiq_" + lang.ToString().ToLower());
        LoadI18NSyllables(lang.ToString().ToLower());
    }

    public void DetectLanguage(bool pass = false)
    {
        Debug.Log("<language> = DetectLanguage() - pass: " + pass.ToString() + " [" + PlayerPrefs.GetString("LANGUAGE") + "] System: " + Application.systemLanguage);
        // pass forces detection; otherwise it runs only when no language is saved.
        bool detect = false;
        if (pass)
        {
            detect = true;
        }else
        {
            detect = string.IsNullOrEmpty(PlayerPrefs.GetString("LANGUAGE"));
        }

        if(detect)
        {
            // Only English, Portuguese and Spanish are supported; every other system language uses
            // English.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English:
                    Debug.Log("<language> - ENGLISH");
                    SetInfoEN();
                    break;
                case SystemLanguage.Portuguese:
                    Debug.Log("<language> - PORTUGUESE");
                    SetInfoPT();
                    break;
                case SystemLanguage.Spanish:
                    Debug.Log("<language> - SPANISH");
                    SetInfoES();
                    break;
                default:
                    SetInfoEN();
                    break; 
            }
        }
    }

    public void SetInfoES()
    {
        // Loads the tables first, then stores the choice so later starts skip detection.
        SetLanguage(DataController.LANGUAGE.ES);
        PlayerPrefs.SetString("LANGUAGE", "ES");
        WelveLorInfo.instance.LANGUAGE_APP = "ES"; // Formated
    }

    public void SetInfoEN()
    {
        SetLanguage(DataController.LANGUAGE.EN);
        PlayerPrefs.SetString("LANGUAGE", "EN");
        WelveLorInfo.instance.LANGUAGE_APP = "EN"; // Formated
    }

    public void SetInfoPT()
    {
        SetLanguage(DataController.LANGUAGE.PT);
        PlayerPrefs.SetString("LANGUAGE", "PT");
        WelveLorInfo.instance.LANGUAGE_APP = "PT"; // Formated
    }

    public DataController.LANGUAGE GetLanguageEnumByIsocode(string isocode)
    {
        // Case-insensitive, so "ES" and "es" both match.
        if (string.Equals(isocode, "es", StringComparison.OrdinalIgnoreCase))
        {
            return DataController.LANGUAGE.ES;
        }
        if (string.Equals(isocode, "en", StringComparison.OrdinalIgnoreCase))
        {
            return DataController.LANGUAGE.EN;
        }
        if (string.Equals(isocode, "pt", StringComparison.OrdinalIgnoreCase))
        {
            return DataController.LANGUAGE.PT;
        }
        return DataController.LANGUAGE.EN;
    }

    // --------------------------------- Details User

    public bool HaveSecondaryLanguage()
    {
        // Only parents can have one; schools always answer false.
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if(string.IsNullOrEmpty(parent.locale2))
            {
                Debug.Log("<language> - NOT Have secondary language");
                return false;
            }else
            {
                Debug.Log("<language> - Have secondary language " + parent.locale2);
                return true;   
            }
        }
        return false;
    }

    public void GetUserDetails(bool loader)
    {
        Debug.Log("<user><synch> = GetDetailsUser() " + loader.ToString());
        // Status text only exists in the synchronization scene.
        if (actionFrom.Equals("FROM_OPEN_APP"))
        {
            UISceneSynchronization.myMsg.text = GetTextUI("ui_synch_data") + "\n(" + GetTextUI("ui_user_details") + ")";
        }

        UIViewsController.instance.SetMessage("SYN_SCHOOL", 0);

        // Update sends the response to ActionGetDetailsUser.
        typeAction = "GetDetailsUser";
        restLogin.UseLoader(loader);
        UnityWebRequest www = restLogin.GET_GetDetailsUser_UWR();
        StartCoroutine(restLogin.WaitForRequest_GetDetailsUser_UWR(www, (code) =>
        {
            switch (code)
            {
                case 1: // - SUCCESSFUL
                    action = 1;
                    break;
                case 10: // - TOKEN EXPIRED
                    action = 10;
                    break;
                case 20: // - SERVER EXPIRED
                    action = 20;
                    break;
                case 503: // - Maintenance
                    action = 503;
                    break;
                default:
                    action = 0;
                    break;
            }
            haveResponse = true;
        }));
    }

    private void ActionGetDetailsUser()
    {
        // Counted before reading the result, so failures still advance the bar.
        IncrementBar();
        switch (action)
        {
            case 1:
                instance.ANA.LogScreen("synchronization");
                CorrectCaseGetDetailsUser();
                break;
            case 10:
                Debug.Log("<api><user> - JWT EXPIRED");
                HandleExpiredSession();
                break;
            case 20:
                Debug.Log("<api><user> - Error Server");
                // A server error shows a message but then continues as if the request had
                // succeeded.
                UIViewsController.instance.DisplayErrorMsg(GetTextUI("ui_error_server_error"), false, true);
                CorrectCaseGetDetailsUser();
                break;
            case 503:
                Debug.Log("<api><user> - Maintenance");
                UIViewsController.instance.ShowWindowsMaintenance();
                break;
            case 0:
                Debug.Log("<logout> - Case 0");
                // An unknown error ends the chain and only hides the loading window if it is
                // shown.
                if(UIViewsController.instance.displayedWindowsLoading)
                {
                    UIViewsController.instance.HideWindowsLoading();
                }
                break;
        }
    }

    private void CorrectCaseGetDetailsUser()
    {
        Debug.Log("<time><license> - CorrectCaseGetDetailsUser()");

        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            // Stores the returned details and saves them before checking the licence.
            restLogin.PutInfoParent();
            SaveUserData(); // - Guardar datos aqui para no tener que consultarlos de nuevo

            instance.parent.ReviewLicenseType();

            // Parents without a secondary language get one chosen and sent before the children are
            // fetched.
            if(HaveSecondaryLanguage())
            {
                GetChildrenAccount(false);
            } else
            {
                // - Si no lo tiene lo activo automaticamente
                if (string.Equals(parent.locale, "ES", StringComparison.OrdinalIgnoreCase))
                {
                    parent.locale2 = "en";
                }
                else
                {
                    if (string.Equals(parent.locale, "EN", StringComparison.OrdinalIgnoreCase))
                    {
                        parent.locale2 = "es";
                    }else
                    {
                        if (string.Equals(parent.locale, "PT", StringComparison.OrdinalIgnoreCase))
                        {
                            parent.locale2 = "es";
                        }
                    }
                }

                SetSecondaryLanguageParent(false); 
            }

            
        }
        else
        {
            if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
            {
                restLogin.PutInfoUniqueAccount();
                SaveUserData();

                instance.schoolUniqueAccount.ReviewLicenseType();

                // An expired licence stops the chain with a message and marks the school as logged
                // out.
                if(!instance.schoolUniqueAccount.InTimeLicense())
                {
                    UIViewsController.instance.DisplayWindowsMessage("msg_expires_license");
                    PlayerPrefs.SetInt("LOGED_USER", 0);
                }
                else
                {
                    if (actionFrom.Equals("FROM_OPEN_APP", StringComparison.Ordinal))
                    {
                        // App-open passes with queued logs send them first; otherwise they go
                        // straight to the levels.
                        if (ElvoNix.WelveLorLogs.HaveLogs())
                        {
                            GoProcessAttempts();
                        }
                        else
                        {
                            GetLevelsSchool(continueProcessSchool);
                        }
                    }
                    else
                    {
                        if (actionFrom.Equals("FROM_MAIN", StringComparison.Ordinal))
                        {
                            restUser.UseLoader(false);
                            GoProcessAttempts();
                        }
                        else
                        {
                            if (actionFrom.Equals("FROM_MENU", StringComparison.Ordinal))
                            {
                                GoProcessAttempts();
                            }
                        }
                    }
                }
            }
        }
        // Cleared once the parent or school record holds the details.
        user = null;
    }

    // --- Set Secundary Language

    public void SetSecondaryLanguageParent(bool loader)
    {
        typeAction = "SetSecondaryLanguage";
        restUser.UseLoader(loader);
        // Sends the whole parent record, including the new secondary language.
        UnityWebRequest www = restUser.PUT_Parent_UWR(parent);
        StartCoroutine(restUser.WaitForRequest_PUT_Parent_UWR(www, (code) =>
        {
            switch (code)
            {
                case 1: // - SUCCESSFUL
                    action = 1;
                    break;
                case 2: // - EXPERIENCES OBJECTS NULL
                    action = 2;
                    break;
                case 0: // - SUCCESSFUL
                    action = 0;
                    SaveUserData();
                    break;

            }
            haveResponse = true;
        }));
    }

    public void ActionSetSecondaryLanguageParent()
    {
        // Only code 0 continues to the children; every other value goes through
        // HandleExpiredSession and logs out.
        switch (action)
        {
            case 0:
                Debug.Log("<language> - SECONDARY DONE");
                GetChildrenAccount(false);
                break;
            default:
                HandleExpiredSession();
                break;
        }
    }

    // --- HandleExpiredSesssion

    public void HandleExpiredSession()
    {
        UIViewsController.instance.DisplayErrorMsg(GetTextUI("ui_error_expired_session"), false, true);
        // Shows the expired message and then logs out.
        LogoutAfterExpiredSession();
    }

    public void LogoutAfterExpiredSession()
    {
        Debug.Log("<logout> - LogoutAfterExpiredSession()");

        // Set before anything else so pending Action methods stop their chains.
        sessionExpired = true;
        CleanPlayerPrefsLogout();

        existUserData = false;

        ChallengeController.instance.LoadLoginSingUpScene();
    }

    public void CleanPlayerPrefsLogout()
    {
        // Clears login flags, saved modes and choices so the next start begins signed out.
        PlayerPrefs.SetInt("LOGED_USER", 0);
        PlayerPrefs.SetInt("PRE_LOGIN_USER", 0);
        PlayerPrefs.SetInt("FIRSTTIME_CONTENT_VIEW_1", 0);
        PlayerPrefs.SetInt("NOTIFICATION_FIRST_TIME", 0);

        // ---

        PlayerPrefs.SetString("TYPE_APP", "");
        PlayerPrefs.SetString("MODE_AR", "");
        PlayerPrefs.SetString("MODE_PQ", "");
        PlayerPrefs.SetString("MODE_CX", "");
        PlayerPrefs.SetString("MODE_CALBENIX", "");
        PlayerPrefs.SetString("SELECTED_MODE_APP", "");

        // ---

        instance.parent = new Parent();
        instance.school = new School();
        instance.schoolUniqueAccount = new SchoolUniqueAccount();
        instance.SaveUserData();
        instance.SaveSchoolData();

        // -

        cxMode = CXMODE.NULL;
        // The CX mode is reset together with its preference.
        PlayerPrefs.SetString("MODE_CX", "");

        existUserData = false;
        instance.DONE_INTELLIGENCES_OBTAINED = false;

        if (SceneManager.GetActiveScene().name == "Main")
        {
            UIWindowsAccessActivities.ResetParametersViewsON();
        }

        // Clearing the preference makes DetectLanguage pick from the system language again.
        PlayerPrefs.SetString("LANGUAGE", ""); // - Para que detecte de nuevo el lenguaje
        instance.DetectLanguage(); // - Para que detecte de nuevo el lenguaje

        UIMenuProgressSection.builded = false;
        UIMenuWindows.opened = false;

        // Lets the time tracker run again after logout.
        TimeTracker.continueTimeTracker = true;
    }

    // --------- LOAD RESOURCES

    public void SaveJsonFileResources(string data)
    {
        // Resources go into their own subfolder, created when missing.
        pathFolder = Application.persistentDataPath + "/Resources/";

        if (!Directory.Exists(pathFolder))
        {
            Directory.CreateDirectory(pathFolder);
            Debug.Log("<data><file><json> = SaveJsonFileResources() - Folder not exist Resource");
        }
        string filePath = Path.Combine(pathFolder, NAME_USER_JSON_RESOURCES);
        SaveToDisk(filePath, data);

        // Lets the activities window use this stored copy when offline.
        UIWindowsAccessActivities.haveFileResources = true; // - Que me atrage a la última versión que se sicronizó cuando no hay internet
    }

    public void LoadJsonFileResources()
    {
        pathFolder = Application.persistentDataPath + "/Resources/";

        if (!Directory.Exists(pathFolder))
        {
            Directory.CreateDirectory(pathFolder);
        }

        string filePath = Path.Combine(pathFolder, NAME_USER_JSON_RESOURCES);
        Debug.Log("<data><file><json> = LoadJsonFileResources() " + filePath);
        // A missing file turns the flag off so the window knows no offline copy exists.
        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);

            UIAllDataResources loadedData = JsonUtility.FromJson<UIAllDataResources>(dataAsJson);

            WelveLorInfo.instance.dataResources = loadedData;
            UIWindowsAccessActivities.haveFileResources = true; // - Que me atrage a la última versión que se sicronizó cuando no hay internet
        }
        else
        {
            Debug.LogWarning("<data><file><json> - File not exist");
            UIWindowsAccessActivities.haveFileResources = false; // - Que me atrage a la última versión que se sicronizó cuando no hay internet
        }
    }


    // --------------------------- BN BRAVEFEN - FSC45 - FSC56

    public CXMODE GetCXMode(string slug)
    {
        // Exact, case-sensitive match; unknown slugs give CXMODE.NULL.
        switch (slug)
        {
            // --- GENERAL

            case "QUADAVIK":
                return CXMODE.QUADAVIK;
            case "CIMX":
                return CXMODE.CIMX;
            case "CICP":
                return CXMODE.CICP;
            case "CIJCS":
                return CXMODE.CIJCS;
            case "CICAL":
                return CXMODE.CICAL;

            // -- BN

            case "BN3":
                return CXMODE.BN3;

            // -- BRAVEFEN

            case "TLN1":
                return CXMODE.TLN1;
            case "TLN2":
                return CXMODE.TLN2;
            case "LNN1":
                return CXMODE.LNN1;
            case "LNN2":
                return CXMODE.LNN2;
            case "JCS1":
                return CXMODE.JCS1;
            case "JCS2":
                return CXMODE.JCS2;
            case "JCS3":
                return CXMODE.JCS3;
            case "CAL11":
                return CXMODE.CAL11;
            case "CAL12":
                return CXMODE.CAL12;
            case "CAL20":
                return CXMODE.CAL20;
            case "CAL11S":
                return CXMODE.CAL11S;
            case "CAL12S":
                return CXMODE.CAL12S;
            case "CAL20S":
                return CXMODE.CAL20S;
            case "VAL1":
                return CXMODE.VAL1;
            case "FSC45":
                return CXMODE.FSC45;
            case "FSC56":
                return CXMODE.FSC56;
            case "CAL30":
                return CXMODE.CAL30;
            case "CAL30S":
                return CXMODE.CAL30S;
            case "CAL40":
                return CXMODE.CAL40;
            case "CAL40S":
                return CXMODE.CAL40S;
            case "TLN3":
                return CXMODE.TLN3;
            case "LNN3":
                return CXMODE.LNN3;
            case "FSC45_T2":
                return CXMODE.FSC45_T2;
            case "FSC56_T2":
                return CXMODE.FSC56_T2;
            case "CICO":
                return CXMODE.CICO;
        }

        return CXMODE.NULL;
    }

    public bool HaveLicenseFSC5()
    {
        // Schools search their book list for "fsc45" in lowercase; parents search their enabled
        // item names for "FSC45". The tests are the same as in HaveLicenseFSC45.
        if (instance.IsASchool())
        {
            if (schoolUniqueAccount.bravefen_books != null)
            {
                foreach (string s in schoolUniqueAccount.bravefen_books)
                {
                    if (s.Contains("fsc45"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                Debug.Log("<school> - NULL bravefen_books");
            }
        }
        else
        {
            foreach (ITEMS s in instance.parent.itemsEnabled)
            {
                if (s.ToString().Contains("FSC45"))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveLicenseFSC56()
    {
        // Substring match, so any book or item whose name contains the code counts.
        if (instance.IsASchool())
        {
            if (schoolUniqueAccount.bravefen_books != null)
            {
                foreach (string s in schoolUniqueAccount.bravefen_books)
                {
                    if (s.Contains("fsc56"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                Debug.Log("<school> - NULL bravefen_books");
            }
        }
        else
        {
            foreach (ITEMS s in instance.parent.itemsEnabled)
            {
                if (s.ToString().Contains("FSC56"))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveLicenseFSC45()
    {
        if (instance.IsASchool())
        {
            if (schoolUniqueAccount.bravefen_books != null)
            {
                foreach (string s in schoolUniqueAccount.bravefen_books)
                {
                    if (s.Contains("fsc45"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                Debug.Log("<school> - NULL bravefen_books");
            }
        }
        else
        {
            foreach (ITEMS s in instance.parent.itemsEnabled)
            {
                if (s.ToString().Contains("FSC45"))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveAJCS()
    {
        // Schools match "jcs" in their books; parents match "JCS" in their item names.
        if (instance.IsASchool())
        {
            if (schoolUniqueAccount.bravefen_books != null)
            {
                foreach (string s in schoolUniqueAccount.bravefen_books)
                {
                    if (s.Contains("jcs"))
                    {
                        return true;
                    }
                }
            }
            else
            {
                Debug.Log("<school> - NULL bravefen_books");
            }
        }
        else
        {
            foreach (ITEMS s in instance.parent.itemsEnabled)
            {
                if (s.ToString().Contains("JCS"))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveOnlyJCS()
    {
        // True only when at least one item is JCS and no item is anything else. Example:
        // ["jcs1","jcs2"] gives true, ["jcs1","tln1"] false, and an empty list false.
        bool some = HaveAJCS();
        bool anomalie = false;
        if (instance.IsASchool())
        {
            if (schoolUniqueAccount.bravefen_books != null)
            {
                foreach (string s in schoolUniqueAccount.bravefen_books)
                {
                    if (!s.Contains("jcs"))
                    {
                        anomalie = true;
                    }
                }
            }
            else
            {
                Debug.Log("<school> - NULL bravefen_books");
            }
        }
        else
        {
            foreach (ITEMS s in instance.parent.itemsEnabled)
            {
                if (!s.ToString().Contains("JCS"))
                {
                    anomalie = true;
                }
            }
        }

        return some && !anomalie;
    }

    public bool HaveItem(string slug)
    {
        Debug.Log("<data> = HaveItem() " + slug);
        if (instance.IsASchool())
        {
            if (schoolUniqueAccount.bravefen_books != null)
            {
                foreach (string s in schoolUniqueAccount.bravefen_books)
                {
                    // Schools compare the lowercased slug with each book exactly; parents compare
                    // the slug with each item name exactly. Example: "TLN1" matches the book
                    // "tln1" or the item TLN1.
                    if (slug.ToLower() == s)
                    {
                        return true;
                    }
                }
            }
            else
            {
                Debug.Log("<school> - NULL bravefen_books");
            }
        }
        else
        {
            foreach (ITEMS s in instance.parent.itemsEnabled)
            {
                if (s.ToString() == slug)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public PLEIQMODE GetPLEIQMode(string slug)
    {
        // Unknown slugs give PLEIQMODE.NULL.
        switch (slug)
        {
            case "CUBES":
                return PLEIQMODE.CUBES;
            case "REDCAP":
                return PLEIQMODE.REDCAP;
        }

        return PLEIQMODE.NULL;
    }

    // --- CALBENIX

    public ARTELMODE GetCalbenixMode(string slug)
    {
        // Exact slug match; unknown slugs give ARTELMODE.NULL.
        Debug.Log("<calbenix><mode> - GetCalbenixMode() for " + slug);
        switch (slug)
        {
            case "APLA1":
                return ARTELMODE.APLA1;
            case "APLA2":
                return ARTELMODE.APLA2;
            case "APLA3":
                return ARTELMODE.APLA3;
            case "ATEM1":
                return ARTELMODE.ATEM1;
            case "ATEM2":
                return ARTELMODE.ATEM2;
            case "ATEM3":
                return ARTELMODE.ATEM3;
            case "ACOL1":
                return ARTELMODE.ACOL1;
            case "AMAR1":
                return ARTELMODE.AMAR1;
            case "ABLO1":
                return ARTELMODE.ABLO1;
            case "ADIV1":
                return ARTELMODE.ADIV1;
            case "AFUN1":
                return ARTELMODE.AFUN1;
            case "ASTI1":
                return ARTELMODE.ASTI1;
            case "ABAS1":
                return ARTELMODE.ABAS1;
            case "ASET1":
                return ARTELMODE.ASET1;
            case "AROM1":
                return ARTELMODE.AROM1;
        }

        return ARTELMODE.NULL;
    }

    public string GetCalbenixCode(string slug)
    {
        // Returns the product code that IsCalbenixCode accepts for the same slug; unknown slugs
        // give an empty string.
        switch (slug)
        {
            case "APLA1":
                return "ART-PLA-001";
            case "APLA2":
                return "ART-PLA-002";
            case "APLA3":
                return "ART-PLA-003";
            case "ATEM1":
                return "ART-TEM-001";
            case "ATEM2":
                return "ART-TEM-002";
            case "ATEM3":
                return "ART-TEM-003";
            case "ACOL1":
                return "ART-COL-001";
            case "AMAR1":
                return "ART-MAR-001";
            case "ABLO1":
                return "ART-BLO-001";
            case "ADIV1":
                return "DIV-MAS-001";
            case "ASET1":
                return "SET-MAS-001";
            case "AFUN1":
                return "FUN-MAS-001";
            case "ASTI1":
                return "STI-MAS-001";
            case "ABAS1":
                return "BAS-MAS-001";
            case "AROM1":
                return "PUZ-MAS-001";
        }

        return "";
    }

    public bool ReviewEmailExpression(string email)
    {
        // IsMatch finds the pattern anywhere, so the Replace below checks that nothing is left
        // once every match is removed.
        string patternCheck = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";

        if (Regex.IsMatch(email, patternCheck))
        {
            if (Regex.Replace(email, patternCheck, String.Empty).Length == 0)
            {
                return true; // - Valid email format
            }
            else
            {
                return false; // - Invalid email format
            }
        }
        else
        {
            return false; // - Email is not in a valid format
        }
    }

    // - Para BN

    public void AddDefaultsBooks(List<string> l)
    {
        // -- BN
        if (!l.Contains(BOOK_CX.BN3.ToString()))
        {
            // Each default book is added only when absent, so repeated calls leave one copy of
            // each of the seven defaults.
            l.Add(BOOK_CX.BN3.ToString());
        }
        // -- Bravefen
        if (!l.Contains(BOOK_CX.TLN1.ToString()))
        {
            l.Add(BOOK_CX.TLN1.ToString());
        }
        if (!l.Contains(BOOK_CX.TLN2.ToString()))
        {
            l.Add(BOOK_CX.TLN2.ToString());
        }
        if (!l.Contains(BOOK_CX.LNN1.ToString()))
        {
            l.Add(BOOK_CX.LNN1.ToString());
        }
        if (!l.Contains(BOOK_CX.LNN2.ToString()))
        {
            l.Add(BOOK_CX.LNN2.ToString());
        }

        if (!l.Contains(BOOK_CX.CICP.ToString()))
        {
            l.Add(BOOK_CX.CICP.ToString());
        }
        if (!l.Contains(BOOK_CX.CIJCS.ToString()))
        {
            l.Add(BOOK_CX.CIJCS.ToString());
        }
    }

    public void AddJCS(List<ActivitiesCXInfo> s)
    {
        // Appends the special JCS content after whatever the list holds.
        s.AddRange(WelveLorInfo.instance.accessInfo.specialContentJCS);
    }

    public void AddCaligrafia(List<ActivitiesCXInfo> s)
    {
        // Hub lists are appended in this order, followed by the reading, FSC45 and FSC56 hubs.
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL11);
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL12);
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL20);
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCALS11);
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCALS12);
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL30);
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL40);
        s.AddRange(WelveLorInfo.instance.accessInfo.specialContentCaligrafia);

        AddViajeALaLectura(s);
        AddFSC45(s);
        AddFSC56(s);

        // A saved debug flag also adds the second-term hubs.
        if (PlayerPrefs.GetInt("mode_mockup_cal", 0) == 1)
        {
            s.AddRange(WelveLorInfo.instance.accessInfo.hubsTLN3);
            s.AddRange(WelveLorInfo.instance.accessInfo.hubsLNN3);
            s.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC45_T2);
            s.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC56_T2);
        }
    }

    public void AddViajeALaLectura(List<ActivitiesCXInfo> s)
    {
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsVAL1);
    }

    public void AddFSC45(List<ActivitiesCXInfo> s)
    {
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC45);
    }

    public void AddFSC56(List<ActivitiesCXInfo> s)
    {
        s.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC56);
    }

    public bool IsEnabledForEldalinMode()
    {
        bool can = false;

        // Needs the mode flag, a known country and the country code AR.
        if (isLaEldalinMode && HaveCountry() && WelveLorInfo.COUNTRY_APP == "AR")
        {
            can = true;
        }

        return can;
    }

    public void SaveToDisk(string path, byte[] data)
    {
        // Bytes to megabytes: 2,097,152 bytes give 2 MB. Nothing is written when the space check
        // fails.
        float spaceNeededInMB = data.Length / 1024f / 1024f;
        if (StorageCheckAvailableSpace(spaceNeededInMB))
        {
            File.WriteAllBytes(path, data);
        }
    }

    public void SaveToDisk(string path, string data)
    {
        // Counts UTF-16 bytes because the text is written in that encoding; 1,000 plain characters
        // give 2,000 bytes, about 0.0019 MB.
        float spaceNeededInMB = System.Text.Encoding.Unicode.GetByteCount(data) / 1024f / 1024f;
        if (StorageCheckAvailableSpace(spaceNeededInMB))
        {
            File.WriteAllText(path, data, System.Text.Encoding.Unicode);
        }
    }

    public bool StorageCheckAvailableSpace(float mbNeeded = 0, bool showWindow = true)
    {
        // The value returned by the disk utility is compared as megabytes; when space is short the
        // window asking for space appears unless showWindow is false.
        bool enough = SimpleDiskUtils.DiskUtils.CheckAvailableSpace() > mbNeeded;
        if (showWindow && !enough) {
            UIViewsController.instance.ShowWindowsNeedSpace(mbNeeded);
        }
        return enough;
    }

    public int StorageGetAvailableSpace()
    {
        return SimpleDiskUtils.DiskUtils.CheckAvailableSpace();
    }

    public int StorageGetBusySpace()
    {
        return SimpleDiskUtils.DiskUtils.CheckBusySpace();
    }

    public int StorageGetTotalSpace()
    {
        return SimpleDiskUtils.DiskUtils.CheckTotalSpace();
    }

    public void LoadFileBN3()
    {
        // The resource holds codes separated by commas; entries are not trimmed, so spaces stay
        // part of a code.
        TextAsset txt = Resources.Load<TextAsset>("codes_txt_bn3");
        codesBN3 = new List<string>(txt.text.Split(','));
    }

    public bool CompareBN3(string p2)
    {
        // Input is uppercased, so stored codes must be uppercase, and LoadFileBN3 must run first.
        p2 = p2.ToUpper();
        foreach (string s in codesBN3)
        {
            if (s == p2)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsAObserver()
    {
        // ---
        if (IsASchool())
        {
            // True only for a school account whose role is exactly "observer".
            if (instance.schoolUniqueAccount != null)
            {
                if (instance.schoolUniqueAccount.role == "observer")
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsACoordinator()
    {
        // ---
        if (IsASchool())
        {
            if (instance.schoolUniqueAccount != null)
            {
                // True only for a school account whose role is exactly "coordinator".
                if (instance.schoolUniqueAccount.role == "coordinator")
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Filled by LoadFileBN3 and read by CompareBN3.
    /// </summary>
    [HideInInspector]
    public List<string> codesBN3;

    public bool hidePetLineCalbenix = false;

    /// <summary>
    /// Gate for IsEnabledForEldalinMode, which also requires the country AR.
    /// </summary>
    public bool isLaEldalinMode = false;
}
