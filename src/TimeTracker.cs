/*
 * Counts seconds of play for the child currently playing, keeps the totals per child in a JSON
 * file and sends them to the server. A per-second coroutine raises two counters: timeAccumulated
 * holds the current child's unsaved seconds, and timeInterval decides when a report is due. Update
 * watches for a change of child and moves the counted seconds into the pending list through
 * RegisterTime. ReportTimeCoroutine takes a snapshot of that list, empties it and sends each entry
 * with a PUT, putting back the ones that fail. LockReport and UnlockReport surround a final
 * report, and while the lock is held no other report starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System.Text;

public class TimeTracker : REST
{
    /// <summary>
    /// File name under Application.persistentDataPath; LoadTimes reads it and SaveTime writes it.
    /// </summary>
    private const string NAME_CHILDREN_TIMER_TRACKER = "user_timer_tracker.json";
    /// <summary>
    /// Static, so it is shared by every tracker. Once it is false, Update stops handling child
    /// changes.
    /// </summary>
    public static bool continueTimeTracker = true;

    /// <summary>
    /// Seconds of play between automatic reports, checked against timeInterval in GeneralCounter.
    /// </summary>
    public float reportInterval;

    /// <summary>
    /// One pending entry: the seconds counted for a child id that have not been sent yet.
    /// </summary>
    [System.Serializable]
    public class TimeTrack
    {
        public string childId;
        public int time;
        
        /// <summary>
        /// GetCurrentChildTimeTrack returns an instance made here, with time 0, to mean "no entry
        /// yet".
        /// </summary>
        public TimeTrack(){}
        public TimeTrack(string childId, int time)
        {
            this.childId = childId;
            this.time = time;
        }
    }

    /// <summary>
    /// Wraps the list in an object so JsonUtility, which needs an object at the root, can write and
    /// read it.
    /// </summary>
    [System.Serializable]
    public class TimesTracked
    {
        public List<TimeTrack> childrenTimes;

        public TimesTracked(){
            childrenTimes = new List<TimeTrack>();
        }
    }

    /// <summary>
    /// Pending entries. It stays null until LoadTimes or SaveTime sets it, and ReportTimeCoroutine
    /// does nothing while it is null.
    /// </summary>
    public TimesTracked tracked;

    /// <summary>
    /// True while ReportTimeCoroutine is sending, so a second report cannot overlap it.
    /// </summary>
    private bool reporting = false;

    /// <summary>
    /// Seconds counted for lastChild since the last RegisterTime or BeginTimeTracking.
    /// </summary>
    private int timeAccumulated = 0;
    /// <summary>
    /// Reset only at the end of a full report pass. Once it reaches reportInterval, GeneralCounter
    /// tries ReportTime every second until a pass finishes.
    /// </summary>
    private int timeInterval = 0;
    /// <summary>
    /// Running GeneralCounter, kept so a restart can stop it; two counters would each add one per
    /// second.
    /// </summary>
    private System.Collections.IEnumerator coroutine;
    /// <summary>
    /// Empty until the first child is seen. RegisterTime does nothing while it is empty.
    /// </summary>
    private string lastChild = "";
    private bool lockReport = false;

    void Start()
    {
        // Counting starts before any child plays. Those seconds are dropped when the first child
        // appears, because BeginTimeTracking zeroes them.
        BeginTimeTracking();
    }

    void Update()
    {
        // With no controller, with tracking stopped or with no child playing, the frame is
        // skipped.
        if (ChildrensController.instance != null && continueTimeTracker) {
            if (ChildrensController.instance.childPlaying == null) 
            {
                return;
            }
            //Look changes in child playing
            if(lockReport) return;
            // For a school observer the static flag is cleared, so tracking stops for every later
            // frame.
            if (DataController.instance.IsASchool() && DataController.instance.IsAObserver())
            {
                continueTimeTracker = false;
            }
            else 
            {
                // Example: lastChild is "A" and "B" starts playing. A's seconds are stored, the
                // count restarts from 0 and lastChild becomes "B". On the first child,
                // RegisterTime returns at once.
                if (lastChild != ChildrensController.instance.childPlaying.id)
                {
                    //Register time of last child
                    RegisterTime(lastChild);
                    //Restart with new child
                    BeginTimeTracking();
                    //Save current as lastChild
                    lastChild = ChildrensController.instance.childPlaying.id;
                }
            }
        }
    }

    /// <summary>
    /// On quit, loss of focus or pause, the seconds counted so far are only stored and saved to
    /// disk, not sent.
    /// </summary>
    void BeforeExit()
    {
        if(ChildrensController.instance != null){
            RegisterTime(ChildrensController.instance.childPlaying.id);
        }
    }

    void OnApplicationQuit()
    {
        BeforeExit();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if(!hasFocus) BeforeExit();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus) BeforeExit();
    }

    /// <summary>
    /// A report starts only when there is no lock, no report running, no trial mode and LOGED_USER
    /// is 1; otherwise the call does nothing.
    /// </summary>
    public void ReportTime()
    {
        if (lockReport) 
            Debug.Log("<time><tracker> - Report blocked by lock");
        if (!lockReport && !reporting && !DataController.instance.InTrialdMode())
        {
            if (PlayerPrefs.GetInt("LOGED_USER").Equals(1))
            {
                StartCoroutine(ReportTimeCoroutine());
            }
            
        }
    }

    /// <summary>
    /// Clears the lock that LockReport sets; LockReport never clears it itself.
    /// </summary>
    public void UnlockReport()
    {
        lockReport = false;
        Debug.Log("<time><tracker> - End lock");
    }

    /// <summary>
    /// Sets the lock first so no new report starts, waits frame by frame for a running report to
    /// end, then sends one final report itself, bypassing ReportTime's lock check, and calls
    /// onLocked a frame later.
    /// </summary>
    public IEnumerator LockReport(System.Action onLocked)
    {
        lockReport = true;
        Debug.Log("<time><tracker> - Begin lock");
        while (reporting)
        {
            yield return null;
        }

        if (!reporting && !DataController.instance.InTrialdMode())
        {
            if (PlayerPrefs.GetInt("LOGED_USER").Equals(1))
            {
                Debug.Log("<time><tracker> - Sending last report");
                yield return StartCoroutine(ReportTimeCoroutine());
            }
            
        }

        yield return null;
        onLocked.Invoke();
    }

    /// <summary>
    /// Stores the current seconds, snapshots and empties the list, then sends the entries one by
    /// one.
    /// </summary>
    private IEnumerator ReportTimeCoroutine() 
    {
        if (tracked != null) {
            
            reporting = true;
            Debug.Log("<time><tracker> = ReportTimeCoroutine() " + tracked.childrenTimes.Count);
            //Look changes in child playing
            if (ChildrensController.instance != null) {
                // Stores the seconds played up to now so they are part of this snapshot.
                RegisterTime(ChildrensController.instance.childPlaying.id);
                //Send result remote
                List<TimeTrack> childrenTimesAux = new List<TimeTrack>();
                // Entries put back during the loop go into the emptied list, not into the
                // snapshot, so none is sent twice in one pass.
                foreach(TimeTrack time in tracked.childrenTimes)
                {
                    childrenTimesAux.Add(time);
                }
                //Ya que copie los datos borro la lista interior
                tracked.childrenTimes.Clear();
               
                // Example: the snapshot is [A:30, B:12], A is sent and B gets a network error, so
                // the list ends as [B:12] and is saved.
                for(int i=0; i<childrenTimesAux.Count; ++i)
                {   
                    // Login is checked again before each entry because every request yields.
                    var check = PlayerPrefs.GetInt("LOGED_USER");
                    if(!check.Equals(1))
                    {
                        // A logout partway through ends the coroutine here. The unsent rest of the
                        // snapshot is put back and saved, and reporting is cleared.
                        for (int j = i; j < childrenTimesAux.Count; ++j)
                        {
                            tracked.childrenTimes.Add(childrenTimesAux[j]);
                        }
                        SaveTime();
                        reporting = false;
                        yield break;
                    }
                    TimeTrack timeTracked = childrenTimesAux[i];
                    int time = timeTracked.time;
                    string id = timeTracked.childId;
                    // Entries are skipped if they have no id or the child is not known locally.
                    // With no connection they are kept for a later report.
                    bool known = !string.IsNullOrEmpty(id) && ChildrensController.instance.GetChildById(id) != null;
                    if (known && WelveLorInfo.CheckInternetFast(false, true))
                    {
                        // Sends a PUT to urlServer/children/{id}/time with body {"time":N}, where
                        // N is the seconds as a plain integer, and a JWT Authorization header.
                        string url = urlServer + "/children/" + id + "/time";
                        UnityWebRequest UWR = new UnityWebRequest(url, "PUT");
                        UWR.chunkedTransfer = false;
                        UWR.SetRequestHeader("Content-Type", "application/json");
                        UWR.SetRequestHeader("Authorization", "JWT " + GetJWT());
                        var bodyRaw = Encoding.ASCII.GetBytes("{\"time\":" + time + "}");
                        UWR.uploadHandler = new UploadHandlerRaw(bodyRaw);
                        yield return UWR.SendWebRequest();

                        // An HTTP or network error puts the entry back for a later pass.
                        if (!UWR.isHttpError && !UWR.isNetworkError)
                        {
                            Debug.Log("<time><tracker> - GOOD - Sent children time: "+time + " for " + id);
                        }
                        else
                        {
                            Debug.LogError("<time><tracker> - Error sending children time: "+time+ " of " + id + " " + UWR.error);
                            tracked.childrenTimes.Add(timeTracked);
                        }
                    }
                    else if (known)
                    {
                        tracked.childrenTimes.Add(timeTracked);
                    }
                }
                // Saves the list, which holds only entries kept for a later report, and restarts
                // the counter, so the seconds played during the requests are not counted.
                SaveTime();
                BeginTimeTracking();
                // Zeroes timeInterval, so the next automatic report waits a full reportInterval
                // again.
                timeInterval = 0;
                reporting = false;
            }
        }     
    }

    #region Start Counting Utils
    /// <summary>
    /// Zeroes the child's seconds and replaces the counter coroutine; timeInterval keeps its value.
    /// </summary>
    public void BeginTimeTracking()
    {
        Debug.Log("<time><tracker> = BeginTimeTracking()");
        timeAccumulated = 0;
        //Main report time count
        if (coroutine != null) StopCoroutine(coroutine);
        coroutine = GeneralCounter();
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// General counter
    /// </summary>
    public System.Collections.IEnumerator GeneralCounter()
    {
        // Runs until BeginTimeTracking stops it or Unity ends it along with this component.
        while (true) {
            yield return new WaitForSeconds(1f);
            timeAccumulated++;
            timeInterval++;
            // Example: with reportInterval 60, the 60th tick after the last pass calls ReportTime.
            if (timeInterval >= reportInterval)
            {
                if (!reporting)
                {
                    if (lockReport) 
                        Debug.Log("<time><tracker> - Report blocked by lock");
                    else
                        ReportTime();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Merges timeAccumulated into the pending list, then zeroes it and saves. Example: with A:30
    /// pending and 15 counted, A becomes 45; with no entry for A, a new A:15 is added.
    /// </summary>
    private void RegisterTime(string childId)
    {
        // Returns before any child has been seen, leaving timeAccumulated untouched.
        if(lastChild == "") 
            return;

        //Get if exist data of child
        //Save time of last if dont exist new
        //Acumule time of last if exist new
        if (timeAccumulated > 0)
        {
            TimeTrack childTimeTracked = GetCurrentChildTimeTrack(childId);
            if (childTimeTracked.time == 0) {
                childTimeTracked.time = timeAccumulated;
                // A new entry is filed under lastChild, not under the childId argument.
                childTimeTracked.childId = lastChild;
                if(childTimeTracked != null && tracked != null && tracked.childrenTimes != null) tracked.childrenTimes.Add(childTimeTracked);
            }
            else {
                childTimeTracked.time += timeAccumulated;
            }
        }
        // The counter is zeroed and the file rewritten even when nothing was added.
        timeAccumulated = 0;
        SaveTime();
    }

    /// <summary>
    /// Returns the first entry with this id, or a new unlisted entry whose time of 0 marks it as
    /// not found.
    /// </summary>
    private TimeTrack GetCurrentChildTimeTrack(string childId)
    {
        if (tracked != null && tracked.childrenTimes != null) {
            foreach (TimeTrack childTime in tracked.childrenTimes)
            {
                //Si el tiempo era para un child
                if (childTime.childId == childId)
                {
                    return childTime;
                }
            }
        }
        return new TimeTrack();
    }

    /// <summary>
    /// Replaces the pending list with the saved one and then tries a report at once.
    /// </summary>
    public void LoadTimes()
    {
        // If the file is missing or cannot be read, tracking starts from an empty list.
        tracked = new TimesTracked();
        try
        {
            string file = Path.Combine(Application.persistentDataPath, NAME_CHILDREN_TIMER_TRACKER);
            if (File.Exists(file))
            {
                string json = File.ReadAllText(file);
                // A file without childrenTimes leaves the list null, so it is replaced below.
                tracked = JsonUtility.FromJson<TimesTracked>(json);
                if(tracked.childrenTimes == null){
                    tracked.childrenTimes = new List<TimeTrack>();
                }
                Debug.Log("<time><tracker><data> = LoadTimes() " + tracked.childrenTimes.Count);
            }
        }
        catch(System.Exception e)
        {
            Debug.LogWarning("<time><tracker> - Error loading Times (probably not important): " + e.Message);
        }
        ReportTime();
    }

    /// <summary>
    /// Writes the whole pending list as JSON over the file LoadTimes reads, first creating an empty
    /// list if there is none.
    /// </summary>
    private void SaveTime()
    {
        if (tracked == null) {
            tracked = new TimesTracked();
        }
        TimesTracked toSave = tracked;
        string file = Path.Combine(Application.persistentDataPath, NAME_CHILDREN_TIMER_TRACKER);
        DataController.instance.SaveToDisk(file, JsonUtility.ToJson(toSave));
    }
}
