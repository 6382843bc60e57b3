/*
 * Picks and keeps the child profile the app is playing as, for parent accounts and for school
 * accounts. GetChildPlaying resolves the child from the stored CHILD_SET_APP id, from a deeplink
 * name, or from the first child on the roster, then starts ProcessIntelligenceProgress to attach
 * per-intelligence progress to that child. The chosen ids are written both to PlayerPrefs and to
 * the static WelveLorInfo fields, so later calls and later sessions see the same choice.
 * SaveDataChildInUser writes the edited childPlaying back into the DataController roster before
 * saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChildrensController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and kept across scene loads, so other controllers reach the current
    /// child through it.
    /// </summary>
    public static ChildrensController instance;

    /// <summary>
    /// The object stored here is the one SaveDataChildInUser copies back into the roster, so edits
    /// to it are the ones that get saved.
    /// </summary>
    public Children childPlaying;

    //only to school
    public SchoolLevel levelPlaying;
    public SchoolCourse coursePlaying;

    [Header("CX")]
    public BravefenProgressResult childScores;
    //FLAGS
    private bool foundedByName = false;
    /// <summary>
    /// Lets SetFirstChildUser leave the outer level loop once a child has been picked from an inner
    /// course loop.
    /// </summary>
    private bool childSchoolSet = false;

    /// <summary>
    /// Raised by CleanOldChildrenFiles when the currently selected child has been removed from the
    /// new roster.
    /// </summary>
    public static bool childSetIsOld = false;
    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys itself, so only one
    /// controller exists at a time.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Splits the text on spaces and checks each word, case-insensitively, as a substring of every
    /// child name; for example "ana lopez" matches a child named "Mariana" on the word "ana".
    /// </summary>
    public void FindByName(string s)
    {
        Debug.Log("<deeplink> - FindByName() - [" + s + "]");
        foundedByName = false;
        string[] arrStrings = s.Split(' ');
        foreach (string st in arrStrings)
        {
            foreach (Children childr in DataController.instance.parent.childrens)
            {
                if (childr.name.ToLower().Contains(st.ToLower()))
                {
                    foundedByName = true;
                    PlayerPrefs.SetString("CHILD_SET", childr.id);
                    WelveLorInfo.CHILD_SET_APP = childr.id;
                    this.childPlaying = childr;
                    // This break only leaves the inner loop, so every word is still tried, and a
                    // later word that matches replaces the child chosen by an earlier one.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Resolves childPlaying from CHILD_SET_APP, using the parent list or the school level, course
    /// and child path depending on the user type, and falls back to SetFirstChildUser when nothing
    /// matches or no id is stored.
    /// </summary>
    public void GetChildPlaying()
    {
        bool childFound = false;
        if (!string.IsNullOrEmpty(WelveLorInfo.CHILD_SET_APP))
        {
            Debug.Log("<child><profile> = GetChildPlaying() - Exist CHILD SET " + WelveLorInfo.CHILD_SET_APP);
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                //Si se apertura desde Open Book de Parents
                if (ProcessDeepLinkMngr.instance.openFromDeeplink
                    && ProcessDeepLinkMngr.instance.entryDeeplink == ENTRY_DEEPLINK.OPEN_BOOK
                    && !ProcessDeepLinkMngr.instance.completedOpenBookHandler)
                {
                    // Marked done before the lookup, so the open-book name search runs once per
                    // deeplink even if this method is called again.
                    ProcessDeepLinkMngr.instance.completedOpenBookHandler = true;
                    this.FindByName(ProcessDeepLinkMngr.instance.openbookHandler.child);
                    if (foundedByName)
                    {
                        childFound = true;
                    }
                    else
                    {
                        // When the deeplink name matches no child, the stored CHILD_SET_APP id is
                        // used instead, the same as a normal start.
                        foreach (Children children in DataController.instance.parent.childrens)
                        {
                            if (WelveLorInfo.CHILD_SET_APP.Equals(children.id))
                            {
                                childFound = true;
                                this.childPlaying = children;
                            }
                        }
                    }
                }
                else
                {
                    // There is no break, so if two children share the id, the last one in the list
                    // wins.
                    foreach (Children children in DataController.instance.parent.childrens)
                    {
                        if (WelveLorInfo.CHILD_SET_APP.Equals(children.id))
                        {
                            childFound = true;
                            this.childPlaying = children;
                        }
                    }
                }
            }
            else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL") && WelveLorInfo.LEVEL_SET_APP != "" && WelveLorInfo.COURSE_SET_APP != "")//version escolar
            {
                // School accounts need all three stored ids to match: level, then course, then
                // child.
                foreach (SchoolLevel schoolLevel in DataController.instance.school.levels)
                {
                    if (schoolLevel.id.Equals(WelveLorInfo.LEVEL_SET_APP))
                    {

                        foreach (SchoolCourse schoolcourse in schoolLevel.courses)
                        {
                            if (schoolcourse.id.Equals(WelveLorInfo.COURSE_SET_APP))
                            {
                                foreach (Children children in schoolcourse.children)
                                {
                                    if (children.id.Equals(WelveLorInfo.CHILD_SET_APP))
                                    {
                                        Debug.Log("<child><profile><school> = GetChildPlaying() - CHILD FOUND " + children.name);
                                        childFound = true;
                                        this.childPlaying = children;
                                        this.levelPlaying = schoolLevel;
                                        this.coursePlaying = schoolcourse;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        // Leaves the level loop after the first level with a matching id, even
                        // when no course or child matched inside it.
                        break;
                    }
                }
            }

            if (!childFound)
            {
                this.SetFirstChildUser();
            }
        }
        else
        {
            this.SetFirstChildUser();
        }

        //procesar el progreso de inteligencia
        StartCoroutine(ProcessIntelligenceProgress());
    }

    /// <summary>
    /// Chooses the first child available, sets it as current, and stores its ids in PlayerPrefs and
    /// WelveLorInfo. For a school account, courses with no children are skipped, so if the first
    /// level's courses are all empty, the first child of a later level is taken along with that
    /// level and course.
    /// </summary>
    public void SetFirstChildUser()
    {
        Debug.LogWarning("<child> = SetFirstChildUser() - Not exist CHILD_SET, set the first for " + WelveLorInfo.USER_TYPE_APP);
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if (DataController.instance.parent.childrens.Count > 0)
            {
                this.childPlaying = DataController.instance.parent.childrens[0];
                PlayerPrefs.SetString("CHILD_SET", this.childPlaying.id);
                WelveLorInfo.CHILD_SET_APP = this.childPlaying.id;
            }
            else
            {
                Debug.LogError("<child> - NOT CHILDREN IN PARENT.");
            }
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))//Configurar el primero del listado de la escuela
        {
            childSchoolSet = false;
            if (DataController.instance.school.levels.Count > 0)
            {
                foreach (SchoolLevel schoolLevel in DataController.instance.school.levels)
                {
                    if (schoolLevel.courses.Count > 0)
                    {
                        foreach (SchoolCourse schoolcourse in schoolLevel.courses)
                        {
                            if (schoolcourse.children.Count > 0)
                            {
                                childPlaying = schoolcourse.children[0];
                                PlayerPrefs.SetString("CHILD_SET", childPlaying.id);
                                WelveLorInfo.CHILD_SET_APP = childPlaying.id;
                                levelPlaying = schoolLevel;
                                PlayerPrefs.SetString("LEVEL_SET", levelPlaying.id);
                                WelveLorInfo.LEVEL_SET_APP = levelPlaying.id;
                                this.coursePlaying = schoolcourse;
                                PlayerPrefs.SetString("COURSE_SET", coursePlaying.id);
                                WelveLorInfo.COURSE_SET_APP = coursePlaying.id;
                                childSchoolSet = true;
                                break;
                            }
                        }
                        if (childSchoolSet)
                        {
                            break;
                        }
                    }
                }
                Debug.Log("<child> - CHILD_SET_APP = " + WelveLorInfo.CHILD_SET_APP + " LEVEL_SET_APP = " + WelveLorInfo.LEVEL_SET_APP + " COURSE_SET_APP = " + WelveLorInfo.COURSE_SET_APP);
            }
            else
            {
                Debug.LogError(" - NOT LEVELS IN SCHOOL.");
            }
        }
        else
        {
            Debug.LogError(" - NOT SET TYPE USER.");
        }
    }

    /// <summary>
    /// Searches by id across the parent list or every school level and course, returning the first
    /// match, or null when nothing matches or the user type is neither PARENT nor SCHOOL.
    /// </summary>
    public Children GetChildById(string id)
    {
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if (DataController.instance.parent.childrens.Count > 0)
            {
                foreach (Children children in DataController.instance.parent.childrens)
                {
                    if (id.Equals(children.id))
                    {
                        return children;
                    }
                }
            }
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            foreach (SchoolLevel schoolLevel in DataController.instance.school.levels)
            {
                foreach (SchoolCourse schoolcourse in schoolLevel.courses)
                {
                    foreach (Children children in schoolcourse.children)
                    {
                        if (id.Equals(children.id))
                        {
                            Debug.Log("<child><school> = GetChildById - Child Found in School");
                            return children;
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the index within the list that holds the child. For school accounts this is the
    /// position inside its own course, not across the school. A missing id gives 0, which is the
    /// same as the first position.
    /// </summary>
    public int GetPositionChildById(string id)
    {
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if (DataController.instance.parent.childrens.Count > 0)
            {
                for (int i = 0; i < DataController.instance.parent.childrens.Count; i++)
                {
                    if (id.Equals(DataController.instance.parent.childrens[i].id))
                    {
                        return i;
                    }
                }
            }
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL"))
        {
            foreach (SchoolLevel schoolLevel in DataController.instance.school.levels)
            {
                foreach (SchoolCourse schoolcourse in schoolLevel.courses)
                {
                    for (int i = 0; i < schoolcourse.children.Count; i++)
                    {
                        if (id.Equals(schoolcourse.children[i].id))
                        {
                            Debug.Log(">> GetPositionChildById - Child Found in School");
                            return i;
                        }
                    }
                }
            }
        }

        return 0;
    }
    /// <summary>
    /// Replaces the roster entry that has the same id with childPlaying, then saves. Parent
    /// accounts match on CHILD_SET_APP, while school accounts match on childPlaying.id inside the
    /// stored level and course.
    /// </summary>
    public void SaveDataChildInUser()
    {
        if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
        {
            if (DataController.instance.parent.childrens.Count > 0)
            {
                for (int i = 0; i < DataController.instance.parent.childrens.Count; i++)
                {
                    if (DataController.instance.parent.childrens[i].id == WelveLorInfo.CHILD_SET_APP)
                    {
                        DataController.instance.parent.childrens[i] = childPlaying;
                    }
                }
            }
        }
        else if (WelveLorInfo.USER_TYPE_APP.Equals("SCHOOL") && WelveLorInfo.LEVEL_SET_APP != "" && WelveLorInfo.COURSE_SET_APP != "")//version escolar
        {
            foreach (SchoolLevel schoolLevel in DataController.instance.school.levels)
            {
                if (schoolLevel.id.Equals(WelveLorInfo.LEVEL_SET_APP))
                {

                    foreach (SchoolCourse schoolcourse in schoolLevel.courses)
                    {
                        if (schoolcourse.id.Equals(WelveLorInfo.COURSE_SET_APP))
                        {
                            for (int i = 0; i < schoolcourse.children.Count; i++)
                            {
                                if (schoolcourse.children[i].id.Equals(childPlaying.id))
                                {
                                    Debug.Log("<child> - SaveDataChildInUser () - Child Found in School and Save");
                                    schoolcourse.children[i] = childPlaying;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }
        // Called even when no roster entry was replaced, so user data is saved on every call.
        DataController.instance.SaveUserData();
    }

    //PROGRESS INTELLIGENCE

    public IEnumerator ProcessIntelligenceProgress()
    {
        Debug.LogWarning("<child><intelligence> = ProcessIntelligenceProgress");
        foreach (string key in WelveLorInfo.keysIntelligences)
        {
            // Reset before each key so that a key with no file, or a failed load, does not carry
            // over the previous key's data.
            ChallengeController.instance.intelligenceData = new IntelligenceData();
            if (DataController.instance.ExistsIntelligenceFile(key, childPlaying.id))
            {
                DataController.instance.LoadIntelligenceData(key, childPlaying.id);
                // The progress is read from ChallengeController's intelligenceData field after the
                // load call, not from a return value.
                this.childPlaying.SetGeneralProgress(key, ChallengeController.instance.intelligenceData);
            }
            else
            {
                this.childPlaying.SetGeneralProgress(key, new IntelligenceData());
            }
        }
        DataController.instance.SaveUserData();
        yield return null;
    }

    /// <summary>
    /// Walks the first coc old children and the first cnc entries of REST_Children.childrenParse,
    /// and starts a folder deletion for every old child whose id is not in the new list. Both
    /// counts must not be larger than their lists.
    /// </summary>
    public void CleanOldChildrenFiles(int coc, int cnc)
    {
        bool foundInNew = false;
        Children oldChild;
        for (int i = coc - 1; i >= 0; i--)
        {
            oldChild = DataController.instance.parent.childrens[i];
            foundInNew = false;
            for (int j = cnc - 1; j >= 0; j--)
            {
                if (oldChild.id.Equals(REST_Children.childrenParse[j].id))
                {
                    foundInNew = true;
                }
            }
            if (!foundInNew)
            {
                if (WelveLorInfo.CHILD_SET_APP.Equals(oldChild.id))
                {
                    childSetIsOld = true;
                }
                StartCoroutine(DataController.instance.DeleteFolderChild(oldChild.id, null));
            }
        }
    }
}
