/*
 * Chooses which activity to suggest after a challenge ends and hands it to
 * UIContinueChallengeModule for display. ReviewPeformance is the entry point. It either offers the
 * current activity again as reinforcement or picks a new one by app type: a random unplayed
 * activity of the current intelligence (WelveLor), one from the selected product's hubs
 * (Calbenix), or the next one in a book sequence (CX). Each path ends in Process, or in
 * HideModuleByProblem when nothing fits. Static fields keep the outcome, and
 * DisplayModuleChallenge reads them to decide whether the module appears at all.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIContinueChallenge : MonoBehaviour
{
    public UIContinueChallengeModule module;

    /// <summary>
    /// Refreshed from PlayerPrefs each time DisplayModuleChallenge runs.
    /// </summary>
    public static bool enabledContinueChallenge = true;
    /// <summary>
    /// Set by HideModuleByProblem; while true, DisplayModuleChallenge returns false, and nothing in
    /// this class sets it back to false.
    /// </summary>
    public static bool hideByProblem = false;
    /// <summary>
    /// Last activity passed to Process, kept static so it can be read without a reference to this
    /// component.
    /// </summary>
    public static ActivityInfo activityInfoSelected;

    /// <summary>
    /// Incremented once per Process call with a non-null activity; being static, the count is
    /// shared by all instances.
    /// </summary>
    public static int timesDisplayed = 0;
    /// <summary>
    /// Slugs already played or offered, which the random pick skips. It is created in Start, so the
    /// selection methods need Start to have run first.
    /// </summary>
    public List<string> lastActivityPlayed;

    /// <summary>
    /// Candidate pool rebuilt by the Set and FindActivities methods; later steps read whatever the
    /// last builder left here, so call order matters.
    /// </summary>
    [HideInInspector]
    public List<ActivityInfo> activitiesEnabled;
    private string slugCurrentInteligence;
    private int pr = 0;
    private bool foundActivity = false;

    public List<ActivityCalbenixInfo> activitiesCalbenix;
    public List<string> tofindPets;
    /// <summary>
    /// True for Calbenix modes whose activities come straight from hubsCalbenix by mode name rather
    /// than through pet type names.
    /// </summary>
    private bool asl;
    private float ms;
    private float ma;
    private float mt;
    private float r;
    /// <summary>
    /// Successes must reach this share of successes plus attempts to skip reinforcement.
    /// </summary>
    private float percentage = 55;
    /// <summary>
    /// Result of the last ReviewPeformance; it also chooses the title key in Process and the action
    /// in GoToNextScene.
    /// </summary>
    private bool reforce = false;

    private string ft;


    /// <summary>
    /// Ordered slug sequence for the current CX mode, rebuilt on each GetNextBravefenActivity call;
    /// its order defines what counts as next.
    /// </summary>
    private List<string> lC;
    private string slugToFind = "KIN_VIS_Pattern_Trace_1";
    /// <summary>
    /// Slug that follows the played one in lC; FoundAndSetActivityCX looks it up in
    /// activitiesEnabled.
    /// </summary>
    private string slugNext;

    private void Start() {
        lastActivityPlayed = new List<string> ();
    }

    public void SetWelveLorActivity() {
        activitiesEnabled = new List<ActivityInfo>();
        foundActivity = false;

        if (ChallengeController.instance != null) {
            // Actualizar la actividad jugada
            var lastPlayed = ChallengeController.instance.challengePlayed;
            // Marking the just-played challenge as used keeps the random pick from offering it
            // again right away.
            if (!lastActivityPlayed.Contains (lastPlayed)) {
                lastActivityPlayed.Add (lastPlayed);
            }
        }

        if (ChallengeController.instance != null)
            slugCurrentInteligence = ChallengeController.instance.challengeIntelligence;
        else
            slugCurrentInteligence = "LIN";
        

        // Only the first hub whose intelligence slug matches is used. If none matches, neither
        // FoundAndSetActivity nor HideModuleByProblem runs and the module is left as it was.
        foreach (IntelligenceInfo item in WelveLorInfo.instance.accessInfo.hubsPleIQ) {
            if(item.slugIntelligence == slugCurrentInteligence) {
                foreach (ActivityInfo a in item.activities) {
                    // Keeps only activities available in the current language and not marked
                    // hideAccess.
                    if(a.EnableForCurrentLanguage() && !a.hideAccess)
                        activitiesEnabled.Add (a);
                }

                Debug.Log("<ui><module> SetWelveLorActivity() - enables " + activitiesEnabled.Count + " for " + slugCurrentInteligence);
                if(activitiesEnabled.Count > 0) {
                    FoundAndSetActivity ();
                } else {
                    Debug.Log("<ui><module> SetWelveLorActivity() NOT ACTIVITY");
                    HideModuleByProblem ();
                }

                break;
            }
        }
    }

    public void FoundAndSetActivity() {
        Debug.Log("<ui><module> FoundAndSetActivity()");
        
        foundActivity = false;
        
        // Draws random indices until one points to a slug not in lastActivityPlayed; Random.Range
        // with int bounds returns 0 to Count-1.
        while(foundActivity == false) {
            pr = Random.Range (0, activitiesEnabled.Count);
            if (pr <= activitiesEnabled.Count-1) {
                var act = activitiesEnabled [pr];

                if (lastActivityPlayed.Contains (act.slugActivity) == false) {
                    Debug.Log ("<ui><module> SET: " + act.slugActivity);
                    foundActivity = true;
                    // Recorded at selection time so the next call will not offer it again.
                    lastActivityPlayed.Add (act.slugActivity);
                    Process (act);
                    return;
                } else {
                    Debug.LogWarning("<ui><module> - IS READY USED " + act.slugActivity);
                    foundActivity = false;

                    // Resets once the used list is at least as long as the pool. For example, with
                    // 3 enabled activities and 3 used slugs the list is cleared, and any of them
                    // can be drawn again, including the one just played. Slugs from other pools
                    // also count toward this length.
                    if(lastActivityPlayed.Count == activitiesEnabled.Count || lastActivityPlayed.Count > activitiesEnabled.Count) {
                        Debug.Log("<ui><module> NEED RESET");
                        lastActivityPlayed.Clear();
                    }
                }
            } else {
                foundActivity = true;
                pr = 0;
                var act = activitiesEnabled [pr];
                Process (act);
            }
        }
    }

    public void SetCalbenixActivity() {
        Debug.Log("<ui><module> SetCalbenixActivity()");
        
        activitiesEnabled = new List<ActivityInfo>();
        // Both lists are replaced on every call, so nothing carries over from a previous product
        // mode.
        activitiesCalbenix = new List<ActivityCalbenixInfo>();
        tofindPets = new List<string>();
        asl = false;
        
        if (ChallengeController.instance != null) {
            // Actualizar la actividad jugada
            var lastPlayed = ChallengeController.instance.challengePlayed;
            if (!lastActivityPlayed.Contains (lastPlayed)) {
                lastActivityPlayed.Add (lastPlayed);
            }
        }

        if(DataController.calbenixMode != ARTELMODE.NULL) {
            // Modes without a case leave asl false and tofindPets empty, so no activities are
            // gathered and the module is hidden below.
            switch(DataController.calbenixMode) {
                
                case ARTELMODE.APLA1:
                    asl = true;
                    break;
                case ARTELMODE.APLA2:
                    asl = true;
                    break;
                case ARTELMODE.APLA3:
                    asl = true;
                    break;
                    
                case ARTELMODE.ATEM1:
                    asl = true;
                    break;
                case ARTELMODE.ATEM2:
                    asl = true;
                    break;
                case ARTELMODE.ATEM3:
                    asl = true;
                    break;
                    
                case ARTELMODE.ACOL1:
                    asl = true;
                    break;

                case ARTELMODE.AMAR1:
                    asl = true;
                    break;

                case ARTELMODE.ABLO1:
                    asl = true;
                    break;
                    
                case ARTELMODE.ABAS1:
                    tofindPets.Add("Bastidor");
                    break;

                case ARTELMODE.AFUN1:
                    tofindPets.Add("FunnyFaces");
                    break;

                case ARTELMODE.ASTI1:
                    tofindPets.Add("Stickers");
                    break;

                case ARTELMODE.AROM1:
                    tofindPets.Add("Puzzel");
                    break;

                case ARTELMODE.ASET1:
                    tofindPets.Add("SetColores");
                    break;

                // ADIV1 gathers from up to 13 pet hub types, in the order listed here.
                case ARTELMODE.ADIV1:
                    tofindPets.Add("StickersDog");
                    tofindPets.Add("StickersCat");
                    tofindPets.Add("HomeCareDog");
                    tofindPets.Add("HomeShower");
                    tofindPets.Add("FeedPetDog");
                    tofindPets.Add("PetTakeCareDog");
                    tofindPets.Add("OrderSize");
                    tofindPets.Add("RunnerDog");
                    tofindPets.Add("HomeCareCat");
                    tofindPets.Add("FeedPetCat");
                    tofindPets.Add("PetTakeCareCat");
                    tofindPets.Add("RunnerCat");
                    tofindPets.Add("HomeAdopt");
                    break;
            }

            if(asl) {
                activitiesCalbenix = WelveLorInfo.instance.accessInfo.hubsCalbenix;
                foreach (ActivityCalbenixInfo ai in activitiesCalbenix) {
                    // Matches the entry whose type string equals the enum name; for example, mode
                    // APLA1 matches type "APLA1". Only the first match contributes.
                    if(ai.type == DataController.calbenixMode.ToString()) {
                        foreach(ActivityInfo a in ai.activities) {
                            activitiesEnabled.Add(a);
                        }
                        
                        break;
                    }
                }
            }
            else {
                activitiesCalbenix = WelveLorInfo.instance.accessInfo.hubsCalbenixPets;
                // For each pet name, only the first hub entry of that type adds its activities, so
                // the pool follows the tofindPets order.
                foreach (string pet in tofindPets) {
                    foreach(ActivityCalbenixInfo ai in activitiesCalbenix) {
                        if(pet == ai.type) {
                            foreach(ActivityInfo a in ai.activities) {
                                activitiesEnabled.Add(a);
                            }
                            
                            break;
                        }
                    }
                }
            }

            Debug.Log("<ui><module> SetCalbenixActivity() - enables " + activitiesEnabled.Count);
            
            //search and set
            if(activitiesEnabled.Count > 0) {
                FoundAndSetActivity();
            }
            else {
                Debug.Log("<ui><module> SetCalbenixActivity() NOT ACTIVITY");
                HideModuleByProblem();
            }
        }
        else {
            Debug.Log("<ui><module> SetCalbenixActivity() NOT PRODUCT SELECTED");
            HideModuleByProblem();
        }
    }

    public void ReviewPeformance() {
        if(ChallengeController.instance != null) {
            ms = ChallengeController.instance.moduleSuccess;
            ma = ChallengeController.instance.moduleAttempt;
        }
        else {

            // Defaults of 1 and 1 give r = 1.1; with no controller the result is always a new
            // activity, as the check below skips reinforcement.
            ms = 1;
            ma = 1;
        }

        // Example: 3 successes and 5 attempts give mt 8 and r 4.4; 3 is below 4.4, so reforce is
        // true. With 5 successes and 3 attempts, 5 ≥ 4.4 and a new activity is chosen.
        mt = ms + ma;
        r = mt * percentage / 100;
        
        if(ms >= r || ChallengeController.instance == null)
            reforce = false;
        else
            reforce = true;

        Debug.Log("<ui><module> ReviewPeformance() reforce: " + reforce + " ms: " + ms + " r: " + r);

        if(reforce) {
            // Only reached when ChallengeController.instance exists, since the check above skips
            // reinforcement without it.
            Process(ChallengeController.instance.currentAccessInfo);
        }
        else {
            // App types other than these three choose nothing, and the module keeps its previous
            // content.
            if(APPTYPE.WELVELOR == DataController.appType)
                SetWelveLorActivity();
            else if(APPTYPE.CALBENIX == DataController.appType)
                SetCalbenixActivity();
            else if(APPTYPE.CX == DataController.appType)
                SetCXActivity();
        }
    }

    /// <summary>
    /// Shared end point of every selection path. A null activity is only logged, leaving
    /// activityInfoSelected and timesDisplayed unchanged.
    /// </summary>
    public void Process(ActivityInfo act) {
        if(act != null) {
            activityInfoSelected = act;

            // ft is a UI text key that SetInfoMode resolves through DataController.GetTextUI.
            if(reforce)
                ft = "ui_reforce_activity";
            else
                ft = "ui_next_activity";

            timesDisplayed = timesDisplayed + 1;
            module.SetInfoMode(ft, activityInfoSelected);

        } else {
            Debug.Log("<ui><module> Process() NULL");
        }
    }

    public static bool DisplayModuleChallenge() {
        // A stored value of 2 turns the module off; any other value, including the default 0,
        // leaves it on. The preference is read on every call, so a settings change applies the
        // next time.
        enabledContinueChallenge = PlayerPrefs.GetInt(WelveLorInfo.CONTINUE_ACTIVITY_ACTIVED, 0) != 2;
        Debug.Log("<ui><module> DisplayModuleChallenge() - hideByProblem: " + hideByProblem + " enabledContinueChallenge: " + enabledContinueChallenge);
        if(!hideByProblem) {
            if(enabledContinueChallenge) {
                // Trial mode always hides the module, whatever the display type.
                if(DataController.instance.InTrialdMode() == true) {
                    return false;
                }

                // ASL and CALBENIX displays show the module; any display other than these and
                // BOOKS falls through to false.
                if(DataController.ARDisplay == ARDISPLAY.ASL || DataController.ARDisplay == ARDISPLAY.CALBENIX) {
                    Debug.Log("<ui><module> DisplayModuleChallenge() - Enabled");
                    return true;
                } else if(DataController.ARDisplay == ARDISPLAY.BOOKS) {
                    // On BOOKS display, only the preschool, JCS, CAL, VAL and FSC lines show it.
                    if(IsPreescholerLine() || IsJCSLine() || IsCALLine() || IsVALLine() || IsFSCLine()) {
                        if(IsCuadernillo()) {
                            return false;
                        }

                        Debug.Log("<ui><module> DisplayModuleChallenge() - Enabled for CX");
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public static bool CanByTimes() {
        timesDisplayed = 100;
        if (timesDisplayed >= 5) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses reforce from the last ReviewPeformance to choose ResetChallenge or CloseChallenge(true)
    /// on the bar's ChallengeLevelCompleted.
    /// </summary>
    public void GoToNextScene() {
        if (reforce) {
            module.barModule.challengeLevelCompleted.ResetChallenge ();
        }
        else {
            module.barModule.challengeLevelCompleted.CloseChallenge (true);
        }
    }

    public void HideModuleByProblem() {
        // The static flag is set before deactivating, so DisplayModuleChallenge also reports false
        // afterwards.
        hideByProblem = true;
        Debug.LogWarning("<ui><module> HideModuleByProblem()");
        module.gameObject.SetActive(false);
    }


    /// <summary>
    /// Builds lC for the current CX mode and returns the slug after the played one, wrapping at the
    /// end. Preschool lines use the fixed lists below. Book lines fill lC through the Prepare
    /// methods, which also replace activitiesEnabled with that book's activities for SetCXActivity
    /// to use.
    /// </summary>
    public string GetNextBravefenActivity() {
        lC = new List<string> ();
        slugToFind = ChallengeController.instance.challengePlayed;

        Debug.Log ("<cx><module> GetNextBravefenActivity() " + DataController.cxMode.ToString() + " " + slugToFind);

        switch(DataController.cxMode) {
            case CXMODE.BN3:
                    lC.Add ("VIS_NAT_1_Draw");
                    lC.Add ("MAT_VIS_1_Balloons");
                    lC.Add ("INTER_LIN_1_Magic_Words");
                    lC.Add ("NAT_KIN_1_Recycle");
                    lC.Add ("KIN_MAT_2_Shapes");
                    lC.Add ("KIN_MAT_1_Numbers");
                    lC.Add ("MAT_NAT_1_Animals");
                break;
            case CXMODE.TLN1:
                    lC.Add ("KIN_VIS_Pattern_Trace_1");
                    lC.Add ("KIN_LIN_1_Uppercase");
                    lC.Add ("KIN_LIN_2_Lowercase");
                    lC.Add ("KIN_LIN_Cursive_Letters_Uppercase");
                    lC.Add ("KIN_LIN_Cursive_Letters_Lowercase");
                    lC.Add ("LIN_VIS_1_Cards");
                break;
            case CXMODE.TLN2:
                    lC.Add ("NAT_KIN_1_Recycle");
                    lC.Add ("MUS_LIN_1_Xylophone");
                    lC.Add ("KIN_LIN_1_Uppercase");
                    lC.Add ("KIN_LIN_2_Lowercase");
                    lC.Add ("KIN_LIN_Cursive_Letters_Uppercase");
                    lC.Add ("KIN_LIN_Cursive_Letters_Lowercase");
                    lC.Add ("LIN_VIS_2_Space");
                break;
            case CXMODE.LNN1:
                    lC.Add ("VIS_NAT_1_Draw");
                    lC.Add ("MAT_VIS_1_Balloons");
                    lC.Add ("KIN_MAT_2_Shapes");
                    lC.Add ("KIN_MAT_1_Numbers");
                    lC.Add ("MAT_NAT_1_Animals");
                break;
            case CXMODE.LNN2:
                    lC.Add ("VIS_NAT_1_Draw");
                    lC.Add ("KIN_MAT_2_Shapes");
                    lC.Add ("KIN_MAT_1_Numbers");
                    lC.Add ("MAT_NAT_1_Animals");
                break;
            case CXMODE.JCS1:
                PrepareJCS();
                break;
            case CXMODE.JCS2:
                PrepareJCS();
                break;
            case CXMODE.JCS3:
                PrepareJCS();
                break;
            case CXMODE.CAL11:
                PrepareCAL();
                break;
            case CXMODE.CAL12:
                PrepareCAL();
                break;
            case CXMODE.CAL20:
                PrepareCAL();
                break;
            case CXMODE.CAL11S:
                PrepareCAL();
                break;
            case CXMODE.CAL12S:
                PrepareCAL();
                break;
            case CXMODE.CAL20S:
                PrepareCAL();
                break;
            case CXMODE.VAL1:
                PrepareVAL();
                break;
            case CXMODE.FSC45:
                PrepareFSC();
                break;
            case CXMODE.FSC56:
                PrepareFSC();
                break;
        }


        // A played slug missing from lC leaves pos at 0, so the second entry is returned. Example:
        // TLN1 has 6 entries; after "LIN_VIS_1_Cards" at index 5, mPos 6 wraps to 0, giving
        // "KIN_VIS_Pattern_Trace_1". A one-entry list always returns that entry.
        int pos = 0;
        if(lC.Count > 0) {
            for (int i = 0; i < lC.Count; i++) {
                if (lC[i] == slugToFind) {
                    pos = i;
                    break;
                }
            }

            var mPos = pos + 1;
            if(mPos >= lC.Count)
                mPos = 0;
            slugNext = lC [mPos];
            
            Debug.Log ("<cx><module> count: " + mPos + " " + slugNext);
        }
        

        // When lC is empty, the previous slugNext is returned unchanged.
        return slugNext;
    }

    /// <summary>
    /// lC takes the order of activitiesEnabled as FindActivitiesCAL leaves it.
    /// </summary>
    private void PrepareCAL() {
        FindActivitiesCAL();
        foreach (ActivityInfo ai in activitiesEnabled) {
            lC.Add(ai.slugActivity);    
        }

        Debug.Log("<ui><module> - LC " + lC.Count);
    }

    private void PrepareJCS() {
        FindActivitiesJCS();
        foreach (ActivityInfo ai in activitiesEnabled) {
            lC.Add(ai.slugActivity);    
        }
        
        Debug.Log("<ui><module> - LC " + lC.Count);
    }

    private void PrepareVAL() {
        FindActivitiesVAL();
        foreach (ActivityInfo ai in activitiesEnabled) {
            lC.Add(ai.slugActivity);    
        }
        
        Debug.Log("<ui><module> - LC " + lC.Count);
    }

    private void PrepareFSC() {
        FindActivitiesFSC();
        foreach (ActivityInfo ai in activitiesEnabled) {
            lC.Add(ai.slugActivity);    
        }
        
        Debug.Log("<ui><module> - LC " + lC.Count);
    }

    /// <summary>
    /// Depends on GetNextBravefenActivity running first, which sets slugNext and, for book lines,
    /// fills activitiesEnabled. Preschool lines instead rebuild the pool from every PleIQ hub,
    /// because their fixed lists hold only slugs. For other modes the pool keeps its previous
    /// contents.
    /// </summary>
    public void SetCXActivity() {
        Debug.Log("<ui><module> SetCXActivity()");
        GetNextBravefenActivity();

        if(IsPreescholerLine()) {
            activitiesEnabled = new List<ActivityInfo>();
            foundActivity = false;
                
            foreach (IntelligenceInfo item in WelveLorInfo.instance.accessInfo.hubsPleIQ) {
                foreach(ActivityInfo a in item.activities) {
                    if(a.EnableForCurrentLanguage() && !a.hideAccess) {
                        activitiesEnabled.Add (a);
                    }
                }
            }
        }

        if(activitiesEnabled.Count > 0) {
            FoundAndSetActivityCX ();
        } else {
            Debug.Log("<ui><module> SetCXActivity() NOT ACTIVITY");
            HideModuleByProblem ();
        }
    }

    /// <summary>
    /// Takes the first enabled activity whose slug equals slugNext, with no randomness, and hides
    /// the module when none matches.
    /// </summary>
    public void FoundAndSetActivityCX() {
        Debug.Log("<ui><module> FoundAndSetActivityCX() " + slugNext + " " + activitiesEnabled.Count);
        
        foundActivity = false;
        
        foreach (ActivityInfo act in activitiesEnabled) {
            if(act.slugActivity == slugNext) {
                Debug.Log ("<ui><module> SET: " + act.slugActivity + " " + slugNext);
                foundActivity = true;
                Process (act);
                break;
            }
        }

        Debug.LogWarning("<ui><module> foundActivity: " + foundActivity);
        if(!foundActivity)
            HideModuleByProblem();
    }

    public void FindActivitiesJCS() {
        Debug.Log("<cx><module> FindActivitiesJCS()");
        activitiesEnabled = new List<ActivityInfo>();
        foundActivity = false;

        foreach (ActivitiesCXInfo CXInfo in WelveLorInfo.instance.accessInfo.hubsCX) {
            foreach(ActivityInfo a in CXInfo.activities) {
                foreach(BOOK_CX cx in a.books) {
                    // Keeps an activity when one of its books has the same name as the upper-cased
                    // CX mode; for example, mode JCS2 keeps activities listing book JCS2.
                    if(cx.ToString() == DataController.cxMode.ToString().ToUpper()) {
                        Debug.Log("<cx><module> - " + a.slugActivity);
                        activitiesEnabled.Add(a);
                    }
                }
            }
        }

        Debug.Log("<cx><module> FindActivitiesJCS() " + activitiesEnabled.Count);
    }

    public void FindActivitiesCAL() {
        Debug.Log("<cx><module> FindActivitiesCAL()");
        activitiesEnabled = new List<ActivityInfo>();
        foundActivity = false;

        List<ActivitiesCXInfo> calInfos = new List<ActivitiesCXInfo>();

        // Five CAL hub lists are pooled in this order without sorting, so the order in lC is this
        // concatenation order.
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL11);
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL12);
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsCAL20);
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsCALS11);
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsCALS12);

        foreach (ActivitiesCXInfo CXInfo in calInfos) {
            foreach(ActivityInfo a in CXInfo.activities) {
                foreach(BOOK_CX cx in a.books) {
                    if(cx.ToString() == DataController.cxMode.ToString().ToUpper()) {
                        Debug.Log("<cx><module> - " + a.slugActivity);
                        activitiesEnabled.Add(a);
                    }
                }
            }
        }

        Debug.Log("<cx><module> FindActivitiesCAL() " + activitiesEnabled.Count);
    }

    public void FindActivitiesVAL() {
        Debug.Log("<cx><module> FindActivitiesVAL()");
        activitiesEnabled = new List<ActivityInfo>();
        foundActivity = false;

        List<ActivitiesCXInfo> calInfos = new List<ActivitiesCXInfo>();
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsVAL1);
        
        // Sorting by orderInBook before filtering makes lC follow book order.
        SortListCX(calInfos);
        
        foreach (ActivitiesCXInfo CXInfo in calInfos) {
            foreach(ActivityInfo a in CXInfo.activities) {
                foreach(BOOK_CX cx in a.books) {
                    if(cx.ToString() == DataController.cxMode.ToString().ToUpper()) {
                        Debug.Log("<cx><module> - " + a.slugActivity);
                        activitiesEnabled.Add(a);
                    }
                }
            }
        }

        Debug.Log("<cx><module> FindActivitiesCAL() " + activitiesEnabled.Count);
    }

    public void FindActivitiesFSC() {
        Debug.Log("<cx><module> FindActivitiesFSC()");
        activitiesEnabled = new List<ActivityInfo>();
        foundActivity = false;

        List<ActivitiesCXInfo> calInfos = new List<ActivitiesCXInfo>();
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC45);
        calInfos.AddRange(WelveLorInfo.instance.accessInfo.hubsFSC56);
        
        // Book order across both FSC hub lists decides the next activity.
        SortListCX(calInfos);

        foreach (ActivitiesCXInfo CXInfo in calInfos) {
            foreach(ActivityInfo a in CXInfo.activities) {
                foreach(BOOK_CX cx in a.books) {
                    if(cx.ToString() == DataController.cxMode.ToString().ToUpper()) {
                        Debug.Log("<cx><module> - " + a.slugActivity);
                        activitiesEnabled.Add(a);
                    }
                }
            }
        }

        Debug.Log("<cx><module> FindActivitiesFSC() " + activitiesEnabled.Count);
    }

    /// <summary>
    /// List.Sort is not stable, so hubs with equal orderInBook may come out in either order.
    /// </summary>
    public static void SortListCX(List<ActivitiesCXInfo> list) {
        list.Sort(delegate(ActivitiesCXInfo a, ActivitiesCXInfo b) 
        { 
            return a.orderInBook.CompareTo(b.orderInBook); 
        });
    }

    /// <summary>
    /// Booklet modes; on BOOKS display they stop DisplayModuleChallenge from showing the module.
    /// </summary>
    private static bool IsCuadernillo() {
        if(DataController.cxMode == CXMODE.QUADAVIK ||
            DataController.cxMode == CXMODE.CICAL ||
            DataController.cxMode == CXMODE.CICP ||
            DataController.cxMode == CXMODE.CIJCS ||
            DataController.cxMode == CXMODE.CIMX) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Used both to enable the module on BOOKS display and, in SetCXActivity, to choose building
    /// the pool from the PleIQ hubs.
    /// </summary>
    private static bool IsPreescholerLine() {
        if(DataController.cxMode == CXMODE.BN3 ||
            DataController.cxMode == CXMODE.TLN1 ||
            DataController.cxMode == CXMODE.TLN2 ||
            DataController.cxMode == CXMODE.LNN1 ||
            DataController.cxMode == CXMODE.LNN2) {
            return true;
        }

        return false;
    }

    private static bool IsJCSLine() {
        if(DataController.cxMode == CXMODE.JCS1 ||
            DataController.cxMode == CXMODE.JCS2 ||
            DataController.cxMode == CXMODE.JCS3) {
            return true;
        }

        return false;
    }

    private static bool IsCALLine() {
        if(DataController.cxMode == CXMODE.CAL11 ||
            DataController.cxMode == CXMODE.CAL12 ||
            DataController.cxMode == CXMODE.CAL20 ||
            DataController.cxMode == CXMODE.CAL11S ||
            DataController.cxMode == CXMODE.CAL12S ||
            DataController.cxMode == CXMODE.CAL20S) {
            return true;
        }

        return false;
    }

    private static bool IsVALLine() {
        if(DataController.cxMode == CXMODE.VAL1) {
            return true;
        }

        return false;
    }

    private static bool IsFSCLine() {
        if(DataController.cxMode == CXMODE.FSC45 ||
            DataController.cxMode == CXMODE.FSC56) {
            return true;
        }

        return false;
    }
}
