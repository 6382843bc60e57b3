/*
 * Fetches a school's levels, each level's courses and each course's students with authenticated
 * GET requests. It parses the JSON arrays into model lists and reconciles them with the locally
 * stored school data and its folder tree. Each request pairs a builder that returns an unsent
 * UnityWebRequest with a coroutine that sends it and reports 1, 0 or 10 through a callback. The
 * review methods must run in order: ReviewLevelsSchool sets up the shared queues and base path,
 * then ReviewCoursesLevelSchool runs per level and ReviewChildrenCourses per course, each after
 * its matching parse. Local items the server no longer lists are queued rather than deleted, and
 * folders of items that reappear elsewhere are moved. DeletedElementsSchool then deletes whatever
 * is still queued and not moved, and saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;
using System.Globalization;
using System.IO;

public class REST_School : REST
{
    /// <summary>
    /// Shared by every request builder; each call overwrites it with the URL it is about to
    /// request.
    /// </summary>
    static string urlAux;
    /// <summary>
    /// Pairs a course id with the id of the level it sits under, which together locate the course
    /// folder as base path, level id, then course id.
    /// </summary>
    public class CoursesLevel
    {
        public string id;
        public string level_id;

        public CoursesLevel()
        {
        }

        public CoursesLevel(string id, string lid)
        {
            this.id = id;
            level_id = lid;
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance; set to true after a response whenever the
    /// inherited loader flag is on.
    /// </summary>
    public static bool disableLoader = false;

    public List<SchoolLevel> schoolLevelsObtained;
    public List<SchoolCourse> schoolCoursesLevelObtained;
    public List<Children> schoolChildrenCourseObtained;
    List<InteAux> childInteObtained;
    public List<IntelligenceData> childIntelligencesObtained;

    /// <summary>
    /// Match flag shared by all review loops: set when an inner search finds the id, read after
    /// that search, then reset to false before the next outer item.
    /// </summary>
    bool fE;

    /// <summary>
    /// Local levels the server no longer lists; they stay in the school data until
    /// DeletedElementsSchool removes them.
    /// </summary>
    List<SchoolLevel> levelsToCheck;
    /// <summary>
    /// Root of the school folder tree under Application.persistentDataPath, set by
    /// ReviewLevelsSchool and used to build every move path.
    /// </summary>
    string pathInit;
    /// <summary>
    /// Counts reused by the review loops, limA for the local list and limB for the server list;
    /// limA is recounted after removals so later loops stay in range.
    /// </summary>
    int limA;
    int limB;
    /// <summary>
    /// Courses dropped from a level's local list; an entry leaves this queue when its folder is
    /// moved or the course reappears, and the rest are deleted at the end.
    /// </summary>
    List<CoursesLevel> coursesToCheck;
    /// <summary>
    /// Ids whose folder Directory.Move relocated without error; DeletedElementsSchool skips queued
    /// courses listed here.
    /// </summary>
    List<string> coursesMoved;

    /// <summary>
    /// Receives every course of each reviewed level; it is never created here, so it must already
    /// hold a list before ReviewCoursesLevelSchool runs.
    /// </summary>
    public List<SchoolCourse> courseToFill;

    /// <summary>
    /// Children dropped from a course's local list, with the level and course they were stored
    /// under; childrenMoved plays the same role as coursesMoved for them.
    /// </summary>
    List<SchoolChildLocation> childrenToCheck;
    List<string> childrenMoved;

    #region GET_GetLevelsSchool
    /// <summary>
    /// Builds but does not send the request; WaitForRequest_GetLevelsSchool_UWR sends it. The body
    /// is buffered so it can be read as text, and the stored token is sent in the Authorization
    /// header.
    /// </summary>
    public UnityWebRequest GET_GetLevelsSchool_UWR()
    {
        Debug.LogWarning(">> GET_GetLevelsSchool_UWR()");

        ReviewWindowsLoader();

        urlAux = REST.urlServer + "/school/levels";
        UnityWebRequest data = new UnityWebRequest(urlAux, UnityWebRequest.kHttpVerbGET);
        data.chunkedTransfer = false;
        data.downloadHandler = new DownloadHandlerBuffer();        
        data.SetRequestHeader("Authorization", "JWT " + GetJWT());
        return data;
    }

    /// <summary>
    /// Callback codes: 1 after a successful parse, 10 on HTTP 401 when the API reports an expired
    /// session, and 0 for any other failure. When the inherited loader flag is set, the loading
    /// window is hidden before the result is handled.
    /// </summary>
    public IEnumerator WaitForRequest_GetLevelsSchool_UWR(UnityWebRequest data, Action<int> action)
    {
        Debug.Log(">> WaitForRequest_GetLevelsSchool_UWR");
        yield return data.SendWebRequest();
        if (loader)
        {
            UIViewsController.instance.HideWindowsLoading();
        }

        if (data.isNetworkError || data.isHttpError)
        {
            REST.code = data.responseCode;
            // Only a 401 has its body passed to DoParse_Error; the sessionExpired flag read
            // afterwards then selects 10 over 0.
            if(REST.code == 401)
            {
                Debug.LogError("GET LEVELS - Token problem");
                DoParse_Error(data.downloadHandler.text);
                if (DataController.instance.api.sessionExpired)
                {
                    action(10);
                }
                else
                {
                    action(0);
                }
            }
            else
            {
                action(0);
            }
        }
        else
        {
            Debug.Log("GET LEVELS - Levels Obtained");
            DoParse_GetLevelsSchool(data.downloadHandler.text);
            action(1);
        }
        if (loader)
        {
            disableLoader = true;
        }
    }

    /// <summary>
    /// Expects a bare JSON array; wrapping it as the value of Items lets each element be indexed as
    /// N["Items"][i]. For [{"id":"7",...}] one SchoolLevel with id "7" results. The list is
    /// replaced on each call. New levels enter the school data with this empty courses list, which
    /// ReviewCoursesLevelSchool then fills.
    /// </summary>
    public void DoParse_GetLevelsSchool(string textToParse)
    {
        textToParse = "{ \"Items\": " + textToParse + "}";
        JSONNode N = JSON.Parse(textToParse);
        schoolLevelsObtained = new List<SchoolLevel>();

        int maxLevels = N["Items"].Count;

        for (int i = 0; i < maxLevels; i++)
        {
            if (N["Items"][i] != null)
            {
                SchoolLevel se = new SchoolLevel();
                se.id = N["Items"][i]["id"].Value.ToString();
                se.name = N["Items"][i]["name"].Value.ToString();
                se.courses_count = N["Items"][i]["courses_count"].Value;
                se.created_at = N["Items"][i]["created_at"].Value.ToString();
                se.updated_at = N["Items"][i]["updated_at"].Value.ToString();
                se.courses = new List<SchoolCourse>();

                schoolLevelsObtained.Add(se);
            }
        }
    }
    #endregion

    #region GET_GetCoursesLevel
    /// <summary>
    /// Same flow as the levels request. idLevel is inserted into the path as given, so id 4 yields
    /// /school/levels/4/courses.
    /// </summary>
    public UnityWebRequest GET_GetCoursesLevel_UWR(string idLevel)
    {
        Debug.LogWarning("<api><school><courses> = GET_GetCoursesLevel_UWR()");
        ReviewWindowsLoader();

        urlAux = REST.urlServer + "/school/levels/" + idLevel + "/courses";
        UnityWebRequest data = new UnityWebRequest(urlAux, UnityWebRequest.kHttpVerbGET);
        data.chunkedTransfer = false;
        data.downloadHandler = new DownloadHandlerBuffer();        
        data.SetRequestHeader("Authorization", "JWT " + GetJWT());
        return data;
    }

    /// <summary>
    /// Result handling matches WaitForRequest_GetLevelsSchool_UWR; on success
    /// DoParse_GetCoursesLevel runs before the callback gets 1.
    /// </summary>
    public IEnumerator WaitForRequest_GetCoursesLevel_UWR(UnityWebRequest data, Action<int> action)
    {
        Debug.Log("<api><school><courses> - WaitForRequest_GetLevelsSchool_UWR");
        yield return data.SendWebRequest();
        if (loader)
        {
            UIViewsController.instance.HideWindowsLoading();
        }

        if (data.isNetworkError || data.isHttpError)
        {
            REST.code = data.responseCode;
            if(REST.code == 401)
            {
                Debug.LogError("<api><school><courses> - Token problem");
                DoParse_Error(data.downloadHandler.text);
                if (DataController.instance.api.sessionExpired)
                {
                    action(10);
                }
                else
                {
                    action(0);
                }
            }
            else
            {
                action(0);
            }
        }
        else
        {
            Debug.Log("<api><school><courses> - Courses Obtained");
            DoParse_GetCoursesLevel(data.downloadHandler.text);
            action(1);
        }
        if (loader)
        {
            disableLoader = true;
        }
    }
    
    /// <summary>
    /// Replaces schoolCoursesLevelObtained with the courses of one level. Each course starts with
    /// an empty children list that ReviewChildrenCourses fills for courses that are new locally.
    /// </summary>
    public void DoParse_GetCoursesLevel(string textToParse)
    {
        textToParse = "{ \"Items\": " + textToParse + "}";
        JSONNode N = JSON.Parse(textToParse);
        schoolCoursesLevelObtained = new List<SchoolCourse>();

        int maxCourses = N["Items"].Count;

        for (int i = 0; i < maxCourses; i++)
        {
            if (N["Items"][i] != null)
            {
                SchoolCourse sc = new SchoolCourse();
                sc.id = N["Items"][i]["id"].Value;
                sc.name = N["Items"][i]["name"].Value;
                sc.students_count = N["Items"][i]["students_count"].Value;
                sc.level_id = N["Items"][i]["level_id"].Value;
                sc.level_name = N["Items"][i]["level_name"].Value;
                sc.created_at = N["Items"][i]["created_at"].Value;
                sc.updated_at = N["Items"][i]["updated_at"].Value;
                sc.children = new List<Children>();

                schoolCoursesLevelObtained.Add(sc);
            }
        }
    }
    #endregion

    #region GET_GetChildrenCourse
    /// <summary>
    /// Requests the students of one course at /school/courses/{idCourse}/students, with the same
    /// header and buffering as the other builders.
    /// </summary>
    public UnityWebRequest GET_GetChildrenCourse_UWR(string idCourse)
    {
        Debug.LogWarning("<api><school><child> = GET_GetChildrenCourse_UWR()");
        ReviewWindowsLoader();

        urlAux = REST.urlServer + "/school/courses/" + idCourse + "/students";
        UnityWebRequest data = new UnityWebRequest(urlAux, UnityWebRequest.kHttpVerbGET);
        data.chunkedTransfer = false;
        data.downloadHandler = new DownloadHandlerBuffer();        
        data.SetRequestHeader("Authorization", "JWT " + GetJWT());
        return data;
    }

    /// <summary>
    /// On success the raw body is logged and parsed into schoolChildrenCourseObtained before the
    /// callback gets 1.
    /// </summary>
    public IEnumerator WaitForRequest_GetChildrenCourse_UWR(UnityWebRequest data, Action<int> action)
    {
        Debug.Log("<api><school><child> - WaitForRequest_GetChildrenCourse_UWR");
        yield return data.SendWebRequest();
        if (loader)
        {
            UIViewsController.instance.HideWindowsLoading();
        }

        if (data.isNetworkError || data.isHttpError)
        {
            REST.code = data.responseCode;
            if (REST.code == 401)
            {
                Debug.LogError("<api><school><child> GET CHILDREN COURSE - Token problem");
                DoParse_Error(data.downloadHandler.text);
                if (DataController.instance.api.sessionExpired)
                {
                    action(10);
                }
                else
                {
                    action(0);
                }
            }
            else
            {
                action(0);
            }
        }
        else
        {
            Debug.Log("<api><school><child> GET CHILDREN COURSE - Children Obtained " + data.downloadHandler.text);
            DoParse_GetChildrenCourse(data.downloadHandler.text);
            action(1);
        }
        if (loader)
        {
            disableLoader = true;
        }
    }

    /// <summary>
    /// age and total_time go through int.Parse, which throws FormatException if either is not an
    /// integer string, ending the parse with only the earlier children in the list.
    /// </summary>
    public void DoParse_GetChildrenCourse(string textToParse)
    {
        textToParse = "{ \"Items\": " + textToParse + "}";
        JSONNode N = JSON.Parse(textToParse);
        schoolChildrenCourseObtained = new List<Children>();

        int maxChildren = N["Items"].Count;

        for (int i = 0; i < maxChildren; i++)
        {
            if (N["Items"][i] != null)
            {
                Children ch = new Children();
                ch.id = N["Items"][i]["id"].Value;
                ch.name = N["Items"][i]["name"].Value;
                ch.age = int.Parse(N["Items"][i]["age"].Value);
                ch.color = N["Items"][i]["color"].Value;
                ch.course_id = N["Items"][i]["course_id"].Value;
                ch.created_at = N["Items"][i]["created_at"].Value;
                ch.updated_at = N["Items"][i]["updated_at"].Value;
                ch.total_time = int.Parse(N["Items"][i]["total_time"].Value);
                // coins is optional: it is parsed only when the node is present, otherwise the
                // child keeps its default value.
                if (N["Items"][i]["coins"] != null)
                    ch.coins = int.Parse(N["Items"][i]["coins"].Value);

                schoolChildrenCourseObtained.Add(ch);
            }
        }
    }

    /// <summary>
    /// Reads at most the first eight array items, parsing each score with the invariant culture so
    /// "0.75" parses the same under any device locale. Each intelligence_id is then matched against
    /// the platform's intelligence list and emitted under that entry's slug; ids with no match are
    /// dropped.
    /// </summary>
    public void DoParse_GetIntelligenceChild(string textToParse)
    {
        textToParse = "{ \"Items\": " + textToParse + "}";
        JSONNode N = JSON.Parse(textToParse);
        childInteObtained = new List<InteAux>();
        childIntelligencesObtained = new List<IntelligenceData>();

        for (int i = 0; i < 8; i++)
        {
            if (N["Items"][i] != null)
            {
                InteAux daux = new InteAux();
                daux.id = N["Items"][i]["intelligence_id"].Value;
                daux.score = float.Parse(N["Items"][i]["score"].Value, CultureInfo.InvariantCulture.NumberFormat);
                childInteObtained.Add(daux);
            }
        }

        int maxPlatform = DataController.instance.intelligencesInformation.intelligences.Count;
        
        // Both loops run backwards, so the output order is the reverse of the input: items with
        // ids "2" then "5", both known, yield the entry for 5 first, then the entry for 2.
        for (int i = childInteObtained.Count - 1; i >= 0; i--)
        {
            for (int j = maxPlatform - 1; j >= 0; j--)
            {
                if (childInteObtained[i].id.Equals(DataController.instance.intelligencesInformation.intelligences[j].id))
                {
                    IntelligenceData inte = new IntelligenceData();
                    inte.name = DataController.instance.intelligencesInformation.intelligences[j].slug;
                    inte.proIntePlataform = childInteObtained[i].score;
                    childIntelligencesObtained.Add(inte);
                }
            }
        }
    }
    #endregion

    #region ReviewLevelsSchool
    /// <summary>
    /// Must run first in a sync. It creates the queues and the folder root that the later review
    /// methods and DeletedElementsSchool use, and it needs schoolLevelsObtained from
    /// DoParse_GetLevelsSchool.
    /// </summary>
    public void ReviewLevelsSchool()
    {
        levelsToCheck = new List<SchoolLevel>();
        coursesToCheck = new List<CoursesLevel>();
        childrenToCheck = new List<SchoolChildLocation>();
        coursesMoved = new List<string>();
        childrenMoved = new List<string>();
        pathInit = Application.persistentDataPath + "/PleIQ_School/";
        limA = DataController.instance.school.levels.Count;
        limB = schoolLevelsObtained.Count;

        Debug.LogWarning("<api><school><levels> = ReviewLevelsSchool - DC: " + limA + " LCO: " + limB);

        // First pass: a local level matching a server id takes its name, updated_at and
        // courses_count, and an unmatched one is queued. With local A, B and server B, C, A is
        // queued and B is updated.
        if(limA > 0)
        {
            SchoolLevel smap;
            for (int i = limA - 1; i >= 0; i--)
            {
                for (int j = limB - 1; j >= 0; j--)
                {
                    smap = schoolLevelsObtained[j];
                    if (DataController.instance.school.levels[i].id.Equals(smap.id, System.StringComparison.Ordinal))
                    {
                        fE = true;
                        DataController.instance.school.levels[i].name = smap.name;
                        DataController.instance.school.levels[i].updated_at = smap.updated_at;
                        DataController.instance.school.levels[i].courses_count = smap.courses_count;
                        break;
                    }
                }

                if(!fE)
                {
                    levelsToCheck.Add(DataController.instance.school.levels[i]);
                }
                fE = false;
            }
        }

        // Second pass: server levels with no local id are appended, so in the example C is added
        // while the queued A stays until DeletedElementsSchool.
        for (int i = limB - 1; i >= 0; i--)
        {
            SchoolLevel smap2 = schoolLevelsObtained[i];
            for (int j = limA - 1; j >= 0; j--)
            {                
                if (smap2.id.Equals(DataController.instance.school.levels[j].id, System.StringComparison.Ordinal))
                {
                    fE = true;
                    break;
                }
            }

            if (!fE)
            {
                DataController.instance.school.levels.Add(smap2);
            }
            fE = false;
        }

        // A folder is requested for every server level, whether it was already stored or just
        // added.
        foreach (SchoolLevel s in schoolLevelsObtained)
        {
            DataController.instance.CreateLevelFolder(s);
        }
        schoolLevelsObtained = null; // Is deleted because no longer use.

        // Levels are ordered by comparing their created_at strings before the merged school data
        // is saved.
        DataController.instance.school.levels.Sort((SchoolLevel s1, SchoolLevel s2) => { return s1.created_at.CompareTo(s2.created_at); });
        
        DataController.instance.SaveSchoolData();
    }
    
    /// <summary>
    /// Reconciles one level's stored courses with schoolCoursesLevelObtained, which must hold that
    /// level's parsed courses. Unlike levels, courses the server dropped are removed from
    /// lv.courses at once and queued with this level's id.
    /// </summary>
    public void ReviewCoursesLevelSchool(SchoolLevel lv)
    {
        limA = lv.courses.Count;
        limB = schoolCoursesLevelObtained.Count;

        Debug.LogWarning("<school><courses><level> = ReviewCoursesLevelSchool " + lv.name + " - DC: " + limA + " SCLO: " + limB);

        if(limA > 0)
        {
            SchoolCourse sccl;
            CoursesLevel cl;
            for (int i = limA - 1; i >= 0; i--)
            {
                cl = new CoursesLevel(lv.courses[i].id, lv.id);
                for (int j = limB - 1; j >= 0; j--)
                {
                    sccl = schoolCoursesLevelObtained[j];
                    if (lv.courses[i].id.Equals(sccl.id, System.StringComparison.Ordinal))
                    {
                        fE = true;
                        lv.courses[i].name = sccl.name;
                        lv.courses[i].level_id = sccl.level_id;
                        lv.courses[i].level_name = sccl.level_name;
                        lv.courses[i].students_count = sccl.students_count;
                        lv.courses[i].updated_at = sccl.updated_at;
                        break;
                    }
                }

                if (!fE)
                {
                    coursesToCheck.Add(cl);
                    lv.courses.RemoveAt(i);
                }
                fE = false;
            }
        }

        // Recounted after the removals so the next loop only indexes the remaining courses.
        limA = lv.courses.Count;

        for (int i = limB - 1; i >= 0; i--)
        {
            SchoolCourse sccl = schoolCoursesLevelObtained[i];
            for (int j = limA - 1; j >= 0; j--)
            {
                if (sccl.id.Equals(lv.courses[j].id, System.StringComparison.Ordinal))
                {
                    fE = true;
                    break;
                }
            }

            // A server course not listed under this level is looked up across the whole school and
            // the queue; if found, its folder is moved here before the course is added. If it is
            // still listed under a level reviewed later, it gets queued there, but coursesMoved
            // keeps its folder from deletion.
            if (!fE)
            {
                CoursesLevel existingCourse = HaveCourseInSchool(sccl.id);
                if(existingCourse != null)
                {
                    Debug.Log(" - In school, review to move");
                    MoveCourseToLevel(existingCourse, lv);
                }
                else
                {
                    Debug.Log(" - Not in school, added");
                }
                lv.courses.Add(sccl);
            }
            fE = false;
        }

        lv.courses.Sort((SchoolCourse c1, SchoolCourse c2) => { return c1.created_at.CompareTo(c2.created_at); });

        // Every course ends up in courseToFill. CourseInCheck both tests and dequeues, so a course
        // that is still queued leaves the queue and gets no folder creation call.
        foreach(SchoolCourse c in lv.courses)
        {
            courseToFill.Add(c);
            if (!CourseInCheck(c.id))
            {
                DataController.instance.CreateCourseFolder(c);
            }
        }
    }

    /// <summary>
    /// Moves the course folder from its old level to lvToMove when the paths differ. A failed
    /// Directory.Move is logged and not recorded in coursesMoved. Either way the course then leaves
    /// coursesToCheck, so DeletedElementsSchool will not delete it.
    /// </summary>
    private void MoveCourseToLevel(CoursesLevel cl, SchoolLevel lvToMove)
    {
        string src = pathInit + cl.level_id + "/" + cl.id;
        string target = pathInit + lvToMove.id + "/" + cl.id;

        if (src != target)
        {
            try
            {
                Directory.Move(src, target);
                coursesMoved.Add(cl.id);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            CourseInCheck(cl.id);
        }
    }

    /// <summary>
    /// Removes the first match found from the end of coursesToCheck and reports whether one was
    /// removed.
    /// </summary>
    private bool CourseInCheck(string id)
    {
        for(int i = coursesToCheck.Count - 1; i>=0; i--)
        {
            CoursesLevel cl = coursesToCheck[i];
            if (id.Equals(cl.id))
            {
                coursesToCheck.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Searches the levels first and then the deletion queue.
    /// </summary>
    private CoursesLevel HaveCourseInSchool(string id)
    {
        bool found = false;
        CoursesLevel data = null;

        // The level scan does not stop at a match, so if the id appears under several levels the
        // last one wins; a new CoursesLevel carrying that level's id is returned.
        foreach(SchoolLevel s in DataController.instance.school.levels)
        {
            foreach(SchoolCourse c in s.courses)
            {
                if (c.id.Equals(id, StringComparison.Ordinal))
                {
                    Debug.Log("<school><courses> - HaveCourseInSchool() - FOUND in school: " + c.id);
                    data = new CoursesLevel(c.id, s.id);
                    found = true;
                }
            }
        }

        if (!found)
        {
            foreach(CoursesLevel cl in coursesToCheck)
            {
                if (cl.id.Equals(id))
                {
                    Debug.Log("<school><courses> - HaveCourseInSchool() - FOUND in check");
                    return new CoursesLevel(cl.id, cl.level_id);
                }
            }
        }
        else
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// Reconciles one course's stored children with schoolChildrenCourseObtained. Matched children
    /// are replaced by the server object itself, not updated field by field. Unmatched local
    /// children are queued with the course's level and their own course_id, then removed.
    /// </summary>
    public void ReviewChildrenCourses(SchoolCourse sc)
    {
        limA = sc.children.Count;
        limB = schoolChildrenCourseObtained.Count;

        Children serverChild;
        SchoolChildLocation scl, existingLocation;

        if(limA > 0)
        {
            for (int i = limA - 1; i >= 0; i--)
            {
                scl = new SchoolChildLocation(sc.children[i].id, sc.level_id, sc.children[i].course_id);
                for (int j = limB - 1; j >= 0; j--)
                {
                    serverChild = schoolChildrenCourseObtained[j];
                    if (sc.children[i].id.Equals(serverChild.id, System.StringComparison.Ordinal))
                    {
                        fE = true;
                        sc.children[i] = serverChild;
                        break;
                    }
                }

                if (!fE)
                {
                    childrenToCheck.Add(scl);
                    sc.children.RemoveAt(i);
                }
                fE = false;
            }
        }
        
        limA = sc.children.Count;

        // A server child new to this course is looked up in schoolLocation; if found, its folder
        // is moved from the recorded level and course before the child is added.
        for (int i = limB - 1; i >= 0; i--)
        {
            serverChild = schoolChildrenCourseObtained[i];
            for (int j = limA - 1; j >= 0; j--)
            {
                if (serverChild.id.Equals(sc.children[j].id, System.StringComparison.Ordinal))
                {
                    fE = true;
                    sc.children[j] = serverChild;
                    break;
                }
            }

            if (!fE)
            {
                existingLocation = HaveChildInSchool(serverChild.id);
                if (existingLocation != null)
                {
                    MoveChildToCourse(existingLocation, sc);
                }
                sc.children.Add(serverChild);
            }
            fE = false;
        }

        sc.children.Sort((Children c1, Children c2) => { return c1.created_at.CompareTo(c2.created_at); });

        // Each child is initialised with InitializeProgress(false) and appended to schoolChildren,
        // and a new location for this level and course is appended to schoolLocation, which later
        // HaveChildInSchool calls search.
        foreach (Children ch in sc.children)
        {
            ch.InitializeProgress(false);
            DataController.instance.schoolChildren.Add(ch);
            DataController.instance.schoolLocation.Add(new SchoolChildLocation(ch.id, sc.level_id, sc.id));
        }
        // Cleared, so the students of the next course must be parsed before that course's review.
        schoolChildrenCourseObtained = null;
    }

    /// <summary>
    /// Returns the first recorded location for the child id, or null when there is none.
    /// </summary>
    private SchoolChildLocation HaveChildInSchool(string id)
    {
        foreach(SchoolChildLocation scl in DataController.instance.schoolLocation)
        {
            if (id.Equals(scl.child_id, System.StringComparison.Ordinal))
            {
                return scl;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Unlike course moves, this acts only when the target folder does not exist yet; if it does,
    /// nothing moves and the child stays in childrenToCheck.
    /// </summary>
    private void MoveChildToCourse(SchoolChildLocation cl, SchoolCourse crToMove)
    {
        string src = pathInit + cl.level_id + "/" + cl.course_id + "/" + cl.child_id;
        string target = pathInit + crToMove.level_id + "/" + crToMove.id + "/" + cl.child_id;
        
        if (src != target)
        {
            if (!Directory.Exists(target))
            {
                try
                {
                    Directory.Move(src, target);
                    childrenMoved.Add(cl.child_id);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }

                ChildrenInCheck(cl.child_id);
            }
        }
    }

    /// <summary>
    /// Same dequeue-and-report logic as CourseInCheck, applied to the children queue.
    /// </summary>
    private bool ChildrenInCheck(string id)
    {
        for (int i = childrenToCheck.Count - 1; i >= 0; i--)
        {
            SchoolChildLocation scl = childrenToCheck[i];
            if (id.Equals(scl.child_id))
            {
                childrenToCheck.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Final step of a sync. Folder deletions run as coroutines on this component, so they can
    /// still be in progress when SaveSchoolData writes the data.
    /// </summary>
    public void DeletedElementsSchool()
    {
        bool moved = false;

        // The queues stay null until ReviewLevelsSchool has run, and these blocks are then
        // skipped. A queued child whose id is in childrenMoved keeps its folder.
        if (childrenToCheck != null)
        {
            foreach (SchoolChildLocation scle in childrenToCheck)
            {
                foreach (string s in childrenMoved)
                {
                    if (s.Equals(scle.child_id))
                    {
                        moved = true;
                        break;
                    }
                }

                if (!moved)
                {
                    // The deletion gets the queued location, and the child entry is removed only
                    // where it matches the course it was queued under.
                    StartCoroutine(DataController.instance.DeleteFolderChild(null,scle));
                    DeletedChildInSchoolChildren(scle.child_id, scle.course_id);
                }
                moved = false;
            }
        }

        moved = false;
        if (coursesToCheck != null)
        {
            foreach (CoursesLevel s in coursesToCheck)
            {
                foreach (string c in coursesMoved)
                {
                    if (c.Equals(s.id))
                    {
                        moved = true;
                        break;
                    }
                }

                if (!moved)
                {
                    // Queued courses whose id is in coursesMoved are skipped, and the rest have
                    // their folders deleted.
                    StartCoroutine(DataController.instance.DeleteFolderCourse(s, null));
                }
                moved = false;
            }
        }

        Debug.Log("<school><levels> = Leves to check " + levelsToCheck.Count);
        // Levels leave the school data only here, each removal followed by its folder deletion.
        if (DataController.instance.school != null && DataController.instance.school.levels != null)
        {
            limA = DataController.instance.school.levels.Count;
            Debug.Log("<school><levels> = Levels in controller " + limA);
            foreach (SchoolLevel s in levelsToCheck)
            {
                Debug.Log("<school><levels> - " + s.name + "  of " + limA);
                // limA is refreshed after each removal so the backward index stays within the
                // shrunk list.
                for (int i = limA - 1; i >= 0; i--)
                {
                    if (DataController.instance.school.levels[i].id.Equals(s.id))
                    {
                        DataController.instance.school.levels.RemoveAt(i);
                        DataController.instance.DeleteFolderLevel(s);
                        limA = DataController.instance.school.levels.Count;
                        break;
                    }
                }
            }
        }
        DataController.instance.SaveSchoolData();
    }

    /// <summary>
    /// Walks backwards so RemoveAt leaves the remaining indices valid, removing every entry that
    /// matches both the id and the course.
    /// </summary>
    private void DeletedChildInSchoolChildren(string id, string courseId)
    {
        for (int i = DataController.instance.schoolChildren.Count - 1; i >= 0; i--)
        {
            if (DataController.instance.schoolChildren[i].id.Equals(id) && DataController.instance.schoolChildren[i].course_id.Equals(courseId))
            {
                DataController.instance.schoolChildren.RemoveAt(i);
            }
        }
    }

    #endregion

}
