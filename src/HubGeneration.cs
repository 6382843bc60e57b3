/*
 * Builds the ring of activity buttons for one hub. hubType and hubIntelligence must be set before
 * Start, which scales the hub and, unless waitOtherSet is true, creates the base and calls
 * AddHubButtons. AddHubButtons picks an activity list by app type, trackable and book, may play an
 * intro sound, and hands that list to FillHubButtons. FillHubButtons filters by visibility and
 * language, spaces buttons around 360 degrees, loads logos and attaches HubButtonInfo to each
 * button. When the CX paths find no matching hub, a one-activity blocked hub is used instead.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Hub generation.
/// Se encarga de generar los botones que dan acceso a las experiencias de cada inteligencia
/// según las actividades habilitadas que tiene en el JSON. En caso de que no se encuentre el hub,
/// generará la galleta que no contiene soporte para acceder a ningún tipo de juego.
/// </summary>
public class HubGeneration : Experience
{
    public GameObject prefabHubBase;   // HubBase Model
    public GameObject hubButton;       // HubButton Model
    /// <summary>
    /// Parent of every button and of the hint; with waitOtherSet true it must be assigned before
    /// AddHubButtons, because ChangeColorHubBase and FillHubButtons both use it.
    /// </summary>
    [HideInInspector]
    public GameObject hubBase;         // used when instantiating
    public Color colorHubBlocked;      // Hubbase color if blocked
    public GameObject hubHint;

    [HideInInspector]
    public string hubType;
    [HideInInspector]public INTELLIGENCE hubIntelligence;
    [HideInInspector]public List<GameObject> hubButtons;
    public CharacterLook look;
    [HideInInspector] public bool waitOtherSet;
    /// <summary>
    /// Static, so it is shared by every hub: only the first three FillHubButtons calls in a run add
    /// the hint.
    /// </summary>
    public static int countDisplayHint;

    /// <summary>
    /// Layout in degrees: spaceHubButton is the gap between buttons, spaceToUse is the current
    /// button's yaw, and div is the step subtracted after each button.
    /// </summary>
    float spaceToUse;
    float div;
    float spaceHubButton;
    /// <summary>
    /// Minimum slot count: up to eight buttons keep 45-degree gaps, and more buttons shrink the gap
    /// so they fit in 360.
    /// </summary>
    int numHubButtons = 8;

    List<ActivityInfo> activitiesEnabled;
    string dimention;
    Color colorHub;

    void Start()
    {
        // look must already be assigned, since it is dereferenced here; it faces the camera until
        // DisableLookTarget may turn it off.
        look.target = GameObject.Find("ARCamera");
        WelveLorInfo.SetColorsIntelligences();
        SetScale(gameObject, 0.46f, 0.46f, 0.46f);
        if (!waitOtherSet)
        {
            hubBase = (GameObject)Instantiate(prefabHubBase);
            SetParent(hubBase, gameObject, false);
            AddHubButtons();
            StartCoroutine(DisableLookTarget());
        }
    }

    public void AddHubButtons(){
        // Runs first because it sets colorHub, which FillHubButtons then uses to tint every
        // button.
        ChangeColorHubBase();
        if(DataController.appType.Equals(APPTYPE.WELVELOR)){
            Debug.Log("<hub> - AddHubButtons() - InStandardARMode PlEIQ " + hubIntelligence.ToString());
            // FIL cube path, skipped for the companion cube: the same CX lookup as the default
            // branch below, but without the QUADAVIK hub.
            if(PleIQARController.instance.IsAExpCubeFIL2() && PleIQDataTrackable.trackableFound != "cube_01_companion")
            {
                Debug.Log("<hub> - Is CUBE FIL");
                bool hubFounded = false;
                List<ActivitiesCXInfo> hubs = WelveLorInfo.instance.accessInfo.hubsCX;
                // AddCaligrafia receives the same list instance that is searched next, so entries
                // it adds can match hubType.
                DataController.instance.AddCaligrafia(hubs);
                foreach (ActivitiesCXInfo hi in hubs){
                    // Matching ignores case, and the break makes the first matching hub win.
                    if (string.Equals(hi.type, hubType, System.StringComparison.OrdinalIgnoreCase)){
                        hubFounded = true;
                        // In JCS mode the dimension sound plays only if at least one activity
                        // lists a JCS book, and otherwise nothing plays; outside JCS mode the
                        // intelligence sound is used.
                        if(DataController.instance.IsJCS_FromCurrentBook()){
                            
                            bool jcsFromCurrentBook = false;
                            foreach (ActivityInfo a in hi.activities){
                                if (a.books.Contains(BOOK_CX.JCS1) || a.books.Contains(BOOK_CX.JCS2) || a.books.Contains(BOOK_CX.JCS3) || a.books.Contains(BOOK_CX.CIJCS)){
                                    jcsFromCurrentBook = true;
                                }
                            }
                            
                            if(jcsFromCurrentBook){
                                // The enum name, lower-cased, becomes the suffix of the clip name
                                // loaded in PlaySoundDimention.
                                dimention = hi.dimention.ToString().ToLower();
                                PlaySoundDimention();
                            }
                        } else {
                            PlaySoundIntelligence();
                        }
                        FillHubButtons(hi.activities);
                        break;
                    }
                }
                // An unknown type shows the blocked hub instead of an empty ring.
                if(!hubFounded){
                    FillHubButtons(GetInfoBlockedHub().activities);
                }
            } 
            //CX / Pleiq
            else {
                // Matched by the enum's name. With no match, FillHubButtons never runs, so
                // activitiesEnabled stays null, and DisableLookTarget treats that as a reason to
                // stop looking.
                foreach (IntelligenceInfo ii in WelveLorInfo.instance.accessInfo.hubsPleIQ){
                    if (ii.slugIntelligence == hubIntelligence.ToString()){
                        PlaySoundIntelligence();
                        FillHubButtons(ii.activities);
                        break;
                    }
                }
            }
        }
        //Pleiq -> Calbenix
        else if(DataController.appType.Equals(APPTYPE.CALBENIX)){
            Debug.Log("<hub> - AddHubButtons() - IsCalbenixMode");
            // Copies the list, so appending the pet hubs leaves the shared hubsCalbenix list
            // unchanged.
            List<ActivityCalbenixInfo> hubs = new List<ActivityCalbenixInfo>(WelveLorInfo.instance.accessInfo.hubsCalbenix);
            if(!DataController.instance.hidePetLineCalbenix){
                hubs.AddRange(WelveLorInfo.instance.accessInfo.hubsCalbenixPets);
            }
            foreach (ActivityCalbenixInfo hi in hubs)
            {
                // No blocked fallback here: an unmatched type leaves this hub with no buttons.
                if (string.Equals(hi.type, hubType, System.StringComparison.OrdinalIgnoreCase)){
                    PlaySoundIntelligence();
                    FillHubButtons(hi.activities);
                    break;
                }
            }
        }
        //CX
        else
        {
            Debug.Log("<hub> - AddHubButtons() - CX");
            // The companion cube always shows the first PleIQ hub's activities, with no sound.
            if(PleIQDataTrackable.trackableFound == "cube_01_companion"){
                FillHubButtons(WelveLorInfo.instance.accessInfo.hubsPleIQ[0].activities);
            } else {
                bool hubFounded = false;
                List<ActivitiesCXInfo> hubs = WelveLorInfo.instance.accessInfo.hubsCX;
                DataController.instance.AddCaligrafia(hubs);

                // Adds a hub of three fixed calligraphy activities. It only shows when hubType is
                // "HUB_QUADAVIK", in any letter case.
                if(PleIQDataTrackable.IsQUADAVIK()){
                    ActivitiesCXInfo catmc1 = new ActivitiesCXInfo();
                    catmc1.type = "HUB_QUADAVIK";
                    catmc1.activities = new List<ActivityInfo>();
                    // Each activity is looked up by slug; FillHubButtons gives these same three
                    // slugs their covers.
                    catmc1.activities.Add(ChallengeController.instance.GetActivityInfoCaligrafia("LIN_VIS_Recognize_Strong_Soft_R_1"));
                    catmc1.activities.Add(ChallengeController.instance.GetActivityInfoCaligrafia("LIN_VIS_Order_Words_Sentence_2"));
                    catmc1.activities.Add(ChallengeController.instance.GetActivityInfoCaligrafia("LIN_VIS_2_Space_Words_DR"));
                    hubs.Add(catmc1);
                }

                foreach (ActivitiesCXInfo hi in hubs){
                    if (string.Equals(hi.type, hubType, System.StringComparison.OrdinalIgnoreCase)){
                        hubFounded = true;
                        
                        if(DataController.instance.IsJCS_FromCurrentBook()){
                            bool jcsFromCurrentBook = false;
                            foreach (ActivityInfo a in hi.activities){
                                if (a.books.Contains(BOOK_CX.JCS1) || a.books.Contains(BOOK_CX.JCS2) || a.books.Contains(BOOK_CX.JCS3) || a.books.Contains(BOOK_CX.CIJCS)){
                                    jcsFromCurrentBook = true;
                                }
                            }
                            
                            if(jcsFromCurrentBook){
                                dimention = hi.dimention.ToString().ToLower();
                                PlaySoundDimention();
                            }
                        } else {
                            PlaySoundIntelligence();
                        }
                        FillHubButtons(hi.activities);
                        break;
                    }
                }
                if(!hubFounded){
                    Debug.Log("<hub> - AddHubButtons() - CX NOT FOUND " + hubType);
                    FillHubButtons(GetInfoBlockedHub().activities);
                }
            }
        }
    }

    /// <summary>
    /// Builds a hub with one NOT_CONTENT activity, no challenge, ES/EN/PT languages and the ui_logo
    /// image. FillHubButtons loads that logo for it and attaches HubButtonBlocked to its button.
    /// </summary>
    ActivitiesCXInfo GetInfoBlockedHub(){
        ActivitiesCXInfo hubBlocked = new ActivitiesCXInfo {
            type = "BlockedHub",
            activities = new List<ActivityInfo>()
        };
        // Add activity galletaBlocked
        ActivityInfo btn = new ActivityInfo();
        btn.slugActivity = "";
        btn.haveChallenge = false;
        btn.languages = new List<DataController.LANGUAGE>();
        btn.languages.Add(DataController.LANGUAGE.ES);
        btn.languages.Add(DataController.LANGUAGE.EN);
        btn.languages.Add(DataController.LANGUAGE.PT);
        btn.imgActivity = "ui_logo";
        btn.typeActivity = TYPE_ACTIVITY.NOT_CONTENT;
        hubBlocked.activities.Add(btn);  
        return hubBlocked;
    }
    
    /// <summary>
    /// Rebuilds activitiesEnabled on every call. Hidden activities are dropped; in trial mode every
    /// other one passes except LIN_VIS_2_Space when the app language is not ES; outside trial mode
    /// EnableForCurrentLanguage decides.
    /// </summary>
    void FillHubButtons(List<ActivityInfo> activities){
        activitiesEnabled = new List<ActivityInfo>();
        foreach (ActivityInfo a in activities){
            if(!a.hideAccess){
                bool accessActivity = false;
                if(DataController.instance.InTrialdMode()){
                    if(a.slugActivity == "LIN_VIS_2_Space" && WelveLorInfo.instance.LANGUAGE_APP != "ES"){
                        accessActivity = false;
                    } else {
                        accessActivity = true;
                    }
                } else {
                    accessActivity = a.EnableForCurrentLanguage();
                }
                if (accessActivity){
                    activitiesEnabled.Add(a);
                } else {
                    Debug.Log("<hub> - Activity: " + a.slugActivity + "not enabled " + DataController.lang);
                }
            }
        }

        if(activitiesEnabled.Count > numHubButtons){
            // Integer division before the float store: 10 activities give 36 degrees, 11 give 32
            // rather than 32.7, and 7 use eight slots for 45.
            spaceHubButton = 360 / activitiesEnabled.Count;
        }else{
            spaceHubButton = 360 / numHubButtons;
        }

        int numberActivities = activitiesEnabled.Count;
        Debug.Log("<hub> - FillHubButtons() - activities enabled: " + numberActivities);
        // Buttons are centred on yaw 0: the first starts at half the total spread and each next
        // one steps down by div, so 3 activities at 45 degrees sit at 45, 0 and -45.
        if (numberActivities >= 1){ // UI-215 check number of act
            div = spaceHubButton;
            spaceToUse = (spaceHubButton * (numberActivities - 1)) / 2;
        } else {
            // With no activities the loop is skipped; these values only keep the fields defined.
            div = 1;
            spaceToUse = 0;
        }

        hubButtons = new List<GameObject>();

        for (int i = 0; i < numberActivities; i++) {
            ActivityInfo act = activitiesEnabled[i];
            // The button prefab needs at least four children: children 0 and 1 take the hub color,
            // child 3 shows the logo, and child 0 carries the activity info.
            hubButtons.Add((GameObject)Instantiate(hubButton));
            GameObject fila1 = hubButtons[i].transform.GetChild(0).gameObject;
            GameObject fila2 = hubButtons[i].transform.GetChild(1).gameObject;
            GameObject logoRow = hubButtons[i].transform.GetChild(3).gameObject;

            fila1.GetComponent<Renderer>().material.color = colorHub;
            fila2.GetComponent<Renderer>().material.color = colorHub;

            Texture logoForHubButton= null;
            string activityLogoSource = "";

            Debug.Log("<hub> - FillHubButtons() - act.slugActivity: " + act.slugActivity + "  act.haveChallenge: " + act.haveChallenge);
            // Challenge activities and NOT_CONTENT ones use their own image, and number
            // experiences use the hub's number; any other activity gets no logo, only a warning.
            if (act.haveChallenge){
                activityLogoSource = WelveLorInfo.GetLogoActivitiespath() + act.imgActivity;
                logoForHubButton = Resources.Load(activityLogoSource, typeof(Texture)) as Texture;
            } else if(act.isAnNumberExp){
                activityLogoSource = WelveLorInfo.GetLogoActivitiespath() + "ui_logo_number_" + PleIQDataTrackable.numberInHub;
                logoForHubButton = Resources.Load(activityLogoSource, typeof(Texture)) as Texture;
            } else if(act.typeActivity == TYPE_ACTIVITY.NOT_CONTENT){
                activityLogoSource = WelveLorInfo.GetLogoActivitiespath() + act.imgActivity; // ui_logo;
                logoForHubButton = Resources.Load(activityLogoSource, typeof(Texture)) as Texture;
                Debug.Log("<hub> - FillHubButtons() - NOT CONTENT CASE - Logo path" + activityLogoSource);
            } else {
                Debug.Log("<hub> - FillHubButtons() - NO CASE - Logo path" + activityLogoSource);
            }
            
            if (logoForHubButton != null){
                logoRow.GetComponent<Renderer>().material.SetTexture("_MainTex", logoForHubButton);
            } else {
                Debug.LogWarning("<hub> - FillHubButtons() - NULL LOGO ");
            }
            SetRotation(hubButtons[i], 0, spaceToUse, 0);
            SetParent(hubButtons[i], hubBase, false);

            // if is quadavik and has internet others dont
            if(PleIQDataTrackable.IsQUADAVIK() && WelveLorInfo.CheckInternetFast(false, true)){
                if(act.slugActivity == "LIN_VIS_Recognize_Strong_Soft_R_1"){
                    AddCover(hubButtons[i], "cx_cover_c11v");
                } else if(act.slugActivity == "LIN_VIS_Order_Words_Sentence_2"){
                    AddCover(hubButtons[i], "cx_cover_c12v");
                } else if(act.slugActivity == "LIN_VIS_2_Space_Words_DR"){
                    AddCover(hubButtons[i], "cx_cover_c20v");
                }
            }

            spaceToUse -= div;
            // The activity goes on child 0 rather than the button root, so touch handling reads it
            // from there.
            fila1.AddComponent<HubButtonInfo>().infoActivity = act;
            // The blocked hub's button (no content) opens the invitation window, scaling as it is tapped.
            if (act.typeActivity == TYPE_ACTIVITY.NOT_CONTENT) fila1.AddComponent<HubButtonBlocked>().animSP = hubButtons[i].GetComponent<AnimateScaleUpDown>();
        }
        // The counter rises even when there are no buttons; the hint's offset only tells one
        // button apart from several, and with none its position is left as is.
        if(countDisplayHint < 3){
            countDisplayHint += 1;
            GameObject toGoPlay = (GameObject)Instantiate(hubHint);
            SetParent(toGoPlay, hubBase, false);
            if(hubButtons.Count == 1){
                toGoPlay.transform.localPosition = new Vector3(0.9f, 0.15f, -2.9f);
            } else if(hubButtons.Count > 1){
                toGoPlay.transform.localPosition = new Vector3(1.06f, 0.15f, -3.32f);
            }
        }
    }

    /// <summary>
    /// After 1.5 seconds, stops the camera-facing look if more than one activity is shown or the
    /// buttons were never filled; with zero or one activity the hub keeps turning toward the
    /// camera.
    /// </summary>
    IEnumerator DisableLookTarget()
    {
        yield return new WaitForSeconds(1.5f);
        if(activitiesEnabled != null){
            if(activitiesEnabled.Count > 1){
                look.enabled = false;
            }
        } else {
            look.enabled = false;
        }
    }
    public void RunDisableLookTarget(){
        StartCoroutine(DisableLookTarget());
    }

    //metodo para reproducir audio de intelligenciaS
    void PlaySoundIntelligence(){
        // The static flag is cleared after the first play, so later hubs stay silent until it is
        // set true again.
        if(PleIQDataTrackable.playIntelligenceHubAudio){
            sounds    = gameObject.GetComponents<AudioSource>();
            // Uses the hub object's first AudioSource, with the clip chosen by the intelligence's
            // slug name under Intelligences/.
            sounds[0].clip = GetAudioClip("Intelligences/" + WelveLorInfo.instance.GetNameSlugIntelligence(hubIntelligence), "T");
            sounds[0].PlayDelayed(1.0f);
            PleIQDataTrackable.playIntelligenceHubAudio = false;
        }
    }

    /// <summary>
    /// Always loads from the ES folder, whatever the app language, and unlike the intelligence
    /// sound it has no play-once flag.
    /// </summary>
    void PlaySoundDimention(){
        sounds    = gameObject.GetComponents<AudioSource>();
        AudioClip newClip = Resources.Load("Sounds/CX/Phonoaudiological Dimensions/ES/name_phono_" + dimention) as AudioClip;
        if(newClip != null){
            Debug.Log("<cx><dimension> - PlaySoundDimention() " + newClip.name);
            sounds[0].clip = newClip;
            sounds[0].PlayDelayed(1.0f);
        } else {
            Debug.LogError("<cx> ERROR NULL CLIP");
        }
    }

    /// <summary>
    /// Looks up the color by the upper-cased intelligence name and paints the first three children
    /// of the base's fourth child, so the base prefab must have that layout.
    /// </summary>
    void ChangeColorHubBase(){
        // Code for change color all the hubs
        colorHub = WelveLorInfo.GetColorIntelligences(hubIntelligence.ToString().ToUpper());
        GameObject fila = hubBase.transform.GetChild(3).gameObject;
        fila.transform.GetChild(0).gameObject.GetComponent<Renderer>().material.color = colorHub;
        fila.transform.GetChild(1).gameObject.GetComponent<Renderer>().material.color = colorHub;
        fila.transform.GetChild(2).gameObject.GetComponent<Renderer>().material.color = colorHub;
    }

    /// <summary>
    /// Places a quad under the button at (0, 0, -3.5), turned 90 degrees about x and scaled 1 by
    /// 1.2, then has LoadCoverInMaterial fill its renderer with the named cover.
    /// </summary>
    void AddCover(GameObject hb, string n){
        GameObject cover = GameObject.CreatePrimitive(PrimitiveType.Quad);
        SetParent(cover, hb, false);
        SetPosition(cover, 0f, 0f, -3.5f);
        SetRotation(cover, 90f, 0f, 0f);
        SetScale(cover, 1f, 1.2f, 1f);
        LoadCoverInMaterial cir = cover.AddComponent<LoadCoverInMaterial>();
        cir.SetInfo(n, cover.GetComponent<Renderer>());
        cir.Begin();
    }
}
